/*
 * Plays an internet radio URL as a sample source for the mixer, tracks whether real audio is
 * arriving, and keeps the connection alive. Connect opens the stream through Media Foundation and
 * starts two background tasks: one reads ICY now-playing titles over a second HTTP request, and a
 * watcher reconnects to the stored URL whenever the input drops without a manual stop. The mixer
 * pulls audio through Read, which pads short reads with silence and updates the timestamps shared
 * with IsSilentTooLong and ResetSilenceState. Disconnect sets the manual-stop flag so the watcher
 * stays idle.
 */
using NAudio.Wave;
using System.IO;
using System.Net;
using System.Text;

namespace RadioAutomation.Audio;

public class LiveStreamInput : ISampleProvider, IDisposable
{
    private MediaFoundationReader? reader;
    private ISampleProvider? sampleProvider;

    /// <summary>
    /// Set at construction, so the silence timeout counts from creation until Read or
    /// ResetSilenceState moves it forward.
    /// </summary>
    private DateTime lastAudioTime = DateTime.Now;
    /// <summary>
    /// DateTime.MinValue in this field and in silenceSince means no run is being timed; Read starts
    /// one of them on the first buffer of an audio or silence run and clears the other.
    /// </summary>
    private DateTime audioAboveThresholdSince = DateTime.MinValue;
    private DateTime silenceSince = DateTime.MinValue;

    // 🔊 Threshold aangepast: iets hoger om ruis te filteren
    public float SilenceThreshold = 0.03f; // 0.02-0.03 aanbevolen
    public int SilenceTimeoutSeconds = 15;

    /// <summary>
    /// Smoothed level that carries over between Read calls, so one buffer's tail affects the start
    /// of the next.
    /// </summary>
    private float silenceRms;

    private CancellationTokenSource? metadataCts;
    private string? currentUrl;
    private string lastTitle = "";
    private CancellationTokenSource? reconnectCts;
    /// <summary>
    /// These flags are volatile because the watcher task writes and reads them while other threads
    /// call Connect and Disconnect; reconnecting stops overlapping attempts, and manualStop blocks
    /// automatic ones.
    /// </summary>
    private volatile bool reconnecting = false;
    private volatile bool manualStop = false;
    /// <summary>
    /// Held while Connect installs a reader and while a failed Read drops one, so the audio thread
    /// never drops a reader that the watcher's reconnect has just installed.
    /// </summary>
    private readonly object readerLock = new object();

    public bool IsConnected { get; private set; }

    /// <summary>
    /// Null while disconnected, because DisconnectInternal clears sampleProvider.
    /// </summary>
    public WaveFormat? WaveFormat => sampleProvider?.WaveFormat;
    public event Action<string>? MetadataReceived;
    public event Action? ErrorTriggered;

    // =========================
    // CONNECT
    // =========================
    public bool Connect(string url)
    {
        try
        {
            manualStop = false;
            currentUrl = url;

            // Releases the old reader and metadata task but keeps the watcher, so that a failed
            // automatic attempt can be retried.
            DisconnectInternal(cancelReconnect: false);

            // The 200 ms persistence window in Read counts from connect time.
            audioAboveThresholdSince = DateTime.Now;

            var newReader = new MediaFoundationReader(url);
            lock (readerLock)
            {
                reader = newReader;
                sampleProvider = reader.ToSampleProvider();
            }

            metadataCts = new CancellationTokenSource();
            // The title reader runs on the thread pool with its own HTTP request;
            // DisconnectInternal cancels its token, which is taken here so a later Connect or
            // Disconnect cannot swap or clear it before the task starts.
            var metadataToken = metadataCts.Token;
            _ = Task.Run(() => MetadataLoop(url, metadataToken));

            IsConnected = true;

            // Cancels any earlier watcher, including the one whose reconnect attempt called this
            // method.
            StartReconnectWatcher();

            return true;
        }
        catch (Exception ex)
        {
            Logger.Log("LIVE", "Connecting error: " + ex.Message, "Connect fout: " + ex.Message);

            // Failure leaves IsConnected false, so a watcher still running from an earlier connect
            // will try again.
            DisconnectInternal(cancelReconnect: false);

            ErrorTriggered?.Invoke();
            return false;
        }
    }

    // =========================
    // READ AUDIO
    // =========================
    public int Read(float[] buffer, int offset, int count)
    {
        // Update lastAudioTime when news is active (so live doesn't timeout during news)
        if (MainForm.Instance != null && MainForm.Instance.NewsActive)
        {
            lastAudioTime = DateTime.Now;
        }

        MainForm.Instance?.NotifyLiveRead();

        var provider = sampleProvider;
        int read;
        try
        {
            read = provider.Read(buffer, offset, count);
            // A read of nothing is the end of the stream, handled as a dropped connection.
            if (read == 0)
                throw new EndOfStreamException();
        }
        catch
        {
            // A read error drops the connection but does not cancel the watcher, which then
            // reconnects after its delays. Silence keeps the input in the mix meanwhile, so the
            // reconnected stream is heard. Only the reader that failed is dropped, not one a
            // reconnect has installed since.
            lock (readerLock)
            {
                if (provider == sampleProvider)
                    DisconnectInternal(cancelReconnect:false);
            }
            Array.Clear(buffer, offset, count);
            return count;
        }

        // Als we minder data terugkrijgen dan gevraagd, vul dan de rest met stilte
        // Dit garandeert dat de mixer altijd een volledige buffer krijgt
        if (read < count)
        {
            // The padding is not audio, so it leaves the silence timeout running.
            Array.Clear(buffer, offset + read, count - read);
            read = count;
        }

        bool detectedAudio = false;

        for (int i = 0; i < read; i++)
        {
            float sample = buffer[offset + i];

            // Exponential average of absolute sample values, where each new sample has a weight of
            // 0.1. For example, starting from 0, one sample of 0.5 gives 0.05, which is above the
            // default 0.03.
            silenceRms = silenceRms * 0.9f + Math.Abs(sample) * 0.1f;

            if (silenceRms > SilenceThreshold)
                detectedAudio = true;
        }

        if (detectedAudio)
        {
            silenceSince = DateTime.MinValue;

            if (audioAboveThresholdSince == DateTime.MinValue)
                audioAboveThresholdSince = DateTime.Now;

            // Audio must stay above the threshold for more than 200 ms before it refreshes
            // lastAudioTime, so brief noise bursts do not count.
            if ((DateTime.Now - audioAboveThresholdSince).TotalMilliseconds > 200)
            {
                lastAudioTime = DateTime.Now;
                MainForm.Instance?.NotifyLiveAudio();
            }
        }
        else
        {
            audioAboveThresholdSince = DateTime.MinValue;

            if (silenceSince == DateTime.MinValue)
                silenceSince = DateTime.Now;

            // The UI is told after 1 s of silence, which is much sooner than the IsSilentTooLong
            // timeout.
            if ((DateTime.Now - silenceSince).TotalMilliseconds > 1000)
                MainForm.Instance?.NotifyNoLiveAudio();
        }

        return read;
    }

    public void ResetSilenceState()
    {
        // Reset lastAudioTime to now, so IsSilentTooLong() returns false
        lastAudioTime = DateTime.Now;
        // Reset audio threshold tracking
        audioAboveThresholdSince = DateTime.MinValue;
    }

    public bool IsSilentTooLong()
    {
        // With the default of 15, this becomes true once more than 15 s have passed since
        // lastAudioTime was last set.
        return (DateTime.Now - lastAudioTime).TotalSeconds > SilenceTimeoutSeconds;
    }

    public void Disconnect()
    {
        // Set before disconnecting so the watcher sees a deliberate stop and does not reconnect.
        manualStop = true;
        DisconnectInternal(cancelReconnect: true);
    }

    private void DisconnectInternal(bool cancelReconnect)
    {
        IsConnected = false;

        try
        {
            metadataCts?.Cancel();
            metadataCts = null;

            reader?.Dispose();
            reader = null;
            sampleProvider = null;

            // Only a manual Disconnect cancels the watcher; internal drops leave it running.
            if (cancelReconnect)
            {
                reconnectCts?.Cancel();
                reconnectCts = null;
            }
        }
        catch
        {
            Logger.Log("LIVE", "Disconnect error", "Disconnect fout");
        }
    }

    public void Dispose()
    {
        Disconnect();
    }

    // =========================
    // RECONNECT WATCHER
    // =========================
    private void StartReconnectWatcher()
    {
        reconnectCts?.Cancel();
        var cts = new CancellationTokenSource();
        reconnectCts = cts;

        _ = Task.Run(async () =>
        {
            while (!cts.Token.IsCancellationRequested)
            {
                // Polls every 2 s. Cancelling the token makes this Delay throw, which ends the
                // task.
                await Task.Delay(2000, cts.Token);

                if (!IsConnected && !manualStop && !reconnecting)
                {
                    reconnecting = true;

                    Logger.Log("LIVE", "Automatic reconnect", "Automatische reconnect");

                    try
                    {
                        // With this extra 3 s wait, an attempt starts roughly 3 to 5 s after the
                        // drop.
                        await Task.Delay(3000, cts.Token);
                        // A successful Connect starts a new watcher and cancels this one, so this
                        // loop ends. A failed Connect does not, so this loop tries again.
                        Connect(currentUrl!);
                        continue;
                    }
                    catch { } finally
                    {
                        reconnecting = false;
                    }
                }
            }
        });
    }

    // =========================
    // METADATA (ICY)
    // =========================
    private void MetadataLoop(string url, CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            try
            {
                var req = (HttpWebRequest)WebRequest.Create(url);
                // Asks the server to interleave metadata blocks into the byte stream.
                req.Headers.Add("Icy-MetaData", "1");
                req.UserAgent = "RadioAutomation";
                req.Timeout = 5000;
                req.ReadWriteTimeout = 5000;

                using var resp = req.GetResponse();
                // icy-metaint gives the number of audio bytes between metadata blocks. Without it,
                // the loop exits and no titles arrive for this connection.
                if (!int.TryParse(resp.Headers["icy-metaint"], out int metaInt) || metaInt <= 0)
                    break;

                using var stream = resp.GetResponseStream();
                byte[] audioBuf = new byte[metaInt];

                while (!token.IsCancellationRequested)
                {
                    // These audio bytes are discarded; this request is used only for titles.
                    if (!ReadExactly(stream, audioBuf, metaInt)) break;

                    int metaLen = stream.ReadByte();
                    if (metaLen < 0) break;

                    // The length byte counts 16-byte units, so a value of 3 means 48 bytes. A
                    // value of 0 means the interval has no metadata.
                    int dataLen = metaLen * 16;
                    if (dataLen == 0) continue;

                    byte[] meta = new byte[dataLen];
                    if (!ReadExactly(stream, meta, dataLen)) break;

                    string str = Encoding.UTF8.GetString(meta).Replace("\0", "").Trim();
                    ParseMetadata(str);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("META", "Metadata error: " + ex.Message, "Metadata fout: " + ex.Message);
                // Pauses after an error before sending a new request, whereas a closed stream
                // reopens at once.
                Thread.Sleep(2000);
            }
        }
    }

    /// <summary>
    /// Loops because Stream.Read can return fewer bytes than asked for; returns false when the
    /// stream ends early.
    /// </summary>
    private static bool ReadExactly(Stream stream, byte[] buffer, int count)
    {
        int offset = 0;
        while (offset < count)
        {
            int read = stream.Read(buffer, offset, count - offset);
            if (read <= 0)
            {
                Logger.Log("META", "Metadata stream closed", "Metadata stream gesloten");
                return false;
            }
            offset += read;
        }
        return true;
    }

    private void ParseMetadata(string meta)
    {
        if (string.IsNullOrWhiteSpace(meta)) return;

        const string prefix = "StreamTitle='";
        int idx = meta.IndexOf(prefix, StringComparison.OrdinalIgnoreCase);
        if (idx < 0) return;

        // For "StreamTitle='Artist - Song';", start points just past the opening quote and end at
        // the closing quote and semicolon, which gives "Artist - Song", apostrophes included.
        int start = idx + prefix.Length;
        int end = meta.IndexOf("';", start);

        if (end <= start) return;

        string title = meta.Substring(start, end - start).Trim();

        // A title repeated in later blocks raises no event.
        if (string.IsNullOrEmpty(title) || title == lastTitle)
            return;

        lastTitle = title;
        // Raised on the metadata background task, not on the thread that called Connect.
        MetadataReceived?.Invoke(title);
    }
}
