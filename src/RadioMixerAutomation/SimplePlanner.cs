/*
 * Four independent helpers each return a bool for success and pass any failure text back through
 * an out string instead of throwing. Each method sets its out values first and then checks its
 * input, so the caller gets defined outputs even when the method returns false. No state is shared
 * between calls, and the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RadioMixerAutomation
{
    public class SimplePlanner
    {
        // Maak test bestand
        public bool GenerateTestFile(string outputFolder, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                if (string.IsNullOrEmpty(outputFolder))
                {
                    errorMessage = "Output map is leeg.";
                    return false;
                }

                // A missing folder is created here, whereas CountReclameFiles treats a missing
                // folder as an error.
                if (!Directory.Exists(outputFolder))
                {
                    Directory.CreateDirectory(outputFolder);
                }

                // The name has one-second resolution, so two calls within the same second write to
                // the same path and the later text replaces the earlier.
                string filePath = Path.Combine(outputFolder, "Test_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt");
                File.WriteAllText(filePath, "Planner aangemaakt om: " + DateTime.Now.ToString());
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        // Tel bestanden in de reclame-map
        public bool CountReclameFiles(string reclameFolder, out int count, out string errorMessage)
        {
            count = 0;
            errorMessage = "";

            try
            {
                if (string.IsNullOrEmpty(reclameFolder))
                {
                    errorMessage = "Reclame map is leeg.";
                    return false;
                }

                if (!Directory.Exists(reclameFolder))
                {
                    errorMessage = "Reclame map bestaat niet.";
                    return false;
                }

                // Only the extension is matched, ignoring case, so Spot.MP3 counts. GetFiles
                // without a pattern lists the top folder only, not its subfolders.
                string[] allowedExtensions = { ".mp3", ".wav", ".wma", ".flac", ".mpeg" };
                var files = Directory.GetFiles(reclameFolder)
                    .Where(f => allowedExtensions.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase))
                    .ToArray();

                count = files.Length;
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        // Tel geselecteerde bestanden
        public bool CountSelectedFiles(List<string> files, out int count, out string errorMessage)
        {
            count = 0;
            errorMessage = "";

            try
            {
                if (files == null || files.Count == 0)
                {
                    errorMessage = "Geen bestanden geselecteerd.";
                    return false;
                }

                // Duplicates and paths that do not exist are counted as given, because the list is
                // never checked against the disk.
                count = files.Count;
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        // Kies willekeurig bestand uit de lijst
        public bool PickRandomFile(List<string> files, string lastFile, out string selectedFile, out string errorMessage)
        {
            selectedFile = "";
            errorMessage = "";

            try
            {
                if (files == null || files.Count == 0)
                {
                    errorMessage = "Geen bestanden geselecteerd.";
                    return false;
                }

                // This check keeps the retry loop below from running forever. When every entry
                // equals lastFile, no other choice exists, so the first entry is returned even
                // though it repeats.
                if (files.Count == 1 || files.All(f => f == lastFile))
                {
                    selectedFile = files[0];
                    return true;
                }

                Random rnd = new Random();

                string chosen;
                // Draws repeat until one differs from lastFile. For example, with {a, b, c} and
                // lastFile b, a draw of index 1 is rejected and another draw follows.
                do
                {
                    int index = rnd.Next(files.Count);
                    chosen = files[index];

                } while (chosen == lastFile);

                selectedFile = chosen;
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

    }
}
