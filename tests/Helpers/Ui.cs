// Runs a test body on its own STA thread, with the main window built and shown as Program does,
// and pumps the Windows Forms message loop while the body waits.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Configuration;
using RadioAutomation;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RadioMixerAutomation.Tests
{
    internal static class Ui
    {
        public static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// A fresh working folder (radio_state.json, webusers.json, chat.txt), a fresh planner.db,
        /// no saved EQ and a free web port for the form that follows.
        /// </summary>
        public static string NewWorkDir()
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            foreach (var file in new[] { "planner.db", "last_eq.json", "NowPlaying.txt" })
                File.Delete(Path.Combine(BaseDir, file));

            string dir = Path.Combine(Path.GetTempPath(), "radiotest", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            Settings["WebPort"] = FreePort();
            // The test host reads no RadioMixerAutomation.exe.config, where the program keeps these.
            Settings["WebPassword"] = Web.Admin;
            Settings["WebLivePassword"] = Web.LiveDj;
            return dir;
        }

        public static ApplicationSettingsBase Settings =>
            (ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("RadioMixerAutomation.Properties.Settings")
                .GetProperty("Default").GetValue(null);

        public static int Port => (int)Settings["WebPort"];

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Builds MainForm in the current working folder, shows it, runs the body and closes the
        /// window (which saves the state). newWorkDir false keeps the folder of the previous run.
        /// </summary>
        public static void Run(Action<MainForm> body, bool newWorkDir = true)
        {
            if (newWorkDir)
                NewWorkDir();

            Exception error = null;
            using var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    var form = new MainForm();
                    form.Show();
                    Pump(200);
                    try
                    {
                        body(form);
                    }
                    finally
                    {
                        var webServer = form.Field<WebServer>("_webServer");
                        Task.Run(() => webServer.StopAsync()).Wait(10000);
                        form.Close();
                        Pump(100);
                        form.Field<NAudio.Wave.WaveOutEvent>("masterOutput").Stop();
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    done.Set();
                }
            });
            if (!done.Wait(TimeSpan.FromMinutes(2)))
                throw new TimeoutException("The UI test did not finish.");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Every window of the test run lives on this one STA thread, as in the program, so
        /// Windows Forms' marshalling and awaited continuations reach it.
        /// </summary>
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> work = StartUiThread();

        private static System.Collections.Concurrent.BlockingCollection<Action> StartUiThread()
        {
            var queue = new System.Collections.Concurrent.BlockingCollection<Action>();
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (var action in queue.GetConsumingEnumerable())
                    action();
            })
            { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return queue;
        }

        public static bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                if (condition())
                    return true;
                Thread.Sleep(10);
            }
            return condition();
        }

        public static void Pump(int ms) => WaitFor(() => false, ms);

        /// <summary>
        /// Waits for a task while the message loop runs, so work it hands to the UI thread is done.
        /// </summary>
        public static T Await<T>(Task<T> task, int timeoutMs = 20000)
        {
            Assert.True(WaitFor(() => task.IsCompleted, timeoutMs), "timed out");
            return task.Result;
        }

        public static void Await(Task task, int timeoutMs = 20000)
        {
            Assert.True(WaitFor(() => task.IsCompleted, timeoutMs), "timed out");
            task.Wait();
        }

        /// <summary>
        /// Answers every message box that opens from now on with the given button, and records
        /// the texts it showed.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Form owner, DialogResult answer)
        {
            var texts = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            owner.FormClosed += (s, e) => timer.Dispose();
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", Reflect.Flags).GetValue(box));
                    box.DialogResult = answer;
                    box.Close();
                }
            };
            timer.Start();
            return texts;
        }
    }
}
