/*
 * Drives the main form's scheduling through its own handlers and checks the result in two places:
 * the scheduler queue and the schedule list view. Each test writes a state file with
 * Library.SaveState, reloads it with LoadState, then fires click, double-click or drag-drop
 * handlers by name. The queue and the list view rows must end up in the same order. The tests
 * cover three things: how jingles are placed, folder and artist spacing with recently played
 * tracks skipped, and the refusals around manual queueing, dragging and removal.
 */
using RadioAutomation;
using RadioAutomation.Models;

namespace RadioMixerAutomation.Tests
{
    public class ScheduleTests
    {
        /// <summary>
        /// Copies the scheduler queue into a list in dequeue order, so tests can index positions
        /// and compare it with the list view rows.
        /// </summary>
        private static List<Track> Queue(MainForm form) => form.Field<Queue<Track>>("scheduler").ToList();

        /// <summary>
        /// Maps each schedule row back to its file path through the Track held in the row's Tag, so
        /// the visible order can be compared with the queue.
        /// </summary>
        private static List<string> Rows(MainForm form) =>
            form.Field<ListView>("lvSchedule").Items.Cast<ListViewItem>().Select(i => ((Track)i.Tag).FilePath).ToList();

        [Fact]
        public void UpdateSchedule_BuildsMusicWithJinglesAndNoNews()
        {
            Ui.Run(form =>
            {
                // Four music tracks in two folders, one jingle and one news item. The news item
                // must stay out of the built schedule.
                var tracks = Library.Make(1, "Pop/A - 1", "Pop/B - 2", "Rock/C - 3", "Rock/D - 4", "jingles/J1", "news/News");
                Library.SaveState(tracks, s => { s.JingleInterval = 2; s.MinIntervalHours = 1; });
                form.Call("LoadState");

                form.Fire("BtnUpdateSchedule_Click");

                var queue = Queue(form);
                Assert.Equal(new[] { "Pop", "Pop", "Rock", "Rock" }, queue.Where(t => t.FolderName != "jingles").Select(t => t.FolderName).OrderBy(f => f));
                // With JingleInterval 2, a jingle follows every two songs: songs at 0 and 1,
                // jingle at 2, songs at 3 and 4, jingle at 5. The single jingle file is therefore
                // used twice.
                Assert.Equal(new[] { 2, 5 }, queue.Select((t, i) => (t, i)).Where(x => x.t.FolderName == "jingles").Select(x => x.i));
                Assert.Equal(queue.Select(t => t.FilePath), Rows(form));
                // The count covers every queued item, jingles included: four songs plus two
                // jingles give 6.
                Assert.Equal("Scheduler: 6 Songs", form.Field<Label>("lblSchedulerCount").Text);
            });
        }

        [Fact]
        public void Schedule_KeepsFolderAndArtistSpacingAndSkipsRecentlyPlayed()
        {
            Ui.Run(form =>
            {
                void Check(List<Track> tracks, Action<RadioState> rules, Func<Track, string> spaced)
                {
                    Library.SaveState(tracks, rules);
                    form.Call("LoadState");
                    // The build is repeated ten times, so an order that breaks spacing only in
                    // some builds has ten chances to show up.
                    for (int run = 0; run < 10; run++)
                    {
                        form.Fire("BtnUpdateSchedule_Click");
                        var queue = Queue(form);
                        Assert.Equal(4, queue.Count);
                        Assert.DoesNotContain(queue, t => t.Artist == "Miles");
                        for (int i = 1; i < queue.Count; i++)
                            Assert.NotEqual(spaced(queue[i - 1]), spaced(queue[i]));
                    }
                }

                // Folder spacing: Pop and Rock must alternate; Miles was played within the interval.
                var folders = Library.Make(1, "Pop/W - 1", "Pop/X - 2", "Rock/Y - 3", "Rock/Z - 4", "Pop/Miles - 5");
                // Played one hour ago against a two-hour MinIntervalHours, so Miles is left out.
                // That leaves exactly four tracks to schedule.
                folders[4].LastPlayed = DateTime.Now.AddHours(-1);
                // With two Pop and two Rock tracks and a minimum folder distance of 1, no two
                // neighbours may share a folder. The only valid orders alternate.
                Check(folders, s => { s.MinIntervalHours = 2; s.FolderRules.ForEach(r => r.MinDistance = 1); }, t => t.FolderName);

                // Artist spacing, with "Abba " read as "Abba".
                var artists = Library.Make(1, "Jazz/Abba - 1", "Jazz/Abba  - 2", "Jazz/Queen - 3", "Jazz/Queen - 4");
                Check(artists, s => s.ArtistDistance = 1, t => t.Artist);
            });
        }

        [Fact]
        public void Schedule_RemoveDoubleClickAndDropRefusals()
        {
            Ui.Run(form =>
            {
                var tracks = Library.Make(1, "Pop/A - 1", "Pop/B - 2", "Pop/C - 3", "Pop/D - 4");
                // D is marked as played just now, so it falls inside the default interval and
                // manual queueing refuses it.
                tracks[3].LastPlayed = DateTime.Now;
                // A and B start out in the scheduler, so B can later be refused as a duplicate and
                // A becomes the protected first row.
                Library.SaveState(tracks, s => s.Scheduler = tracks.Take(2).ToList());
                form.Call("LoadState");
                var library = form.Field<ListView>("lvTracks");
                var schedule = form.Field<ListView>("lvSchedule");
                var status = form.Field<Label>("lblStatus");

                // Double-click queues C at the end; B (scheduled) and D (just played) are refused.
                library.Items[2].Selected = true;
                form.Fire("LvTracks_DoubleClick");
                // The queue becomes A, B, C: double-click appends at the end rather than
                // inserting.
                Assert.Equal(tracks.Take(3).Select(t => t.FilePath), Queue(form).Select(t => t.FilePath));
                library.Items[2].Selected = false;
                library.Items[1].Selected = true;
                form.Fire("LvTracks_DoubleClick");
                Assert.Equal("This number is already in the scheduler.", status.Text);
                library.Items[1].Selected = false;
                library.Items[3].Selected = true;
                form.Fire("LvTracks_DoubleClick");
                Assert.StartsWith("This song was recently played", status.Text);
                Assert.Equal(3, Queue(form).Count);

                // Drops: never above the protected first row, nor of that row; a library track
                // already scheduled is refused; a schedule row may move below the first.
                DragEventArgs Drop(ListViewItem item, int row)
                {
                    // DragEventArgs carries screen coordinates, so a point 5 pixels in and 3
                    // pixels below the top of the target row is converted from list view
                    // coordinates to screen coordinates.
                    var target = schedule.PointToScreen(new Point(5, schedule.Items[row].Bounds.Top + 3));
                    return new DragEventArgs(new DataObject(item), 0, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move);
                }
                form.Call("LvSchedule_DragDrop", schedule, Drop(schedule.Items[2], 0));
                Assert.StartsWith("You cannot move tracks before", status.Text);
                // Row 0 (A) is dropped onto row 2. The first row may not be moved anywhere, not
                // only upward.
                form.Call("LvSchedule_DragDrop", schedule, Drop(schedule.Items[0], 2));
                Assert.StartsWith("The current or next track cannot be moved", status.Text);
                form.Call("LvSchedule_DragDrop", schedule, Drop(library.Items[0], 1));
                Assert.Equal("This number is already in the scheduler.", status.Text);
                // C moves from row 2 to row 1, so A, B, C becomes A, C, B. Both the rows and the
                // queue must show that order.
                form.Call("LvSchedule_DragDrop", schedule, Drop(schedule.Items[2], 1));
                Assert.Equal(new[] { tracks[0].FilePath, tracks[2].FilePath, tracks[1].FilePath }, Rows(form));
                Assert.Equal(Rows(form), Queue(form).Select(t => t.FilePath));

                // The playing track can't be removed from the schedule; another can.
                form.Field<RadioAutomation.Audio.AudioEngine>("player1").Play(tracks[0].FilePath);
                schedule.Items[0].Selected = true;
                form.Fire("BtnRemoveFromScheduler_Click");
                Assert.Equal(3, Queue(form).Count);
                Assert.StartsWith("The currently playing song", status.Text);
                schedule.Items[0].Selected = false;
                schedule.Items[1].Selected = true;
                // Row 1 holds C after the earlier move, so removing it leaves A, B.
                form.Fire("BtnRemoveFromScheduler_Click");
                Assert.Equal(new[] { tracks[0].FilePath, tracks[1].FilePath }, Queue(form).Select(t => t.FilePath));
                Assert.Equal(Queue(form).Select(t => t.FilePath), Rows(form));
                Assert.Equal("Scheduler: 2 Songs", form.Field<Label>("lblSchedulerCount").Text);
                // Playback is stopped so the following drop is not checked against a playing
                // track.
                form.Field<RadioAutomation.Audio.AudioEngine>("player1").Stop();

                // A library track dropped on row 1 joins the schedule there.
                form.Call("LvSchedule_DragDrop", schedule, Drop(library.Items[2], 1));
                // The library item C lands at row 1 again, giving A, C, B, and the count label
                // follows the queue.
                Assert.Equal(new[] { tracks[0].FilePath, tracks[2].FilePath, tracks[1].FilePath }, Queue(form).Select(t => t.FilePath));
                Assert.Equal("Scheduler: 3 Songs", form.Field<Label>("lblSchedulerCount").Text);
            });
        }
    }
}
