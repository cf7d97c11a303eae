/*
 * Runs the operator side of the automation and moves data through one shared queue: `playlist`
 * holds the library, `scheduler` holds the pending play order, and `lvSchedule` shows that queue
 * to the operator. `GenerateScheduler` fills the queue by weighted folder choice with spacing
 * checks and periodic jingles. Drag and drop edits the list view, and the view order is copied
 * back into the queue only while AutoDJ is stopped. `PlayNextAsync` takes entries off the queue
 * and crossfades between `activePlayer` and `idlePlayer`, guarded by the `isTransitioning`,
 * `ignorePlaybackEnded` and `autoFadeTriggered` flags. `SaveState` writes settings, queue and
 * folder rules to JSON, with the equalizer stored in a separate file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NAudio.Dsp;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using RadioAutomation.Audio;
using Timer = System.Windows.Forms.Timer;
using Track = RadioAutomation.Models.Track;

namespace RadioAutomation
{
    public partial class MainForm : Form
    {

        // =====================================================
        // DRAG & DROP
        // =====================================================

        private void LvSchedule_DragDrop(object sender, DragEventArgs e)
        {
            // Both lists drag the `ListViewItem` itself, so the item's owning `ListView` later
            // decides whether this is an internal move or an insert from the library.
            if (!e.Data.GetDataPresent(typeof(ListViewItem)))
                return;

            ListViewItem movedItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
            // A row without a `Track` tag cannot be scheduled, so the drop is ignored.
            Track? track = movedItem.Tag as Track;
            if (track == null)
                return;

            // `e.X`/`e.Y` are screen coordinates. Dropping on empty space below the rows makes
            // `GetItemAt` return null, and the target becomes `Count` (append). Example: with 5
            // rows, a drop under the last row gives `targetIndex` 5.
            Point clientPoint = lvSchedule.PointToClient(new Point(e.X, e.Y));
            int targetIndex = lvSchedule.GetItemAt(clientPoint.X, clientPoint.Y)?.Index
                              ?? lvSchedule.Items.Count;

            // The leading rows up to `protectedIndex` are off limits. The first check refuses
            // drops that land above them, and the second refuses dragging a row that itself sits
            // inside that range.
            int protectedIndex = GetProtectedSchedulerIndex();

            // Niet voor huidige / volgende nummer
            if (targetIndex < protectedIndex)
            {
                // Passes the Dutch text, the English text and a level, which `ShowMessage` uses to
                // pick the language and tag the log entry.
                ShowMessage(
                    "Je kunt geen nummers verplaatsen vóór het huidige (of al fadende) nummer. Scheduler beschermd",
                    "You cannot move tracks before the current (or fading) track. Scheduler protected.",
                    "Warning"   // toont automatisch [WARN]
                );
                return;
            }

            // Checked after the target test, so a drop that is both above the protected range and
            // on a protected row shows only the first warning. Only schedule rows are protected;
            // a library row's index says nothing about the schedule.
            if (ReferenceEquals(movedItem.ListView, lvSchedule) && movedItem.Index < protectedIndex)
            {
                ShowMessage(
                    "Het huidige of eerstvolgende nummer kan niet worden verplaatst. Scheduler beschermd",
                    "The current or next track cannot be moved. Scheduler protected.",
                    "Warning"
                );
                return;
            }

            // Verplaatsen of toevoegen
            if (ReferenceEquals(movedItem.ListView, lvSchedule))
            {
                // INTERNE verplaatsing
                int oldIndex = movedItem.Index;
                // Dropping a row onto itself changes nothing, so both the view and the queue are
                // left alone.
                if (oldIndex == targetIndex) return;

                // After `RemoveAt` the list is one row shorter, so `Math.Min` clamps a target
                // equal to the old `Count` to the new end. Example: 4 rows, row 1 dropped on empty
                // space gives target 4 and, after removal, `Count` 3, so the row is inserted at 3,
                // the end. Dropped on row 3, it is also inserted at 3, which places it just after
                // the hovered row.
                lvSchedule.Items.RemoveAt(oldIndex);
                lvSchedule.Items.Insert(Math.Min(targetIndex, lvSchedule.Items.Count), movedItem);
            }
            else if (ReferenceEquals(movedItem.ListView, lvTracks))
            {
                // EXTERNE toevoeging uit lvTracks

                if (IsRefusedFromLibrary(track))
                    return;

                // Toevoegen op gewenste plek
                ListViewItem newScheduleItem = CreateScheduleItem(track);
                // `targetIndex` is at most `Count` here (a hovered row index or `Count`), so
                // `Insert` stays in range. Dropping on empty space appends.
                lvSchedule.Items.Insert(targetIndex, newScheduleItem);
            }

            // Scheduler opnieuw opbouwen
            // Maar alleen wijzigen als de AutoDJ NIET draait
            List<Track> orderedPending = lvSchedule.Items
              .Cast<ListViewItem>()
              .Select(i => (Track)i.Tag)
              .ToList();

            // The first `protectedIndex` queue entries are kept from the current queue, and the
            // rest follow the new view order. Example: `protectedIndex` 1, queue [A,B,C], view
            // [A,C,B] gives queue [A,C,B]. While AutoDJ runs, only the view changes.
            if (!autoDjRunning)
            {
                var played = scheduler.Take(protectedIndex).ToList();
                var pending = orderedPending.Skip(protectedIndex).ToList();

                scheduler = new Queue<Models.Track>(played.Concat(pending));
            }
            UpdateCounters();
        }

        /// <summary>
        /// The checks a library track must pass before it joins the schedule, by a drop or a
        /// double-click: not played within `MinIntervalHours`, and not scheduled already. A refusal
        /// is shown to the operator.
        /// </summary>
        private bool IsRefusedFromLibrary(Track track)
        {
            // 24h-slot check
            if (track.LastPlayed is DateTime lastPlayed)
            {
                // Example: last played at 10:00 with `MinIntervalHours` 24 blocks the drop
                // until 10:00 the next day. Only `HH:mm` is shown, so the date is not part of
                // the message.
                if ((DateTime.Now - lastPlayed).TotalHours < MinIntervalHours)
                {
                    DateTime allowedAgain = lastPlayed.AddHours(MinIntervalHours);
                    ShowMessage(
                       $"Dit nummer is recent afgespeeld het kan opnieuw worden ingepland vanaf {allowedAgain:HH:mm}.",
                       $"This song was recently played and can be rescheduled from {allowedAgain:HH:mm}.",
                       "Info"
                    );
                    return true;
                }
            }

            // Dubbelcheck
            if (IsTrackAlreadyScheduled(track))
            {
                // A track may appear only once in the schedule, so a second copy from the
                // library is refused.
                ShowMessage(
                    "Dit nummer staat al in de scheduler.",
                    "This number is already in the scheduler.",
                    "Info"
                );
                return true;
            }

            return false;
        }

        /// <summary>
        /// Logs the message, shows it in the status label, and clears the label after 4 seconds
        /// only if no newer message has replaced it in the meantime.
        /// </summary>
        private async Task ShowMessageInternal(string text, string level)
        {            
            Logger.Log(level + ":", text);
            lblStatus.Text = text;
            await Task.Delay(4000);
            if (lblStatus.Text == text)
                lblStatus.Text = "";
        }

        /// <summary>
        /// `async void` wrapper, so callers continue immediately and never wait out the 4-second
        /// display time.
        /// </summary>
        private async void ShowMessage(string text, string level)
        {            
            await ShowMessageInternal(text, level);
        }

        private async void ShowMessage(string nlText, string enText, string level)
        {
            // English is used only when the English option is checked and an English text exists.
            // Otherwise the Dutch text is shown.
            string output = (rbEnglish.Checked && !string.IsNullOrEmpty(enText))
                            ? enText
                            : nlText;

            await ShowMessageInternal(output, level);
        }



        /// <summary>
        /// Collects the live settings, queue, playlist and folder rules into one `RadioState` and
        /// writes it as indented JSON to both the backup and the state file.
        /// </summary>
        public void SaveState()
        {
            try
            {
                // Ends any cell edit still in progress so typed values reach the bound rule
                // objects before `folderRules` is read below.
                dgvFolderRules.EndEdit();
                dgvFolderRules.CommitEdit(DataGridViewDataErrorContexts.Commit);

                if (dgvFolderRules.DataSource != null)
                {
                    // The binding manager of the bound list also holds uncommitted row edits.
                    // `EndCurrentEdit` flushes them.
                    var cm = dgvFolderRules.BindingContext[dgvFolderRules.DataSource];
                    cm.EndCurrentEdit();
                }

                // --- EQ opslaan ---
                SaveEqOnExit();

                // Schedulerstate blijft exact waar hij nu in de applicatie leeft.
                var state = new Models.RadioState
                {
                    Playlist = playlist.ToList(),          // Playlist blijft letterlijk gelijk

                    // EXACT zoals het geheugen is — geen aanpassing
                    Scheduler = scheduler.ToList(),

                    // Advertenties blijven onveranderd
                    Advertisements = lastLoadedState.Advertisements,

                    LiveStreamUrl = liveStreamUrl,
                    FadeTimeSeconds = (int)nudFadeTime.Value,
                    MinIntervalHours = (double)nudMinIntervalHours.Value,
                    JingleInterval = (int)nudJingleInterval.Value,
                    JingleFadeSeconds = (int)nudJingleFade.Value,
                    AudioDeviceNumber = (cmbAudioDevice.SelectedItem as AudioDeviceItem)?.DeviceNumber ?? -1,
                    LimiterMax = (int)nudLimiterMax.Value,
                    LimiterBoost = (int)nudLimiterBoost.Value,
                    JingleLimiterMax = (int)nudJingleLimiterMax.Value,
                    JingleLimiterBoost = (int)nudJingleLimiterBoost.Value,

                    SilenceThresholdDb = (int)numericSilenceDb.Value,
                    AutoSaveMinutes = (int)nudAutoSaveMinutes.Value,

                    // Masterraffinement
                    MasterVolume = masterProcessor.MasterVolume,
                    MasterLimiterEnabled = masterProcessor.LimiterEnabled,
                    MasterLimiterThreshold = masterProcessor.LimiterThreshold,
                    MasterLimiterGain = masterProcessor.LimiterMakeUpGain,

                    NewsEnabled = NewsEnabled,
                    LiveNewsEnabled = liveNewsEnabled,

                    ArtistDistance = ArtistDistance,

                    DeEsserEnabled = masterProcessor.DeEsser.Enabled,
                    DeEsserThreshold = masterProcessor.DeEsser.Threshold,
                    DeEsserReduction = masterProcessor.DeEsser.Reduction,
                    Language = rbEnglish.Checked ? "en" : "nl",

                    FolderRules = folderRules.Values.Select(r => new Models.FolderRule
                    {
                        FolderName = r.FolderName,
                        Percent = r.Percent,
                        MinDistance = r.MinDistance
                    }).ToList()
                };

                // `WriteIndented` keeps the state file readable for hand inspection.
                var json = System.Text.Json.JsonSerializer.Serialize(
                    state,
                    new System.Text.Json.JsonSerializerOptions { WriteIndented = true });

                // Both files get identical content, with the backup written first.
                File.WriteAllText(BACKUP_FILE, json);
                File.WriteAllText(STATE_FILE, json);
            }
            catch (Exception ex)
            {
                // Failures in committing, serializing or writing are reported as a warning in the
                // status bar instead of being thrown. Equalizer errors never reach here, because
                // `SaveEqOnExit` swallows its own.
                ShowMessage(
                    "Opslaan mislukt.\n\n" + ex.Message,
                    "Error saving.\n\n" + ex.Message,
                    "Warning"

                );
            }
        }


        // -----------------------------------------
        // Equalizer opslaan bij afsluiten
        // -----------------------------------------
        private void SaveEqOnExit()
        {
            // Stores equalizer gains as whole dB and AGC values as integers. The target is saved
            // as a percentage and the speed as a multiple of 0.002. Example: gain 2.0 gives
            // 20·log10(2) = 6.02, stored as 6 dB. An `AdaptSpeed` of 0.01 is stored as 5. Any
            // exception is ignored.
            try
            {
                var eq = new EqPreset
                {
                    Bass = GainToDb(masterProcessor.Equalizer.BassGain),
                    LowMid = GainToDb(masterProcessor.Equalizer.LowMidGain),
                    Mid = GainToDb(masterProcessor.Equalizer.MidGain),
                    HighMid = GainToDb(masterProcessor.Equalizer.HighMidGain),
                    High = GainToDb(masterProcessor.Equalizer.HighGain),
                    AgcEnabled = masterProcessor.Agc.Enabled,
                    AgcTarget = (int)(masterProcessor.Agc.TargetLevel * 100),
                    AgcSpeed = (int)Math.Round(masterProcessor.Agc.AdaptSpeed / 0.002f)
                };

                // The same file next to the executable is read back by `LoadEqOnStartup`.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "last_eq.json");
                EqPresetIO.Save(path, eq);
            }
            catch { }
        }

        // -----------------------------------------
        // Equalizer laden bij opstarten
        // -----------------------------------------
        private void LoadEqOnStartup()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "last_eq.json");
            // Without a saved file the equalizer keeps whatever values it already has.
            if (!File.Exists(path)) return;

            try
            {
                var eq = EqPresetIO.Load(path);
                // Nothing is applied when the processor or its equalizer does not exist yet.
                if (masterProcessor?.Equalizer == null)
                    return;

                // The inverse of `SaveEqOnExit`. A stored 6 dB becomes 10^0.3 ≈ 1.995, so a save
                // and load cycle rounds gains to the nearest whole dB.
                masterProcessor.Equalizer.BassGain = DbToGain(eq.Bass);
                masterProcessor.Equalizer.LowMidGain = DbToGain(eq.LowMid);
                masterProcessor.Equalizer.MidGain = DbToGain(eq.Mid);
                masterProcessor.Equalizer.HighMidGain = DbToGain(eq.HighMid);
                masterProcessor.Equalizer.HighGain = DbToGain(eq.High);

                masterProcessor.Agc.Enabled = eq.AgcEnabled;
                // Percent back to a fraction, for example 80 becomes 0.8, and speed units back to
                // 0.002 steps, for example 5 becomes 0.01.
                masterProcessor.Agc.TargetLevel = eq.AgcTarget / 100f;
                masterProcessor.Agc.AdaptSpeed = eq.AgcSpeed * 0.002f;
            }
            catch { }
        }

        /// <summary>
        /// Converts decibels to linear amplitude: 0 dB gives 1.0 and −6 dB gives about 0.501.
        /// </summary>
        internal static float DbToGain(int db) => (float)Math.Pow(10, db / 20.0);

        /// <summary>
        /// Converts linear amplitude to rounded decibels: 0.5 gives −6.02, stored as −6.
        /// </summary>
        internal static int GainToDb(float gain)
            => (int)Math.Round(20 * Math.Log10(gain));




        /// <summary>
        /// Both lists get the same three columns in the order Title, Artist, Folder, matching the
        /// subitems added for each row.
        /// </summary>
        private void InitListViews()
        {
            lvTracks.Columns.Clear();
            lvTracks.Columns.Add("Titel", 300);//"Title"
            lvTracks.Columns.Add("Artist", 180);//Artiest
            lvTracks.Columns.Add("Folder", 150);//Folder
          

            lvSchedule.Columns.Clear();
            lvSchedule.Columns.Add("Titel", 300);//"Title"
            lvSchedule.Columns.Add("Artist", 180);//Artiest
            lvSchedule.Columns.Add("Folder", 150);//Folder
        }

        private void BtnAddFiles_Click(object sender, EventArgs e)
        {
            // Yes adds single files, No adds a whole folder tree, and Cancel does nothing.
            var result = MessageBox.Show(
                T(
                    "Click Yes to add individual files.\n\nClick No to add a complete folder (including subfolders).",
                    "AddFilesChoiceText"
                ),
                T(
                    "Add files or folder",
                    "AddFilesChoiceTitle"
                ),
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question
            );


            if (result == DialogResult.Cancel)
                return;

            if (result == DialogResult.Yes)
                AddFilesViaOpenFileDialog();
            else
                AddFilesViaFolderDialog();

            // Re-sorts the library and redraws the track list from `playlist`.
            SortPlaylist();
            FillTracksListView(playlist);
            UpdateCounters();
        }

        private void AddFilesViaOpenFileDialog()
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Multiselect = true;
                // The filter lets the operator pick several audio files at once.
                ofd.Filter = "Audio|*.mp3;*.wav;*.wma;*.flac;*.mpeg";

                if (ofd.ShowDialog() != DialogResult.OK) return;

                foreach (var file in ofd.FileNames)
                {
                    // Duplicates are detected by exact, case-sensitive path. Each new track makes
                    // sure its folder has a rule.
                    if (!playlist.Any(t => t.FilePath == file))
                    {
                        var t = new Track(file);
                        playlist.Add(t);
                        EnsureFolderRule(t.FolderName);
                    }
                }
            }
        }

        /// <summary>
        /// Scans the chosen folder and all subfolders on a worker thread. After the `await` it adds
        /// the new tracks on the UI thread while the add button is disabled.
        /// </summary>
        private async void AddFilesViaFolderDialog()
        {
            using (var fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() != DialogResult.OK)
                    return;

                // 🔥 UI blokkeren
                BtnAddFiles.Enabled = false;

                // 🔥 startindicator
                ShowMessage("Bestanden toevoegen...", "Add files...", "Info");

                // Extensions are compared after `ToLower`, so ".MP3" matches as well.

                // 🔥 bestanden verzamelen in background thread
                List<string> files;
                try
                {
                    files = await Task.Run(() =>
                        Directory.GetFiles(fbd.SelectedPath, "*.*", SearchOption.AllDirectories)
                            .Where(f => LibraryExtensions.Contains(Path.GetExtension(f).ToLower()))
                            .ToList()
                    );
                }
                catch (Exception ex)
                {
                    // A subfolder that cannot be read stops the scan; the error is shown and the
                    // button given back, instead of ending the program.
                    ShowMessage("Map lezen mislukt: " + ex.Message, "Reading the folder failed: " + ex.Message, "Error");
                    BtnAddFiles.Enabled = true;
                    return;
                }

                // 🔥 batch add
                lvTracks.BeginUpdate();
                // Suspends redraw and layout so the batch add does not repaint once per file. The
                // `finally` resumes both even if creating a `Track` throws.
                lvTracks.SuspendLayout();

                try
                {
                    foreach (var file in files)
                    {
                        // Skips files already in the library, matched by exact path.
                        if (playlist.Any(t => t.FilePath == file))
                            continue;

                        var t = new Track(file);
                        playlist.Add(t);
                        EnsureFolderRule(t.FolderName);

                        // Builds the row with the same Title, Artist, Folder layout as the
                        // schedule, keeping the `Track` in `Tag` so drag and drop can read it.
                        var item = new ListViewItem(t.Title);
                        item.SubItems.Add(t.Artist);
                        item.SubItems.Add(t.FolderName);
                        item.Tag = t;

                        lvTracks.Items.Add(item);
                    }
                }
                finally
                {
                    lvTracks.ResumeLayout();
                    lvTracks.EndUpdate();
                }

                // Re-sorts and rebuilds the whole list, replacing the unsorted rows just added.
                SortPlaylist();
                FillTracksListView(playlist);

                // 🔥 UI weer vrijgeven
                BtnAddFiles.Enabled = true;
                // Counters are refreshed only after the batch has finished.
                UpdateCounters();
            }
        }

        /// <summary>
        /// Adds one track unless its path is already in the library (compared case-insensitively)
        /// or the file is missing on disk. The row is appended unsorted.
        /// </summary>
        private void AddTrackIfNew(string filePath)
        {
            // Bestaat al in playlist?
            if (playlist.Any(t => t.FilePath.Equals(filePath, StringComparison.OrdinalIgnoreCase)))
                return;

            // Bestand bestaat niet fysiek?
            if (!File.Exists(filePath))
                return;

            // Track toevoegen
            var track = new Track(filePath);
            // Adds the track to the library before the folder-rule and list-view updates below.
            playlist.Add(track);


            // Folderregel zorgen dat deze bestaat
            EnsureFolderRule(track.FolderName);

            // Direct zichtbaar maken in UI (optioneel maar fijn)
            var item = new ListViewItem(track.Title);
            item.SubItems.Add(track.Artist);
            item.SubItems.Add(track.FolderName);
            item.Tag = track;
            lvTracks.Items.Add(item);
        }

        private void RefreshFolderRulesGrid()
        {
            // Zorg dat DataGridView altijd NU de nieuwste lijst laadt
            dgvFolderRules.DataSource = null;
            // Resetting `DataSource` to null first forces the grid to rebind to a fresh snapshot
            // of the current rules.
            dgvFolderRules.DataSource = folderRules.Values.ToList();
        }

        /// <summary>
        /// Removes selected tracks from the library and its list. Entries already in `scheduler`
        /// and `lvSchedule` are not touched.
        /// </summary>
        private void BtnRemoveSelected_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvTracks.SelectedItems)
            {
                if (item.Tag is Track t)
                {
                    playlist.Remove(t);
                    lvTracks.Items.Remove(item);
                }
            }
            UpdateCounters();

        }

        private void BtnUpdateSchedule_Click(object sender, EventArgs e)
        {
            GenerateScheduler();
        }

        private void BtnRemoveScheduled_Click(object sender, EventArgs e)
        {
            // We kopiëren de selectie, aangezien we items gaan verwijderen
            var selectedItems = lvSchedule.SelectedItems.Cast<ListViewItem>().ToList();

            // Iterates over a copied list because rows are removed from `lvSchedule` inside the
            // loop.
            foreach (ListViewItem item in selectedItems)
            {
                Track track = item.Tag as Track;

                // The queue is rebuilt without every entry equal to this track, so the queue and
                // the view change together.
                if (track != null)
                {
                    // 1. Uit de scheduler-wachtrij halen (belangrijk voor de logica)
                    scheduler = new Queue<Track>(
                        scheduler.Where(t => t != track)
                    );

                    // 2. Uit de visuele lijst halen
                    if (item != null && lvSchedule.Items.Contains(item))
                    {
                        lvSchedule.Items.Remove(item);
                    }
                }
            }

            // Refreshes the counters once, after the whole selection has been removed.
            UpdateCounters();
        }


        /// <summary>
        /// Builds a fresh schedule of up to 100 entries. Each round filters candidates by the
        /// folder and artist checks, picks a folder weighted by its rule percent, then picks a
        /// random track from that folder. A jingle is added after every `JingleInterval` music
        /// tracks.
        /// </summary>
        private void GenerateScheduler()
        {
            // `attempts` caps the loop at 2000 rounds, so repeated rejections cannot spin forever.
            int attempts = 0;
            // Clears the queue and the view together so they start in step.
            scheduler.Clear();
            lvSchedule.Items.Clear();

            var rnd = new Random();
            DateTime now = DateTime.Now;

            // Normaliseer artiest en titel voor alle tracks in de playlist
            foreach (var t in playlist)
            {
                // Normalizes every track before filtering, so the artist checks compare normalized
                // values.
                t.NormalizeArtistAndTitle();
            }

            // Kandidaten op basis van 24h + jingles/news filter
            var candidates = playlist
              .Where(t => t.FolderName.ToLower() != "jingles"
                      && t.FolderName.ToLower() != "news")
                .Where(t => !t.LastPlayed.HasValue ||
                            (now - t.LastPlayed.Value).TotalHours >= MinIntervalHours)
                .ToList();
           
            // Jingles are collected separately (case-insensitive folder match) and stay out of the
            // music candidates.
            var jingles = playlist
                .Where(t => t.FolderName.Equals("jingles", StringComparison.OrdinalIgnoreCase))
                .ToList();

            // Spacing history starts empty for every generation.
            recentFolders.Clear();
            recentArtists.Clear();

            int position = 0;

            // Jingles count toward the 100 as well, and the loop also ends when no candidates
            // remain.
            while (scheduler.Count < 100 && candidates.Any())
            {
                attempts++;
                if (attempts > 2000) break;

                var filtered = candidates
                    .Where(t => CanUseFolder(t.FolderName))
                    .Where(t => CanUseArtist(t.Artist))
                    .ToList();

                // When spacing excludes everything, the history is cleared and the round retried.
                // The retry still counts as an attempt.
                if (!filtered.Any())
                {
                    recentFolders.Clear();
                    recentArtists.Clear();
                    continue;
                }

                // -----------------------------------------
                // Weighted folderkeuze
                // -----------------------------------------
                var weightedFolders = filtered
                    .GroupBy(t => t.FolderName)
                    .Select(g => g.Key)
                    .SelectMany(f =>
                    {
                        // The weight is the folder's rule `Percent`, at least 1, and folders
                        // without a rule get 1. Example: Pop 30, Rock 10 and an unruled folder
                        // give a 30 in 41 chance for Pop.
                        int weight = folderRules.ContainsKey(f)
                            ? Math.Max(1, folderRules[f].Percent)
                            : 1;

                        return Enumerable.Repeat(f, weight);
                    })
                    .ToList();

                if (!weightedFolders.Any())
                    continue;
                
                string chosenFolder = weightedFolders[rnd.Next(weightedFolders.Count)];

                var folderTracks = filtered
                    .Where(t => t.FolderName == chosenFolder)
                    .ToList();

                if (!folderTracks.Any())
                    continue;

                // Within the chosen folder every remaining track is equally likely.
                var track = folderTracks[rnd.Next(folderTracks.Count)];

                // Extra dubbelcheck
                if (IsTrackAlreadyScheduled(track))
                    continue;

                // Toevoegen aan scheduler en schedule-lijst
                scheduler.Enqueue(track);
                // Updates the view, then records folder and artist use for the spacing checks.
                AddScheduleItem(track);
                RegisterFolderUse(track.FolderName);
                RegisterArtistUse(track.Artist);

                // Taking the track out of `candidates` keeps it from being picked twice in one
                // run.
                candidates.Remove(track);
                position++;

                // Example: `JingleInterval` 4 adds a jingle after music tracks 4, 8, 12 and so on.
                // 0 disables jingles. Jingles are never removed from `jingles`, so they can
                // repeat.
                if (JingleInterval > 0 && position % JingleInterval == 0 && jingles.Any())
                {
                    // Ordering by random keys shuffles the list, and the first element is the
                    // random pick.
                    var jingle = jingles
                        .OrderBy(_ => rnd.Next())
                        .FirstOrDefault();

                    if (jingle != null)
                    {
                        scheduler.Enqueue(jingle);
                        AddScheduleItem(jingle);
                    }
                }
            }

            // Counters are refreshed once the whole schedule has been built.
            UpdateCounters();
        }

        private void RebuildScheduleListView()
        {
            // Marshals to the UI thread when called from elsewhere, then redraws the view in queue
            // order.
            if (InvokeRequired)
            {
                Invoke(new Action(RebuildScheduleListView));
                return;
            }

            // `BeginUpdate` avoids a repaint for every row while the view is rebuilt.
            lvSchedule.BeginUpdate();
            lvSchedule.Items.Clear();

            foreach (var track in scheduler)
            {
                lvSchedule.Items.Add(CreateScheduleItem(track));
            }

            lvSchedule.EndUpdate();
        }



        /// <summary>
        /// Same column layout as the library rows, with the `Track` kept in `Tag`.
        /// </summary>
        private void AddScheduleItem(Track track)
        {
            var item = new ListViewItem(track.Title);
            item.SubItems.Add(track.Artist);
            item.SubItems.Add(track.FolderName);
            item.Tag = track;
            lvSchedule.Items.Add(item);
        }

        private async void BtnStartAutoDJ_Click(object sender, EventArgs e)
        {
            // Ignores repeated Start clicks while AutoDJ is already running.
            if (autoDjRunning) return;//Als Start is ingedrukt, kun je deze 'enkele keren' niet aanklikken

            
            panel1.BackColor = Color.DarkRed;


            // A running live stream is stopped before automation takes over the output.
            if (liveStreamActive)
            {
                StopLiveStream();
                liveStreamActive = false;
            }


            // Resets the missing-file count so failures from an earlier run do not count toward
            // the stop limit.
            missingFileCounter = 0;

            if (!scheduler.Any())
                GenerateScheduler(); // zorgt nu ook voor lvSchedule

            // Must be set before `PlayNextAsync`, which returns immediately while AutoDJ is off.
            autoDjRunning = true;
            await PlayNextAsync();
            UpdateCounters();
        }

        private async void BtnNextTrack_Click(object sender, EventArgs e)
        {
            if (!autoDjRunning) return;
            // Skips are ignored during a crossfade. `manualSkipInProgress` is set before
            // `PlayNextAsync` starts the next track.
            if (isTransitioning)
                return;

            manualSkipInProgress = true;

            await PlayNextAsync();

            // ❌ NIET hier negeren – PlayEnded blijft uit via manualSkip + ignorePlaybackEnded
        }
        
        /// <summary>
        /// Moves on to the next track only when AutoDJ runs, no hard stop or transition is active,
        /// and `autoFadeTriggered` is set. A track that ends without that flag does not advance
        /// here.
        /// </summary>
        private void Player_PlaybackEnded(object? sender, EventArgs e)
        {
            // ❗ Tijdens hardstop ALWAYS negeren
            if (hardStopInProgress)
                return;
            if (!autoDjRunning)
                return;

            // ❗ Dit is CRUCIAAL:
            if (isTransitioning || ignorePlaybackEnded)
            {
                return;
            }

            if (!autoFadeTriggered)
            {                
                return;
            }

            if (InvokeRequired)
            {
                // The event may arrive on a non-UI thread, so the next step is posted to the UI
                // thread.
                BeginInvoke(new Action(async () => { await PlayNextAsync(); }));
                return;
            }

            // Called without `await`, so the handler returns straight away.
            PlayNextAsync();
        }




        /// <summary>
        /// Inserts news and refills the queue, then takes the first entry whose file exists. It
        /// starts that track on the idle player, crossfades or cuts from the active one, and swaps
        /// the two player roles.
        /// </summary>
        private async Task PlayNextAsync()
        {
            // 🔥 Laatste verdedigingslinie
            if (isTransitioning && activePlayer != null && activePlayer.IsPlaying)
            {
                // Refuses to start another track while the current one is still fading out.
                Logger.Log("Stop", "No new file because file is still fading TRANS=True AUTOPLAY=True", "Geen nieuwe file omdat file nog aan het faden is TRANS=True AUTOPLAY=True");
                return;
            }

            if (!autoDjRunning)
                return;

            // 🔴 Harde veiligheid: teveel missende files → autoplay stoppen
            if (missingFileCounter >= MAX_MISSING_FILES)
            {
                // Stops with an error once the limit of consecutive missing files is reached.
                Logger.Log("Stop", "Stopped by too many missing files in autoplay", "Gestopt door teveel missende files in autoplay");
                StopAutoDjWithError();   // ← hard BELL + UI-rood
                return;
            }

            

            // Order matters: news is inserted first, then the queue is topped up, and only an
            // empty queue triggers a full regeneration and redraw of the view.
            InsertNewsIntoScheduler();

            EnsureSchedulerFilled();
            if (!scheduler.Any())
            {
                GenerateScheduler();
                RebuildScheduleListView();
            }

            if (!scheduler.Any())
            {
                // An empty queue leaves playback as is. A later call tries again.
                Logger.Log("Warn", "Scheduler temporarily empty → next attempt later", "Scheduler tijdelijk leeg → volgende poging later");
                return;
            }

            // Both flags stay set for the whole change and are cleared in `finally` on every exit,
            // including the early returns.
            isTransitioning = true;
            ignorePlaybackEnded = true;

            try
            {               
                RadioAutomation.Models.Track? next = null;

                // ------------------------------------------
                // Normale planner
                // ------------------------------------------
                if (next == null)
                {
                    while (scheduler.Any())
                    {
                        // Entries are dequeued until an existing file turns up. Each missing file
                        // is removed everywhere and counted toward the limit.
                        var candidate = scheduler.Dequeue();

                        if (!File.Exists(candidate.FilePath))
                        {
                            missingFileCounter++;
                            RemoveTrackEverywhere(candidate);

                            // BELANGRIJK: KEIHARDE STRIKTE STOP
                            if (missingFileCounter >= MAX_MISSING_FILES)
                            {
                                Logger.Log("Stop", "Stopped by too many missing files in autoplay", "Gestopt door teveel missende files in autoplay");
                                StopAutoDjWithError();   // ← bell + rood
                                return;                  // ← plannerloop stoppen
                            }

                            continue; // nog niet bereikt → zoek volgende
                        }


                        next = candidate;
                        // A playable file resets the count, so only consecutive misses lead to a
                        // stop.
                        missingFileCounter = 0;
                        break;
                    }
                }

                if (next == null)
                {
                    return;
                }

                // Voorkom jingle-jingle achter elkaar
                if (lastInsertedWasAdvertisement &&
                    next.FolderName.Equals("jingles", StringComparison.OrdinalIgnoreCase))
                {
                    // After an advertisement, a jingle goes to the back of the queue and the next
                    // entry plays instead. A lone jingle is simply taken again.
                    scheduler.Enqueue(next);
                    if (!scheduler.Any()) return;
                    next = scheduler.Dequeue();
                }
                

                if (!next.FolderName.Equals("news", StringComparison.OrdinalIgnoreCase))
                {
                    // Removes the top schedule row for everything except news.
                    RemoveFirstScheduleItemSafe();
                }


                // The player that will fade out and the player that will start are fixed here,
                // before the two roles are swapped further down.
                var fadingPlayer = activePlayer;
                var startingPlayer = idlePlayer;

                ChangePic(ChangePicMode.Start);

                // ----------------------------------------------------
                // Track starten
                // ----------------------------------------------------
                if (!startingPlayer.Play(next.FilePath))
                {
                    // A track that fails to start is removed everywhere and the next one is tried.
                    // `BeginInvoke` posts the retry, so it runs after `finally` has cleared the
                    // transition flags.
                    Logger.Log("Warn", "Failed to start track: " + next.FilePath, "Starten mislukt: " + next.FilePath);
                    RemoveTrackEverywhere(next);
                    BeginInvoke(() => PlayNextAsync());
                    return;
                }

                // Starts silent so the crossfade, or the hard cut below, sets the audible level.
                startingPlayer.SetVolume(0f);

                // ----------------------------------------------------
                // Einde van het nummer
                // ----------------------------------------------------
                if (!next.FolderName.Equals("news", StringComparison.OrdinalIgnoreCase))
                {
                    // Music and jingles use the end time from `GetEffectiveEndTime`, while news
                    // plays its full duration.
                    currentEffectiveEndTime =
                        GetEffectiveEndTime(next.FilePath, startingPlayer.DurationSeconds);
                }
                else
                {
                    currentEffectiveEndTime = startingPlayer.DurationSeconds;   // news gewoon volledige lengte
                }


                // ----------------------------------------------------
                // 🔥 BELANGRIJK: ALTIJD FADEN — OOK BIJ SKIP
                // ----------------------------------------------------
                bool isSpecial =
                        next.FolderName.Equals("jingles", StringComparison.OrdinalIgnoreCase) ||
                        next.FolderName.Equals("news", StringComparison.OrdinalIgnoreCase) ||
                        IsAdvertisement(next);
                                         
                // Jingles, news and advertisements use the jingle fade time, and everything else
                // uses the normal fade.
                int fadeMs = isSpecial ? JingleFadeTimeMs : FadeTimeMs;
                currentActiveFadeMs = fadeMs;

                // Crossfades only when the previous player is still audible and a fade length is
                // set. After a 120 ms pause it fades. Otherwise the old player stops and the new
                // one jumps to full volume.
                if (fadeMs > 0 && fadingPlayer.IsPlaying)
                {
                    // Start DIRECT mix
                    startingPlayer.SetVolume(0f);
                    await Task.Delay(120);
                    await CrossFadeAsync(fadingPlayer, startingPlayer, fadeMs);
                }
                else
                {
                    fadingPlayer.Stop();
                    startingPlayer.SetVolume(1f);
                }

                // ----------------------------------------------------
                // 🔥 SWITCH STATE
                // ----------------------------------------------------
                activePlayer = startingPlayer;
                // Swaps the player roles, so the next call fades this track out on what is now
                // `activePlayer`.
                idlePlayer = fadingPlayer;

                SetPlayerState(activePlayer, "playing");
                SetPlayerState(idlePlayer, "fading");

                
                ChangePic(ChangePicMode.End);

                // Marks both the dequeued entry and the library entry with the same path as
                // played, so the interval check covers both.
                next.LastPlayed = DateTime.Now;
                lastInsertedWasAdvertisement = IsAdvertisement(next);

                var original = playlist.FirstOrDefault(t => t.FilePath == next.FilePath);
                if (original != null)
                    original.LastPlayed = DateTime.Now;

                UpdateLabels(next);

                // Cleared so that a later end-of-track event advances only after this flag is set
                // again.
                autoFadeTriggered = false;
            }
            finally
            {
                isTransitioning = false;
                ignorePlaybackEnded = false;
            }

            // Runs only when the method gets past `finally`, not after an early return inside
            // `try`.
            UpdateCounters();
        }



    }
}
