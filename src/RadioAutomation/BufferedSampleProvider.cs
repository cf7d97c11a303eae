/*
 * Plays back samples already held in memory: Read hands them out in order and returns 0 once all
 * are given. TrimSilence and NormalizeToDb return their results through it.
 */
using System;
using NAudio.Wave;

namespace RadioAutomation
{
    public class BufferedSampleProvider : ISampleProvider
    {
        private readonly float[] samples;
        private int position;

        public WaveFormat WaveFormat { get; }

        public BufferedSampleProvider(float[] samples, WaveFormat format)
        {
            this.samples = samples;
            WaveFormat = format;
        }

        public int Read(float[] buffer, int offset, int count)
        {
            int n = Math.Min(count, samples.Length - position);
            Array.Copy(samples, position, buffer, offset, n);
            position += n;
            return n;
        }
    }
}
