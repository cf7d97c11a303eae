/*
 * Exercises the web remote over HTTP while the main form runs. The tests cover role-based access
 * to commands, chat flood limits, login expiry and the web control window. Users are written to
 * webusers.json and then loaded into the form, or added through the window. Requests go through
 * Web.Get with a password as the credential. Message box texts are collected in order, so each
 * refusal or confirmation can be asserted by its index.
 */
using RadioAutomation;

namespace RadioMixerAutomation.Tests
{
    public class WebTests
    {
        /// <summary>
        /// Overwrites the users file with the given users as JSON. The form must call LoadWebUsers
        /// before they take effect.
        /// </summary>
        private static void SaveUsers(params WebUser[] users) =>
            File.WriteAllText("webusers.json", System.Text.Json.JsonSerializer.Serialize(users));

        [Fact]
        public void WebRemote_ControlsTheStationByRole()
        {
            Ui.Run(form =>
            {
                Library.SaveState(Library.Make(20, "Pop/A - 1", "Pop/B - 2", "Pop/C - 3"));
                form.Call("LoadState");
                SaveUsers(new WebUser { Name = "dj1", Password = "pw1", Role = "Live_DJ" }, new WebUser { Name = "boss", Password = "pw2", Role = "Admin" });
                form.LoadWebUsers();

                Assert.Contains("Radio Automation Remote", Web.Get("/").Body);
                Assert.Equal(401, Web.Get("/status").Status);
                Assert.Equal(401, Web.Get("/status", "wrong").Status);
                Assert.Equal(401, Web.Get("/role").Status);
                // The admin password is accepted, so a 404 here means an unknown path rather than
                // an authentication failure.
                Assert.Equal(404, Web.Get("/nothing", Web.Admin).Status);

                Assert.Equal("OK", Web.Get("/start", Web.Admin).Body);
                Assert.True(Ui.WaitFor(() => Web.Get("/status", Web.Admin).Body == "autodj"));
                Assert.True(Ui.WaitFor(() => Web.Get("/nowplaying", "pw1").Body != "—"));
                // The scheduler answer has one line per entry, and two lines are expected while
                // the Auto-DJ runs with three tracks.
                Assert.Equal(2, Web.Get("/scheduler", "pw1").Body.Split('\n').Length);
                Assert.StartsWith("Pop - ", Web.Get("/scheduler", "pw1").Body);
                // The VU answer is two numbers separated by a semicolon. The pattern allows
                // exponent notation and minus signs.
                Assert.Matches(@"^[0-9.E-]+;[0-9.E-]+$", Web.Get("/vumeter", "pw1").Body);
                // The schedule is rebuilt even while the Auto-DJ tab is not showing.
                form.Field<TabControl>("tabControl1").SelectedIndex = 1;
                // The queue is emptied so that a non-empty queue afterwards can only come from the
                // remote rebuild.
                form.Field<Queue<RadioAutomation.Models.Track>>("scheduler").Clear();
                Assert.Equal("OK", Web.Get("/updatescheduler", "pw2").Body);
                Assert.NotEmpty(form.Field<Queue<RadioAutomation.Models.Track>>("scheduler"));
                Assert.Equal("OK", Web.Get("/next", "pw2").Body);

                Assert.Equal((200, "Live_DJ"), Web.Get("/role", Web.LiveDj));
                Assert.Equal((200, "Live_DJ"), Web.Get("/role", "pw1"));
                Assert.Equal("Admin", Web.Get("/role", "pw2").Body);
                // A Live_DJ password is refused with 403 for every station command that the admin
                // could run.
                foreach (var command in new[] { "/start", "/stop", "/next", "/updatescheduler" })
                    Assert.Equal(403, Web.Get(command, "pw1").Status);
                Assert.Equal(200, Web.Get("/livestart", "pw1").Status);
                // The live start is accepted for the DJ and reaches the form, whose status then
                // reports the missing stream URL.
                Assert.True(Ui.WaitFor(() => form.Field<Label>("lblStatus").Text == "URL is empty"));

                Assert.Equal("dj1", Web.Get("/whoami", "pw1").Body);
                Assert.Equal("Admin (default)", Web.Get("/whoami", Web.Admin).Body);
                var online = Web.Get("/activeusers", Web.Admin).Body.Split('\n');
                // Ordinal sorting puts the capitalised default accounts before the lower-case
                // named users. The list shows two default logins plus both users from
                // webusers.json.
                Assert.Equal(new[] { "Admin (master) – Online", "Live DJ (default) – Online", "boss (Admin) – Online", "dj1 (Live_DJ) – Online" }, online.OrderBy(l => l, StringComparer.Ordinal));
                Assert.StartsWith("RadioMixerAutomation Build: ", Web.Get("/sysinfo").Body);

                Ui.Settings["WebStreamEnabled"] = false;
                // With streaming switched off, streaminfo answers with an empty body even for a
                // valid user.
                Assert.Equal("", Web.Get("/streaminfo", "pw1").Body);
                Ui.Settings["WebStreamEnabled"] = true;
                Ui.Settings["WebStreamUrl"] = "http://stream.example/live";
                Assert.Equal("http://stream.example/live", Web.Get("/streaminfo", "pw1").Body);
                Ui.Settings["WebStreamEnabled"] = false;

                Assert.Equal("OK", Web.Get("/stop", Web.Admin).Body);
                Assert.True(Ui.WaitFor(() => Web.Get("/status", "pw1").Body == "stopped"));
            });
        }

        [Fact]
        public void WebRemote_ChatFloodLimits_AndLoginExpiry()
        {
            Ui.Run(form =>
            {
                Assert.Equal("OK", Web.Get("/chat/send?msg=hello", Web.Admin).Body);
                Assert.EndsWith("Admin (default): hello", Web.Get("/chat", Web.LiveDj).Body);
                // The admin's quick repeat sends are refused with these prefixes, escalating to a
                // temporary block. Only "hello" and the DJ's message reach chat.txt.
                Assert.StartsWith("Te snel", Web.Get("/chat/send?msg=again", Web.Admin).Body);
                Assert.StartsWith("Te snel", Web.Get("/chat/send?msg=again", Web.Admin).Body);
                Assert.StartsWith("Te vaak te snel", Web.Get("/chat/send?msg=again", Web.Admin).Body);
                Assert.StartsWith("Je bent tijdelijk geblokkeerd", Web.Get("/chat/send?msg=later", Web.Admin).Body);
                Assert.Equal("OK", Web.Get("/chat/send?msg=from%20dj", Web.LiveDj).Body);
                Assert.Equal(2, File.ReadAllLines("chat.txt").Length);
                Assert.Equal(401, Web.Get("/chat/send?msg=x").Status);

                // Two hundred users at once: every chat, role check and online list answers.
                SaveUsers(Enumerable.Range(0, 200).Select(i => new WebUser { Name = "u" + i, Password = "p" + i, Role = "Live_DJ" }).ToArray());
                form.LoadWebUsers();
                var calls = Task.WhenAll(Enumerable.Range(0, 200).SelectMany(i =>
                    new[] { "/chat/send?msg=hi", "/role", "/activeusers", "/chat" }.Select(path => Web.GetAsync(path, "p" + i))));
                Assert.All(Ui.Await(calls), call => Assert.Equal(200, call.Status));
                // All 800 calls answer 200, yet chat.txt ends with 50 lines rather than the 202
                // messages sent in total.
                Assert.Equal(50, File.ReadAllLines("chat.txt").Length);

                var logins = form.Field<WebServer>("_webServer").Field<Dictionary<string, DateTime>>("_activeLogins");
                Web.Get("/role", Web.LiveDj);
                // The Live DJ login is backdated four minutes, and then a fresh admin request
                // follows. The online list drops the stale login and keeps the admin.
                logins[Web.LiveDj] = DateTime.Now.AddMinutes(-4);
                Web.Get("/role", Web.Admin);
                Assert.DoesNotContain("Live DJ (default) – Online", Web.Get("/activeusers", Web.Admin).Body);
                Assert.Contains("Admin (master) – Online", Web.Get("/activeusers", Web.Admin).Body);
            });
        }

        [Fact]
        public void WebControlWindow_ManagesUsersPortAndStreamPlayer()
        {
            Ui.Run(form =>
            {
                // Every message box is answered Yes and its text is recorded, which lets the
                // delete confirmation go ahead.
                var boxes = Ui.AnswerMessageBoxes(form, DialogResult.Yes);
                form.Field<RadioButton>("rbEnglish").Checked = true;
                form.Fire("button1_Click_1");
                var window = form.Field<WebControlForm>("_webControlForm");
                Ui.Pump(100);
                Assert.Contains($"http://localhost:{Ui.Port}", window.Field<Control>("webView21").Text);

                var name = window.Field<TextBox>("txtLiveUserName");
                var password = window.Field<TextBox>("txtLivePassword");
                var role = window.Field<ComboBox>("cmbUserRole");
                void Add(string n, string p)
                {
                    name.Text = n;
                    password.Text = p;
                    window.Fire("button2_Click");
                    Ui.Pump(100);
                }

                // Live_DJ is the role preselected for new users.
                Assert.Equal("Live_DJ", role.SelectedItem);
                Add("", "secret");
                Add("dj", "secret");
                // "DJ" is refused as an existing user, so names are compared without regard to
                // case.
                Add("DJ", "other");
                Add("dj2", "secret");
                // The default admin password also counts as taken, so dj3 is refused like dj2.
                Add("dj3", Web.Admin);
                Assert.Equal(new[]
                {
                    "Name, password and role are required",
                    "User already exists.",
                    "This password is already in use. Please choose a different password.",
                    "This password is already in use. Please choose a different password."
                }, boxes);
                Assert.Equal("dj", form.WebUsers.Single().Name);
                Assert.Contains("\"secret\"", File.ReadAllText("webusers.json"));
                Assert.Equal("dj", Web.Get("/whoami", "secret").Body);

                var list = window.Field<ListBox>("lstWebUsers");
                Assert.Equal("dj", list.Items[0].ToString());
                list.SelectedIndex = 0;
                window.Fire("btnDeleteUser_Click");
                Ui.Pump(100);
                // The confirmation is the fifth recorded box, and answering Yes removes the user,
                // which the 401 below confirms.
                Assert.Equal("Remove user 'dj'?", boxes[4]);
                Assert.Empty(form.WebUsers);
                Assert.Equal(401, Web.Get("/status", "secret").Status);

                int oldPort = Ui.Port, newPort = Ui.FreePort();
                var port = window.Field<TextBox>("txtWebPort");
                // 70000 lies above the highest TCP port, 65535, so it is rejected and the server
                // keeps its old port.
                port.Text = "70000";
                window.Fire("btnSaveWebPort_Click");
                Assert.Equal("Invalid port", boxes[5]);
                Assert.Equal(oldPort, Ui.Port);
                // Binding port 0 lets the operating system pick a free port, which stays occupied,
                // so the restart on it fails and reports that port.
                var taken = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, 0);
                taken.Start();
                port.Text = ((System.Net.IPEndPoint)taken.LocalEndpoint).Port.ToString();
                window.Fire("btnSaveWebPort_Click");
                Assert.True(Ui.WaitFor(() => boxes.Count == 7), "failed restart shown");
                Assert.Contains(port.Text, boxes[6]);
                taken.Stop();
                port.Text = newPort.ToString();
                window.Fire("btnSaveWebPort_Click");
                Assert.True(Ui.WaitFor(() => boxes.Count == 8), "restart");
                Assert.Equal("Webserver restarted on new port", boxes[7]);
                Assert.Equal((200, "stopped"), Web.Get("/status", Web.Admin, newPort));
                Assert.Contains($"http://localhost:{newPort}", window.Field<Control>("webView21").Text);
                // After the move, the old port no longer accepts connections.
                Assert.ThrowsAny<Exception>(() => Web.Get("/status", Web.Admin, oldPort));

                var url = window.Field<TextBox>("StrmTxt");
                var on = window.Field<CheckBox>("StrmOnOff");
                // A URL without a dot cannot stay switched on: the checkbox unchecks itself.
                url.Text = "no-dot-here";
                on.Checked = true;
                Assert.False(on.Checked);
                url.Text = "http://stream.example/live";
                on.Checked = true;
                window.Fire("btnSaveStream_Click");
                Ui.Pump(100);
                Assert.Equal("http://stream.example/live", Web.Get("/streaminfo", Web.Admin, newPort).Body);
                // Streaming is switched off again and saved, so the setting does not carry over
                // past this test.
                Ui.Settings["WebStreamEnabled"] = false;
                Ui.Settings.Save();
                window.Close();
            });
        }
    }
}
