/*
 * Tests the music library tab on a live MainForm and the parsing of track paths. Tone files are
 * laid out as lib/<folder>/<artist - title>.wav, a state naming some of them is saved and loaded,
 * and the refresh, search, remove and add-files handlers are then fired by name while the list
 * view and count label are read back. Dialogs opened by Add Files are answered by a timer on the
 * message loop. The last test builds Track objects from paths alone, with no form.
 */
using RadioAutomation;
using RadioAutomation.Models;

namespace RadioMixerAutomation.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// The list view's item texts in display order, so assertions check both which tracks are
        /// shown and their order.
        /// </summary>
        private static List<string> Titles(MainForm form) =>
            form.Field<ListView>("lvTracks").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();

        [Fact]
        public void Library_RefreshFindsNewFiles_SortsBySearchesAndRemoves()
        {
            Ui.Run(form =>
            {
                var known = Library.Make(1, "Rock/Zed - Last", "Pop/Abba - Waterloo");
                // Only the Rock track goes into the saved state, so after LoadState the library
                // knows only the Rock folder.
                Library.SaveState(known.Take(1).ToList());
                form.Call("LoadState");
                Library.Make(1, "Rock/Abba - Alpha", "Pop/Queen - Bohemian   Rhapsody");
                // A non-audio file in Pop; it never appears among the titles below.
                File.WriteAllText(Path.Combine("lib", "Pop", "notes.txt"), "not audio");

                form.Fire("BtnRefreshFiles_Click");

                // Pop's folder held no library track, so only the files beside Rock's are found.
                Assert.Equal(new[] { "Alpha", "Last" }, Titles(form));
                // Two songs: the saved Last plus the new Alpha beside it, listed by title.
                Assert.Equal("Playlist: 2 Songs", form.Field<Label>("lblPlaylistCount").Text);

                // Putting Waterloo into the library makes Pop a known folder, so the next refresh
                // also finds Queen's file there and Pop gets a folder rule.
                form.Call("AddTrackIfNew", known[1].FilePath);
                form.Fire("BtnRefreshFiles_Click");
                // Ordered by folder, Pop before Rock, then by title; the title keeps the three
                // spaces it has in the file name.
                Assert.Equal(new[] { "Bohemian   Rhapsody", "Waterloo", "Alpha", "Last" }, Titles(form));
                Assert.True(form.Field<Dictionary<string, FolderRule>>("folderRules").ContainsKey("Pop"));

                var search = form.Field<TextBox>("txtSearch");
                // With only title matching, "abba" matches no title, so the list is empty.
                search.Text = "abba";
                form.Fire("BtnSearch_Click");
                Assert.Empty(Titles(form));
                // With artist matching on, lowercase "abba" finds both Abba tracks, so matching
                // ignores case.
                form.Field<CheckBox>("chkArtist").Checked = true;
                form.Fire("BtnSearch_Click");
                Assert.Equal(new[] { "Waterloo", "Alpha" }, Titles(form));
                search.Text = "ROCK";
                // With folder matching added, "ROCK" returns the two Rock tracks.
                form.Field<CheckBox>("chkFolder").Checked = true;
                form.Fire("BtnSearch_Click");
                Assert.Equal(new[] { "Alpha", "Last" }, Titles(form));
                search.Text = "";
                form.Fire("BtnSearch_Click");
                Assert.Equal(4, Titles(form).Count);

                var list = form.Field<ListView>("lvTracks");
                // Item 0 is Bohemian Rhapsody, the first in the order above; removing it takes the
                // count from 4 to 3.
                list.Items[0].Selected = true;
                form.Fire("BtnRemoveSelected_Click");
                Assert.DoesNotContain("Bohemian   Rhapsody", Titles(form));
                Assert.Equal("Playlist: 3 Songs", form.Field<Label>("lblPlaylistCount").Text);

                // Add Files, Yes (single files): Mono's file dialog is a form with an editable
                // file name box and an Open button. No (a folder tree): Mono's folder dialog takes
                // the folder through its dialog object and an OK button.
                var added = Library.Make(1, "Jazz/E - 5", "Jazz/F - 6");
                // The timer's lambda reads this variable on each tick, so changing it to No later
                // switches Add Files from the file dialog to the folder dialog.
                var answer = DialogResult.Yes;
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (var dialog in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (dialog.GetType().Name.Contains("MessageBox"))
                        {
                            dialog.DialogResult = answer;
                            dialog.Close();
                        }
                        else if (dialog.Text == "Open")
                        {
                            // The combo box with empty text is the file name box; the
                            // space-separated, quoted paths choose both Jazz files at once.
                            dialog.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = string.Join(" ", added.Select(t => $"\"{t.FilePath}\""));
                            dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                        }
                        else if (dialog.Text == "Browse For Folder")
                        {
                            // The chosen path is set on the dialog object that the form keeps in
                            // its private owner field.
                            dialog.Field<FolderBrowserDialog>("owner").SelectedPath = Path.GetFullPath(Path.Combine("lib", "Blues"));
                            dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                        }
                    }
                };
                // Disposing the timer when the form closes stops it from answering dialogs after
                // the test.
                form.FormClosed += (s, e) => timer.Dispose();
                timer.Start();
                form.Fire("BtnAddFiles_Click");
                // 3 remaining songs plus the 2 Jazz files give 5.
                Assert.Equal(5, Titles(form).Count);
                Assert.Equal("Playlist: 5 Songs", form.Field<Label>("lblPlaylistCount").Text);

                // The folder's FLAC file is taken, as the file dialog takes one.
                Library.Make(1, "Blues/G - 7");
                // A four-byte file with a .flac extension, not a full recording; it still counts
                // as the seventh song.
                File.WriteAllBytes(Path.Combine("lib", "Blues", "H - 8.flac"), new byte[] { 0x66, 0x4C, 0x61, 0x43 });
                answer = DialogResult.No;
                form.Fire("BtnAddFiles_Click");
                // Waited for, unlike the file add above, because the count only reaches 7 (5 plus
                // G and H) some time after the handler returns.
                Assert.True(Ui.WaitFor(() => form.Field<Label>("lblPlaylistCount").Text == "Playlist: 7 Songs"), "folder added");
                Assert.Contains("8", Titles(form));
            });
        }

        [Fact]
        public void Track_ReadsFolderArtistAndTitleFromThePath()
        {
            // Folder is the parent directory, the artist is the text before the first " - ", and
            // the title is everything after it, including any later " - ".
            var track = new Track(Path.Combine("music", "Pop", "ABBA - Waterloo - Live.mp3"));
            Assert.Equal(("Pop", "ABBA", "Waterloo - Live"), (track.FolderName, track.Artist, track.Title));

            // Without " - " the artist is empty and the whole name becomes the title.
            var plain = new Track(Path.Combine("music", "jingles", "Station ID.wav"));
            Assert.Equal(("jingles", "", "Station ID"), (plain.FolderName, plain.Artist, plain.Title));

            // Normalizing trims the ends and folds each run of spaces or tabs into one space.
            var spaced = new Track { Artist = "  The   Beatles ", Title = "Let\tIt  Be" };
            spaced.NormalizeArtistAndTitle();
            Assert.Equal(("The Beatles", "Let It Be"), (spaced.Artist, spaced.Title));
        }
    }
}
