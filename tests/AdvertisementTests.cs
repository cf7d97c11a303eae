/*
 * Tests the advertisement feature through the main form. Each test writes a state file with
 * Library.SaveState and has the form load it. It then drives the form by firing its private
 * handlers and reading its private fields. The first test edits ads in AdvertisementForm and
 * checks what closing the window writes to radio_state.json. The second calls the ad timer's tick
 * directly and checks what lands in the scheduler queue, including that deleting an ad in the
 * window also takes its queued copy out.
 */
using RadioAutomation;
using RadioAutomation.Models;

namespace RadioMixerAutomation.Tests
{
    public class AdvertisementTests
    {
        /// <summary>
        /// Builds an ad that is switched on for all 24 hours and all 7 days, so a test only has to
        /// clear the one hour, day or switch it wants to rule out.
        /// </summary>
        private static AdvertisementItem Ad(string path, int minute) => new AdvertisementItem
        {
            FilePath = path,
            Enabled = true,
            IntervalMinutes = minute,
            SelectedHours = Enumerable.Repeat(true, 24).ToArray(),
            SelectedDays = Enumerable.Repeat(true, 7).ToArray()
        };

        [Fact]
        public void AdvertisementWindow_EditsHoursDaysAndMinute_AndClosingSavesAndRebuilds()
        {
            Ui.Run(form =>
            {
                var ads = Library.Make(1, "ads/Spot A", "ads/Spot B");
                Library.SaveState(new List<Track>(), s => s.Advertisements = ads.Select(t => Ad(t.FilePath, 15)).ToList());
                form.Call("LoadState");

                form.Fire("btnAdvertisement_Click");
                var window = Application.OpenForms.OfType<AdvertisementForm>().Single();
                Ui.Pump(100);
                var list = window.Field<ListBox>("lstAds");
                // Edits go to the second ad. Hour 07 is clicked once and 08 twice, so 07 ends off
                // and 08 ends back on, which the hours assertion below checks.
                list.SelectedIndex = 1;
                window.Field<CheckBox>("chkEnabled").Checked = false;
                window.Field<NumericUpDown>("nudInterval").Value = 30;
                var hours = window.Field<Panel>("panelHours").Controls.OfType<Button>();
                hours.Single(b => b.Text == "07").PerformClick();
                hours.Single(b => b.Text == "08").PerformClick();
                hours.Single(b => b.Text == "08").PerformClick();
                // Day buttons carry their index in Tag; clicking the one tagged 2 clears day index
                // 2 of this ad.
                window.Field<Panel>("panelDays").Controls.OfType<Button>().Single(b => (int)b.Tag == 2).PerformClick();
                // This ad's switch and minute differ from the shown ones; it stays chosen for Delete.
                list.SelectedIndex = 0;
                window.Fire("btnDelete_Click");
                window.Close();
                Ui.Pump(100);

                // Reads the file written when the window closed; Single also proves that Delete
                // removed the first ad.
                var saved = System.Text.Json.JsonSerializer.Deserialize<RadioState>(File.ReadAllText("radio_state.json")).Advertisements.Single();
                Assert.Equal((ads[1].FilePath, false, 30), (saved.FilePath, saved.Enabled, saved.IntervalMinutes));
                // Only hours 0 to 9 are checked: 7 was toggled off, 8 went off and on again, and
                // the rest were untouched.
                Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 8, 9 }, Enumerable.Range(0, 10).Where(h => saved.SelectedHours[h]));
                Assert.Equal(new[] { 0, 1, 3, 4, 5, 6 }, Enumerable.Range(0, 7).Where(d => saved.SelectedDays[d]));
                // The one ad left is switched off, so the rebuilt runtime list is expected to be
                // empty.
                Assert.Empty(form.Field<List<AdRuntime>>("adRuntimeList"));
            });
        }

        [Fact]
        public void AdTimer_PutsTheDueAdFirst_OnlyInItsMinuteHourAndDay_OnceAMinute()
        {
            Ui.Run(form =>
            {
                // Every ad is keyed to now.Minute. When fewer than five seconds of the minute
                // remain, the test waits into the next minute, since a minute change between ticks
                // would change which ad is due.
                if (DateTime.Now.Second > 55)
                    Ui.Pump(6000);
                var now = DateTime.Now;
                // Turns DayOfWeek, which counts from Sunday = 0, into a Monday-first index: Sunday
                // 0 becomes 6 and Monday 1 becomes 0.
                int today = ((int)now.DayOfWeek + 6) % 7;
                var music = Library.Make(1, "Pop/A - 1");
                var files = Library.Make(1, "ads/Due", "ads/Other minute", "ads/Other hour", "ads/Other day", "ads/Off");
                var ads = files.Select(t => Ad(t.FilePath, now.Minute)).ToList();
                // Sixty-one minutes on differs from the current minute whether it is compared as
                // is or modulo 60: at minute 10 it is 71, or 11.
                ads[1].IntervalMinutes = now.Minute + 61;
                ads[2].SelectedHours[now.Hour] = false;
                ads[3].SelectedDays[today] = false;
                ads[4].Enabled = false;
                Library.SaveState(music, s => { s.Advertisements = ads; s.Scheduler = music.ToList(); });
                form.Call("LoadState");

                // AutoDJ is not running yet, so this tick must leave the queue with just the music
                // track.
                form.Fire("AdTimer_Tick");
                Assert.Single(form.Field<Queue<Track>>("scheduler"));

                form.SetField("autoDjRunning", true);
                form.Fire("AdTimer_Tick");
                var queue = form.Field<Queue<Track>>("scheduler").Select(t => t.FilePath).ToList();
                Assert.Equal(new[] { files[0].FilePath, music[0].FilePath }, queue);
                // The schedule list view must show the ad first, in the same order as the queue.
                Assert.Equal(files[0].FilePath, ((Track)form.Field<ListView>("lvSchedule").Items[0].Tag).FilePath);

                // With the ad taken off the queue, a second tick in the same minute must not queue
                // it again.
                form.Field<Queue<Track>>("scheduler").Dequeue();
                form.Fire("AdTimer_Tick");
                Assert.Single(form.Field<Queue<Track>>("scheduler"));

                // A queued ad deleted in the advertisement window leaves the queue.
                form.SetField("lastAdScheduledTime", DateTime.MinValue);
                // The last scheduling time was just reset, so this tick queues the due ad again,
                // making two entries.
                form.Fire("AdTimer_Tick");
                Assert.Equal(2, form.Field<Queue<Track>>("scheduler").Count);
                form.Fire("btnAdvertisement_Click");
                var window = Application.OpenForms.OfType<AdvertisementForm>().Single();
                // Index 0 is the due ad, the one now waiting in the queue.
                window.Field<ListBox>("lstAds").SelectedIndex = 0;
                window.Fire("btnDelete_Click");
                window.Close();
                Ui.Pump(100);
                Assert.Equal(new[] { music[0].FilePath }, form.Field<Queue<Track>>("scheduler").Select(t => t.FilePath));
                form.SetField("autoDjRunning", false);
            });
        }
    }
}
