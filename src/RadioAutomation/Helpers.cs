/*
 * Saves and loads equalizer and gain presets as indented JSON files, looks up interface texts in
 * Dutch or English, and builds a random play queue. Scheduler filters the given tracks once to
 * those not played within the minimum interval. It draws them in random order without repeats and
 * stamps each pick as played at generation time. The queue is then consumed from the front.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using RadioAutomation;
using Models = RadioAutomation.Models;

namespace RadioAutomation
{
    /// <summary>
    /// EqPreset bevat instellingen voor EQ en AGC.
    /// De properties zijn direct geplaatst zodat serialisatie met System.Text.Json correct werkt.
    /// </summary>
    public class EqPreset
    {
        public int Bass { get; set; }
        public int LowMid { get; set; }
        public int Mid { get; set; }
        public int HighMid { get; set; }
        public int High { get; set; }

        public bool AgcEnabled { get; set; }
        public int AgcTarget { get; set; }
        public int AgcSpeed { get; set; }
    }

    /// <summary>
    /// Helper voor het opslaan en laden van EQ + AGC presets als JSON.
    /// </summary>
    public static class EqPresetIO
    {
        /// <summary>
        /// Sla een preset op als JSON.
        /// </summary>
        public static void Save(string filePath, EqPreset preset)
        {
            var json = JsonSerializer.Serialize(
                preset,
                new JsonSerializerOptions { WriteIndented = true }
            );

            // Overwrites any existing file. The JSON keys are the property names, so renaming a
            // property means older files load with that value at its default 0 or false.
            File.WriteAllText(filePath, json);

        }


        /// <summary>
        /// Laad een preset uit JSON.
        /// </summary>
        public static EqPreset Load(string filePath)
        {
            string json = File.ReadAllText(filePath);
            return JsonSerializer.Deserialize<EqPreset>(json);

        }

    }

}
public static class Language
{
    public static string Current = "nl";

    public static readonly Dictionary<string, string> NL = new()
    {
        ["BTN_START"] = "Start AutoDJ",
        ["BTN_STOP"] = "Stop",
        ["BTN_ADS"] = "Advertenties",
        ["LBL_PLAYLIST"] = "Playlist",
    };

    public static readonly Dictionary<string, string> EN = new()
    {
        ["BTN_START"] = "Start AutoDJ",
        ["BTN_STOP"] = "Stop",
        ["BTN_ADS"] = "Advertisements",
        ["LBL_PLAYLIST"] = "Playlist",
    };

    /// <summary>
    /// Any value of Current other than "en" selects the Dutch table. A key missing from the chosen
    /// table returns the key itself, so T("LBL_X") yields "LBL_X".
    /// </summary>
    public static string T(string key)
    {
        return Current == "en"
            ? EN.GetValueOrDefault(key, key)
            : NL.GetValueOrDefault(key, key);
    }
}

public class Scheduler
{
    private List<Models.Track> allTracks;
    private List<Models.Track> scheduledTracks;
    private double minIntervalHours = 1; // minimale tijd tussen replay

    public Scheduler(List<Models.Track> tracks)
    {
        allTracks = tracks;
        scheduledTracks = new List<Models.Track>();
    }

    /// <summary>
    /// Eligibility is decided once, using a single timestamp. Each pick is removed from the pool,
    /// so a call never schedules a track twice and stops early when the pool runs out. Picks are
    /// appended to any queue already present, and calling again within the hour finds them
    /// ineligible.
    /// </summary>
    public void GenerateSchedule(int count = 100)
    {
        var now = DateTime.Now;
        var eligible = allTracks.Where(t => !t.LastPlayed.HasValue ||
            (now - t.LastPlayed.Value).TotalHours >= minIntervalHours).ToList();

        var rnd = new Random();
        for (int i = 0; i < count && eligible.Count > 0; i++)
        {
            var idx = rnd.Next(eligible.Count);
            var track = eligible[idx];
            scheduledTracks.Add(track);
            track.LastPlayed = now;
            eligible.RemoveAt(idx);
        }
    }

    public Models.Track GetNextTrack()
    {
        // Returns null when the queue is empty. Otherwise it removes and returns the first track,
        // so tracks come out in the order they were scheduled.
        if (scheduledTracks.Count == 0) return null;
        var track = scheduledTracks[0];
        scheduledTracks.RemoveAt(0);
        return track;
    }

    /// <summary>
    /// Returns the scheduler's own list instance, so callers that change it change the queue
    /// itself.
    /// </summary>
    public List<Models.Track> ScheduledTracks => scheduledTracks;
}
