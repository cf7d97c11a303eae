/*
 * Tests the live stream input against a local IcyServer that serves MP3 audio with stream titles.
 * The form tests set the stream address through the audio settings window, fire handlers by name
 * and read the play mode through ExternalGetPlayMode. They cover address checks, switching from
 * AutoDJ to live and back, title reporting, reconnecting after a drop, falling back to AutoDJ on
 * silence or a connection error, and news played over the stream. The last test drives
 * LiveStreamInput directly, swapping in sample providers through SetField.
 */
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using RadioAutomation;
using RadioAutomation.Audio;
using RadioAutomation.Models;

namespace RadioMixerAutomation.Tests
{
    public class LiveStreamTests
    {
        /// <summary>
        /// In these tests the mode reads "live" or "autodj".
        /// </summary>
        private static string Mode(MainForm form) => (string)form.Call("ExternalGetPlayMode");

        /// <summary>
        /// Opening the output settings makes the form create outputSettingsForm, whose
        /// LiveStreamUrl the live button then uses; the short pump lets the close finish before the
        /// next handler runs.
        /// </summary>
        private static void SetAddressInAudioWindow(MainForm form, string url)
        {
            form.Fire("btnOutputSettings_Click");
            var window = form.Field<OutputSettingsForm>("outputSettingsForm");
            window.LiveStreamUrl = url;
            window.Close();
            Ui.Pump(50);
        }

        [Fact]
        public void LiveStream_RefusesBadAddresses_PlaysWithTitles_ReconnectsAndStopsBackToAutoDj()
        {
            Ui.Run(form =>
            {
                var music = Library.Make(30, "Pop/A - 1", "Pop/B - 2", "Pop/C - 3");
                Library.SaveState(music);
                form.Call("LoadState");
                var status = form.Field<Label>("lblStatus");

                // Both an empty address and a non-http scheme are refused with a status text, and
                // no connection is made.
                SetAddressInAudioWindow(form, "");
                form.Fire("button2_Click");
                Assert.Equal("URL is empty", status.Text);
                SetAddressInAudioWindow(form, "ftp://127.0.0.1/live");
                form.Fire("button2_Click");
                Assert.Equal("Invalid URL format", status.Text);

                using var server = new IcyServer(AudioFiles.Mp3(Path.Combine(Environment.CurrentDirectory, "live.mp3"), 10));
                SetAddressInAudioWindow(form, server.Url);
                // AutoDJ is started first so the switch to live can be seen to stop both players.
                form.Fire("BtnStartAutoDJ_Click");
                Assert.True(Ui.WaitFor(() => form.Field<AudioEngine>("activePlayer").IsPlaying));

                form.Fire("button2_Click");
                Assert.Equal("live", Mode(form));
                Assert.False(form.Field<AudioEngine>("player1").IsPlaying || form.Field<AudioEngine>("player2").IsPlaying);
                // The web remote adds "(Stream) " in front of the title while NowPlaying.txt holds
                // only the title; both are waited on because titles arrive in the stream after the
                // audio starts.
                Assert.True(Ui.WaitFor(() => Web.Get("/nowplaying", Web.Admin).Body == "(Stream) Test Artist - Live Song"), "title");
                Assert.Equal("Test Artist - Live Song", File.ReadAllText(Path.Combine(Ui.BaseDir, "NowPlaying.txt")));
                Assert.True(Ui.WaitFor(() => form.Field<Panel>("panel1").BackColor == Color.GreenYellow), "live LED");
                // A left VU level above 0.05 shows that decoded stream audio reaches the meter.
                Assert.True(Ui.WaitFor(() => form.ExternalGetVuMeter().left > 0.05f), "sound");

                // After the drop: the input reports disconnected, the meter falls silent, a second
                // audio connection to the server shows the reconnect, sound returns and the mode
                // stays live throughout.
                server.Drop();
                var input = form.Field<LiveStreamInput>("liveStream");
                Assert.True(Ui.WaitFor(() => !input.IsConnected, 5000), "drop seen");
                Assert.True(Ui.WaitFor(() => form.ExternalGetVuMeter().left < 0.05f, 5000), "silent while away");
                Assert.True(Ui.WaitFor(() => input.IsConnected && server.AudioConnections >= 2, 10000), "reconnect");
                Assert.True(Ui.WaitFor(() => form.ExternalGetVuMeter().left > 0.05f, 5000), "heard again");
                Assert.Equal("live", Mode(form));

                // Stopping live returns to AutoDJ, and a player is playing again.
                form.Fire("Stplive_Click");
                Assert.True(Ui.WaitFor(() => Mode(form) == "autodj" && form.Field<AudioEngine>("activePlayer").IsPlaying), "back to AutoDJ");
                form.Fire("BtnStop_Click");
            });
        }

        [Fact]
        public void LiveStream_FallsBackToAutoDj_OnSilenceAndOnError()
        {
            Ui.Run(form =>
            {
                var music = Library.Make(30, "Pop/A - 1", "Pop/B - 2", "Pop/C - 3");
                Library.SaveState(music);
                form.Call("LoadState");

                string silent = Path.Combine(Environment.CurrentDirectory, "silent.wav");
                // Every second of this file is silent; Lame then encodes it to the MP3 the server
                // sends.
                AudioFiles.Wav(silent, 5, silentSeconds: 5);
                AudioFiles.Lame($"--quiet -b 128 \"{silent}\" \"{Path.ChangeExtension(silent, ".mp3")}\"");
                using var server = new IcyServer(Path.ChangeExtension(silent, ".mp3"));
                // A one-second timeout lets silence fallback happen well within the ten-second
                // wait.
                form.Field<LiveStreamInput>("liveStream").SilenceTimeoutSeconds = 1;
                SetAddressInAudioWindow(form, server.Url);
                form.Fire("button2_Click");
                Assert.Equal("live", Mode(form));
                Assert.True(Ui.WaitFor(() => Mode(form) == "autodj", 10000), "silence");
                Assert.True(Ui.WaitFor(() => form.Field<AudioEngine>("activePlayer").IsPlaying));
                form.Fire("BtnStop_Click");

                // FreePort returns a port that was just released, so nothing listens there and the
                // connect fails.
                SetAddressInAudioWindow(form, $"http://127.0.0.1:{Ui.FreePort()}/nothing");
                form.Fire("button2_Click");
                Assert.True(Ui.WaitFor(() => Mode(form) == "autodj"), "error");
                // The failure is logged with a time of day and a [LIVE] tag in RadioAutomation.log
                // in the program folder.
                Assert.Matches(@"\d\d:\d\d:\d\d \[LIVE\] Connecting error: ", File.ReadAllText(Path.Combine(Ui.BaseDir, "RadioAutomation.log")));
                form.Fire("BtnStop_Click");
            });
        }

        [Fact]
        public void NewsOverLive_FadesTheStreamOut_PlaysTheNews_AndFadesItBackIn()
        {
            Ui.Run(form =>
            {
                var news = Library.Make(6, "news/Bulletin");
                // The news-over-live switch comes from the saved state, which the checkbox
                // reflects after LoadState.
                Library.SaveState(news, s => s.LiveNewsEnabled = true);
                form.Call("LoadState");
                using var server = new IcyServer(AudioFiles.Mp3(Path.Combine(Environment.CurrentDirectory, "live.mp3"), 10));
                SetAddressInAudioWindow(form, server.Url);
                form.Fire("button2_Click");
                Assert.True(form.Field<CheckBox>("chkLiveNewsEnabled").Checked);

                // The stream volume fades below 0.01 while the six-second bulletin plays and
                // NewsActive is set; afterwards NewsActive clears, the volume comes back above
                // 0.99 and the mode is still live.
                form.Call("PlayNewsOverLive");
                var live = form.Field<VolumeSampleProvider>("liveVolume");
                var newsPlayer = form.Field<AudioEngine>("newsPlayer");
                Assert.True(Ui.WaitFor(() => live.Volume < 0.01f && newsPlayer.IsPlaying && form.NewsActive), "news on");
                Assert.Equal(news[0].FilePath, newsPlayer.CurrentFile);
                Assert.True(Ui.WaitFor(() => !form.NewsActive && live.Volume > 0.99f, 15000), "stream back");
                Assert.Equal("live", Mode(form));
                form.Fire("Stplive_Click");
                form.Fire("BtnStop_Click");
            });
        }

        /// <summary>
        /// A reader that fails just after the watcher's reconnect has installed a new one.
        /// </summary>
        private class FailsAfterAReconnect : ISampleProvider
        {
            /// <summary>
            /// Called inside Read so that a fresh reader is installed before this one throws.
            /// </summary>
            public Action Reconnect;
            public WaveFormat WaveFormat => WaveFormat.CreateIeeeFloatWaveFormat(44100, 2);

            public int Read(float[] buffer, int offset, int count)
            {
                Reconnect();
                throw new IOException("The stream connection was closed.");
            }
        }

        [Fact]
        public void LiveStreamInput_ReadsTitlesAndTimesOutOnSilence()
        {
            var input = new LiveStreamInput { SilenceTimeoutSeconds = 1 };
            var titles = new List<string>();
            input.MetadataReceived += titles.Add;
            // Five metadata strings give two titles: the repeated "A - B" is reported once, text
            // without a title and an empty title are skipped, and a lowercase key is still read.
            foreach (var meta in new[] { "StreamTitle='A - B';StreamUrl='x';", "StreamTitle='A - B';", "nothing", "StreamTitle='';", "streamtitle='C';" })
                input.Call("ParseMetadata", meta);
            Assert.Equal(new[] { "A - B", "C" }, titles);

            // An ended stream is padded with silence, which is no audio, and its reader is dropped.
            var buffer = new float[100];
            // An empty reader: Read still returns all 100 samples as padding, and the input clears
            // the reader.
            input.SetField("sampleProvider", new BufferedSampleProvider(new float[0], WaveFormat.CreateIeeeFloatWaveFormat(44100, 2)));
            Assert.Equal(100, input.Read(buffer, 0, 100));
            Assert.Null(input.Field<ISampleProvider>("sampleProvider"));
            Assert.False(input.IsSilentTooLong());
            // Sleeping just past the one-second timeout, then reading again, makes IsSilentTooLong
            // true; ResetSilenceState makes it false again.
            Thread.Sleep(1100);
            input.Read(buffer, 0, 100);
            Assert.True(input.IsSilentTooLong());
            input.ResetSilenceState();
            Assert.False(input.IsSilentTooLong());

            using var server = new IcyServer(AudioFiles.Mp3(Path.Combine(Path.GetTempPath(), "live.mp3"), 10));
            Assert.True(input.Connect(server.Url));
            // Reading through this reader reconnects and then throws; the input must keep the
            // reader installed by the reconnect and not clear it.
            input.SetField("sampleProvider", new FailsAfterAReconnect { Reconnect = () => input.Connect(server.Url) });
            input.Read(buffer, 0, 100);
            Assert.True(input.IsConnected && input.WaveFormat != null, "the new reader is kept");
            input.Disconnect();
        }
    }
}
