// A music library of tone files in the working folder, and a saved state that holds it.
using RadioAutomation.Models;

namespace RadioMixerAutomation.Tests
{
    internal static class Library
    {
        /// <summary>
        /// Makes WAV files "folder/name.wav" of the given length and returns their tracks.
        /// </summary>
        public static List<Track> Make(double seconds, params string[] names)
        {
            return names.Select(n => new Track(AudioFiles.Wav(Path.Combine(Environment.CurrentDirectory, "lib", n + ".wav"), seconds))).ToList();
        }

        /// <summary>
        /// Writes radio_state.json as SaveState would, with the Settings tab's own defaults.
        /// </summary>
        public static RadioState SaveState(List<Track> playlist, Action<RadioState> change = null)
        {
            var state = new RadioState
            {
                Playlist = playlist,
                FadeTimeSeconds = 1, MinIntervalHours = 5, JingleInterval = 7, JingleFadeSeconds = 1,
                LimiterMax = 85, LimiterBoost = 110, JingleLimiterMax = 70, JingleLimiterBoost = 85,
                SilenceThresholdDb = -34, AutoSaveMinutes = 5, ArtistDistance = 0, Language = "en",
                FolderRules = playlist.Select(t => t.FolderName).Distinct()
                    .Select(f => new FolderRule { FolderName = f, Percent = 10 }).ToList()
            };
            change?.Invoke(state);
            File.WriteAllText("radio_state.json", System.Text.Json.JsonSerializer.Serialize(state));
            return state;
        }
    }
}
