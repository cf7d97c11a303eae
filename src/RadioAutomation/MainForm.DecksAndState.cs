/*
 * The main form's library search and refresh, folder rules, the deck handling that PlayNextAsync
 * leans on (stop, crossfade, deck states and labels, the effective end of a track), loading the
 * saved state, and the UI timer. Five times a second the timer updates the decks' times and
 * progress, starts the automatic crossfade when the active deck nears the end of its last sound,
 * runs the hourly news (AutoDJ) and the news over a live stream, falls back from a silent live
 * stream to AutoDJ, and restarts playback when no deck has moved for a while.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using NAudio.Wave;
using RadioAutomation.Audio;
using RadioAutomation.Models;

namespace RadioAutomation
{
    public partial class MainForm : Form
    {
        // =====================================================
        // LIBRARY
        // =====================================================

        /// <summary>
        /// Shows the library tracks whose title holds the search text, ignoring case; with the
        /// boxes ticked the artist and the folder count too. An empty text shows the whole library.
        /// </summary>
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            string text = txtSearch.Text.Trim();
            if (text.Length == 0)
            {
                FillTracksListView(playlist);
                return;
            }

            bool Holds(string value) => value != null && value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;

            FillTracksListView(playlist.Where(t =>
                Holds(t.Title) ||
                (chkArtist.Checked && Holds(t.Artist)) ||
                (chkFolder.Checked && Holds(t.FolderName))).ToList());
        }

        /// <summary>
        /// The audio files a folder scan takes into the library, compared after `ToLower`.
        /// </summary>
        private static readonly string[] LibraryExtensions = { ".mp3", ".wav", ".wma", ".flac", ".mpeg" };

        /// <summary>
        /// Adds the audio files that appeared in the library's folders since they were added.
        /// </summary>
        private void BtnRefreshFiles_Click(object sender, EventArgs e)
        {
            var folders = playlist
                .Select(t => Path.GetDirectoryName(t.FilePath))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Where(Directory.Exists)
                .ToList();

            foreach (var folder in folders)
            {
                foreach (var file in Directory.GetFiles(folder)
                             .Where(f => LibraryExtensions.Contains(Path.GetExtension(f).ToLower())))
                {
                    AddTrackIfNew(file);
                }
            }

            SortPlaylist();
            FillTracksListView(playlist);
            UpdateCounters();
        }

        /// <summary>
        /// Queues the double-clicked library track at the end of the schedule.
        /// </summary>
        private void LvTracks_DoubleClick(object sender, EventArgs e)
        {
            if (lvTracks.SelectedItems.Count == 0 || lvTracks.SelectedItems[0].Tag is not Track track)
                return;

            if (IsRefusedFromLibrary(track))
                return;

            scheduler.Enqueue(track);
            AddScheduleItem(track);
            UpdateCounters();
        }

        // =====================================================
        // FOLDER RULES
        // =====================================================

        /// <summary>
        /// A new folder starts with weight 10 and no spacing, so all folders weigh the same until
        /// the user sets them.
        /// </summary>
        private void EnsureFolderRule(string folderName)
        {
            if (folderRules.ContainsKey(folderName))
                return;

            folderRules[folderName] = new FolderRule { FolderName = folderName, Percent = 10, MinDistance = 0 };
            RefreshFolderRulesGrid();
        }

        private void BtnRemoveFolder_Click(object sender, EventArgs e)
        {
            if (dgvFolderRules.CurrentRow?.DataBoundItem is not FolderRule rule)
                return;

            folderRules.Remove(rule.FolderName);
            RefreshFolderRulesGrid();
        }

        private void DgvFolderRules_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvFolderRules.IsCurrentCellDirty)
                dgvFolderRules.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void DgvFolderRules_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || dgvFolderRules.Rows[e.RowIndex].DataBoundItem is not FolderRule rule)
                return;

            folderRules[rule.FolderName] = rule;
        }

        // =====================================================
        // SCHEDULE
        // =====================================================

        private ListViewItem CreateScheduleItem(Track track)
        {
            var item = new ListViewItem(track.Title);
            item.SubItems.Add(track.Artist);
            item.SubItems.Add(track.FolderName);
            item.Tag = track;
            return item;
        }

        private void RemoveFirstScheduleItemSafe()
        {
            if (lvSchedule.Items.Count > 0)
                lvSchedule.Items.RemoveAt(0);
        }

        /// <summary>
        /// Takes a missing or unplayable file out of the queue, the schedule view, the library and
        /// the library view.
        /// </summary>
        private void RemoveTrackEverywhere(Track track)
        {
            string path = track.FilePath;
            scheduler = new Queue<Track>(scheduler.Where(t => t.FilePath != path));
            playlist.RemoveAll(t => t.FilePath == path);

            foreach (var list in new[] { lvSchedule, lvTracks })
            {
                foreach (var item in list.Items.Cast<ListViewItem>().Where(i => (i.Tag as Track)?.FilePath == path).ToList())
                    list.Items.Remove(item);
            }

            UpdateCounters();
        }

        private void RegisterFolderUse(string folderName)
        {
            recentFolders.Enqueue(folderName);

            while (recentFolders.Count > MAX_RECENT_FOLDERS)
                recentFolders.Dequeue();
        }

        /// <summary>
        /// A track is an advertisement when its file is one of the advertisement window's files.
        /// </summary>
        private bool IsAdvertisement(Track track)
        {
            return lastLoadedState?.Advertisements?.Any(a =>
                string.Equals(a.FilePath, track.FilePath, StringComparison.OrdinalIgnoreCase)) == true;
        }

        // =====================================================
        // DECKS
        // =====================================================

        /// <summary>
        /// The hard stop: both decks silent at once, AutoDJ off, deck labels back to stopped.
        /// </summary>
        private void BtnStop_Click(object sender, EventArgs e)
        {
            hardStopInProgress = true;
            try
            {
                player1.Stop();
                player2.Stop();
                autoDjRunning = false;
                autoFadeTriggered = false;
            }
            finally
            {
                hardStopInProgress = false;
            }

            lblPlayer1Track.Text = "Player 1: Stopped";
            lblPlayer2Track.Text = "Player 2: Stopped";
            foreach (var label in new[] { lblPlayer1Track, lblPlayer2Track })
                label.BackColor = Color.White;
            panelPlayer1.BackColor = Color.Empty;
            panelPlayer2.BackColor = Color.Empty;

            UpdateCounters();
        }

        private void StopAutoDjWithError()
        {
            BtnStop_Click(BtnStop, EventArgs.Empty);
            SystemSounds.Beep.Play();
            lblStatus.ForeColor = Color.Red;
            ShowMessage(
                "AutoDJ gestopt: te veel ontbrekende bestanden.",
                "AutoDJ stopped: too many missing files.",
                "Error");
        }

        /// <summary>
        /// Both decks glide over ms, one up to full volume and one down to silence; then the silent
        /// deck stops.
        /// </summary>
        private async Task CrossFadeAsync(AudioEngine from, AudioEngine to, int ms)
        {
            to.SetVolume(1f, ms);
            from.SetVolume(0f, ms);
            await Task.Delay(ms);
            from.Stop();
        }

        private void SetPlayerState(AudioEngine engine, string state)
        {
            Color color = state == "playing" ? Color.LightGreen : Color.Orange;
            if (engine == player1)
            {
                panelPlayer1.BackColor = color;
                lblPlayer1Track.BackColor = color;
            }
            else
            {
                panelPlayer2.BackColor = color;
                lblPlayer2Track.BackColor = color;
            }
        }

        /// <summary>
        /// Shows the track on the active deck and makes it what /nowplaying and NowPlaying.txt
        /// report.
        /// </summary>
        private void UpdateLabels(Track track)
        {
            speeltnu = string.IsNullOrWhiteSpace(track.Artist) ? track.Title : track.Artist + " - " + track.Title;

            if (activePlayer == player1)
                lblPlayer1Track.Text = "Player 1: " + speeltnu;
            else
                lblPlayer2Track.Text = "Player 2: " + speeltnu;

            UpdateNowPlayingFile();
        }

        /// <summary>
        /// The time of the last sample above the silence threshold, found in the last 30 seconds
        /// of the file, so the next track need not wait for trailing silence. Falls back to the
        /// duration when the file can't be read.
        /// </summary>
        private double GetEffectiveEndTime(string path, double durationSeconds)
        {
            try
            {
                using var reader = new MediaFoundationReader(path);
                double from = Math.Max(0, durationSeconds - 30);
                reader.CurrentTime = TimeSpan.FromSeconds(from);

                var samples = reader.ToSampleProvider();
                int channels = samples.WaveFormat.Channels;
                var buffer = new float[samples.WaveFormat.SampleRate * channels];
                long index = 0;
                long lastLoud = -1;
                int read;

                while ((read = samples.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < read; i++)
                    {
                        if (Math.Abs(buffer[i]) > silenceThresholdLinear)
                            lastLoud = index + i;
                    }
                    index += read;
                }

                if (lastLoud < 0)
                    return from > 0 ? from : durationSeconds;

                return from + (double)(lastLoud / channels + 1) / samples.WaveFormat.SampleRate;
            }
            catch
            {
                return durationSeconds;
            }
        }

        // =====================================================
        // STATE
        // =====================================================

        /// <summary>
        /// Reads radio_state.json, or its backup when that is missing or unreadable, and puts it
        /// on the form. Without either file the form keeps its defaults and a fresh state.
        /// </summary>
        private void LoadState()
        {
            RadioState state = ReadStateFile(STATE_FILE) ?? ReadStateFile(BACKUP_FILE);
            lastLoadedState = state ?? new RadioState();

            if (state != null)
            {
                playlist.Clear();
                playlist.AddRange(state.Playlist);
                scheduler = new Queue<Track>(state.Scheduler);

                folderRules.Clear();
                foreach (var rule in state.FolderRules)
                    folderRules[rule.FolderName] = rule;

                nudFadeTime.Value = state.FadeTimeSeconds;
                nudMinIntervalHours.Value = (decimal)state.MinIntervalHours;
                nudJingleInterval.Value = state.JingleInterval;
                nudJingleFade.Value = state.JingleFadeSeconds;
                nudLimiterMax.Value = state.LimiterMax;
                nudLimiterBoost.Value = state.LimiterBoost;
                nudJingleLimiterMax.Value = state.JingleLimiterMax;
                nudJingleLimiterBoost.Value = state.JingleLimiterBoost;
                numericSilenceDb.Value = state.SilenceThresholdDb;
                nudAutoSaveMinutes.Value = state.AutoSaveMinutes;
                nudArtistDistance.Value = state.ArtistDistance;

                chkNewsEnabled.Checked = state.NewsEnabled;
                chkLiveNewsEnabled.Checked = state.LiveNewsEnabled;
                liveStreamUrl = state.LiveStreamUrl ?? "";

                if (state.Language == "en")
                    rbEnglish.Checked = true;
                else
                    rbDutch.Checked = true;

                cmbAudioDevice.SelectedItem = cmbAudioDevice.Items.Cast<AudioDeviceItem>()
                    .FirstOrDefault(d => d.DeviceNumber == state.AudioDeviceNumber) ?? cmbAudioDevice.SelectedItem;
            }

            btnAdvertisement.Enabled = true;

            FillTracksListView(playlist);
            RebuildScheduleListView();
            RefreshFolderRulesGrid();
            RebuildAdRuntimeList();
            UpdateCounters();
        }

        private static RadioState ReadStateFile(string path)
        {
            try
            {
                return File.Exists(path)
                    ? JsonSerializer.Deserialize<RadioState>(File.ReadAllText(path))
                    : null;
            }
            catch
            {
                return null;
            }
        }

        private void ApplyMasterState()
        {
            masterProcessor.MasterVolume = lastLoadedState.MasterVolume;
            masterProcessor.LimiterEnabled = lastLoadedState.MasterLimiterEnabled;
            masterProcessor.LimiterThreshold = lastLoadedState.MasterLimiterThreshold;
            masterProcessor.LimiterMakeUpGain = lastLoadedState.MasterLimiterGain;
            masterProcessor.DeEsser.Enabled = lastLoadedState.DeEsserEnabled;
            masterProcessor.DeEsser.Threshold = lastLoadedState.DeEsserThreshold;
            masterProcessor.DeEsser.Reduction = lastLoadedState.DeEsserReduction;
        }

        // =====================================================
        // UI TIMER
        // =====================================================

        private void UiTimer_Tick(object sender, EventArgs e)
        {
            ShowDeckTime(player1, lblPlayer1Time, pbPlayer1);
            ShowDeckTime(player2, lblPlayer2Time, pbPlayer2);

            // Automatic crossfade: the next track starts one fade before the end of the last sound.
            if (autoDjRunning && !isTransitioning && !autoFadeTriggered && activePlayer.IsPlaying &&
                activePlayer.PositionSeconds >= currentEffectiveEndTime - currentActiveFadeMs / 1000.0)
            {
                autoFadeTriggered = true;
                _ = PlayNextAsync();
            }

            HandleTopOfHour();

            // News over the live stream, once at the top of each hour.
            if (!IsTopOfHour())
            {
                liveHourTriggered = false;
            }
            else if (liveStreamActive && liveNewsEnabled && !liveHourTriggered && lastNewsHour != DateTime.Now.Hour)
            {
                liveHourTriggered = true;
                lastNewsHour = DateTime.Now.Hour;
                PlayNewsOverLive();
            }

            if (newsActive && (!newsPlayer.IsPlaying || newsPlayer.PositionSeconds >= newsDuration))
            {
                newsActive = false;
                newsPlayer.Stop();
                _ = FadeLiveAsync(1f, 2000);
            }

            if (liveStreamActive && !newsActive && liveStream.IsSilentTooLong())
            {
                Logger.Log("LIVE", "Live stream silent too long, back to AutoDJ", "Live stream te lang stil, terug naar AutoDJ");
                StopLiveStream();
            }

            WatchPlayback();
        }

        private static void ShowDeckTime(AudioEngine engine, Label time, ProgressBar progress)
        {
            if (!engine.IsPlaying || engine.DurationSeconds <= 0)
            {
                time.Text = "--:--";
                progress.Value = 0;
                return;
            }

            var position = TimeSpan.FromSeconds(engine.PositionSeconds);
            var duration = TimeSpan.FromSeconds(engine.DurationSeconds);
            time.Text = $"{position:mm\\:ss} / {duration:mm\\:ss}";
            progress.Value = (int)Math.Clamp(engine.PositionSeconds / engine.DurationSeconds * 100, 0, 100);
        }

        /// <summary>
        /// While AutoDJ runs, a stretch of NO_PLAYBACK_TIMEOUT_SECONDS in which neither deck moves
        /// starts the next track.
        /// </summary>
        private void WatchPlayback()
        {
            double pos1 = player1.PositionSeconds;
            double pos2 = player2.PositionSeconds;
            bool moving = pos1 != lastPlayer1Pos || pos2 != lastPlayer2Pos;
            lastPlayer1Pos = pos1;
            lastPlayer2Pos = pos2;

            if (!autoDjRunning || isTransitioning || moving)
            {
                noPlaybackSince = DateTime.MinValue;
                return;
            }

            if (noPlaybackSince == DateTime.MinValue)
            {
                noPlaybackSince = DateTime.Now;
            }
            else if ((DateTime.Now - noPlaybackSince).TotalSeconds > NO_PLAYBACK_TIMEOUT_SECONDS)
            {
                Logger.Log("Warn", "No playback, starting the next track", "Geen weergave, volgende nummer gestart");
                noPlaybackSince = DateTime.MinValue;
                _ = PlayNextAsync();
            }
        }
    }
}
