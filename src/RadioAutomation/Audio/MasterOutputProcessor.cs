/*
 * The master chain between the mixer and the output meter. Each buffer runs, in this order,
 * through the five-band equalizer, the automatic gain control, the de-esser, the master volume and
 * the limiter. All settings may change while audio runs; the Audio window changes them at once.
 * A new processor leaves the sound as it comes in: flat EQ, AGC, de-esser and limiter off, volume 1.
 */
using System;
using NAudio.Dsp;
using NAudio.Wave;

namespace RadioAutomation.Audio
{
    public class MasterOutputProcessor : ISampleProvider
    {
        private readonly ISampleProvider source;
        private float limiterGain = 1f;

        public MasterOutputProcessor(ISampleProvider source)
        {
            this.source = source;
        }

        public WaveFormat WaveFormat => source.WaveFormat;

        public MasterEqualizer Equalizer { get; } = new MasterEqualizer();
        public AutomaticGainControl Agc { get; } = new AutomaticGainControl();
        public DeEsser DeEsser { get; } = new DeEsser();

        public float MasterVolume { get; set; } = 1f;
        public bool LimiterEnabled { get; set; }
        /// <summary>
        /// The highest sample level the limiter lets through, as a fraction of full scale.
        /// </summary>
        public float LimiterThreshold { get; set; } = 0.95f;
        /// <summary>
        /// Linear gain applied before limiting, so quiet material comes up to the threshold.
        /// </summary>
        public float LimiterMakeUpGain { get; set; } = 1f;

        public int Read(float[] buffer, int offset, int count)
        {
            int read = source.Read(buffer, offset, count);

            Equalizer.ProcessBuffer(buffer, offset, read);
            Agc.Process(buffer, offset, read);
            DeEsser.Process(buffer, offset, read);

            float volume = MasterVolume;
            bool limit = LimiterEnabled;
            float threshold = LimiterThreshold;
            float makeUp = LimiterMakeUpGain;

            // Stereo frames share one limiter gain, so the image does not shift. The gain drops at
            // once to keep the frame under the threshold and recovers over about 50 ms.
            for (int i = offset; i + 1 < offset + read; i += 2)
            {
                float l = buffer[i] * volume;
                float r = buffer[i + 1] * volume;

                if (limit)
                {
                    l *= makeUp;
                    r *= makeUp;
                    limiterGain = Math.Min(1f, limiterGain + 0.0005f);
                    float peak = Math.Max(Math.Abs(l), Math.Abs(r));
                    if (peak * limiterGain > threshold)
                        limiterGain = threshold / peak;
                    l *= limiterGain;
                    r *= limiterGain;
                }

                buffer[i] = l;
                buffer[i + 1] = r;
            }

            return read;
        }
    }

    /// <summary>
    /// Moves the gain toward the one that brings the buffer's RMS level to TargetLevel. AdaptSpeed
    /// is the share of the distance covered per buffer; near-silent buffers leave the gain alone,
    /// so pauses are not pumped up.
    /// </summary>
    public class AutomaticGainControl
    {
        private float gain = 1f;

        public bool Enabled { get; set; }
        public float TargetLevel { get; set; } = 0.2f;
        public float AdaptSpeed { get; set; } = 0.01f;

        public void Process(float[] buffer, int offset, int count)
        {
            if (!Enabled || count == 0)
                return;

            double sum = 0;
            for (int i = offset; i < offset + count; i++)
                sum += buffer[i] * buffer[i];
            float rms = (float)Math.Sqrt(sum / count);

            if (rms > 0.001f)
            {
                // At most +12 dB and at least -12 dB.
                float wanted = Math.Clamp(TargetLevel / rms, 0.25f, 4f);
                gain += (wanted - gain) * Math.Clamp(AdaptSpeed, 0f, 1f);
            }

            for (int i = offset; i < offset + count; i++)
                buffer[i] *= gain;
        }
    }

    /// <summary>
    /// Follows the level above 5 kHz per channel; while it passes Threshold, that band is turned
    /// down by Reduction (0.5 halves it). The band is what a 5 kHz low-pass leaves out, so the
    /// sound below it stays as it is.
    /// </summary>
    public class DeEsser
    {
        private readonly BiQuadFilter[] lowPass =
        {
            BiQuadFilter.LowPassFilter(44100, 5000, 0.707f),
            BiQuadFilter.LowPassFilter(44100, 5000, 0.707f)
        };
        private readonly float[] envelope = new float[2];

        public bool Enabled { get; set; }
        public float Threshold { get; set; } = 0.1f;
        public float Reduction { get; set; } = 0.5f;

        public void Process(float[] buffer, int offset, int count)
        {
            if (!Enabled)
                return;

            for (int i = 0; i < count; i++)
            {
                int channel = i % 2;
                float sample = buffer[offset + i];
                float high = sample - lowPass[channel].Transform(sample);

                float level = Math.Abs(high);
                envelope[channel] = level > envelope[channel]
                    ? level
                    : envelope[channel] * 0.999f;

                if (envelope[channel] > Threshold)
                    buffer[offset + i] = sample - high * Reduction;
            }
        }
    }
}
