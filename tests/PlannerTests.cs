/*
 * Tests the hourly ad planner and its audio helpers. Ad items and block settings are written
 * either through the planner tab's controls or straight through the form's DatabaseService, and
 * read back from it. The tests cover which ads are picked for an hour by date, weekday, hour and
 * plays left, the order of the hour block with jingles and the news file, rendering the block to
 * an MP3 and recording its plays, and trimming and normalizing audio. Form tests run inside Ui.Run
 * and reach private members by reflection; the database test uses planner.db in a fresh working
 * folder without a form.
 */
using NAudio.Wave;
using RadioAutomation;

namespace RadioMixerAutomation.Tests
{
    public class PlannerTests
    {
        /// <summary>
        /// Writes a tone of the given length, level and silent part under planner in the working
        /// folder, and returns its path.
        /// </summary>
        private static string Wav(string name, double seconds, double silentSeconds = 0, float level = 0.4f) =>
            AudioFiles.Wav(Path.Combine(Environment.CurrentDirectory, "planner", name + ".wav"), seconds, silentSeconds: silentSeconds, level: level);

        private static DatabaseService Db(MainForm form) => form.Field<DatabaseService>("database");

        [Fact]
        public void Planner_RendersTheHourBlockWithJinglesNewsAndAds_AndRecordsThePlays()
        {
            Ui.Run(form =>
            {
                var db = Db(form);
                string ad1 = Wav("Ad one", 1), ad2 = Wav("Ad two", 1), ad3 = Wav("Ad three", 1);
                foreach (var ad in new[] { ad1, ad2, ad3 })
                    db.InsertReclameItem(new ReclameItem { FilePath = ad });
                // The ads are inserted straight into the database, so the list box only shows them
                // after this reload.
                form.Call("LoadReclameItemsFromDatabase");

                // Editing the chosen item stores it.
                var list = form.Field<ListBox>("lstReclameFiles");
                // Each control change is stored for the item selected at that moment, so the three
                // selections give limits of 2, 5 and the untouched 0 for the third item.
                list.SelectedIndex = 0;
                form.Field<NumericUpDown>("numMaxPerDag").Value = 2;
                list.SelectedIndex = 1;
                form.Field<NumericUpDown>("numMaxPerDag").Value = 5;
                list.SelectedIndex = 2;
                form.Field<CheckBox>("chkZondag").Checked = false;
                // The checked list's index is the hour; the next hour, wrapping from 23 to 0, is
                // stored as its number in Uren.
                form.Field<CheckedListBox>("clbUren").SetItemChecked((DateTime.Now.Hour + 1) % 24, true);
                Ui.Pump(100);
                var stored = db.GetAllReclameItems();
                Assert.Equal(new[] { 2, 5, 0 }, stored.Select(i => i.MaxPerDag));
                Assert.False(stored[2].Zondag);
                Assert.Equal(((DateTime.Now.Hour + 1) % 24).ToString(), stored[2].Uren);

                // The counts of ads before and after the news, stored together as the block
                // settings (1, 2).
                form.Field<NumericUpDown>("numReclameVoor").Value = 1;
                form.Field<NumericUpDown>("numReclameNa").Value = 2;
                Assert.Equal((1, 2), db.GetBlokInstellingen());
                string begin = Wav("Begin", 1), before = Wav("Before news", 1);
                form.Field<TextBox>("txtBeginJingle").Text = begin;
                form.Field<TextBox>("txtVoorNieuwsJingle").Text = before;
                form.Field<CheckBox>("chkBeginJingle").Checked = true;
                form.Field<CheckBox>("chkVoorNieuwsJingle").Checked = true;
                Assert.Equal((begin, true, before, true), (db.GetJingles().BeginFile, db.GetJingles().BeginChecked, db.GetJingles().VoorFile, db.GetJingles().VoorChecked));

                // The news folder holds exactly one file, and blocks is where the rendered block
                // goes.
                string newsFolder = Path.GetDirectoryName(Wav(Path.Combine("news", "Bulletin"), 2));
                string output = Path.Combine(Environment.CurrentDirectory, "blocks");
                db.UpdateMappen(newsFolder, output);
                form.Fire("btnStartPlanner_Click");
                Assert.True(db.GetPlannerEnabled());
                Assert.Equal("Planner aan", form.Field<Label>("lblPlannerStatus").Text);

                // Of the three lines the block list shows, the second names the news file.
                form.Call("GenereerUurBlok");
                var lines = form.Field<ListBox>("lstUurBlok").Items.Cast<string>().ToList();
                Assert.Equal(3, lines.Count);
                Assert.Equal("NIEUWS: Bulletin.wav", lines[1]);
                var blockArgs = new object[] { null };
                // MaakUurBlokMp3 returns its message through an out parameter, which lands in
                // blockArgs[0] and serves as the failure text.
                Assert.True((bool)form.GetType().GetMethod("MaakUurBlokMp3", Reflect.Flags).Invoke(form, blockArgs), (string)blockArgs[0]);

                string block = Directory.GetFiles(output, "Uurblok_*.mp3").Single();
                using (var reader = new MediaFoundationReader(block))
                    Assert.InRange(reader.TotalTime.TotalSeconds, 5.5, 6.5);
                Assert.Equal(1, db.GetTodayPlayCount(ad1));
                Assert.Equal(1, db.GetTodayPlayCount(ad2));
                Assert.Equal(0, db.GetTodayPlayCount(ad3));
            });
        }

        [Fact]
        public void Planner_SelectsValidAdsByPlaysLeft_AutoFillsWhenShort_AndOrdersTheBlock()
        {
            Ui.Run(form =>
            {
                var db = Db(form);
                int hour = DateTime.Now.Hour;
                var today = DateTime.Today;
                var items = new[]
                {
                    new ReclameItem { FilePath = Wav("Many left", 1), MaxPerDag = 3 },
                    new ReclameItem { FilePath = Wav("Used up", 1), MaxPerDag = 1 },
                    new ReclameItem { FilePath = Wav("Other hour", 1), MaxPerDag = 9, Uren = ((hour + 1) % 24).ToString() },
                    new ReclameItem { FilePath = Wav("Ended", 1), MaxPerDag = 9, TotDatum = today.AddDays(-1) },
                    new ReclameItem { FilePath = Wav("Not yet", 1), MaxPerDag = 9, VanDatum = today.AddDays(1) },
                    new ReclameItem { FilePath = Wav("Last day", 1), MaxPerDag = 2, TotDatum = today, Uren = $"3,{hour},4" },
                };
                foreach (var item in items)
                    db.InsertReclameItem(item);
                var offToday = new ReclameItem { FilePath = Wav("Off today", 1), MaxPerDag = 9 };
                db.InsertReclameItem(offToday);
                offToday.Maandag = offToday.Dinsdag = offToday.Woensdag = offToday.Donderdag = offToday.Vrijdag = offToday.Zaterdag = offToday.Zondag = false;
                db.UpdateWeekdagen(offToday);
                // Inserting Many left again keeps the count at 7, so a repeated path adds no
                // second item.
                db.InsertReclameItem(items[0]);
                db.InsertPlayHistory(items[1].FilePath, DateTime.Now);
                db.InsertPlayHistory(items[5].FilePath, DateTime.Now);
                form.Call("LoadReclameItemsFromDatabase");
                Assert.Equal(7, db.GetReclameItemCount());

                List<string> Pick(int count) => ((List<ReclameItem>)form.Call("SelecteerItemsVoorUur", hour, count)).Select(i => Path.GetFileNameWithoutExtension(i.FilePath)).ToList();
                // Only items valid now with plays left are picked, most plays left first: Many
                // left (3) before Last day (1); a count of 1 keeps only the first.
                Assert.Equal(new[] { "Many left", "Last day" }, Pick(5));
                Assert.Equal(new[] { "Many left" }, Pick(1));
                // With auto-fill on, a short pick is topped up with Used up, which is valid now
                // but has no plays left; items ruled out by date, hour or weekday still stay out.
                form.Field<CheckBox>("chkSlimAanvullen").Checked = true;
                Assert.Equal(new[] { "Many left", "Last day", "Used up" }, Pick(5));

                // The block: begin jingle, the ads before the news, the before-news jingle, the news,
                // the after-news jingle (switched off here), the rest, and the end jingle (its file is missing).
                string begin = Wav("Begin", 1), before = Wav("Before", 1), after = Wav("After", 1);
                db.UpdateJingles(begin, true, before, true, after, false, Path.Combine("planner", "gone.wav"), true);
                string news = Wav(Path.Combine("news", "Bulletin"), 1);
                string second = Wav(Path.Combine("news2", "Second"), 1);
                db.UpdateMappen(Path.GetDirectoryName(news), "");
                // One ad before the news and two after.
                db.UpdateBlokInstellingen(1, 2);
                form.Call("GenereerUurBlok");
                var order = ((List<string>)form.Call("GetHuidigBlokBestanden")).Select(Path.GetFileNameWithoutExtension).ToList();
                // Many left fills the single slot before the news; Last day and the auto-filled
                // Used up follow it. The switched-off after-news jingle and the missing end jingle
                // are skipped.
                Assert.Equal(new[] { "Begin", "Many left", "Before", "Bulletin", "Last day", "Used up" }, order);

                var blockArgs = new object[] { null };
                Assert.False((bool)form.GetType().GetMethod("MaakUurBlokMp3", Reflect.Flags).Invoke(form, blockArgs));
                // The output folder was set to an empty string, so rendering stops with this
                // message.
                Assert.Equal("OutputMap is niet ingesteld.", blockArgs[0]);

                // A second file in the news folder makes the block fail with an error line and
                // list no files.
                File.Copy(second, Path.Combine(Path.GetDirectoryName(news), "Second.wav"));
                form.Call("GenereerUurBlok");
                Assert.Equal("NIEUWS FOUT: Meer dan één nieuwsbestand gevonden.", form.Field<ListBox>("lstUurBlok").Items.Cast<string>().Last());
                Assert.Empty((List<string>)form.Call("GetHuidigBlokBestanden"));
            });
        }

        [Fact]
        public void Database_RoundTripsItemsSettingsAndHistory()
        {
            Ui.NewWorkDir();
            var db = new DatabaseService("planner.db");
            db.Initialize();
            // A second Initialize on the same file must not fail; the defaults below are 3 ads
            // before and after the news, empty folders, jingles off and both switches off.
            db.Initialize();
            Assert.Equal((3, 3), db.GetBlokInstellingen());
            Assert.Equal(("", ""), db.GetMappen());
            Assert.Equal(("", false), (db.GetJingles().EindFile, db.GetJingles().EindChecked));
            Assert.False(db.GetPlannerEnabled() || db.GetSlimAanvullen());

            var item = new ReclameItem { FilePath = "spot.mp3", MaxPerDag = 4, VanDatum = new DateTime(2026, 1, 2, 15, 30, 0), Uren = "7,8", Dinsdag = false };
            db.InsertReclameItem(item);
            // Same path as the first item: Single() below shows it is not stored a second time.
            db.InsertReclameItem(new ReclameItem { FilePath = "spot.mp3", MaxPerDag = 9 });
            item.TotDatum = new DateTime(2026, 3, 4);
            item.VanDatum = null;
            db.UpdateDatum(item);
            // Each update writes only its own fields, so Dinsdag stays false from the insert and
            // Maandag keeps its default true.
            item.Zondag = false;
            db.UpdateWeekdagen(item);
            item.Uren = "";
            db.UpdateUren(item);
            db.UpdateMaxPerDag("spot.mp3", 2);
            db.UpdateMappen("news", "out");
            db.UpdateJingles("b", true, "v", false, "n", true, "e", false);
            db.UpdateSlimAanvullen(true);
            db.SetPlannerEnabled(true);

            var stored = db.GetAllReclameItems().Single();
            // The stored limit is 2 from UpdateMaxPerDag, not 4 from the insert or 9 from the
            // repeated insert.
            Assert.Equal(("spot.mp3", 2, (DateTime?)null, (DateTime?)new DateTime(2026, 3, 4), "", false, false, true),
                (stored.FilePath, stored.MaxPerDag, stored.VanDatum, stored.TotDatum, stored.Uren, stored.Dinsdag, stored.Zondag, stored.Maandag));
            Assert.Equal(("news", "out"), db.GetMappen());
            Assert.Equal(("b", true, "v", false, "n", true, "e", false), db.GetJingles());
            Assert.True(db.GetPlannerEnabled() && db.GetSlimAanvullen());

            db.InsertPlayHistory("spot.mp3", DateTime.Now);
            db.InsertPlayHistory("spot.mp3", DateTime.Now.AddDays(-1));
            // Yesterday's play is not counted: 1 play today, so 2 − 1 = 1 remains.
            Assert.Equal((1, 1), (db.GetTodayPlayCount("spot.mp3"), db.GetRemainingToday("spot.mp3", 2)));
            db.InsertPlayHistory("spot.mp3", DateTime.Now);
            db.InsertPlayHistory("spot.mp3", DateTime.Now);
            // Three plays today against a limit of 2 give 0 remaining, not a negative number.
            Assert.Equal(0, db.GetRemainingToday("spot.mp3", 2));

            // Deleting the item also clears its play history.
            db.DeleteReclameItem("spot.mp3");
            Assert.Equal(0, db.GetReclameItemCount());
            Assert.Equal(0, db.GetTodayPlayCount("spot.mp3"));
        }

        [Fact]
        public void TrimSilenceAndNormalize_CutQuietEndsAndSetTheLevel()
        {
            Ui.Run(form =>
            {
                var format = WaveFormat.CreateIeeeFloatWaveFormat(44100, 2);
                // 88200 samples make one second of 44.1 kHz stereo; the loud part is a sine scaled
                // by level.
                float[] Clip(double quietStart, double loud, double quietEnd, float level) =>
                    Enumerable.Repeat(0f, (int)(quietStart * 88200))
                        .Concat(Enumerable.Range(0, (int)(loud * 88200)).Select(i => level * (float)Math.Sin(i / 20.0)))
                        .Concat(Enumerable.Repeat(0f, (int)(quietEnd * 88200))).ToArray();
                float[] All(object provider)
                {
                    var samples = new List<float>();
                    var buffer = new float[10000];
                    int read;
                    while ((read = ((ISampleProvider)provider).Read(buffer, 0, buffer.Length)) > 0)
                        samples.AddRange(buffer.Take(read));
                    return samples.ToArray();
                }

                // 1 s quiet, 2 s tone, 1 s quiet at −35 dB: the quiet ends are cut, leaving 2.0 to
                // 2.3 s.
                var trimmed = All(form.Call("TrimSilence", new BufferedSampleProvider(Clip(1, 2, 1, 0.5f), format), -35f, 300));
                Assert.InRange(trimmed.Length / 88200.0, 2.0, 2.3);
                // A 0.2 s quiet start is kept whole, as the 2.2 s result shows.
                var shortGap = All(form.Call("TrimSilence", new BufferedSampleProvider(Clip(0.2, 2, 0, 0.5f), format), -35f, 300));
                Assert.InRange(shortGap.Length / 88200.0, 2.19, 2.21);
                // A clip with no sound above the threshold comes back empty.
                Assert.Empty(All(form.Call("TrimSilence", new BufferedSampleProvider(Clip(1, 0, 0, 0f), format), -35f, 300)));

                // A 0.05 sine has an RMS near 0.035, about −29 dB, so reaching −16 dB needs about
                // 13 dB of gain.
                var normal = All(form.Call("NormalizeToDb", new BufferedSampleProvider(Clip(0, 1, 0, 0.05f), format), -16f));
                double rms = Math.Sqrt(normal.Average(s => s * s));
                Assert.InRange(20 * Math.Log10(rms), -16.1, -15.9);
                // One loud peak in a quiet clip: the gain stops where the peak reaches full scale.
                var peaked = Clip(0, 1, 0, 0.05f);
                // With about 13 dB of gain (×4.5) this peak would reach about 4, so the gain is
                // held down until the peak sits just under full scale.
                peaked[100] = 0.9f;
                Assert.InRange(All(form.Call("NormalizeToDb", new BufferedSampleProvider(peaked, format), -16f)).Max(s => Math.Abs(s)), 0.99f, 1.0f);
            });
        }
    }
}
