/*
 * The program's start: opens the main window on the Windows Forms message loop.
 */
namespace RadioMixerAutomation
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new RadioAutomation.MainForm());
        }
    }
}
