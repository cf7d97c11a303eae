/*
 * Manages the web remote control's users, web port and stream player settings from one window,
 * with a live preview of the local web page. The user list lives both in memory and in a JSON
 * file. Each add or delete writes the file, asks the main form to reload its users, and refreshes
 * the list box. The port and stream address are stored in the application settings. Every visible
 * text goes through T, which switches between English and the Dutch table.
 */
namespace RadioMixerAutomation
{
    public partial class WebControlForm : Form
    {
        /// <summary>
        /// Starts as the main form's list, but Load replaces it with whatever the JSON file holds.
        /// </summary>
        private List<WebUser> Users;
        private readonly WebServer _webServer;
        private readonly RadioAutomation.MainForm _mainForm;
        /// <summary>
        /// A relative path, so File APIs resolve it against the process's current working
        /// directory.
        /// </summary>
        private const string UsersFile = "webusers.json";
        /// <summary>
        /// False when no MainForm instance exists yet, so the form then shows English.
        /// </summary>
        private bool IsDutch => RadioAutomation.MainForm.Instance != null && RadioAutomation.MainForm.Instance.IsDutch;

        /// <summary>
        /// Must run after InitializeComponent, since it writes to controls that InitializeComponent
        /// creates.
        /// </summary>
        private void ApplyLanguage()
        {
            Text = T("Web Control", "Title");
            label1.Text = T("Password", "Password");
            label4.Text = T("Name", "Name");
            label3.Text = T("Role", "Role");
            label2.Text = T("Set Web port", "SetWebPort");
            label5.Text = T("URL stream player", "StreamUrl");
            button2.Text = T("Add user", "AddUser");
            btnDeleteUser.Text = T("Delete user", "DeleteUser");
            btnSaveWebPort.Text = T("Save Port", "SavePort");
            btnSaveStream.Text = T("Save stream url", "SaveStream");
            StrmOnOff.Text = T("On", "On");
        }

        /// <summary>
        /// Returns the English text unless Dutch is active and the key is in the table. Keys
        /// missing from it, such as Warning, Error and Info, always stay English.
        /// </summary>
        private string T(string en, string key)
        {
            return IsDutch && _nlTexts.TryGetValue(key, out string? nl) ? nl : en;
        }

        /// <summary>
        /// The key in each T call must match a key here, or the English text is used.
        /// </summary>
        private readonly Dictionary<string, string> _nlTexts = new()
        {
            ["Title"] = "Webbediening",
            ["Password"] = "Wachtwoord",
            ["Name"] = "Naam",
            ["Role"] = "Rol",
            ["AddUser"] = "Gebruiker toevoegen",
            ["DeleteUser"] = "Gebruiker verwijderen",
            ["SetWebPort"] = "Poort",
            ["SavePort"] = "Poort opslaan",
            ["StreamUrl"] = "Stream-URL speler",
            ["SaveStream"] = "Stream opslaan",
            ["On"] = "Aan",
            ["UserAlreadyExists"] = "Gebruiker bestaat al",
            ["PasswordAlreadyUsed"] = "Dit wachtwoord is al in gebruik. Kies een ander wachtwoord.",
            ["Confirm"] = "Bevestigen",
            ["DeleteUserConfirm"] = "Gebruiker '{0}' verwijderen?",
            ["InvalidPort"] = "Ongeldige poort",
            ["WebServerRestarted"] = "Webserver herstart op nieuwe poort",
            ["UserFieldsRequired"] = "Naam, wachtwoord en rol zijn verplicht",
            ["StreamSettingsSaved"] = "Stream instellingen opgeslagen"
        };
        public WebControlForm(WebServer webServer, RadioAutomation.MainForm mainForm, List<WebUser> users)
        {
            InitializeComponent();
            ApplyLanguage();
            _webServer = webServer;
            _mainForm = mainForm;
            // The users parameter is not read. The list comes from the main form instead.
            Users = _mainForm.WebUsers;
        }

        /// <summary>
        /// Reads the file before filling the list box, so the box shows what is stored on disk.
        /// </summary>
        private void WebControlForm_Load(object sender, EventArgs e)
        {
            LoadUsersFromFile();
            LoadUsers();

            int port = Properties.Settings.Default.WebPort;

            txtWebPort.Text = port.ToString();
            StrmTxt.Text = Properties.Settings.Default.WebStreamUrl;
            // StrmTxt is filled first because setting Checked raises StrmOnOff_CheckedChanged,
            // which inspects that text.
            StrmOnOff.Checked = Properties.Settings.Default.WebStreamEnabled;

            webView21.Source = new Uri($"http://localhost:{port}");
            if (cmbUserRole.Items.Count > 0)
                cmbUserRole.SelectedIndex = 1;
        }

        /// <summary>
        /// Adds the WebUser objects themselves, which lets selection and delete handlers cast
        /// SelectedItem back to WebUser.
        /// </summary>
        private void LoadUsers()
        {
            lstWebUsers.Items.Clear();
            foreach (var user in Users)
                lstWebUsers.Items.Add(user);
        }

        private void SaveUsers()
        {
            string json = System.Text.Json.JsonSerializer.Serialize(Users,
                          new System.Text.Json.JsonSerializerOptions
                          {
                              WriteIndented = true
                          });

            File.WriteAllText(UsersFile, json);
        }
        /// <summary>
        /// A missing file yields an empty list, and a JSON null yields one too.
        /// </summary>
        private void LoadUsersFromFile()
        {
            if (!File.Exists(UsersFile))
            {
                Users = [];
                return;
            }

            string json = File.ReadAllText(UsersFile);

            Users = System.Text.Json.JsonSerializer.Deserialize<List<WebUser>>(json) ?? [];
        }
        private void button2_Click(object sender, EventArgs e)
        {
            // Trims before checking, so "  dj  " is stored as "dj" and a spaces-only name counts
            // as empty.
            string name = txtLiveUserName.Text.Trim();
            string pw = txtLivePassword.Text.Trim();

            string? role = cmbUserRole.SelectedItem?.ToString();

            if (string.IsNullOrWhiteSpace(name) ||
                string.IsNullOrWhiteSpace(pw) ||
                string.IsNullOrWhiteSpace(role))
            {
                MessageBox.Show(
                    T("Name, password and role are required", "UserFieldsRequired"),
                    T("Warning", "Warning"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                return;
            }

            // Bestaat naam al?
            if (Users.Any(u =>
                u.Name.Equals(name,
                StringComparison.OrdinalIgnoreCase)))
            {
                // Names are compared ignoring case, so adding "dj" when "DJ" exists stops here.
                MessageBox.Show(
                    T("User already exists.", "UserAlreadyExists"),
                    T("Warning", "Warning"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                return;
            }

            // Bestaat password al?
            if (Users.Any(u => u.Password == pw) ||
                pw == Properties.Settings.Default.WebPassword ||
                pw == Properties.Settings.Default.WebLivePassword)
            {
                // Passwords are compared exactly, and also against the WebPassword and
                // WebLivePassword settings, so no user can share a password with those settings.
                MessageBox.Show(
                    T("This password is already in use. Please choose a different password.", "PasswordAlreadyUsed"),
                    T("Warning", "Warning"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                return;
            }

            Users.Add(new WebUser
            {
                Name = name,
                Password = pw,
                Role = role
            });
            // Writes the file before the main form reloads its users and before the list box is
            // rebuilt.
            SaveUsers();
            _mainForm.LoadWebUsers();
            LoadUsers();

            txtLiveUserName.Clear();
            txtLivePassword.Clear();
        }

        /// <summary>
        /// Copies the chosen user into the input fields. This sets nothing on the user itself.
        /// </summary>
        private void lstWebUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstWebUsers.SelectedItem is not WebUser user)
                return;

            txtLiveUserName.Text = user.Name;
            txtLivePassword.Text = user.Password;
            cmbUserRole.SelectedItem = user.Role;
        }

        private void btnDeleteUser_Click(object sender, EventArgs e)
        {
            if (lstWebUsers.SelectedItem is not WebUser user)
                return;

            var result = MessageBox.Show(
                string.Format(T("Remove user '{0}'?", "DeleteUserConfirm"), user.Name),
                T("Confirm", "Confirm"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result != DialogResult.Yes)
                return;

            // Removes the same object the list box held. RemoveActiveLogin is given the user's
            // password.
            Users.Remove(user);
            _webServer.RemoveActiveLogin(user.Password);
            SaveUsers();
            _mainForm.LoadWebUsers();
            LoadUsers();

            txtLiveUserName.Clear();
            txtLivePassword.Clear();
        }

        /// <summary>
        /// async void because it is an event handler. It awaits the restart before pointing the
        /// preview at the new port.
        /// </summary>
        private async void btnSaveWebPort_Click(object sender, EventArgs e)
        {
            try
            { 
                // Only a whole number from 1 to 65535 passes; anything else, such as "abc", 0 or
                // 70000, shows the warning and saves nothing.
                if (!int.TryParse(txtWebPort.Text, out int port) || port < 1 || port > 65535)
                {
                    MessageBox.Show(T("Invalid port", "InvalidPort"), T("Error", "Error"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The port is saved before RestartAsync is called.
                Properties.Settings.Default.WebPort = port;
                Properties.Settings.Default.Save();
                await _webServer.RestartAsync(_mainForm);
                webView21.Source = new Uri($"http://localhost:{port}");
                MessageBox.Show(T("Webserver restarted on new port", "WebServerRestarted"), T("Info", "Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, T("Error", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }



        private void btnSaveStream_Click(object sender, EventArgs e)
        {
            // Stores the trimmed URL and the checkbox state together in a single Save.
            Properties.Settings.Default.WebStreamUrl = StrmTxt.Text.Trim();
            Properties.Settings.Default.WebStreamEnabled = StrmOnOff.Checked;

            Properties.Settings.Default.Save();

            MessageBox.Show(T("Stream settings saved", "StreamSettingsSaved"), T("Info", "Info"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void txtWebPassword_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtWebPort_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Without a dot in the URL text, a tick is undone at once. Setting Checked to false raises
        /// this handler again, but it then changes nothing.
        /// </summary>
        private void StrmOnOff_CheckedChanged(object sender, EventArgs e)
        {
            if (!StrmTxt.Text.Contains("."))
                StrmOnOff.Checked = false;
        }

        private void cmbUserRole_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
