/*
 * One deck of the station: player1, player2 and the news player. Play opens a file, brings it to
 * the mixer's 44.1 kHz stereo float format, runs it through a SmoothVolumeSampleProvider that
 * carries the fades, and joins the master mix; the mixer drops the deck by itself when the file
 * runs out, and PlaybackEnded is raised once then, on the audio thread. Stop leaves the mix
 * without raising it.
 */
using System;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using RadioMixerAutomation.Audio;

namespace RadioAutomation.Audio
{
    public class AudioEngine
    {
        private MediaFoundationReader reader;
        private SmoothVolumeSampleProvider volume;
        private DeckOutput output;

        public event EventHandler PlaybackEnded;

        public bool IsPlaying { get; private set; }
        public string CurrentFile { get; private set; }
        public double DurationSeconds { get; private set; }

        /// <summary>
        /// Seconds handed to the mixer so far, counted in 44.1 kHz stereo frames.
        /// </summary>
        public double PositionSeconds => output == null ? 0 : output.SamplesRead / (44100.0 * 2);

        public float FadeProgress => volume?.FadeProgress ?? 0f;

        /// <summary>
        /// Returns false, with the deck stopped, when the file can't be opened or decoded.
        /// </summary>
        public bool Play(string path)
        {
            Stop();

            try
            {
                reader = new MediaFoundationReader(path);
                ISampleProvider provider = reader.ToSampleProvider();
                if (provider.WaveFormat.Channels == 1)
                    provider = new MonoToStereoSampleProvider(provider);
                if (provider.WaveFormat.SampleRate != 44100)
                    provider = new WdlResamplingSampleProvider(provider, 44100);

                volume = new SmoothVolumeSampleProvider(provider);
                output = new DeckOutput(this, volume);
                CurrentFile = path;
                DurationSeconds = reader.TotalTime.TotalSeconds;
                IsPlaying = true;
                MainForm.Instance.RegisterToMaster(output);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log("Warn", "Cannot play " + path + ": " + ex.Message, "Kan niet afspelen " + path + ": " + ex.Message);
                Stop();
                return false;
            }
        }

        public void Stop()
        {
            IsPlaying = false;
            if (output != null)
            {
                output.Detached = true;
                MainForm.Instance?.UnregisterFromMaster(output);
            }
            reader?.Dispose();
            reader = null;
            output = null;
        }

        /// <summary>
        /// With fadeMs 0 the deck jumps to the volume; otherwise it glides there over fadeMs.
        /// </summary>
        public void SetVolume(float value, int fadeMs = 0)
        {
            if (volume == null)
                return;
            volume.SetFadeTime(fadeMs);
            volume.SetTargetVolume(value);
        }

        /// <summary>
        /// The mixer input of one played file. A short read means the file has ended: the mixer
        /// removes this input, and the deck reports the end once unless it was stopped first.
        /// </summary>
        private class DeckOutput : ISampleProvider
        {
            private readonly AudioEngine engine;
            private readonly ISampleProvider source;
            public volatile bool Detached;
            public long SamplesRead;

            public DeckOutput(AudioEngine engine, ISampleProvider source)
            {
                this.engine = engine;
                this.source = source;
            }

            public WaveFormat WaveFormat => source.WaveFormat;

            public int Read(float[] buffer, int offset, int count)
            {
                int read = 0;
                if (!Detached)
                {
                    try
                    {
                        read = source.Read(buffer, offset, count);
                    }
                    catch (Exception)
                    {
                        read = 0;
                    }
                }
                SamplesRead += read;

                if (read < count && !Detached)
                {
                    Detached = true;
                    if (engine.output == this)
                        engine.IsPlaying = false;
                    engine.PlaybackEnded?.Invoke(engine, EventArgs.Empty);
                }
                return read;
            }
        }
    }
}
