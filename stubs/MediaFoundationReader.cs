/*
 * Stand-in for NAudio's MediaFoundationReader, which decodes through Windows Media Foundation and
 * so cannot run here. It decodes .mp3 with NLayer and .wav with NAudio.Core's WaveFileReader,
 * and reads an http(s) address as an endless MP3 stream (the live stream input). Files are
 * seekable and give Length and TotalTime; any other format throws, as a missing codec does.
 */
using System;
using System.IO;
using System.Net;
using NLayer;

namespace NAudio.Wave
{
    public class MediaFoundationReader : WaveStream
    {
        private readonly WaveStream source;

        public MediaFoundationReader(string file)
        {
            if (file.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                file.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                var request = (HttpWebRequest)WebRequest.Create(file);
                request.Timeout = 10000;
                var response = request.GetResponse();
                source = new MpegStream(new MpegFile(response.GetResponseStream()), response);
            }
            else if (Path.GetExtension(file).Equals(".mp3", StringComparison.OrdinalIgnoreCase))
            {
                source = new MpegStream(new MpegFile(file), null);
            }
            else if (Path.GetExtension(file).Equals(".wav", StringComparison.OrdinalIgnoreCase))
            {
                source = new WaveFileReader(file);
            }
            else
            {
                throw new NotSupportedException("No decoder for " + Path.GetExtension(file) + " files: " + file);
            }
        }

        public override WaveFormat WaveFormat => source.WaveFormat;
        public override long Length => source.Length;

        public override long Position
        {
            get => source.Position;
            set => source.Position = value;
        }

        public override int Read(byte[] buffer, int offset, int count) => source.Read(buffer, offset, count);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                source.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// NLayer's decoder as 32-bit float samples; positions are in bytes of that output.
        /// </summary>
        private class MpegStream : WaveStream
        {
            private readonly MpegFile mpeg;
            private readonly IDisposable connection;

            public MpegStream(MpegFile mpeg, IDisposable connection)
            {
                this.mpeg = mpeg;
                this.connection = connection;
                WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(mpeg.SampleRate, mpeg.Channels);
            }

            public override WaveFormat WaveFormat { get; }
            public override long Length => connection == null ? mpeg.Length : 0;

            public override long Position
            {
                get => mpeg.Position;
                set => mpeg.Position = value;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int read = mpeg.ReadSamples(buffer, offset, count - count % WaveFormat.BlockAlign);
                // A live stream has no end: running out means the connection dropped.
                if (read == 0 && connection != null)
                    throw new IOException("The stream connection was closed.");
                return read;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    mpeg.Dispose();
                    connection?.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
