/*
 * Stand-in for NAudio's WaveOutEvent and WaveOut, which play through the Windows sound card.
 * There is no audio device here: the one device it lists pulls the provider on a background thread
 * at real-time pace and discards the samples, so the mixer, the meters and end-of-track events run
 * as they do with a card.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOutEvent : IDisposable
    {
        private IWaveProvider provider;
        private Thread thread;
        private volatile bool playing;

        public int DeviceNumber { get; set; } = -1;

        public void Init(IWaveProvider waveProvider)
        {
            provider = waveProvider;
        }

        public void Play()
        {
            if (playing)
                return;
            playing = true;
            thread = new Thread(Pump) { IsBackground = true, Name = "Stand-in audio output" };
            thread.Start();
        }

        public void Stop()
        {
            playing = false;
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join();
            thread = null;
        }

        public void Dispose() => Stop();

        /// <summary>
        /// Reads 50 ms blocks and keeps at most 100 ms ahead of the clock, like a card's buffers.
        /// </summary>
        private void Pump()
        {
            var format = provider.WaveFormat;
            int blockBytes = format.AverageBytesPerSecond / 20;
            blockBytes -= blockBytes % format.BlockAlign;
            var buffer = new byte[blockBytes];
            var clock = Stopwatch.StartNew();
            long bytesPlayed = 0;

            while (playing)
            {
                double aheadMs = bytesPlayed * 1000.0 / format.AverageBytesPerSecond - clock.Elapsed.TotalMilliseconds;
                if (aheadMs > 100)
                {
                    Thread.Sleep(10);
                    continue;
                }
                provider.Read(buffer, 0, blockBytes);
                bytesPlayed += blockBytes;
            }
        }
    }

    public struct WaveOutCapabilities
    {
        public string ProductName { get; set; }
    }

    public static class WaveOut
    {
        public static int DeviceCount => 1;

        public static WaveOutCapabilities GetCapabilities(int devNumber)
        {
            return new WaveOutCapabilities { ProductName = "Stand-in output (no sound card, audio discarded)" };
        }
    }
}
