/*
 * The schedule rule of one library folder: its weight in the folder draw (Percent) and how many
 * scheduled tracks must pass before the folder may come again (MinDistance). dgvFolderRules binds
 * a list of these, so the values are public properties.
 */
namespace RadioAutomation.Models
{
    public class FolderRule
    {
        public string FolderName { get; set; } = "";
        public int Percent { get; set; }
        public int MinDistance { get; set; }
    }
}
