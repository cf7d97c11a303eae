/*
 * Tests AutoDJ in the main form on short generated tracks. It covers playback, the crossfade
 * between player1 and player2, skipping, stopping, missing or undecodable files, end-of-sound
 * detection and queued news. activePlayer holds whichever deck is current, so the checks pick the
 * matching labels by comparing it with player1. Results are read through the form's private fields
 * and labels, the /nowplaying, /status and /vumeter web replies, and NowPlaying.txt.
 */
using RadioAutomation;
using RadioAutomation.Audio;
using RadioAutomation.Models;

namespace RadioMixerAutomation.Tests
{
    public class AutoDjTests
    {
        private static AudioEngine Active(MainForm form) => form.Field<AudioEngine>("activePlayer");

        [Fact]
        public void AutoDj_PlaysCrossfadesSkipsAndStops()
        {
            Ui.Run(form =>
            {
                // Six 3-second tracks keep each song short enough for the next crossfade to arrive
                // within the waits below.
                var tracks = Library.Make(3, "Pop/A - 1", "Pop/B - 2", "Rock/C - 3", "Rock/D - 4", "Pop/E - 5", "Rock/F - 6");
                Library.SaveState(tracks, s => s.MinIntervalHours = 1);
                form.Call("LoadState");
                var player1 = form.Field<AudioEngine>("player1");
                var player2 = form.Field<AudioEngine>("player2");

                form.Fire("BtnStartAutoDJ_Click");
                Assert.True(Ui.WaitFor(() => Active(form).IsPlaying), "step 1");
                var first = Active(form).CurrentFile;
                string title = Path.GetFileNameWithoutExtension(first);
                Assert.Equal(title, Web.Get("/nowplaying", Web.Admin).Body);
                Assert.Equal(title, File.ReadAllText(Path.Combine(Ui.BaseDir, "NowPlaying.txt")));
                Assert.Contains(title, form.Field<Label>(Active(form) == player1 ? "lblPlayer1Track" : "lblPlayer2Track").Text);
                Assert.True(Ui.WaitFor(() => float.Parse(Web.Get("/vumeter", Web.Admin).Body.Split(';')[0], System.Globalization.CultureInfo.InvariantCulture) > 0.05f), "step 2");
                var time = form.Field<Label>(Active(form) == player1 ? "lblPlayer1Time" : "lblPlayer2Time");
                // The tracks are 3 s long, so the time label reads 00:0x / 00:03 while one plays.
                Assert.True(Ui.WaitFor(() => System.Text.RegularExpressions.Regex.IsMatch(time.Text, @"00:0\d / 00:03")), "step 3");

                // Near the end the next track starts on the other deck, and both play during the fade.
                Assert.True(Ui.WaitFor(() => player1.IsPlaying && player2.IsPlaying, 5000), "step 4");
                // During the fade the active deck switches to the new file.
                Assert.True(Ui.WaitFor(() => Active(form).CurrentFile != first, 5000), "step 5");
                // Once the fade is over only one deck plays, and its fade progress is complete at
                // 1.
                Assert.True(Ui.WaitFor(() => !(player1.IsPlaying && player2.IsPlaying), 3000), "step 6");
                Assert.Equal(1f, Active(form).FadeProgress);

                var second = Active(form).CurrentFile;
                // Skipping must move to a different file and keep playing.
                form.Fire("BtnNextTrack_Click");
                Assert.True(Ui.WaitFor(() => Active(form).CurrentFile != second && Active(form).IsPlaying, 5000), "step 7");

                form.Fire("BtnStop_Click");
                // Stop halts both decks at once, with no fade left running.
                Assert.False(player1.IsPlaying || player2.IsPlaying);
                Assert.Equal("stopped", Web.Get("/status", Web.Admin).Body);
                Assert.Equal("Player 1: Stopped", form.Field<Label>("lblPlayer1Track").Text);
            });
        }

        [Fact]
        public void AutoDj_SkipsMissingAndUnplayableFiles_AndStopsAfterTenMissing()
        {
            Ui.Run(form =>
            {
                var good = Library.Make(5, "Pop/Good - 1");
                // These ten paths are never created, so every one of them is a missing file.
                var missing = Enumerable.Range(0, 10).Select(i => new Track(Path.Combine(Environment.CurrentDirectory, "lib", "Pop", $"Gone - {i}.mp3"))).ToList();
                string wma = Path.Combine(Environment.CurrentDirectory, "lib", "Pop", "Odd - Format.wma");
                // A .wma file holding plain text exists but cannot be decoded as audio.
                File.WriteAllText(wma, "not audio");
                var broken = new Track(wma);

                // Three missing files and the undecodable one come before the first good track, so
                // AutoDJ has to get past four bad entries.
                var playlist = missing.Take(3).Append(broken).Concat(good).ToList();
                Library.SaveState(playlist, s => s.Scheduler = playlist.ToList());
                form.Call("LoadState");
                form.Fire("BtnStartAutoDJ_Click");
                Assert.True(Ui.WaitFor(() => Active(form).CurrentFile == good[0].FilePath && Active(form).IsPlaying), "step 8");
                // Bad entries are also dropped from the playlist, leaving only the one good track.
                Assert.Equal(new[] { good[0].FilePath }, form.Field<List<Track>>("playlist").Select(t => t.FilePath));
                form.Fire("BtnStop_Click");

                // With nothing but ten missing files queued, AutoDJ gives up: it stops, shows a
                // red status and empties the playlist.
                Library.SaveState(missing, s => s.Scheduler = missing.ToList());
                form.Call("LoadState");
                form.Fire("BtnStartAutoDJ_Click");
                Assert.True(Ui.WaitFor(() => form.Field<Label>("lblStatus").Text.StartsWith("AutoDJ stopped")), "step 9");
                Assert.False(form.Field<bool>("autoDjRunning"));
                Assert.Equal(Color.Red, form.Field<Label>("lblStatus").ForeColor);
                Assert.Empty(form.Field<List<Track>>("playlist"));
            });
        }

        [Fact]
        public void EffectiveEndTime_IsTheEndOfTheLastSound()
        {
            Ui.Run(form =>
            {
                // The WAV is 4 s with its last 1.5 s silent, so its sound ends at 2.5 s. The MP3
                // is 40 s with 5 s silent, so it ends near 35 s, and its range is looser to allow
                // for MP3 encoding.
                string wav = AudioFiles.Wav(Path.Combine(Environment.CurrentDirectory, "tail.wav"), 4, silentSeconds: 1.5);
                string mp3 = AudioFiles.Mp3(Path.Combine(Environment.CurrentDirectory, "tail.mp3"), 40, silentSeconds: 5);
                Assert.InRange((double)form.Call("GetEffectiveEndTime", wav, 4.0), 2.45, 2.55);
                Assert.InRange((double)form.Call("GetEffectiveEndTime", mp3, 40.0), 34.9, 35.2);
                // For a file that does not exist, the given duration comes back unchanged.
                Assert.Equal(7.0, (double)form.Call("GetEffectiveEndTime", "missing.mp3", 7.0));
            });
        }

        [Fact]
        public void Crossfade_TakesTheWholeFadeTime()
        {
            Ui.Run(form =>
            {
                var tracks = Library.Make(10, "Pop/A - 1", "Pop/B - 2");
                var from = form.Field<AudioEngine>("player1");
                var to = form.Field<AudioEngine>("player2");
                // Both decks play, with the incoming one starting at volume 0, as before a
                // crossfade.
                from.Play(tracks[0].FilePath);
                to.Play(tracks[1].FilePath);
                to.SetVolume(0f);

                // Halfway through a 2000 ms fade, progress should be around 0.5, with the outgoing
                // deck still playing.
                var fade = (Task)form.Call("CrossFadeAsync", from, to, 2000);
                Ui.Pump(1000);
                Assert.InRange(to.FadeProgress, 0.3f, 0.7f);
                Assert.True(from.IsPlaying);
                // After the fade the incoming deck is at full progress and the outgoing one has
                // stopped.
                Ui.Await(fade);
                Assert.Equal(1f, to.FadeProgress);
                Assert.False(from.IsPlaying);
                to.Stop();
            });
        }

        [Fact]
        public void News_PlaysNextWhenTheHourAsksForIt()
        {
            Ui.Run(form =>
            {
                var tracks = Library.Make(20, "Pop/A - 1", "Pop/B - 2", "Pop/C - 3", "news/Bulletin");
                Library.SaveState(tracks, s => s.MinIntervalHours = 0);
                form.Call("LoadState");
                form.Fire("BtnStartAutoDJ_Click");
                Assert.True(Ui.WaitFor(() => Active(form).IsPlaying), "step 10");
                // The news bulletin is not queued among the ordinary tracks.
                Assert.DoesNotContain(form.Field<Queue<Track>>("scheduler"), t => t.FolderName == "news");

                // With newsPending set, a skip must play the bulletin next, and playing it clears
                // the flag.
                form.SetField("newsPending", true);
                form.Fire("BtnNextTrack_Click");
                Assert.True(Ui.WaitFor(() => Active(form).CurrentFile == tracks[3].FilePath, 5000), "step 11");
                Assert.Equal("Bulletin", Web.Get("/nowplaying", Web.Admin).Body);
                Assert.False(form.Field<bool>("newsPending"));
                form.Fire("BtnStop_Click");
            });
        }
    }
}
