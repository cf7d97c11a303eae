/*
 * Stand-in for NAudio's MediaFoundationEncoder, whose MP3 encoder is part of Windows. EncodeToMp3
 * writes the audio as a 16-bit PCM WAV file and hands it to Debian's lame; a lame failure throws.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace NAudio.Wave
{
    public static class MediaFoundationEncoder
    {
        public static void EncodeToMp3(IWaveProvider inputProvider, string outputFile, int desiredBitRate = 192000)
        {
            string wav = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
            try
            {
                WaveFileWriter.CreateWaveFile16(wav, inputProvider.ToSampleProvider());

                var start = new ProcessStartInfo("lame", $"--quiet -b {desiredBitRate / 1000} \"{wav}\" \"{outputFile}\"")
                {
                    UseShellExecute = false,
                    RedirectStandardError = true
                };
                using var lame = Process.Start(start);
                string error = lame.StandardError.ReadToEnd();
                lame.WaitForExit();
                if (lame.ExitCode != 0)
                    throw new InvalidOperationException("lame failed: " + error);
            }
            finally
            {
                File.Delete(wav);
            }
        }
    }
}
