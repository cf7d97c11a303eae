// Audio made by the tests themselves: tones as WAV written with NAudio, MP3 made from them by lame.
using System.Diagnostics;
using NAudio.Wave;

namespace RadioMixerAutomation.Tests
{
    internal static class AudioFiles
    {
        /// <summary>
        /// A tone of the given length; the last silentSeconds of it are silence.
        /// </summary>
        public static string Wav(string path, double seconds, int sampleRate = 44100, int channels = 2,
            double silentSeconds = 0, float level = 0.4f, double frequency = 440)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using var writer = new WaveFileWriter(path, new WaveFormat(sampleRate, 16, channels));
            // A frame holds one sample per channel. With 4 s at 44100 Hz and 1.5 s silent, there
            // are 176400 frames, and only the first 110250 carry the tone.
            int frames = (int)(seconds * sampleRate);
            int loudFrames = (int)((seconds - silentSeconds) * sampleRate);
            var frame = new float[channels];
            for (int i = 0; i < frames; i++)
            {
                float value = i < loudFrames ? level * (float)Math.Sin(2 * Math.PI * frequency * i / sampleRate) : 0f;
                for (int c = 0; c < channels; c++)
                    frame[c] = value;
                // Each frame repeats the same value on every channel; WaveFileWriter stores the
                // floats as 16-bit samples.
                writer.WriteSamples(frame, 0, channels);
            }
            return path;
        }

        public static string Mp3(string path, double seconds, double silentSeconds = 0)
        {
            // The tone goes to a temporary WAV beside the target, is encoded at 128 kbit/s, and
            // the WAV is then deleted.
            string wav = Wav(Path.ChangeExtension(path, ".tmp.wav"), seconds, silentSeconds: silentSeconds);
            Lame($"--quiet -b 128 \"{wav}\" \"{path}\"");
            File.Delete(wav);
            return path;
        }

        public static void Lame(string arguments)
        {
            // Needs a lame executable on the path; a non-zero exit code fails the calling test.
            using var lame = Process.Start(new ProcessStartInfo("lame", arguments) { UseShellExecute = false });
            lame.WaitForExit();
            Assert.Equal(0, lame.ExitCode);
        }
    }
}
