/*
 * One audio file of the library or the schedule. The constructor reads everything from the path:
 * the folder that holds the file names its folder rule (and marks jingles and news), and a file
 * name of the form "Artist - Title.ext" gives artist and title. LastPlayed is stamped when the
 * track plays and is saved with it in radio_state.json.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace RadioAutomation.Models
{
    public class Track
    {
        public string FilePath { get; set; } = "";
        public string Title { get; set; } = "";
        public string Artist { get; set; } = "";
        public string FolderName { get; set; } = "";
        public DateTime? LastPlayed { get; set; }

        /// <summary>
        /// Used by System.Text.Json when the state file is read back.
        /// </summary>
        public Track()
        {
        }

        /// <summary>
        /// "D:\Music\Pop\ABBA - Waterloo.mp3" gives folder "Pop", artist "ABBA" and title
        /// "Waterloo"; without " - " the whole file name is the title and the artist stays empty.
        /// </summary>
        public Track(string filePath)
        {
            FilePath = filePath;
            FolderName = Path.GetFileName(Path.GetDirectoryName(filePath)) ?? "";

            string name = Path.GetFileNameWithoutExtension(filePath);
            int split = name.IndexOf(" - ", StringComparison.Ordinal);
            if (split >= 0)
            {
                Artist = name.Substring(0, split);
                Title = name.Substring(split + 3);
            }
            else
            {
                Title = name;
            }
        }

        /// <summary>
        /// Trims both names and folds runs of white space into one space, so "ABBA  " and
        /// " ABBA" count as the same artist in the spacing checks.
        /// </summary>
        public void NormalizeArtistAndTitle()
        {
            Artist = Regex.Replace(Artist ?? "", @"\s+", " ").Trim();
            Title = Regex.Replace(Title ?? "", @"\s+", " ").Trim();
        }
    }
}
