/*
 * Stand-in for NAudio's MediaFoundationReader, which decodes through Windows Media Foundation and
 * so cannot run here. It decodes .mp3 with NLayer and .wav with NAudio.Core's WaveFileReader,
 * and reads an http(s) address as an endless MP3 stream, frame by frame with NAudio.Core's frame
 * reader and NLayer's frame decoder (the live stream input). Files are
 * seekable and give Length and TotalTime; any other format throws, as a missing codec does.
 */
using System;
using System.IO;
using System.Net;
using NLayer;

namespace NAudio.Wave
{
    /// <summary>
    /// Picks one inner stream from the address or the extension when it is built, then passes every
    /// member through to it. A URL goes to NetworkMp3Stream, which reads frames through
    /// CountingStream and gives each one to NLayer's decoder wrapped in FrameBits. MP3 files go to
    /// MpegStream, which reads NLayer's MpegFile, and WAV files go to WaveFileReader.
    /// </summary>
    public class MediaFoundationReader : WaveStream
    {
        private readonly WaveStream source;

        public MediaFoundationReader(string file)
        {
            if (file.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                file.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                source = new NetworkMp3Stream(file);
            }
            else if (Path.GetExtension(file).Equals(".mp3", StringComparison.OrdinalIgnoreCase))
            {
                source = new MpegStream(new MpegFile(file));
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

        /// <summary>
        /// MP3 sources give 32-bit IEEE float here, and WAV files keep the format stored in the
        /// file. NAudio's reader, with its default settings, asks Media Foundation for PCM output
        /// instead.
        /// </summary>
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
        /// NLayer's file decoder as 32-bit float samples; positions are in bytes of that output.
        /// </summary>
        private class MpegStream : WaveStream
        {
            private readonly MpegFile mpeg;

            public MpegStream(MpegFile mpeg)
            {
                this.mpeg = mpeg;
                WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(mpeg.SampleRate, mpeg.Channels);
            }

            public override WaveFormat WaveFormat { get; }
            public override long Length => mpeg.Length;

            public override long Position
            {
                get => mpeg.Position;
                set => mpeg.Position = value;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return mpeg.ReadSamples(buffer, offset, count - count % WaveFormat.BlockAlign);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    mpeg.Dispose();
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// An MP3 stream over http(s), decoded one frame at a time as it arrives. It has no length
        /// and no end: when the connection closes, Read throws, as a dropped stream does.
        /// </summary>
        private class NetworkMp3Stream : WaveStream
        {
            private readonly WebResponse response;
            private readonly CountingStream input;
            private readonly MpegFrameDecoder decoder = new MpegFrameDecoder();
            private readonly float[] samples = new float[1152 * 2];
            private Mp3Frame frame;
            private int sampleCount, sampleOffset;

            public NetworkMp3Stream(string url)
            {
                var request = WebRequest.Create(url);
                request.Timeout = 10000;
                response = request.GetResponse();
                input = new CountingStream(response.GetResponseStream());
                frame = Mp3Frame.LoadFromStream(input) ?? throw new IOException("No MP3 data at " + url);
                WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(frame.SampleRate, frame.ChannelMode == ChannelMode.Mono ? 1 : 2);
            }

            public override WaveFormat WaveFormat { get; }
            public override long Length => 0;
            public override long Position { get; set; }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int written = 0;
                count -= count % 4;
                while (written < count)
                {
                    if (sampleOffset == sampleCount)
                    {
                        frame ??= Mp3Frame.LoadFromStream(input) ?? throw new IOException("The stream connection was closed.");
                        sampleCount = decoder.DecodeFrame(new FrameBits(frame), samples, 0);
                        sampleOffset = 0;
                        frame = null;
                    }
                    int n = Math.Min(sampleCount - sampleOffset, (count - written) / 4);
                    Buffer.BlockCopy(samples, sampleOffset * 4, buffer, offset + written, n * 4);
                    sampleOffset += n;
                    written += n * 4;
                }
                Position += written;
                return written;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    response.Dispose();
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Reads the network stream fully, as NAudio's frame reader expects of a Read, and counts
        /// the bytes read, which is the position it asks for.
        /// </summary>
        private class CountingStream : Stream
        {
            private readonly Stream inner;
            private long position;

            public CountingStream(Stream inner) => this.inner = inner;

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new NotSupportedException();

            public override long Position
            {
                get => position;
                set => throw new NotSupportedException();
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int total = 0, read;
                while (total < count && (read = inner.Read(buffer, offset + total, count - total)) > 0)
                    total += read;
                position += total;
                return total;
            }

            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        }

        /// <summary>
        /// One frame read by NAudio.Core as NLayer's decoder sees it: the header fields, then the
        /// frame's data bits after the header (and its CRC), most significant bit first.
        /// </summary>
        private class FrameBits : IMpegFrame
        {
            private readonly Mp3Frame frame;
            private readonly byte[] data;
            private int bitPosition;

            public FrameBits(Mp3Frame frame)
            {
                this.frame = frame;
                data = frame.RawData;
                Reset();
            }

            public int SampleRate => frame.SampleRate;
            public int SampleRateIndex => (data[2] >> 2) & 3;
            public int FrameLength => frame.FrameLength;
            public int BitRate => frame.BitRate;
            public int BitRateIndex => data[2] >> 4;
            public int SampleCount => frame.SampleCount;
            public int ChannelModeExtension => (data[3] >> 4) & 3;
            public bool IsCopyrighted => ((data[3] >> 3) & 1) == 1;
            public bool HasCrc => (data[1] & 1) == 0;
            public bool IsCorrupted => false;

            public NLayer.MpegVersion Version => ((data[1] >> 3) & 3) switch
            {
                3 => NLayer.MpegVersion.Version1,
                2 => NLayer.MpegVersion.Version2,
                0 => NLayer.MpegVersion.Version25,
                _ => NLayer.MpegVersion.Unknown
            };

            public NLayer.MpegLayer Layer => ((data[1] >> 1) & 3) switch
            {
                3 => NLayer.MpegLayer.LayerI,
                2 => NLayer.MpegLayer.LayerII,
                1 => NLayer.MpegLayer.LayerIII,
                _ => NLayer.MpegLayer.Unknown
            };

            public MpegChannelMode ChannelMode => (data[3] >> 6) switch
            {
                0 => MpegChannelMode.Stereo,
                1 => MpegChannelMode.JointStereo,
                2 => MpegChannelMode.DualChannel,
                _ => MpegChannelMode.Mono
            };

            public void Reset() => bitPosition = (HasCrc ? 6 : 4) * 8;

            public int ReadBits(int bitCount)
            {
                int value = 0;
                for (int i = 0; i < bitCount; i++, bitPosition++)
                {
                    int index = bitPosition >> 3;
                    int bit = index < data.Length ? (data[index] >> (7 - (bitPosition & 7))) & 1 : 0;
                    value = (value << 1) | bit;
                }
                return value;
            }
        }
    }
}
