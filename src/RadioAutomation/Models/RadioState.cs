/*
 * Everything radio_state.json holds: library, schedule, advertisements, folder rules and the
 * Settings-tab values. SaveState fills it and LoadState applies it. A fresh instance stands for a
 * first start: empty lists, and master, limiter and de-esser values equal to those of a new
 * MasterOutputProcessor, so applying it changes nothing.
 */
using System.Collections.Generic;

namespace RadioAutomation.Models
{
    public class RadioState
    {
        public List<Track> Playlist { get; set; } = new();
        public List<Track> Scheduler { get; set; } = new();
        public List<AdvertisementItem> Advertisements { get; set; } = new();
        public List<FolderRule> FolderRules { get; set; } = new();

        public string LiveStreamUrl { get; set; } = "";
        public string Language { get; set; } = "nl";

        public int FadeTimeSeconds { get; set; }
        public double MinIntervalHours { get; set; }
        public int JingleInterval { get; set; }
        public int JingleFadeSeconds { get; set; }
        public int AudioDeviceNumber { get; set; } = -1;
        public int LimiterMax { get; set; }
        public int LimiterBoost { get; set; }
        public int JingleLimiterMax { get; set; }
        public int JingleLimiterBoost { get; set; }
        public int SilenceThresholdDb { get; set; }
        public int AutoSaveMinutes { get; set; }
        public int ArtistDistance { get; set; }

        public float MasterVolume { get; set; } = 1f;
        public bool MasterLimiterEnabled { get; set; }
        public float MasterLimiterThreshold { get; set; } = 0.95f;
        public float MasterLimiterGain { get; set; } = 1f;

        public bool DeEsserEnabled { get; set; }
        public float DeEsserThreshold { get; set; } = 0.1f;
        public float DeEsserReduction { get; set; } = 0.5f;

        public bool NewsEnabled { get; set; } = true;
        public bool LiveNewsEnabled { get; set; }
    }
}
