/*
 * Fades samples from a wrapped provider toward a clamped target gain, set by SetTargetVolume, over
 * a duration set by SetFadeTime, and shapes the gain with a quarter-sine curve. Read applies this
 * per sample and records fade progress and the block's peak absolute level.
 */
using NAudio.Wave;
using System;

namespace RadioMixerAutomation.Audio
{
    public class SmoothVolumeSampleProvider : ISampleProvider
    {
        private readonly ISampleProvider source;
        private float currentVolume = 1.0f;
        private float targetVolume = 1.0f;
        private int fadeSamplesRemaining = 0;
        private float volumeStep = 0.0f;
        private float smoothingFactor = 0.0015f;
        private int totalFadeSamples = 0;

        public float FadeProgress { get; private set; }
        public float CurrentPeak { get; private set; }

        public WaveFormat WaveFormat => source.WaveFormat;

        public SmoothVolumeSampleProvider(ISampleProvider source)
        {
            this.source = source;
        }

        public void SetFadeTime(int fadeTimeMs)
        {
            // Converts milliseconds to interleaved samples, e.g. 44100 Hz stereo and 500 ms give
            // 44100; restarting the countdown here begins a new fade from the current volume.
            totalFadeSamples = (int)(WaveFormat.SampleRate * WaveFormat.Channels * fadeTimeMs / 1000.0);
            fadeSamplesRemaining = totalFadeSamples;
        }

        public void SetTargetVolume(float volume)
        {
            targetVolume = Math.Clamp(volume, 0f, 1f);
        }

        public int Read(float[] buffer, int offset, int count)
        {
            CurrentPeak = 0f;
            int samplesRead = source.Read(buffer, offset, count);

            for (int n = 0; n < samplesRead; n++)
            {
                if (fadeSamplesRemaining > 0)
                {
                    // Dividing the remaining distance by the remaining samples keeps the ramp
                    // linear and lands exactly on the target at the final sample, even if the
                    // target changes mid-fade.
                    volumeStep = (targetVolume - currentVolume) / fadeSamplesRemaining;
                    currentVolume += volumeStep;
                    fadeSamplesRemaining--;
                    FadeProgress = 1f - (float)fadeSamplesRemaining / totalFadeSamples;
                }
                else
                {
                    currentVolume = targetVolume;
                    FadeProgress = 1f;
                }

                // S-kurve med sinus (mjukare i/ut)
                float volume = (float)Math.Sin(currentVolume * Math.PI * 0.5);
                buffer[offset + n] *= volume;

                float abs = Math.Abs(buffer[offset + n]);
                if (abs > CurrentPeak)
                    CurrentPeak = abs;
            }

            return samplesRead;
        }
    }
}
