/*
 * Starts the form once and checks what startup and shutdown leave behind: three tabs, a planner
 * database in the base directory, and a web remote that rejects unauthenticated requests. The
 * state file and its backup must exist after the form closes.
 */
using RadioAutomation;

namespace RadioMixerAutomation.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_OpensWindowDatabaseAndWebRemote_AndClosingSavesState()
        {
            string dir = null;
            Ui.Run(form =>
            {
                // Captured inside the run because the state files are only checked after the run
                // has returned and the form has closed.
                dir = Environment.CurrentDirectory;
                var tabs = form.Field<TabControl>("tabControl1");
                Assert.Equal(3, tabs.TabPages.Count);
                Assert.True(File.Exists(Path.Combine(Ui.BaseDir, "planner.db")));

                Assert.Equal(401, Web.Get("/status").Status);
                Assert.Equal((200, "stopped"), Web.Get("/status", Web.Admin));
            });
            Assert.True(File.Exists(Path.Combine(dir, "radio_state.json")));
            Assert.True(File.Exists(Path.Combine(dir, "radio_state.backup.json")));
        }
    }
}
