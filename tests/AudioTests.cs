/*
 * Tests the master output chain in two ways: through the main form and its audio window, and by
 * feeding NAudio SignalGenerator tones straight into MasterOutputProcessor. The form tests start
 * AutoDJ on generated tracks and watch the left VU meter, which falls silent at master volume 0
 * and so reads the signal after the chain. The output the form opens pulls its provider at
 * real-time pace without a sound card, so the meters move as they would in use. Run reads a
 * provider in 50 ms blocks, and Peak takes the largest absolute sample after a settling lead-in.
 */
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using RadioAutomation;
using RadioAutomation.Audio;

namespace RadioMixerAutomation.Tests
{
    public class AudioTests
    {
        private static float Meter(MainForm form) => form.ExternalGetVuMeter().left;

        /// <summary>
        /// Saves three 30-second tracks, loads them and starts AutoDJ, returning only once the left
        /// meter passes 0.1, so that later level checks start from audible music.
        /// </summary>
        private static void StartMusic(MainForm form)
        {
            Library.SaveState(Library.Make(30, "Pop/A - 1", "Pop/B - 2", "Pop/C - 3"));
            form.Call("LoadState");
            form.Fire("BtnStartAutoDJ_Click");
            Assert.True(Ui.WaitFor(() => Meter(form) > 0.1f), "music on the meter");
        }

        [Fact]
        public void AudioWindow_ActsOnTheOutputAtOnce_AndEqAndAgcComeBackAfterARestart()
        {
            Ui.Run(form =>
            {
                StartMusic(form);
                form.Fire("btnOutputSettings_Click");
                var window = form.Field<OutputSettingsForm>("outputSettingsForm");
                var processor = form.MasterProcessor;

                // Each value acts on the live processor as soon as it is set, with no apply step.
                // A 6 dB bass setting becomes a linear gain of 10^(6/20) ≈ 1.995, and the AGC
                // target 50 becomes 0.5.
                window.Field<NumericUpDown>("nudEqBass").Value = 6;
                window.Field<NumericUpDown>("nudEqHigh").Value = -3;
                window.Field<NumericUpDown>("nudAgcTarget").Value = 50;
                window.Field<NumericUpDown>("nudAgcSpeed").Value = 10;
                window.Field<CheckBox>("chkLimiter").Checked = true;
                window.Field<NumericUpDown>("nudVolume").Value = 0;
                Assert.InRange(processor.Equalizer.BassGain, 1.99f, 2.0f);
                Assert.Equal(0.5f, processor.Agc.TargetLevel, 4);
                // The window turns a speed of 10 into an AdaptSpeed of 0.02.
                Assert.Equal(0.02f, processor.Agc.AdaptSpeed, 4);
                Assert.True(processor.LimiterEnabled);
                Assert.True(Ui.WaitFor(() => Meter(form) < 0.01f), "silent at volume 0");

                // The volume goes back to 80 before closing, so the next start is expected to load
                // a master volume of 0.8.
                window.Field<NumericUpDown>("nudVolume").Value = 80;
                window.Close();
                form.Fire("BtnStop_Click");
            });

            // This second start reuses the working directory and must come back with what the
            // first run set. For example, −3 dB high becomes 10^(−3/20) ≈ 0.708, and volume 80
            // becomes 0.8.
            Ui.Run(form =>
            {
                var processor = form.MasterProcessor;
                Assert.InRange(processor.Equalizer.BassGain, 1.99f, 2.0f);
                Assert.InRange(processor.Equalizer.HighGain, 0.70f, 0.71f);
                Assert.True(processor.Agc.Enabled && processor.LimiterEnabled);
                Assert.Equal(0.5f, processor.Agc.TargetLevel, 4);
                Assert.Equal(0.02f, processor.Agc.AdaptSpeed, 4);
                Assert.Equal(0.8f, processor.MasterVolume, 4);

                form.Fire("btnOutputSettings_Click");
                var window = form.Field<OutputSettingsForm>("outputSettingsForm");
                // Reopened, the window shows the saved values again in the units that were typed.
                Assert.Equal((6m, 80m), (window.Field<NumericUpDown>("nudEqBass").Value, window.Field<NumericUpDown>("nudVolume").Value));
                window.Close();
            }, newWorkDir: false);
        }

        [Fact]
        public void SoundCard_ChoosingADeviceReopensTheOutput_AndTheMetersKeepMoving()
        {
            Ui.Run(form =>
            {
                var devices = form.Field<ComboBox>("cmbAudioDevice");
                // The list holds a first entry and then the one device WaveOut.GetCapabilities
                // names, since WaveOut.DeviceCount is 1.
                Assert.Equal(new[] { "Standaard Windows apparaat", "Stand-in output (no sound card, audio discarded)" },
                    devices.Items.Cast<AudioDeviceItem>().Select(d => d.Name));
                StartMusic(form);
                var before = form.Field<WaveOutEvent>("masterOutput");

                // Choosing list index 1 must build a new output on device number 0, so list
                // indexes run one above device numbers.
                devices.SelectedIndex = 1;
                Assert.NotSame(before, form.Field<WaveOutEvent>("masterOutput"));
                Assert.Equal(0, form.Field<WaveOutEvent>("masterOutput").DeviceNumber);
                Ui.Pump(2000);
                // The second field of the /vumeter reply is parsed with the invariant culture, so
                // a decimal point reads the same on any machine.
                Assert.True(float.Parse(Web.Get("/vumeter", Web.Admin).Body.Split(';')[1], System.Globalization.CultureInfo.InvariantCulture) > 0.1f);

                // The meters follow the new output: silencing the master shows on them.
                form.MasterProcessor.MasterVolume = 0f;
                Assert.True(Ui.WaitFor(() => Meter(form) < 0.01f), "meters follow");
                form.Fire("BtnStop_Click");
            });
        }

        /// <summary>
        /// Fills the given number of seconds of interleaved stereo at 44.1 kHz in reads of 4410
        /// floats, 50 ms each. The length, 88200 floats a second, is a whole number of reads, so
        /// the last read fits exactly.
        /// </summary>
        private static float[] Run(ISampleProvider provider, int seconds)
        {
            var samples = new float[44100 * 2 * seconds];
            for (int offset = 0; offset < samples.Length; offset += 4410)
                provider.Read(samples, offset, 4410);
            return samples;
        }

        private static ISampleProvider Tone(double frequency, float level) =>
            new SignalGenerator(44100, 2) { Frequency = frequency, Gain = level, Type = SignalGeneratorType.Sin };

        /// <summary>
        /// Skipping a lead-in leaves out the time the filters, AGC and limiter need to settle;
        /// 44100 floats are half a second of stereo.
        /// </summary>
        private static float Peak(float[] samples, int from) => samples.Skip(from).Max(Math.Abs);

        [Fact]
        public void MasterChain_EqualizerAgcDeEsserVolumeAndLimiter()
        {
            var eq = new MasterOutputProcessor(Tone(120, 0.2f));
            eq.Equalizer.BassGain = 2f;
            // A 120 Hz tone at 0.2 with bass gain 2 should peak near 0.4, while an 8 kHz tone
            // through default settings stays at 0.2.
            Assert.InRange(Peak(Run(eq, 1), 44100), 0.38f, 0.42f);
            var flat = new MasterOutputProcessor(Tone(8000, 0.2f));
            Assert.InRange(Peak(Run(flat, 1), 44100), 0.19f, 0.21f);

            var agc = new MasterOutputProcessor(Tone(440, 0.05f));
            agc.Agc.Enabled = true;
            agc.Agc.TargetLevel = 0.1f;
            agc.Agc.AdaptSpeed = 0.2f;
            // For a sine, a peak near 0.14 is an RMS of 0.1 (0.1 × √2 ≈ 0.141), so the range fits
            // an AGC holding RMS at its 0.1 target. The peak is taken from float 80000 on, past
            // the first 0.9 s.
            Assert.InRange(Peak(Run(agc, 2), 80000), 0.13f, 0.15f);

            var limiter = new MasterOutputProcessor(Tone(440, 0.5f)) { LimiterEnabled = true, LimiterThreshold = 0.6f, LimiterMakeUpGain = 2f };
            var limited = Run(limiter, 1);
            // Make-up gain 2 lifts the 0.5 tone to 1.0, over the 0.6 threshold, yet no sample may
            // pass 0.6, not even at the start.
            Assert.True(Peak(limited, 0) <= 0.6f);
            Assert.True(Peak(limited, 44100) > 0.55f);
            limiter.MasterVolume = 0.5f;
            // At volume 0.5 the tone reaches 0.5 × 2 × 0.5 = 0.5, under the threshold. A peak near
            // 0.5 therefore means volume acts before the limiter; applied after it, the peak would
            // be 0.6 × 0.5 = 0.3.
            Assert.InRange(Peak(Run(limiter, 1), 44100), 0.49f, 0.51f);

            // Full reduction takes a 7 kHz tone down at least 6 dB and leaves 1 kHz as it is.
            float DeEssed(double frequency)
            {
                var processor = new MasterOutputProcessor(Tone(frequency, 0.3f));
                processor.DeEsser.Enabled = true;
                processor.DeEsser.Threshold = 0.01f;
                processor.DeEsser.Reduction = 1f;
                return Peak(Run(processor, 1), 44100);
            }
            // The 7 kHz ceiling of 0.15 is half the 0.3 input, a 6 dB cut; the 1 kHz tone must
            // stay within about 2 % of 0.3.
            Assert.InRange(DeEssed(7000), 0.05f, 0.15f);
            Assert.InRange(DeEssed(1000), 0.295f, 0.305f);
        }
    }
}
