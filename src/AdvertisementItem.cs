/*
 * Plain data for one advertisement: its file, on/off switch, interval, next due time, and the
 * hours and days it may play.
 */
using System;

public class AdvertisementItem
{
    public string FilePath { get; set; }
    public bool Enabled { get; set; }
    public int IntervalMinutes { get; set; }
    public DateTime NextPlayTime { get; set; }
    /// <summary>
    /// One flag per hour, indexes 0 to 23, all false at first.
    /// </summary>
    public bool[] SelectedHours { get; set; } = new bool[24];
    public bool[] SelectedDays { get; set; } = new bool[7];
    public bool UseFixedClockMinutes { get; set; } // True: plays at fixed minutes of the clock
}
