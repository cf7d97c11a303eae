// A small internet radio server on 127.0.0.1: it loops an MP3 file at about its bit rate, and
// when the client asks for metadata (Icy-MetaData: 1) it puts a StreamTitle block after every
// 8192 audio bytes, as Shoutcast and Icecast do.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace RadioMixerAutomation.Tests
{
    internal sealed class IcyServer : IDisposable
    {
        /// <summary>
        /// The number of audio bytes between two metadata blocks, announced to the client in the
        /// icy-metaint header.
        /// </summary>
        private const int MetaInt = 8192;
        /// <summary>
        /// Port 0 lets the system pick a free port, and Url reads back the one chosen.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly byte[] mp3;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private volatile bool stopped;

        /// <summary>
        /// Read each time a metadata block is built, so a change shows up in the next block sent.
        /// </summary>
        public string Title = "Test Artist - Live Song";
        /// <summary>
        /// Counts connections that did not ask for metadata. It is updated with Interlocked because
        /// each connection runs on its own task.
        /// </summary>
        public int AudioConnections;

        public IcyServer(string mp3File)
        {
            mp3 = File.ReadAllBytes(mp3File);
            listener.Start();
            Task.Run(Accept);
        }

        public string Url => $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/live";

        /// <summary>
        /// Cuts every open connection, as a dropped stream does.
        /// </summary>
        public void Drop()
        {
            // Locked because Accept adds clients from another thread.
            lock (clients)
            {
                clients.ForEach(c => c.Close());
                clients.Clear();
            }
        }

        public void Dispose()
        {
            // Set before the listener stops, so the failed pending accept returns and every
            // serving loop ends.
            stopped = true;
            listener.Stop();
            Drop();
        }

        private async Task Accept()
        {
            while (!stopped)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch
                {
                    return;
                }
                lock (clients)
                    clients.Add(client);
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                var request = new StringBuilder();
                // Reads the request one byte at a time, up to the blank line that ends the
                // headers.
                while (!request.ToString().EndsWith("\r\n\r\n"))
                    request.Append((char)stream.ReadByte());
                bool icy = request.ToString().IndexOf("icy-metadata: 1", StringComparison.OrdinalIgnoreCase) >= 0;
                if (!icy)
                    Interlocked.Increment(ref AudioConnections);

                string head = "HTTP/1.0 200 OK\r\nContent-Type: audio/mpeg\r\n" + (icy ? $"icy-metaint: {MetaInt}\r\n" : "") + "\r\n";
                stream.Write(Encoding.ASCII.GetBytes(head), 0, head.Length);

                // A head start of two seconds, then about 20 kB a second (128 kbit/s is 16 kB).
                int position = 0, sinceMeta = 0;
                long sent = 0;
                var clock = System.Diagnostics.Stopwatch.StartNew();
                while (!stopped)
                {
                    // At 5 s the limit is 32000 + 5000 × 20 = 132000 bytes; past it, the loop
                    // sleeps 20 ms and checks again.
                    if (sent > 32000 + clock.ElapsedMilliseconds * 20)
                    {
                        Thread.Sleep(20);
                        continue;
                    }
                    // A chunk is capped at 1024 bytes and at the end of the file, so the next
                    // chunk wraps to the start. For metadata clients it also stops at the next
                    // 8192-byte boundary, so each block falls exactly after MetaInt audio bytes.
                    int n = Math.Min(Math.Min(1024, mp3.Length - position), icy ? MetaInt - sinceMeta : 1024);
                    stream.Write(mp3, position, n);
                    position = (position + n) % mp3.Length;
                    sent += n;
                    sinceMeta += n;
                    if (icy && sinceMeta == MetaInt)
                    {
                        sinceMeta = 0;
                        byte[] meta = Encoding.UTF8.GetBytes($"StreamTitle='{Title}';");
                        // A block is one length byte counting 16-byte units, then the text padded
                        // with zeros. The default title gives a 38-byte text, which is 3 units, so
                        // the block is 49 bytes.
                        byte[] block = new byte[1 + (meta.Length + 15) / 16 * 16];
                        block[0] = (byte)((meta.Length + 15) / 16);
                        Array.Copy(meta, 0, block, 1, meta.Length);
                        stream.Write(block, 0, block.Length);
                    }
                }
            }
            catch
            {
                // The client went away or Drop cut the connection.
            }
            finally
            {
                client.Close();
            }
        }
    }
}
