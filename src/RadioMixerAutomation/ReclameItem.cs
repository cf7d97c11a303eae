/*
 * Holds the scheduling rules for one commercial: a file path, a daily play cap, seven weekday
 * switches that all start enabled, an optional date window and an hour list kept as plain text.
 * This class only carries these values and checks none of them.
 */
using System;
using System.IO;

namespace RadioMixerAutomation
{
    public class ReclameItem
    {
        public string FilePath { get; set; } // Volledig pad naar het mp3-bestand

        public int MaxPerDag { get; set; }      // Maximaal aantal keer per dag afspelen
        public bool Maandag { get; set; } = true;  // Op maandag mag dit bestand worden afgespeeld
        public bool Dinsdag { get; set; } = true; // Op dinsdag mag dit bestand worden afgespeeld
        public bool Woensdag { get; set; } = true; // Op woensdag mag dit bestand worden afgespeeld
        public bool Donderdag { get; set; } = true; // Op donderdag mag dit bestand worden afgespeeld
        public bool Vrijdag { get; set; } = true; // Op vrijdag mag dit bestand worden afgespeeld
        public bool Zaterdag { get; set; } = true; // Op zaterdag mag dit bestand worden afgespeeld
        public bool Zondag { get; set; } = true; // Op zondag mag dit bestand worden afgespeeld
        public DateTime? VanDatum { get; set; } // Startdatum waarop dit bestand mag worden afgespeeld
        public DateTime? TotDatum { get; set; } // Einddatum waarop dit bestand mag worden afgespeeld
        public string Uren { get; set; } = ""; // Uren waarop dit bestand mag worden afgespeeld

        /// <summary>
        /// Path.GetFileName keeps only what follows the last directory separator, so
        /// C:\ads\spot.mp3 shows as spot.mp3.
        /// </summary>
        public override string ToString()
        {
            return Path.GetFileName(FilePath);
        }
    }
}
