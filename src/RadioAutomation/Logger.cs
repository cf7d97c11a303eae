/*
 * Appends one line per event to RadioAutomation.log beside the program: time, level and text. With
 * an English and a Dutch text it writes the one of the language chosen on the main form, English
 * when there is no form. Calls come from the UI thread and from the live stream's background
 * tasks, so writing is serialised by a lock.
 */
using System;
using System.IO;

namespace RadioAutomation
{
    public static class Logger
    {
        private static readonly object sync = new object();
        private static readonly string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RadioAutomation.log");

        public static void Log(string level, string english, string dutch)
        {
            Log(level, MainForm.Instance?.IsDutch == true ? dutch : english);
        }

        /// <summary>
        /// A failed write is dropped, so logging never stops playback.
        /// </summary>
        public static void Log(string level, string text)
        {
            try
            {
                lock (sync)
                {
                    File.AppendAllText(logFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{level}] {text}{Environment.NewLine}");
                }
            }
            catch
            {
            }
        }
    }
}
