/*
 * Part of the main form that manages the play queue, inserts news and adverts, switches between
 * AutoDJ and a live stream, drives the level meters and answers remote control calls. The queue
 * lives twice: as the scheduler Queue and as rows in lvSchedule, so every change rebuilds the
 * queue and then updates the ListView to match. Adverts and news jump the queue by rebuilding it
 * with the new track in front. The External* methods are the entry points for other threads and
 * move their work onto the UI thread before touching controls or playback. The now-playing file is
 * overwritten with the current title, and the PC is kept awake from load until closing.
 */
using Microsoft.Data.Sqlite;
using NAudio.CoreAudioApi;
using NAudio.Dsp;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using RadioAutomation;
using RadioAutomation.Models;
using RadioMixerAutomation;
using RadioMixerAutomation.Properties;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Application = System.Windows.Forms.Application;
using Button = System.Windows.Forms.Button;
using MessageBox = System.Windows.Forms.MessageBox;
using ListBox = System.Windows.Forms.ListBox;
using Timer = System.Windows.Forms.Timer;

namespace RadioAutomation
{
    public partial class MainForm : Form
    {
        private void BtnRemoveFromScheduler_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selection, so the queue is never rebuilt for an empty
            // request.
            if (lvSchedule.SelectedItems.Count == 0)
            {
                ShowMessage("Selecteer eerst een nummer in de scheduler.", "First, select a song in the scheduler.", "Info");
                return;
            }

            // The whole removal is refused if any selected row has the same file path as the track
            // now playing, even when other rows in the selection could be removed.
            string currentFile = activePlayer?.CurrentFile;
            var selectedTracks = lvSchedule.SelectedItems.Cast<ListViewItem>().Select(i => (Track)i.Tag).ToList();
            if (!string.IsNullOrEmpty(currentFile) && selectedTracks.Any(t => t.FilePath == currentFile))
            {
                ShowMessage("Het huidige spelende nummer kan niet uit de scheduler worden verwijderd.", "The currently playing song cannot be removed from the scheduler", "Warning");
                return;
            }

            // A Queue has no remove-by-item, so a new queue is built from every track not found by
            // Contains in the selected list, keeping the original order.
            scheduler = new Queue<Track>(scheduler.Where(t => !selectedTracks.Contains(t)));

            // The selected rows are copied to a list first, because removing rows changes
            // SelectedItems while it is being walked.
            foreach (ListViewItem item in lvSchedule.SelectedItems.Cast<ListViewItem>().ToList())
            {
                if (item != null && lvSchedule.Items.Contains(item))
                {
                    lvSchedule.Items.Remove(item);
                }
            }
            UpdateCounters();
        }

        private void SortPlaylist()
        {
            // Sorts in place by folder name and then by title, both ordinal and case-insensitive,
            // so "News" and "news" group together.
            playlist.Sort((a, b) =>
            {
                int folderOrder = string.Compare(a.FolderName, b.FolderName, StringComparison.OrdinalIgnoreCase);
                if (folderOrder != 0)
                    return folderOrder;
                return string.Compare(a.Title, b.Title, StringComparison.OrdinalIgnoreCase);
            });
        }

        private void LoadAudioDevices()
        {
            cmbAudioDevice.Items.Clear();
            // Entry 0 uses device number -1, which WaveOut treats as the Windows default device;
            // real devices follow at their own index from 0 upwards.
            cmbAudioDevice.Items.Add(new AudioDeviceItem { DeviceNumber = -1, Name = "Standaard Windows apparaat" });

            for (int i = 0; i < WaveOut.DeviceCount; i++)
            {
                var caps = WaveOut.GetCapabilities(i);
                cmbAudioDevice.Items.Add(new AudioDeviceItem { DeviceNumber = i, Name = caps.ProductName });
            }

            cmbAudioDevice.DisplayMember = "Name";
            // Setting the index raises SelectedIndexChanged; the handler returns early until
            // audioSystemReady is set.
            cmbAudioDevice.SelectedIndex = 0;
        }

        private void cmbAudioDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guards against a device change before the master processor and output exist.
            if (!audioSystemReady) return;

            if (cmbAudioDevice.SelectedItem is not AudioDeviceItem item) return;

            // The old output is stopped and disposed before a new one opens on the chosen device,
            // so two outputs never play the same processor at once.
            masterOutput?.Stop();
            masterOutput?.Dispose();

            masterOutput = new WaveOutEvent
            {
                DeviceNumber = item.DeviceNumber
            };

            // The same outputMeter (after masterProcessor) is wrapped again, so the mix, its
            // settings and the meters carry over to the new device.
            masterOutput.Init(new SampleToWaveProvider(outputMeter));
            masterOutput.Play();
        }

        private int GetProtectedSchedulerIndex()
        {
            // Returns 1 normally and 2 while a transition runs or the automatic fade has started,
            // so callers treat one more position as taken by the outgoing track.
            int protectedIndex = 1;
            if (isTransitioning || autoFadeTriggered)
                protectedIndex = 2;

            return protectedIndex;
        }

        private void UpdateCounters()
        {
            lblPlaylistCount.Text = $"Playlist: {playlist.Count} Songs";
            lblSchedulerCount.Text = $"Scheduler: {scheduler.Count} Songs";
        }

        private void EnsureSchedulerFilled()
        {
            // Re-entry guard: GenerateScheduler or the ListView rebuild can lead back here, and
            // the flag stops a nested refill.
            if (schedulerRefillInProgress)
                return;

            // A refill starts only when fewer than 3 tracks are left; with 2 queued it runs, with
            // 3 it does not.
            if (scheduler.Count >= MIN_SCHEDULER_ITEMS)
                return;

            schedulerRefillInProgress = true;

            try
            {
                GenerateScheduler();
                RebuildScheduleListView();
            }
            finally
            {
                // Cleared in finally so a failure during generation does not block every later
                // refill.
                schedulerRefillInProgress = false;
            }
        }

        private void InitAutoSaveTimer()
        {
            autoSaveTimer = new Timer();
            // Minutes become milliseconds: 5 minutes gives 5 × 60 × 1000 = 300000 ms.
            autoSaveTimer.Interval = (int)nudAutoSaveMinutes.Value * 60 * 1000;
            autoSaveTimer.Tick += AutoSaveTimer_Tick;
            autoSaveTimer.Start();

            // Later changes in the minutes box change the interval of the running timer without a
            // restart.
            nudAutoSaveMinutes.ValueChanged += (s, e) =>
            {
                autoSaveTimer.Interval = (int)nudAutoSaveMinutes.Value * 60 * 1000;
            };
        }

        private void AutoSaveTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Any error is swallowed twice, here and in SaveStateSilent, so a failed auto save
                // never shows a message or stops the timer.
                SaveStateSilent();
            }
            catch
            {
                // bewust stil
            }
        }

        private void SaveStateSilent()
        {
            try
            {
                // Used from timers where a dialog would interrupt playback, so save errors are
                // ignored.
                SaveState();

            }
            catch
            {

            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            // Only one web control window exists; a closed one is disposed and replaced, an open
            // one is brought to the front.
            if (_webControlForm == null ||
                _webControlForm.IsDisposed)
            {
                _webControlForm = new WebControlForm(_webServer, this, webUsers);
                _webControlForm.Show();
            }
            else
            {
                _webControlForm.BringToFront();
            }
        }

        private void btnOutputSettings_Click(object sender, EventArgs e)
        {
            if (outputSettingsForm == null || outputSettingsForm.IsDisposed)
            {
                outputSettingsForm = new OutputSettingsForm();
                outputSettingsForm.Bind(masterProcessor);
                outputSettingsForm.LiveStreamUrl = liveStreamUrl;
                // The URL is read back from the form only when it closes, so edits take effect for
                // the next live stream start.
                outputSettingsForm.FormClosed += (_, __) =>
                {
                    liveStreamUrl = outputSettingsForm.LiveStreamUrl;
                };
            }

            // Bind runs on every open, so a reused form is pointed at the current masterProcessor.
            outputSettingsForm.Bind(masterProcessor);
            outputSettingsForm.Show();
            outputSettingsForm.BringToFront();
        }

        private void InsertNewsIntoScheduler()
        {
            // Runs only after the top-of-hour handler set newsPending; each path below clears the
            // flag so one request inserts news at most once.
            if (!newsPending)
                return;

            Track newsTrack = GetLiveNewsTrack();
            if (newsTrack == null)
            {
                newsPending = false;
                return;
            }

            // If the same news file is already queued it is not added again, but the request still
            // counts as done.
            if (scheduler.Any(t => t.FilePath == newsTrack.FilePath))
            {
                newsPending = false;
                return;
            }

            // Nieuws vooraan plaatsen
            var list = new List<Track> { newsTrack };
            // The queue is rebuilt with news first so it plays before everything already queued,
            // adverts included.
            list.AddRange(scheduler);
            scheduler = new Queue<Track>(list);

            // ListView bijwerken
            lvSchedule.Items.Insert(0, CreateScheduleItem(newsTrack));

            newsPending = false;
        }




        private async void HandleTopOfHour()
        {
            // All four guards must pass: news on, AutoDJ running, and no transition or ignored
            // playback end in progress.
            if (!NewsEnabled)
                return;
            if (!autoDjRunning) return;
            if (isTransitioning || ignorePlaybackEnded) return;

            // Outside the top-of-hour moment the trigger is re-armed, so each hour fires once no
            // matter how often this is called within the window.
            if (!IsTopOfHour())
            {
                hourSwitchTriggered = false;
                return;
            }

            if (hourSwitchTriggered)
                return;

            // The flag is set before the await, so a second call during PlayNextAsync returns at
            // the check above.
            hourSwitchTriggered = true;

            // Nieuws is gepland — niet onmiddellijk inplannen
            newsPending = true;

            // AutoDJ moet onmiddellijk doorgaan
            await PlayNextAsync();
        }




   

        // ============================
        // LEES LIVE NIEUWS + VALIDATIE
        // ============================
        private Track GetLiveNewsTrack()
        {
            // The playlist entry from a folder called "news" serves only to find the folder on
            // disk; the file played is the first audio file found there, which can differ from
            // that entry.
            var entry = playlist.FirstOrDefault(t =>
                t.FolderName.Equals("news", StringComparison.OrdinalIgnoreCase));
            if (entry == null)
                return null;

            var folder = Path.GetDirectoryName(entry.FilePath);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return null;

            // Only .mp3, .wav, .wma and .mpeg files qualify; Directory.GetFiles gives no fixed
            // order, so with several files the choice is not defined.
            var validFile = Directory.GetFiles(folder)
                .FirstOrDefault(f =>
                    f.EndsWith(".mp3", StringComparison.OrdinalIgnoreCase) ||
                    f.EndsWith(".wav", StringComparison.OrdinalIgnoreCase) ||
                    f.EndsWith(".wma", StringComparison.OrdinalIgnoreCase) ||
                    f.EndsWith(".mpeg", StringComparison.OrdinalIgnoreCase)
                );

            if (validFile == null)
                return null;

            return new Track(validFile);
        }

        public void ExternalStart()
        {
            // Called from other threads; BeginInvoke queues the start on the UI thread and returns
            // without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ExternalStart));
                return;
            }
            BtnStartAutoDJ_Click(BtnStartAutoDJ, EventArgs.Empty);
        }

        public List<string> ExternalGetNextSchedulerItems()
        {
            if (InvokeRequired)
                return (List<string>)Invoke(new Func<List<string>>(ExternalGetNextSchedulerItems));
            // Reads the queue front to back without removing anything; Take stops at 20 entries
            // or at the end of a shorter queue.
            return scheduler.Take(20).Select(t => $"{t.FolderName} - {t.Artist} - {t.Title}").ToList();
        }

        public void ExternalStop()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ExternalStop));
                return;
            }
            BtnStop_Click(BtnStop, EventArgs.Empty);
        }

        public void ExternalNext()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ExternalNext));
                return;
            }
            BtnNextTrack_Click(BtnNextTrack, EventArgs.Empty);
        }

        public bool ExternalIsRunning()
        {
            // Invoke blocks until the UI thread has read the flag, so the caller gets the value it
            // returns.
            if (InvokeRequired)
                return (bool)Invoke(new Func<bool>(ExternalIsRunning));
            return autoDjRunning;
        }

        public string ExternalGetPlayMode()
        {
            // Live stream takes precedence: it reports "live" even while the AutoDJ flag is set.
            if (liveStreamActive)
                return "live";
            return autoDjRunning ? "autodj" : "stopped";
        }

        public void ExternalUpdateScheduler()
        {
            if (InvokeRequired)
            {
                // Uses Invoke rather than BeginInvoke, so the caller waits until the schedule
                // update button has run.
                Invoke(new Action(ExternalUpdateScheduler));
                return;
            }
            BtnUpdateSchedule_Click(BtnUpdateSchedule, EventArgs.Empty);
        }

        public string ExternalNowPlaying()
        {
            // Priority order: stream title, then the current song in speeltnu, then a dash when
            // nothing is known.
            if (liveStreamActive)
                return PlayNowStream;
            if (!string.IsNullOrWhiteSpace(speeltnu))
                return speeltnu;
            return "—";
        }

        private void UpdateNowPlayingFile()
        {
            try
            {
                // The whole file is replaced on each call, so it only ever holds the latest title;
                // write errors are ignored.
                File.WriteAllText(_nowPlayingFile, ExternalNowPlaying());
            }
            catch
            {
            }
        }

        private void RegisterArtistUse(string artist)
        {
            if (string.IsNullOrWhiteSpace(artist))
                return;

            // Sliding window of recent artists: with ArtistDistance 3, the sequence A, B, C, D
            // leaves B, C, D.
            recentArtists.Enqueue(artist);

            // Alleen laatste N artiesten bewaren
            while (recentArtists.Count > ArtistDistance)
            {
                recentArtists.Dequeue();
            }
        }


        public static void RestoreSleep()
        {
            // ES_CONTINUOUS alone clears the earlier keep-awake request, so Windows may sleep or
            // turn the display off again.
            SetThreadExecutionState(ES_CONTINUOUS);
        }


        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SetThreadExecutionState(ES_CONTINUOUS);
        }
   

        private void MainForm_Load(object sender, EventArgs e)
        {

           // Keeps system and display awake for the whole session until MainForm_FormClosing
           // clears it.
           PreventSleep();

            // Uren van de planner vullen
            for (int hour = 0; hour < 24; hour++)
            {
                // Adds 24 entries from "00:00" to "23:00", all checked at first.
                clbUren.Items.Add(hour.ToString("D2") + ":00", true);
            }

            chkSlimAanvullen.Checked = database.GetSlimAanvullen();

            var (reclameVoor, reclameNa) = database.GetBlokInstellingen();
            numReclameVoor.Value = reclameVoor;
            numReclameNa.Value = reclameNa;

            var (nieuwsMap, outputMap) = database.GetMappen();
            txtNieuwsMap.Text = nieuwsMap;
            txtOutputMap.Text = outputMap;

            var jingles = database.GetJingles();
            // The jingle tuple comes in path and enabled pairs: start, before news, after news and
            // end.
            txtBeginJingle.Text = jingles.BeginFile;
            chkBeginJingle.Checked = jingles.BeginChecked;
            txtVoorNieuwsJingle.Text = jingles.VoorFile;
            chkVoorNieuwsJingle.Checked = jingles.VoorChecked;
            txtNaNieuwsJingle.Text = jingles.NaFile;
            chkNaNieuwsJingle.Checked = jingles.NaChecked;
            txtEindJingle.Text = jingles.EindFile;
            chkEindJingle.Checked = jingles.EindChecked;

            // Planner aan/uit ophalen en toepassen
            bool enabled = database.GetPlannerEnabled();
            UpdatePlannerButton(enabled);



            ApplyLanguage();
        }

        public static void PreventSleep()
        {
            // ES_CONTINUOUS makes the system and display requirements last until they are cleared,
            // not just until the next idle check.
            SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);
        }


        public void ExternalStartLiveStream()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ExternalStartLiveStream));
                return;
            }
            button2_Click(button2, EventArgs.Empty);
        }

        public void ExternalStopLiveStream()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ExternalStopLiveStream));
                return;
            }
            Stplive_Click(BtnStop, EventArgs.Empty);
        }



        private async void button2_Click(object sender, EventArgs e)
        {
            // Checks run in order: empty URL, then format; each failure logs, shows a message and
            // leaves AutoDJ playing.
            if (string.IsNullOrWhiteSpace(liveStreamUrl))
            {
                Logger.Log("Url stream", "URL is empty", "URL is leeg");
                ShowMessage("URL is leeg", "URL is empty", "Url stream");
                return;
            }

            if (!IsValidUrl(liveStreamUrl))
            {
                Logger.Log("Url stream", "Invalid URL format", "Ongeldig URL formaat");
                ShowMessage("Ongeldig URL formaat", "Invalid URL format", "Url stream");
                return;
            }

            ShowMessage("Verbinden met: " + liveStreamUrl, "Connect with: " + liveStreamUrl, "Url stream");

            // AutoDJ is stopped first so the stream does not play on top of it.
            BtnStop_Click(BtnStop, EventArgs.Empty);

            StartLiveStream(liveStreamUrl);


        }

        private bool IsValidUrl(string url)
        {
            // Only absolute http or https URLs pass; a relative path or another scheme is
            // rejected.
            return Uri.TryCreate(url, UriKind.Absolute, out var uri)
                   && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        private async Task<bool> UrlExistsAsync(string url)
        {
            try
            {
                // Sends a HEAD request; any exception, such as a DNS or connection failure, counts
                // as not existing, as does a non-success status.
                using var client = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Head, url);
                var response = await client.SendAsync(request);
                return response.IsSuccessStatusCode;
            }
            catch
            {
                return false;
            }
        }

        private void Stplive_Click(object sender, EventArgs e)
        {
            // News read over the live stream is stopped too, so it does not keep playing after the
            // switch back.
            if (newsActive)
            {
                newsActive = false;
                newsPlayer.Stop();

            }

            // livestream stoppen
            StopLiveStream();

            // AutoDJ hervatten
            ExternalStart();
        }

        public void NotifyLiveAudio()
        {
                // Green means audio is arriving; AdTimer_Tick reads this colour back to detect
                // silence.
                panel1.BackColor = Color.GreenYellow;

                // Both the audio and no-audio notices update this time, so it records the last
                // notice of either kind.
                liveLastAudioTime = DateTime.Now;
        }

        public void NotifyNoLiveAudio()
        {


                // Dark red marks silence; while AutoDJ is stopped and the stream runs,
                // AdTimer_Tick logs a warning for it.
                panel1.BackColor = Color.DarkRed;

                liveLastAudioTime = DateTime.Now;
        }

        public void NotifyLiveRead()
        {
        }

        private void LiveStream_MetadataReceived(string title)
        {
            if (InvokeRequired)
            {
                // Metadata comes from the stream's thread, so the update is moved to the UI
                // thread.
                BeginInvoke(new Action<string>(LiveStream_MetadataReceived), title);
                return;
            }

            // Schrijf naar NowPlaying.txt
            WriteStreamTitleToNowPlayingFile(title);

            // The file gets the bare title, while ExternalNowPlaying returns it with the "(Stream)
            // " prefix.
            PlayNowStream = "(Stream) " + title;
        }

        private void LiveStream_ErrorTriggered()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(LiveStream_ErrorTriggered));
                return;
            }

            // On a stream error playback falls back to AutoDJ.
            StopLiveStream();
            ExternalStart();
        }

    

        private void WriteStreamTitleToNowPlayingFile(string streamTitle)
        {
            try
            {
                // Writes the stream title as given, with no prefix; write errors are ignored.
                File.WriteAllText(_nowPlayingFile, streamTitle);
            }
            catch { }
        }
       
        private void OutputMeter_StreamVolume(object sender, StreamVolumeEventArgs e)
        {
            // --- LINKER KANAAL ---
            float rawLeft = e.MaxSampleValues[0];

            // Instant attack and slow release: a louder peak is taken at once, otherwise the level
            // shrinks by 8% per event, so 0.50 becomes 0.46 on the next event without new peaks.
            if (rawLeft > vuLeftSmoothed)
                vuLeftSmoothed = rawLeft;
            else
                vuLeftSmoothed *= 0.92f;

            vuLeft = vuLeftSmoothed;

            // --- RECHTER KANAAL ---
            float rawRight = e.MaxSampleValues[1];

            if (rawRight > vuRightSmoothed)
                vuRightSmoothed = rawRight;
            else
                vuRightSmoothed *= 0.92f;

            vuRight = vuRightSmoothed;

            // --- PEAK-LED LINKS ---
            int ledLeft = Math.Clamp((int)(vuLeft * 80f), 0, 79);
            // The peak marker jumps up at once and holds for 200 ms, then drops one block per
            // meter event until a louder peak arrives or it reaches 0.
            if (ledLeft > peakLedLeft)
            {
                peakLedLeft = ledLeft;
                peakLedLeftTime = DateTime.Now;
            }
            else if ((DateTime.Now - peakLedLeftTime).TotalMilliseconds > 200)
            {
                peakLedLeft = Math.Max(peakLedLeft - 1, 0);
            }

            // --- PEAK-LED RECHTS ---
            int ledRight = Math.Clamp((int)(vuRight * 80f), 0, 79);
            if (ledRight > peakLedRight)
            {
                peakLedRight = ledRight;
                peakLedRightTime = DateTime.Now;
            }
            else if ((DateTime.Now - peakLedRightTime).TotalMilliseconds > 200)
            {
                peakLedRight = Math.Max(peakLedRight - 1, 0);
            }

            // --- CLIP-LEDS ---
            int totalBlocks = 80;

            // The level is multiplied by vuGain, as in the paint handlers; with gain 1.0 a level of
            // 0.9 gives block 72 and lights the clip LED.
            int filledLeftFinal = Math.Clamp((int)(vuLeft * vuGain * totalBlocks), 0, totalBlocks - 1);
            int filledRightFinal = Math.Clamp((int)(vuRight * vuGain * totalBlocks), 0, totalBlocks - 1);

            panelClipLeft.BackColor = (filledLeftFinal >= 72) ? Color.Red : Color.DarkRed;
            panelClipRight.BackColor = (filledRightFinal >= 72) ? Color.Red : Color.DarkRed;
            // ⭐ Werkelijke maximale piek (continu)
            lastAudioLevel = Math.Max(e.MaxSampleValues[0], e.MaxSampleValues[1]);

        }

        private void PanelVuLeft_Paint(object sender, PaintEventArgs e)
        {
            int totalBlocks = 80;
            int width = panelVuLeft.Width;
            int height = panelVuLeft.Height;
            // Integer division, so pixels left over on the right stay black.
            int blockWidth = width / totalBlocks;

            // The clamp goes up to 80, so a level at or above 1.0 after gain lights every block.
            int filledLeftFinal =
                Math.Clamp((int)(vuLeft * vuGain * totalBlocks), 0, totalBlocks);

            e.Graphics.Clear(Color.Black);

            for (int i = 0; i < totalBlocks; i++)
            {
                Color c;

                if (i < filledLeftFinal)
                {
                    // Colour bands by position: blocks 0–47 green, 48–63 yellow, 64–71 orange,
                    // 72–79 red; unlit blocks are dark grey.
                    if (i >= 72) c = Color.Red;
                    else if (i >= 64) c = Color.Orange;
                    else if (i >= 48) c = Color.Yellow;
                    else c = Color.Lime;
                }
                else
                {
                    c = Color.FromArgb(40, 40, 40);
                }

                int x = i * blockWidth;

                using (Brush b = new SolidBrush(c))
                    e.Graphics.FillRectangle(b, x + 1, 2, blockWidth - 2, height - 4);
            }

            // ⭐ PEAK-LED
            if (peakLedLeft >= 0 && peakLedLeft < totalBlocks)
            {
                // The peak is a 3-pixel red bar at the left edge of its block, drawn over the bar.
                int px = peakLedLeft * blockWidth;
                e.Graphics.FillRectangle(Brushes.Red, px, 2, 3, height - 4);
            }
        }

        private void PanelVuRight_Paint(object sender, PaintEventArgs e)
        {
            int totalBlocks = 80;
            int width = panelVuRight.Width;
            int height = panelVuRight.Height;
            int blockWidth = width / totalBlocks;

            // Same scaling and colour bands as the left meter, using the right channel and its
            // peak.
            int filledRightFinal =
                Math.Clamp((int)(vuRight * vuGain * totalBlocks), 0, totalBlocks);

            e.Graphics.Clear(Color.Black);

            for (int i = 0; i < totalBlocks; i++)
            {
                Color c;

                if (i < filledRightFinal)
                {
                    if (i >= 72) c = Color.Red;
                    else if (i >= 64) c = Color.Orange;
                    else if (i >= 48) c = Color.Yellow;
                    else c = Color.Lime;
                }
                else
                {
                    c = Color.FromArgb(40, 40, 40);
                }

                int x = i * blockWidth;

                using (Brush b = new SolidBrush(c))
                    e.Graphics.FillRectangle(b, x + 1, 2, blockWidth - 2, height - 4);
            }

            // ⭐ PEAK-LED rechts
            if (peakLedRight >= 0 && peakLedRight < totalBlocks)
            {
                int px = peakLedRight * blockWidth;
                e.Graphics.FillRectangle(Brushes.Red, px, 2, 3, height - 4);
            }
        }

        private void btnAdvertisement_Click(object sender, EventArgs e)
        {
            // Without a loaded state there is no advert list to edit.
            if (lastLoadedState == null)
            {
                MessageBox.Show(
                    T("No project or state has been loaded yet.", "NoProjectLoaded"),
                    T("Info", "Info"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
                return;
            }

      

            // Show does not wait for the form to close, so the steps below run right after it
            // opens, with the list as it is at that moment.
            new AdvertisementForm(lastLoadedState.Advertisements)
            {
                Owner = this
            }.Show();

            SaveState();
            RebuildAdRuntimeList();
            SaveState();
            RebuildAdRuntimeList();

            RemoveDeletedAdvertisementsFromScheduler();
        }


        //  Herbouwt de interne lijst met actieve advertenties
        public void RebuildAdRuntimeList()
        {
            // Rebuilt from scratch, so disabled or removed adverts drop out and each enabled
            // advert appears once.
            adRuntimeList.Clear();

            foreach (var ad in lastLoadedState.Advertisements)
            {
                if (ad.Enabled)
                {
                    adRuntimeList.Add(new AdRuntime
                    {
                        Item = ad,
                        NextTime = ad.NextPlayTime
                    });
                }
            }
        }

        public void RemoveDeletedAdvertisementsFromScheduler()
        {
            // Without a loaded state or advert list the queue is left as it is.
            if (lastLoadedState?.Advertisements == null)
                return;

            var validAdFiles = lastLoadedState.Advertisements
                .Select(a => a.FilePath)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            bool changed = false;
            var newScheduler = new List<Track>();

            foreach (var track in scheduler)
            {
                bool isAd = queuedAdFiles.Contains(track.FilePath);

                if (isAd && !validAdFiles.Contains(track.FilePath))
                {
                    // Deze advertentie is verwijderd → niet meer in scheduler houden
                    changed = true;
                    continue;
                }

                newScheduler.Add(track);
            }

            // The queue and ListView are rebuilt only when a track was dropped.
            if (!changed)
                return;

            scheduler = new Queue<Track>(newScheduler);

            // ListView opnieuw opbouwen
            lvSchedule.Items.Clear();
            foreach (var t in scheduler)
                lvSchedule.Items.Add(CreateScheduleItem(t));
        }




        private void AdTimer_Tick(object sender, EventArgs e)
        {

            // With AutoDJ stopped no adverts are scheduled; the tick only checks for silence on a
            // running stream.
            if (!autoDjRunning)
            {
                // Als de stream toch doorloopt zonder audio → waarschuwen
                if (panel1.BackColor == Color.DarkRed && liveStreamActive)
                {
                    Logger.Log("WARN", "Silence detection", "Stilte detectie ");
                }

                return;
            }

            DateTime now = DateTime.Now;

            // --- Advertenties ---
            foreach (var ad in adRuntimeList.ToList())
            {
                if (!ad.Item.Enabled)
                    continue;

                // Plan-moment bereikt?
                if (DateTime.Now.Minute == ad.Item.IntervalMinutes % 60)
                {
                    // Uurfilter
                    if (ad.Item.SelectedHours != null &&
                        ad.Item.SelectedHours.Length == 24)
                    {
                        if (!ad.Item.SelectedHours[DateTime.Now.Hour])
                            continue;
                    }

                    // Dag van de week (0 = maandag)
                    int dag = ((int)DateTime.Now.DayOfWeek + 6) % 7;

                    if (ad.Item.SelectedDays != null &&
                        ad.Item.SelectedDays.Length == 7 &&
                        !ad.Item.SelectedDays[dag])
                    {
                        continue;
                    }

                    // Geplande advertentie → scheduler
                    if (autoDjRunning && !newsPending)
                    {
                        // --- BESCHERMING ---
                        // Als er recent al een advertentie werd ingepland, dan overslaan
                        if (lastAdScheduledTime != DateTime.MinValue)
                        {
                            if ((now - lastAdScheduledTime).TotalMinutes < 1)
                                continue;  // te snel opnieuw plaatsen → overslaan
                        }

                        InsertAdvertisementNext(new Track(ad.Item.FilePath));

                        // Tijdstempel bijwerken
                        lastAdScheduledTime = now;
                        ad.Item.NextPlayTime = DateTime.MinValue;
                        SaveStateSilent();
                    }
                }
            }

            // The planner check runs on every tick while AutoDJ is running, after the adverts.
            ControleerPlannerMoment();
        }



        private void InsertAdvertisementNext(Track adTrack)
        {
            if (adTrack == null)
                return;

            // Als dit bestand al in de scheduler zit → NIET dubbel plaatsen
            if (scheduler.Any(t => t.FilePath.Equals(adTrack.FilePath, StringComparison.OrdinalIgnoreCase)))
                return;

            var list = new List<Track> { adTrack };
            list.AddRange(scheduler);

            // Rebuilt with the advert in front so it plays next; the ListView row goes to position
            // 0 to match.
            scheduler = new Queue<Track>(list);
            lvSchedule.Items.Insert(0, CreateScheduleItem(adTrack));
            queuedAdFiles.Add(adTrack.FilePath);

            lastInsertedWasAdvertisement = true;
        }

        private async void PlayNewsOverLive()
        {
            if (!chkLiveNewsEnabled.Checked)
                return;

            // One news playback at a time; a second call returns at once.
            if (newsActive)
                return;

            // AutoDJ stoppen als hij draait
            if (autoDjRunning)
                BtnStop_Click(BtnStop, EventArgs.Empty);

            // nieuws live bestand
            Track news = GetLiveNewsTrack();
            if (news == null)
                return;

            // Tijd voordat nieuws start
            int preFade = 2000; // liveaudio fadt uit

            // Tijd voordat liveaudio gestopt wordt
            int muteBefore = 1000;

            // Live fadet uit
            var fadeTask = FadeLiveAsync(0f, preFade);

            // Nieuws start voordat de live fade klaar is
            await Task.Delay(preFade - muteBefore);

            // Nieuws starten
            newsPlayer.Play(news.FilePath);

            // Nieuws begint zacht
            newsPlayer.SetVolume(0f);

            newsDuration = newsPlayer.DurationSeconds;
            newsActive = true;

            // Nieuws fadet 1 seconde lang in
            FadeNewsAsync(1.0f, 1000);

            // Wacht tot live fade klaar is
            await fadeTask;
        }


        private async Task FadeNewsAsync(float target, int ms)
        {
            // The fade always starts from 0 whatever the current volume and sets steps + 1 values
            // from 0 to target, waiting ms / steps between them; integer division rounds the wait
            // down.
            int steps = 20;
            int delay = ms / steps;
            float start = 0f;

            for (int i = 0; i <= steps; i++)
            {
                float v = start + (target - start) * i / steps;
                newsPlayer.SetVolume(v);
                await Task.Delay(delay);
            }
        }
        public void LoadWebUsers()
        {

            // A missing file empties the list instead of keeping stale users.
            if (!File.Exists(WebUsersFile))
            {
                WebUsers.Clear();
                return;
            }

            var json = File.ReadAllText(WebUsersFile);
            // A JSON literal null gives an empty list; the list is then cleared and refilled, so
            // the same instance stays in place.
            var list = JsonSerializer.Deserialize<List<WebUser>>(json) ?? new List<WebUser>();

            WebUsers.Clear();
            WebUsers.AddRange(list);
        }

        private void SaveWebUsers()
        {
            // Writes webUsers as indented JSON, replacing the whole file.
            var json = JsonSerializer.Serialize(webUsers, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(WebUsersFile, json);
        }

        private void ChangePic(ChangePicMode mode)
        {
            // Checked before marshalling so no call is queued when the picture box does not exist.
            if (pictureBox1 == null)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(() => ChangePic(mode));
                return;
            }

            // Normal mode shows the "top" image; every other mode shows "topstil".
            if (mode == ChangePicMode.Normal)
            {
                pictureBox1.Image = RadioMixerAutomation.Properties.Resources.top;
                pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            }
            else
            {
                pictureBox1.Image = RadioMixerAutomation.Properties.Resources.topstil;
                pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            }
        }

        private void rbDutch_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on the button being cleared as well as the one being set, so a
            // language switch runs ApplyLanguage twice.
            ApplyLanguage();
        }

        private void rbEnglish_CheckedChanged(object sender, EventArgs e)
        {
            ApplyLanguage();
        }
    }
}
