/*
 * Builds the main form's translated captions and runs the advertisement planner that makes the
 * hourly block. Selecting an ad in lstReclameFiles loads its limit, weekday flags, date range and
 * hours into the editors. Each editor's change handler then writes the edited field back to the
 * shared ReclameItem and to the database. GenereerUurBlok filters reclameItems by date, weekday
 * and hour, ranks them by plays left today, and stores the chosen ads and news file in
 * huidigBlokReclame and huidigBlokNieuws. GetHuidigBlokBestanden puts those in order with the
 * enabled jingles, and MaakUurBlokMp3 decodes, trims, normalises and encodes them into one MP3.
 * GenereerUurBlok must run before MaakUurBlokMp3, which reads only the state it leaves behind.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;

namespace RadioAutomation
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Sets every caption through T, passing an English fallback and a lookup key. The same key
        /// can serve two controls, as BeginJingle does for a button and a checkbox. It ends by
        /// reading the planner flag from the database to set the status label and the planner
        /// button.
        /// </summary>
        private void ApplyLanguage()
        {
            // AutoDJ tab
            BtnStartAutoDJ.Text = T("Start AutoDJ", "StartAutoDJ");
            BtnStop.Text = T("Stop", "Stop");
            BtnNextTrack.Text = T("Next Track", "NextTrack");
            BtnAddFiles.Text = T("Add Files", "AddFiles");
            BtnRemoveSelected.Text = T("Remove Selected", "RemoveSelected");
            BtnUpdateSchedule.Text = T("Update Schedule", "UpdateSchedule");
            BtnRefreshFiles.Text = T("Refresh Files", "RefreshFiles");
            BtnRemoveFromScheduler.Text = T("Remove from Scheduler", "RemoveFromScheduler");
            btnRemoveFolder.Text = T("Remove Folder", "RemoveFolder");

            // Search / live / ad / audio
            btnSearch.Text = T("Search", "Search");
            button2.Text = T("Start Live", "StartLive");
            Stplive.Text = T("Stop Live", "StopLive");
            btnAdvertisement.Text = T("Advertisement", "Advertisement");
            btnOutputSettings.Text = T("Audio", "Audio");
            button1.Text = T("Web Server", "WebServer");

            // Tabs
            tabPage1.Text = T("Auto-DJ", "TabAutoDJ");
            tabPage2.Text = T("Settings", "TabSettings");

            // GroupBox titles (Tab1)
            groupBox8.Text = T("players", "GroupPlayers");
            groupBox7.Text = T("Manual", "GroupManual");
            groupBox9.Text = T("VU-Meter", "GroupVU");
            groupBox10.Text = T("Info", "GroupInfo");
            groupBox12.Text = T("Search playlist", "GroupSearch");
            groupBox13.Text = T("Language", "GroupLanguage");

            // GroupBox titles (Tab2)
            groupBox3.Text = T("Settings music", "GroupSettingsMusic");
            groupBox2.Text = T("Settings Jingle", "GroupSettingsJingle");
            groupBox4.Text = T("News", "GroupNews");
            groupBox5.Text = T("SoundCard", "GroupSoundCard");
            groupBox6.Text = T("Save interval", "GroupSave");
            groupBox11.Text = T("Folders schedule planner", "GroupFolders");
            groupBox1.Text = T("extern settings", "GroupExtern");

            // Labels (Tab2)
            lblFadeTime.Text = T("Fade music (sec)", "FadeMusic");
            lblJingleFade.Text = T("fade non music (sec)", "FadeNonMusic");
            lblMinInterval.Text = T("Song interval (hour)", "SongInterval");
            label7.Text = T("Artist interval", "ArtistInterval");
            lblJingleInterval.Text = T("Jingle interval", "JingleInterval");

            label2.Text = T("Limiter music boost", "LimiterMusicBoost");
            label1.Text = T("Limiter music max", "LimiterMusicMax");
            label3.Text = T("Limiter jingle boost", "LimiterJingleBoost");
            label4.Text = T("Limiter jingle max", "LimiterJingleMax");

            label5.Text = T("AutoSave (Min)", "AutoSave");
            label6.Text = T("News every hour", "NewsEveryHour");
            label9.Text = T("(Jingles needs folder jingles added to playlist)", "Lab9");
            label10.Text = T("News needs a folder news added to playlist (News picks up the file in the News folder every hour, regardless of the file name.)", "Lab10");
            label11.Text = T("News when live", "NewsliveEveryHour");

            chkFolder.Text = T("Folder", "Folder");
            chkArtist.Text = T("Artist", "Artist");

            label8.Text = T("Live audio detected", "LiveAudioDetected");

            // Tab Planner
            tabPlanner.Text = T("Reclame Planner", "TabPlanner");
            groupBox14.Text = T("Setting", "GroupPlannerSetting");
            groupBox15.Text = T("Reclame files", "GroupReclameFiles");
            groupBox16.Text = T("Reclame setting", "GroupReclameSetting");
            groupBox17.Text = T("Reclame output", "GroupReclameOutput");
            groupBox18.Text = T("Extra", "GroupExtra");

            btnStartPlanner.Text = T("Start planner", "StartPlanner");
            btnNieuwsMap.Text = T("Choose news folder", "ChooseNewsFolder");
            btnSelectReclameFolder.Text = T("Choose advertisement files", "ChooseReclameFiles");
            btnSelectOutputFolder.Text = T("Choose output folder", "ChooseOutputFolder");

            btnBeginJingle.Text = T("Choose begin jingle", "BeginJingle");
            btnVoorNieuwsJingle.Text = T("Choose before news jingle", "BeforeNewsJingle");
            btnNaNieuwsJingle.Text = T("Choose after news jingle", "AfterNewsJingle");
            btnEindJingle.Text = T("Choose end jingle", "EndJingle");

            btnVerwijderItem.Text = T("Remove selected item", "RemoveSelectedItem");
            lblReclameFolder.Text = T("No advertisement folder selected", "NoAdFolder");

            chkBeginJingle.Text = T("Begin jingle", "BeginJingle");
            chkVoorNieuwsJingle.Text = T("Before news jingle", "BeforeNewsJingle");
            chkNaNieuwsJingle.Text = T("After news jingle", "AfterNewsJingle");
            chkEindJingle.Text = T("End jingle", "EndJingle");

            label15.Text = T("Amount before news", "AmountBeforeNews");
            label14.Text = T("Amount after news", "AmountAfterNews");
            label16.Text = T("Times per day", "TimesPerDay");
            // These four group boxes get their captions a second time here, and these later texts
            // replace the planner captions set above.
            groupBox14.Text = T("Settings", "GroupPlannerSettings");
            groupBox15.Text = T("Advertisement files", "GroupAdFiles");
            groupBox16.Text = T("Advertisement settings", "GroupAdSettings");
            groupBox17.Text = T("Advertisement output", "GroupAdOutput");

            chkSlimAanvullen.Text = T("Auto fill when short (allow overflow)", "AutoFill");

            // Shows the stored planner state, which overwrites any file-created or error text the
            // planner timers left in this label.
            lblPlannerStatus.Text = database.GetPlannerEnabled()
                ? T("Planner on", "PlannerOn")
                : T("Planner off", "PlannerOff");

            UpdatePlannerButton(database.GetPlannerEnabled());
        }

        /// <summary>
        /// Moves liveVolume.Volume in a straight line from its current value to targetVolume over
        /// 60 steps, awaiting between steps so the UI thread keeps running. The delay uses integer
        /// division: 3000 ms gives 50 ms per step, and since i runs from 0 to 60 inclusive there
        /// are 61 waits, about 3050 ms in total. Below 60 ms the delay is 0 and the steps follow
        /// each other at once. Nothing happens when liveVolume is null.
        /// </summary>
        private async Task FadeLiveAsync(float targetVolume, int durationMs)
        {
            if (liveVolume == null)
                return;

            float startVolume = liveVolume.Volume;
            int steps = 60; // aantal stappen, mooi vloeiend
            int delay = durationMs / steps;

            for (int i = 0; i <= steps; i++)
            {
                // t runs from 0.0 to 1.0. For example, start 1.0, target 0.2 and i = 30 give t =
                // 0.5 and v = 0.6.
                float t = (float)i / steps;
                float v = startVolume + (targetVolume - startVolume) * t;
                liveVolume.Volume = v;

                await Task.Delay(delay);
            }

            liveVolume.Volume = targetVolume; // zorg dat hij zeker het einddoel is
        }


        /// <summary>
        /// Flips the flag stored in the database, not the button text, so the database stays the
        /// only record of whether the planner is on.
        /// </summary>
        private void btnStartPlanner_Click(object sender, EventArgs e)
        {
            bool enabled = !database.GetPlannerEnabled();
            database.SetPlannerEnabled(enabled);
            UpdatePlannerButton(enabled);
        }

        /// <summary>
        /// Acts only when DateTime.Now.Hour differs from lastProcessedHour, so a timer that ticks
        /// several times an hour generates once per hour. lastProcessedHour is updated
        /// before generating, so a failure is not retried until the value changes again.
        /// BackgroundTimerTick uses the same field, so whichever of the two runs first after a
        /// change uses it up for both.
        /// </summary>
        private void plannerTimer_Tick(object sender, EventArgs e)
        {
            int currentHour = DateTime.Now.Hour;
            if (currentHour != lastProcessedHour)
            {
                lastProcessedHour = currentHour;
                if (planner.GenerateTestFile(outputFolder, out string errorMessage))
                {
                    lblPlannerStatus.Text = T("File created at:", "FileCreatedAt") + " " + DateTime.Now.ToLongTimeString();
                    lblPlannerStatus.ForeColor = Color.Green;
                }
                else
                {
                    lblPlannerStatus.Text = $"Fout: {errorMessage}";
                    lblPlannerStatus.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Stores the path in outputFolder, which plannerTimer_Tick passes to the planner. It also
        /// saves the path together with the current news folder text, because UpdateMappen always
        /// takes both paths. Errors from the dialog, from creating the folder or from the database
        /// write are shown in a message box.
        /// </summary>
        private void btnSelectOutputFolder_Click(object sender, EventArgs e)
        {
            try
            {
                using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                {
                    if (fbd.ShowDialog() == DialogResult.OK)
                    {
                        outputFolder = fbd.SelectedPath;
                        txtOutputMap.Text = outputFolder;
                        // Optional: Check if folder exists, create it if it doesn't
                        if (!Directory.Exists(outputFolder))
                            Directory.CreateDirectory(outputFolder);
                        database.UpdateMappen(txtNieuwsMap.Text, txtOutputMap.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(T("Error selecting folder:", "SelectOutputError") + " " + ex.Message);
            }
        }

        /// <summary>
        /// Invoke runs the label updates on the form's thread, so this method can be called from a
        /// worker thread. The previous pick, lastSelectedFile, is passed to PickRandomFile along
        /// with geselecteerdeReclameFiles.
        /// </summary>
        private void BackgroundTimerTick()
        {

            // Uses the same hour-based gate and the same lastProcessedHour field as
            // plannerTimer_Tick.
            int currentHour = DateTime.Now.Hour;
            // * if the user selected ReclameFiles then it will only select one file
            if (currentHour != lastProcessedHour)
            {
                lastProcessedHour = currentHour;
                bool success = planner.PickRandomFile(
                    geselecteerdeReclameFiles,
                    lastSelectedFile,
                    out string selectedFile,
                    out string error);
                this.Invoke(new MethodInvoker(() =>
                {
                    if (success)
                    {
                        lblPlannerStatus.Text = T("Chosen:", "Chosen") + " " + System.IO.Path.GetFileName(selectedFile);
                        // Set only on success, so after a failed pick the earlier file is still
                        // the one passed next time.
                        lastSelectedFile = selectedFile;
                        lblPlannerStatus.ForeColor = Color.Green;
                    }
                    else
                    {
                        lblPlannerStatus.Text = T("Error:", "PlannerError") + " " + error;
                        lblPlannerStatus.ForeColor = Color.Red;
                    }
                }));
            }
        }

        /// <summary>
        /// Each chosen file is inserted as a new ReclameItem with only FilePath set, so every other
        /// field keeps the ReclameItem defaults. The list is then reloaded from the database, so
        /// the list box shows the stored items.
        /// </summary>
        private void btnSelectReclameFolder_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Multiselect = true;
                    ofd.Filter = "Audio|*.mp3;*.wav;*.wma;*.flac;*.mpeg";

                    if (ofd.ShowDialog() != DialogResult.OK)
                        return;

                    foreach (string file in ofd.FileNames)
                    {
                        ReclameItem item = new ReclameItem { FilePath = file };
                        database.InsertReclameItem(item);
                    }

                    // The reload replaces reclameItems with new objects, so references to the
                    // items held before the reload no longer point into the list.
                    LoadReclameItemsFromDatabase();
                    lblReclameFolder.Text = "Totaal: " + reclameItems.Count + " bestanden";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fout bij kiezen reclame bestanden: " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the selected item into the editors while isLoadingItem is true. This makes the
        /// date, weekday and hour handlers skip their database writes for these changes made by
        /// code. numMaxPerDag_ValueChanged does not check the flag, so setting its value here saves
        /// the same limit again through UpdateMaxPerDag.
        /// </summary>
        private void lstReclameFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReclameItem item = lstReclameFiles.SelectedItem as ReclameItem;
            if (item == null)
                return;

            isLoadingItem = true;

            numMaxPerDag.Value = item.MaxPerDag;
            chkMaandag.Checked = item.Maandag;
            chkDinsdag.Checked = item.Dinsdag;
            chkWoensdag.Checked = item.Woensdag;
            chkDonderdag.Checked = item.Donderdag;
            chkVrijdag.Checked = item.Vrijdag;
            chkZaterdag.Checked = item.Zaterdag;
            chkZondag.Checked = item.Zondag;

            // Van / Tot datum laden
            if (item.VanDatum.HasValue)
            {
                dtVanDatum.Value = item.VanDatum.Value;
                dtVanDatum.Checked = true;
            }
            else
            {
                dtVanDatum.Value = DateTime.Today;
                dtVanDatum.Checked = false;
            }

            if (item.TotDatum.HasValue)
            {
                dtTotDatum.Value = item.TotDatum.Value;
                dtTotDatum.Checked = true;
            }
            else
            {
                dtTotDatum.Value = DateTime.Today;
                dtTotDatum.Checked = false;
            }

            // Uren afvinken
            for (int i = 0; i < clbUren.Items.Count; i++)
                clbUren.SetItemChecked(i, false);

            // Uren is a comma-separated list of hour indexes: "7,8,17" checks items 7, 8 and 17.
            // Entries that do not parse, or that fall outside the list's range, are ignored.
            if (!string.IsNullOrEmpty(item.Uren))
            {
                string[] uren = item.Uren.Split(',');
                foreach (string uurStr in uren)
                {
                    int uur;
                    if (int.TryParse(uurStr, out uur))
                    {
                        if (uur >= 0 && uur < clbUren.Items.Count)
                            clbUren.SetItemChecked(uur, true);
                    }
                }
            }

            isLoadingItem = false;
        }

        /// <summary>
        /// Stores only the date part, or null when the picker's checkbox is off, and saves through
        /// UpdateDatum. Because the time of day is dropped, GetGeldigeItemsVoorUur compares whole
        /// days against DateTime.Today.
        /// </summary>
        private void dtVanDatum_ValueChanged(object sender, EventArgs e)
        {
            if (isLoadingItem)
                return;

            ReclameItem item = lstReclameFiles.SelectedItem as ReclameItem;
            if (item == null)
                return;

            if (dtVanDatum.Checked)
                item.VanDatum = dtVanDatum.Value.Date;
            else
                item.VanDatum = null;

            database.UpdateDatum(item);
        }

        /// <summary>
        /// Works the same way for TotDatum, and UpdateDatum receives the whole item, including both
        /// dates.
        /// </summary>
        private void dtTotDatum_ValueChanged(object sender, EventArgs e)
        {
            if (isLoadingItem)
                return;

            ReclameItem item = lstReclameFiles.SelectedItem as ReclameItem;
            if (item == null)
                return;

            if (dtTotDatum.Checked)
                item.TotDatum = dtTotDatum.Value.Date;
            else
                item.TotDatum = null;

            database.UpdateDatum(item);
        }

        /// <summary>
        /// The list box is filled with the same objects held in reclameItems. The edit handlers
        /// rely on this: when they change the selected item directly, GetGeldigeItemsVoorUur sees
        /// the change without a reload.
        /// </summary>
        private void LoadReclameItemsFromDatabase()
        {
            reclameItems = database.GetAllReclameItems();

            lstReclameFiles.Items.Clear();
            foreach (var item in reclameItems)
                lstReclameFiles.Items.Add(item);
        }

        /// <summary>
        /// Deletes by FilePath, which the database uses as the item's key. The item is removed from
        /// both reclameItems and the list box, which keeps them matched without a reload.
        /// </summary>
        private void btnVerwijderItem_Click(object sender, EventArgs e)
        {
            ReclameItem item = lstReclameFiles.SelectedItem as ReclameItem;
            if (item != null)
            {
                database.DeleteReclameItem(item.FilePath);

                reclameItems.Remove(item);
                lstReclameFiles.Items.Remove(item);
            }
        }

        /// <summary>
        /// Saves the limit keyed by FilePath. GetRemainingToday compares this limit with today's
        /// plays when ads are ranked and filtered.
        /// </summary>
        private void numMaxPerDag_ValueChanged(object sender, EventArgs e)
        {
            ReclameItem item = lstReclameFiles.SelectedItem as ReclameItem;
            if (item != null)
            {
                item.MaxPerDag = (int)numMaxPerDag.Value;
                database.UpdateMaxPerDag(item.FilePath, item.MaxPerDag);
            }
        }

        /// <summary>
        /// Copies all seven weekday checkboxes into the item, whichever one changed, and saves them
        /// with a single UpdateWeekdagen call.
        /// </summary>
        private void chkWeekdag_CheckedChanged(object sender, EventArgs e)
        {

            if (isLoadingItem)
                return;

            ReclameItem item = lstReclameFiles.SelectedItem as ReclameItem;
            if (item == null)
                return;
            item.Maandag = chkMaandag.Checked;
            item.Dinsdag = chkDinsdag.Checked;
            item.Woensdag = chkWoensdag.Checked;
            item.Donderdag = chkDonderdag.Checked;
            item.Vrijdag = chkVrijdag.Checked;
            item.Zaterdag = chkZaterdag.Checked;
            item.Zondag = chkZondag.Checked;

            database.UpdateWeekdagen(item);
        }

        /// <summary>
        /// ItemCheck fires before the checked state changes, so GetItemChecked still returns the
        /// old value for e.Index, and that index is overridden with e.NewValue. The rebuild runs
        /// later through BeginInvoke on the item selected when the event fired. Example: with hours
        /// 7 and 8 checked, checking 17 gives Uren "7,8,17".
        /// </summary>
        private void clbUren_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (isLoadingItem)
                return;

            ReclameItem item = lstReclameFiles.SelectedItem as ReclameItem;
            if (item == null)
                return;

            BeginInvoke(new MethodInvoker(() =>
            {
                List<string> gekozen = new List<string>();

                for (int i = 0; i < clbUren.Items.Count; i++)
                {
                    bool checkedState = clbUren.GetItemChecked(i);

                    if (i == e.Index)
                        checkedState = e.NewValue == CheckState.Checked;

                    if (checkedState)
                        gekozen.Add(i.ToString());
                }

                // When no hour is checked the string is empty, and GetGeldigeItemsVoorUur treats
                // an empty Uren as every hour allowed.
                item.Uren = string.Join(",", gekozen);
                database.UpdateUren(item);
            }));
        }

        /// <summary>
        /// Records a play at the current time and shows today's count, so this also lowers what
        /// GetRemainingToday reports when ads are chosen.
        /// </summary>
        private void btnTestPlayHistory_Click(object sender, EventArgs e)
        {
            ReclameItem item = lstReclameFiles.SelectedItem as ReclameItem;
            if (item == null)
                return;

            database.InsertPlayHistory(item.FilePath, DateTime.Now);

            int playedToday = database.GetTodayPlayCount(item.FilePath);

            MessageBox.Show("Vandaag afgespeeld: " + playedToday);

        }

        /// <summary>
        /// Shows what GetRemainingToday reports for this item against its MaxPerDag.
        /// </summary>
        private void btnTestRemaining_Click(object sender, EventArgs e)
        {
            ReclameItem item = lstReclameFiles.SelectedItem as ReclameItem;
            if (item == null)
                return;
            int remaining = database.GetRemainingToday(item.FilePath, item.MaxPerDag);
            MessageBox.Show("Resterend vandaag: " + remaining);
        }

        /// <summary>
        /// Keeps the items allowed today at hour uur. The date range includes both ends, and a
        /// missing end means no limit on that side. The flag for today's weekday must be set, and a
        /// non-empty Uren must list the hour. A range ending today passes, while one that ended
        /// yesterday fails. Daily play limits are not checked here.
        /// </summary>
        private List<ReclameItem> GetGeldigeItemsVoorUur(int uur)
        {
            List<ReclameItem> geldig = new List<ReclameItem>();

            foreach (var item in reclameItems)
            {
                if (item.VanDatum.HasValue)
                {
                    if (DateTime.Today < item.VanDatum.Value.Date)//when out of range
                        continue;
                }

                if (item.TotDatum.HasValue)
                {
                    if (DateTime.Today > item.TotDatum.Value.Date)//when out of range
                        continue;
                }

                bool dagOke;
                switch (DateTime.Today.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        dagOke = item.Maandag;
                        break;
                    case DayOfWeek.Tuesday:
                        dagOke = item.Dinsdag;
                        break;
                    case DayOfWeek.Wednesday:
                        dagOke = item.Woensdag;
                        break;
                    case DayOfWeek.Thursday:
                        dagOke = item.Donderdag;
                        break;
                    case DayOfWeek.Friday:
                        dagOke = item.Vrijdag;
                        break;
                    case DayOfWeek.Saturday:
                        dagOke = item.Zaterdag;
                        break;
                    case DayOfWeek.Sunday:
                        dagOke = item.Zondag;
                        break;
                    default:
                        dagOke = false;
                        break;
                }

                if (!dagOke)
                    continue;

                // clbUren_ItemCheck writes entries with i.ToString(), so they match uur.ToString()
                // exactly. For example, "7" matches hour 7.
                if (!string.IsNullOrEmpty(item.Uren))
                {
                    string[] uren = item.Uren.Split(',');
                    if (!uren.Contains(uur.ToString()))
                        continue;
                }
                geldig.Add(item);
            }

            return geldig;
        }
        /// <summary>
        /// Picks up to aantalNodig ads. Valid items are sorted by plays left today, highest first,
        /// with ties in random order, and are taken in that order while their remaining count is
        /// above zero. Example: with 4 needed and A (3 left), B (1 left), C (0 left), the result is
        /// A, B, or A, B, C when auto fill is on. No item appears twice, so the result can still be
        /// shorter than aantalNodig.
        /// </summary>
        private List<ReclameItem> SelecteerItemsVoorUur(int uur, int aantalNodig)
        {
            List<ReclameItem> geldig = GetGeldigeItemsVoorUur(uur);

            // Alleen gebruiken wat vandaag nog recht heeft
            Random rnd = new Random();

            // OrderBy evaluates each key once per element, so rnd.Next() gives every item one
            // random tie-breaker. GetRemainingToday is queried once here for sorting and again per
            // item in the loop below.
            List<ReclameItem> gesorteerd = geldig
                .OrderByDescending(item => database.GetRemainingToday(item.FilePath, item.MaxPerDag))
                .ThenBy(item => rnd.Next())
                .ToList();

            List<ReclameItem> gekozen = new List<ReclameItem>();

            foreach (var item in gesorteerd)
            {
                if (gekozen.Count >= aantalNodig)
                    break;

                int remaining = database.GetRemainingToday(item.FilePath, item.MaxPerDag);

                if (remaining > 0)
                    gekozen.Add(item);
            }
            // Fallback bij te kort: bestanden mogen over hun limiet heen als het blok anders te kort blijft

            if (database.GetSlimAanvullen() && gekozen.Count < aantalNodig)
            {
                // Second pass over the same ranked list, where the Contains check skips the items
                // already taken in the first pass.
                foreach (var item in gesorteerd)
                {
                    if (gekozen.Count >= aantalNodig)
                        break;

                    if (!gekozen.Contains(item))
                        gekozen.Add(item);
                }
            }
            return gekozen;
        }

        private void chkSlimAanvullen_CheckedChanged(object sender, EventArgs e)
        {
            database.UpdateSlimAanvullen(chkSlimAanvullen.Checked);
        }

        /// <summary>
        /// Both count handlers save the pair together, because UpdateBlokInstellingen takes the
        /// before and after counts at once.
        /// </summary>
        private void numReclameVoor_ValueChanged(object sender, EventArgs e)
        {
            database.UpdateBlokInstellingen((int)numReclameVoor.Value, (int)numReclameNa.Value);
        }

        private void numReclameNa_ValueChanged(object sender, EventArgs e)
        {
            database.UpdateBlokInstellingen((int)numReclameVoor.Value, (int)numReclameNa.Value);
        }

        /// <summary>
        /// Saves the news folder together with the current output folder text. Exceptions are not
        /// caught here, unlike in btnNieuwsMap_Click_1.
        /// </summary>
        private void btnNieuwsMap_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    txtNieuwsMap.Text = fbd.SelectedPath;
                    database.UpdateMappen(txtNieuwsMap.Text, txtOutputMap.Text);
                }
            }
        }

        /// <summary>
        /// Updates only the text box and the database. outputFolder, which plannerTimer_Tick uses,
        /// keeps its old value.
        /// </summary>
        private void btnOutputMap_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    txtOutputMap.Text = fbd.SelectedPath;
                    database.UpdateMappen(txtNieuwsMap.Text, txtOutputMap.Text);
                }
            }
        }

        /// <summary>
        /// Reads the news folder from the database, not from txtNieuwsMap. It succeeds only when
        /// exactly one file with an allowed extension is there, so the folder must hold just the
        /// current bulletin. No file, or several, fails with a message in fout. Other files are
        /// ignored by the extension filter, which ignores case, so ".MP3" counts.
        /// </summary>
        private bool GetNieuwsBestand(out string nieuwsBestand, out string fout)
        {
            nieuwsBestand = "";
            fout = "";

            var mappen = database.GetMappen();
            string nieuwsMap = mappen.NieuwsMap;

            if (string.IsNullOrEmpty(nieuwsMap))
            {
                fout = "NieuwsMap is niet ingesteld.";
                return false;
            }

            if (!Directory.Exists(nieuwsMap))
            {
                fout = "NieuwsMap bestaat niet.";
                return false;
            }

            string[] toegestaneExtensions = { ".mp3", ".wav", ".wma", ".flac", ".mpeg" };

            List<string> bestanden = Directory.GetFiles(nieuwsMap)
                .Where(f => toegestaneExtensions.Contains(
                    Path.GetExtension(f),
                    StringComparer.OrdinalIgnoreCase))
                .ToList();

            if (bestanden.Count == 0)
            {
                fout = "Geen nieuwsbestand gevonden in map.";
                return false;
            }

            if (bestanden.Count > 1)
            {
                fout = "Meer dan één nieuwsbestand gevonden.";
                return false;
            }

            nieuwsBestand = bestanden[0];
            return true;
        }

        /// <summary>
        /// Same as btnNieuwsMap_Click, but dialog or database errors are shown in a message box.
        /// </summary>
        private void btnNieuwsMap_Click_1(object sender, EventArgs e)
        {
            try
            {
                using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                {
                    if (fbd.ShowDialog() == DialogResult.OK)
                    {
                        txtNieuwsMap.Text = fbd.SelectedPath;
                        database.UpdateMappen(txtNieuwsMap.Text, txtOutputMap.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fout bij kiezen nieuwsmap: " + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the current hour's block from scratch. It clears the preview and the shared
        /// block state, selects voor + na ads for DateTime.Now.Hour, and lists the first voor ads
        /// before the news and the rest after it. Example: with voor 2 and na 3 but only 4 ads
        /// found, two go before the news and two after. Without a news file it returns with
        /// huidigBlokNieuws empty, and GetHuidigBlokBestanden then returns nothing.
        /// </summary>
        private void GenereerUurBlok()
        {
            lstUurBlok.Items.Clear();
            huidigBlokReclame.Clear();
            huidigBlokNieuws = "";

            int uur = DateTime.Now.Hour;

            var blokInstellingen = database.GetBlokInstellingen();
            int voor = blokInstellingen.Voor;
            int na = blokInstellingen.Na;
            int aantalNodig = voor + na;

            List<ReclameItem> reclameItemsBlok = SelecteerItemsVoorUur(uur, aantalNodig);

            // Checking Count in the loop bound covers the case where fewer ads were selected than
            // voor.
            for (int i = 0; i < reclameItemsBlok.Count && i < voor; i++)
            {
                lstUurBlok.Items.Add("RECLAME: " + Path.GetFileName(reclameItemsBlok[i].FilePath));
                huidigBlokReclame.Add(reclameItemsBlok[i]);
            }

            string nieuwsBestand;
            string fout;

            bool nieuwsOk = GetNieuwsBestand(out nieuwsBestand, out fout);

            if (nieuwsOk)
            {
                lstUurBlok.Items.Add("NIEUWS: " + Path.GetFileName(nieuwsBestand));
                huidigBlokNieuws = nieuwsBestand;
            }
            else
            {
                lstUurBlok.Items.Add("NIEUWS FOUT: " + fout);
                return;
            }

            // Starts at voor, so when fewer than voor ads were selected, no ad follows the news.
            for (int i = voor; i < reclameItemsBlok.Count; i++)
            {
                lstUurBlok.Items.Add("RECLAME: " + Path.GetFileName(reclameItemsBlok[i].FilePath));
                huidigBlokReclame.Add(reclameItemsBlok[i]);
            }


        }

        /// <summary>
        /// Builds the play order: begin jingle, the first voor ads, before-news jingle, news,
        /// after-news jingle, remaining ads, end jingle. Each jingle is added only when it is
        /// enabled and its file exists, so a missing jingle is skipped without notice. voor is read
        /// again from the database, so if it changed after GenereerUurBlok the ads are split at the
        /// new value.
        /// </summary>
        private List<string> GetHuidigBlokBestanden()
        {
            List<string> bestanden = new List<string>();

            if (huidigBlokReclame.Count == 0 || string.IsNullOrEmpty(huidigBlokNieuws))
                return bestanden;

             var blokInstellingen = database.GetBlokInstellingen();
            int voor = blokInstellingen.Voor;
            var jingles = database.GetJingles();

            if (jingles.BeginChecked && File.Exists(jingles.BeginFile))
                bestanden.Add(jingles.BeginFile);

            for (int i = 0; i < huidigBlokReclame.Count && i < voor; i++)
            {
                bestanden.Add(huidigBlokReclame[i].FilePath);
            }

            if (jingles.VoorChecked && File.Exists(jingles.VoorFile))
                bestanden.Add(jingles.VoorFile);

            bestanden.Add(huidigBlokNieuws);

            if (jingles.NaChecked && File.Exists(jingles.NaFile))
                bestanden.Add(jingles.NaFile);

            for (int i = voor; i < huidigBlokReclame.Count; i++)
                bestanden.Add(huidigBlokReclame[i].FilePath);

            if (jingles.EindChecked && File.Exists(jingles.EindFile))
                bestanden.Add(jingles.EindFile);

            return bestanden;
        }

        /// <summary>
        /// Joins the block into one MP3. Every input is decoded, converted to 44.1 kHz stereo
        /// float, trimmed, normalised and written into an in-memory WAV, and that WAV is encoded at
        /// 192 kbit/s. Play history is written only after encoding finishes, so a failed run does
        /// not count against daily limits. Any exception makes the method return false.
        /// </summary>
        private bool MaakUurBlokMp3(out string fout)
        {
            fout = "";

            try
            {
                List<string> bestanden = GetHuidigBlokBestanden();

                if (bestanden.Count == 0)
                {
                    fout = "Geen bestanden om samen te voegen.";
                    return false;
                }

                var mappen = database.GetMappen();
                string outputMap = mappen.OutputMap;

                if (string.IsNullOrEmpty(outputMap))
                {
                    fout = "OutputMap is niet ingesteld.";
                    return false;
                }

                if (!Directory.Exists(outputMap))
                    Directory.CreateDirectory(outputMap);

                // enkel de laatste 
                foreach (string oudBestand in Directory.GetFiles(outputMap, "Uurblok_*.mp3"))
                {
                    // Delete failures are caught and ignored, so a file that cannot be removed
                    // stays beside the new block and does not stop the run.
                    try
                    {
                        File.Delete(oudBestand);
                    }
                    catch
                    {
                    }
                }

                // Maak mp3 - uurblok
                string uitvoerFile = Path.Combine(
                    outputMap,
                    "Uurblok_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".mp3");

                // The shared target format is 44100 Hz, 2 channels, 32-bit float. Each input is
                // converted to it so the writer always receives matching samples.
                WaveFormat uitvoerFormat = WaveFormat.CreateIeeeFloatWaveFormat(44100, 2);

                // The whole block sits in memory as float WAV before encoding. One minute takes
                // about 21 MB (44100 × 2 × 4 bytes × 60).
                using (MemoryStream ms = new MemoryStream())
                {
                    using (WaveFileWriter writer = new WaveFileWriter(ms, uitvoerFormat))//write pcm/wav
                    {
                        foreach (string bestand in bestanden)
                        {
                            // MediaFoundationReader decodes through Windows Media Foundation. A
                            // file it cannot open throws, which fails the whole block.
                            using (MediaFoundationReader reader = new MediaFoundationReader(bestand))
                            {
                                ISampleProvider provider = reader.ToSampleProvider();

                                // 1) MONO naar STEREO
                                if (provider.WaveFormat.Channels == 1)
                                {
                                    provider = new MonoToStereoSampleProvider(provider);
                                }
                                // 2) SAMPLERATE
                                if (provider.WaveFormat.SampleRate != 44100)
                                {
                                    // Resampling follows the channel step, so output is always
                                    // stereo at 44100. For example, a 48 kHz mono news file
                                    // becomes 44.1 kHz stereo.
                                    provider = new WdlResamplingSampleProvider(provider, 44100);
                                }
                                // 3) TRIM SILENCE
                                provider = TrimSilence(provider, -35f, 300);
                                // 4) LINEAIRE NORMALISATIE -16 dB
                                provider = NormalizeToDb(provider, -16f);

                                //------------------ Write Mixed audio
                                float[] buffer = new float[uitvoerFormat.SampleRate * uitvoerFormat.Channels];
                                int gelezen;

                                // Reads up to one second (88200 floats) at a time and writes
                                // exactly the count returned, so a short final read adds no
                                // leftover samples.
                                while ((gelezen = provider.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    writer.WriteSamples(buffer, 0, gelezen);
                                }
                            }
                        }

                        // Flush writes the current data length into the WAV header, so the reader
                        // below can parse the stream while the writer is still open.
                        writer.Flush();

                        // Rewinds the stream. Otherwise the reader would start at the end of the
                        // written data.
                        ms.Position = 0;

                        // MP3 encoder met 192k
                        using (WaveFileReader reader = new WaveFileReader(ms))
                        {
                            // Encodes straight into uitvoerFile, with 192000 as the bit rate in
                            // bits per second.
                            MediaFoundationEncoder.EncodeToMp3(reader, uitvoerFile, 192000);
                        }
                    }
                }

                // Records each ad in the block once with the same timestamp, which lowers its
                // GetRemainingToday count for later blocks.
                foreach (var item in huidigBlokReclame)
                {
                    database.InsertPlayHistory(item.FilePath, DateTime.Now);
                }

                return true;
            }
            catch (Exception ex)
            {
                fout = ex.Message;
                return false;
            }
        }


    }
}
