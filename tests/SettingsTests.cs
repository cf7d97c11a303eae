/*
 * Checks that settings survive a restart and that a damaged state file is recovered. One test
 * changes language, numeric settings, the news switch and folder rules on a first form. It then
 * saves through the autosave tick and reads everything back on a second form started in the same
 * working directory. The other test loads from the backup file when the main state file is broken,
 * and loads an empty state when neither file exists.
 */
using RadioAutomation;
using RadioAutomation.Models;

namespace RadioMixerAutomation.Tests
{
    public class SettingsTests
    {
        private static NumericUpDown Nud(MainForm form, string name) => form.Field<NumericUpDown>(name);

        [Fact]
        public void Settings_LanguageAndFolderRules_AreSavedOnCloseAndAutosave_AndRestoredAtStart()
        {
            // Declared outside both runs so the second form's playlist can be compared with the
            // tracks created in the first.
            List<Track> tracks = null;
            Ui.Run(form =>
            {
                // The button text before English is chosen differs from the English one only by
                // the hyphen, which shows that picking the language relabels controls at once.
                Assert.Equal("Start Auto-DJ", form.Field<Button>("BtnStartAutoDJ").Text);
                form.Field<RadioButton>("rbEnglish").Checked = true;
                Assert.Equal("Start AutoDJ", form.Field<Button>("BtnStartAutoDJ").Text);
                Assert.Equal("Settings", form.Field<TabPage>("tabPage2").Text);

                Nud(form, "nudFadeTime").Value = 7;
                Nud(form, "nudJingleInterval").Value = 3;
                Nud(form, "nudArtistDistance").Value = 2;
                Nud(form, "nudMinIntervalHours").Value = 10;
                Nud(form, "numericSilenceDb").Value = -40;
                Nud(form, "nudAutoSaveMinutes").Value = 10;
                // Ten autosave minutes become 10 × 60 × 1000 = 600000 milliseconds on the timer.
                Assert.Equal(600000, form.Field<System.Windows.Forms.Timer>("autoSaveTimer").Interval);
                form.Field<CheckBox>("chkNewsEnabled").Checked = false;

                tracks = Library.Make(1, "Pop/A - 1", "Rock/B - 2");
                // Adding tracks from the Pop and Rock folders creates one folder rule each, which
                // the grid below lists.
                tracks.ForEach(t => form.Call("AddTrackIfNew", t.FilePath));
                var grid = form.Field<DataGridView>("dgvFolderRules");
                Assert.Equal(new[] { "Pop", "Rock" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((FolderRule)r.DataBoundItem).FolderName));
                grid.Rows[0].Cells["Percent"].Value = 40;
                grid.CurrentCell = grid.Rows[1].Cells["MinDistance"];
                // The current cell sits in the Rock row, so removing the folder drops Rock and
                // keeps Pop with its new 40 percent.
                form.Fire("BtnRemoveFolder_Click");

                // The state file is deleted first so its presence afterwards can only come from
                // the autosave tick.
                File.Delete("radio_state.json");
                form.Fire("AutoSaveTimer_Tick");
                Assert.True(File.Exists("radio_state.json"));
            });

            Ui.Run(form =>
            {
                Assert.True(form.Field<RadioButton>("rbEnglish").Checked);
                Assert.Equal("Start AutoDJ", form.Field<Button>("BtnStartAutoDJ").Text);
                Assert.Equal((7m, 3m, 2m, 10m, -40m, 10m),
                    (Nud(form, "nudFadeTime").Value, Nud(form, "nudJingleInterval").Value, Nud(form, "nudArtistDistance").Value,
                     Nud(form, "nudMinIntervalHours").Value, Nud(form, "numericSilenceDb").Value, Nud(form, "nudAutoSaveMinutes").Value));
                // A silence level of -40 dB is stored as 0.01, which matches 10^(-40/20). It is
                // compared to four decimal places.
                Assert.Equal(0.01f, form.Field<float>("silenceThresholdLinear"), 4);
                Assert.False(form.NewsEnabled);
                Assert.Equal(tracks.Select(t => t.FilePath), form.Field<List<Track>>("playlist").Select(t => t.FilePath));
                // Single also proves that the removed Rock rule did not come back after the
                // restart.
                var rule = form.Field<Dictionary<string, FolderRule>>("folderRules").Values.Single();
                Assert.Equal(("Pop", 40), (rule.FolderName, rule.Percent));
                Assert.True(form.Field<Button>("btnAdvertisement").Enabled);
            }, newWorkDir: false);
        }

        [Fact]
        public void State_FallsBackToTheBackup_WhenTheStateFileIsDamaged()
        {
            Ui.Run(form =>
            {
                var tracks = Library.Make(1, "Pop/A - 1");
                Library.SaveState(tracks, s => s.FadeTimeSeconds = 9);
                // The good state is copied to the backup before the main file is overwritten with
                // text that is not valid JSON.
                File.Copy("radio_state.json", "radio_state.backup.json", true);
                File.WriteAllText("radio_state.json", "{ broken");
                form.Call("LoadState");
                Assert.Equal(9m, Nud(form, "nudFadeTime").Value);
                Assert.Single(form.Field<List<Track>>("playlist"));

                File.Delete("radio_state.json");
                File.Delete("radio_state.backup.json");
                // With both files gone, loading still produces a state whose Advertisements list
                // is empty rather than missing.
                form.Call("LoadState");
                Assert.Empty(form.Field<RadioState>("lastLoadedState").Advertisements);
            });
        }
    }
}
