/*
 * Edits, in place, the list of AdvertisementItem objects handed to the constructor. Add, delete
 * and every control change write straight into that list or into the selected item. Selecting a
 * list entry copies the item's hours and days into working arrays. The clock-dial and weekday
 * buttons toggle those arrays and copy them back to the item. Load builds the 24 hour buttons in a
 * ring and the seven day buttons, and Paint draws a minute dial whose red hand follows the numeric
 * value. On close, an owning MainForm saves and rebuilds its schedule from the edited list.
 */
using System.Drawing.Drawing2D;
using RadioAutomation;

namespace RadioMixerAutomation
{
    public partial class AdvertisementForm : Form
    {
        /// <summary>
        /// This is the caller's list, not a copy. lstAds positions equal list positions because
        /// RefreshList adds one entry per item, in order.
        /// </summary>
        private readonly List<AdvertisementItem> items;
        /// <summary>
        /// Null until the first selection. The hour, enabled, interval and fixed-clock handlers
        /// return early while it is null, so changes made before any selection are not stored.
        /// </summary>
        private AdvertisementItem _currentItem = null;

        private string[] Days => IsDutch ? DaysNl : DaysEn;

        /// <summary>
        /// These are working copies. They are written back with ToArray, so the item never shares
        /// the array that the buttons keep toggling.
        /// </summary>
        private bool[] _selectedHours = new bool[24];
        private bool[] _selectedDays = new bool[7];

        private readonly string[] DaysNl = new[] { "Ma", "Di", "Wo", "Do", "Vr", "Za", "Zo" };
        private readonly string[] DaysEn = new[] { "Mo", "Tu", "We", "Th", "Fr", "Sa", "Su" };

        /// <summary>
        /// ApplyLanguage indexes these keys directly, so a renamed key would throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, string> _nlTexts = new Dictionary<string, string>
        {
            ["Enabled"] = "Ingeschakeld",
            ["FixedClock"] = "Exact op de minuut"
        };

        public AdvertisementForm(List<AdvertisementItem> items)
{
    // InitializeComponent must come first, because ApplyLanguage and RefreshList touch the
    // controls it creates.
    InitializeComponent();
    this.items = items;
    ApplyLanguage();
    RefreshList();
    this.FormClosed += (_, __) =>
    {
        // The save and rebuild run only when the form was shown with a MainForm as its Owner;
        // otherwise closing stores nothing beyond the in-place list edits.
        if (Owner is MainForm main)
        {
            main.SaveState();
            main.RebuildAdRuntimeList();
            main.RemoveDeletedAdvertisementsFromScheduler();
        }
    };
}

        private void HourButton_Click(object sender, EventArgs e)
        {
            if (_currentItem == null) return;
            if (!(sender is Button b)) return;

            // Button texts run "00" to "23", so parsing gives the array index directly.
            // lstAds_SelectedIndexChanged relies on the same parse.
            int hour = int.Parse(b.Text);

            // The array, not the Tag, holds the state; the Tag only mirrors it.
            _selectedHours[hour] = !_selectedHours[hour];

            bool enabled = _selectedHours[hour];
            b.BackColor = enabled ? Color.Green : Color.LightSteelBlue;
            b.Tag = enabled;

            _currentItem.SelectedHours = _selectedHours.ToArray();
        }

        private void lstAds_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection gives -1 (after RefreshList or Delete). It returns without
            // changing _currentItem.
            if (lstAds.SelectedIndex < 0) return;

            if (_currentItem != null)
            {
                // Stores the outgoing item's hours and days before the working arrays are replaced
                // below.
                _currentItem.SelectedHours = _selectedHours.ToArray();
                _currentItem.SelectedDays = _selectedDays.ToArray();
            }

            _currentItem = items[lstAds.SelectedIndex];

            // _currentItem is already the new item here, so the change handlers these assignments
            // fire write equal values into it. A stored interval outside 0–59 would make the
            // NumericUpDown throw.
            chkEnabled.Checked = _currentItem.Enabled;
            nudInterval.Value = _currentItem.IntervalMinutes;
            chkFixedClock.Checked = _currentItem.UseFixedClockMinutes;

            _selectedHours = new bool[24];
            // A null or wrong-length array leaves every hour off instead of copying partial data.
            if (_currentItem.SelectedHours != null && _currentItem.SelectedHours.Length == 24)
                Array.Copy(
                    _currentItem.SelectedHours,
                    _selectedHours,
                    24);

            foreach (var ctrl in panelHours.Controls)
            {
                // The AM/PM labels in the panel are skipped by this type check.
                if (ctrl is Button b)
                {
                    int hour = int.Parse(b.Text);
                    bool selected = _selectedHours[hour];
                    b.Tag = selected;
                    b.BackColor = selected
                        ? Color.Green
                        : Color.LightSteelBlue;
                }
            }

            _selectedDays = new bool[7];
            if (_currentItem.SelectedDays != null && _currentItem.SelectedDays.Length == 7)
                Array.Copy(_currentItem.SelectedDays, _selectedDays, 7);

            foreach (var ctrl in panelDays.Controls)
            {
                // Day buttons are found by their int Tag (0–6), not by text, because their text
                // depends on the language.
                if (ctrl is Button b && b.Tag is int index)
                {
                    b.BackColor = _selectedDays[index] ? Color.Green : Color.LightSteelBlue;
                }
            }
        }

        private void AdvertisementForm_Load(object sender, EventArgs e)
        {
            // With no item selected yet, the fired handler returns early and stores nothing.
            chkFixedClock.Checked = true;

            // Hours Circle
            panelHours.Controls.Clear();
            panelDays.Controls.Clear();

            int centerX = panelHours.Width / 2;
            int centerY = panelHours.Height / 2;
            // The panel is 240×240, so the centre is (120,120). A radius of 100 plus the 14-pixel
            // half-button keeps every button inside the panel.
            int radius = 100;

            for (int i = 0; i < 24; i++)
            {
                var btn = new Button
                {
                    Text = i.ToString("00"),
                    Size = new Size(28, 28),
                    FlatStyle = FlatStyle.Flat,
                    BackColor = Color.LightSteelBlue,
                    ForeColor = Color.White,
                    Tag = false
                };
                btn.FlatAppearance.BorderSize = 0;

                using GraphicsPath path = new GraphicsPath();
                path.AddEllipse(
                    0,
                    0,
                    btn.Width,
                    btn.Height
                );
                // Clipping the button to the ellipse makes it round and click-sensitive only
                // inside the circle.
                btn.Region = new Region(path);

                btn.Click += HourButton_Click;

                // Each hour is 15°. Sin for x and minus cos for y put hour 0 at the top and run
                // clockwise. For hour 6: left = 120+100−14 = 206, top = 120−0−14 = 106.
                double angle = (2 * Math.PI / 24) * i;

                // directe omrekening
                btn.Left = centerX + (int)(radius * Math.Sin(angle)) - btn.Width / 2;
                btn.Top = centerY - (int)(radius * Math.Cos(angle)) - btn.Height / 2;

                panelHours.Controls.Add(btn);
            }

            // AM/PM labels
            var lblPM = new Label { Text = "PM", ForeColor = Color.Gray, AutoSize = true };
            var lblAM = new Label { Text = "AM", ForeColor = Color.Gray, AutoSize = true };
            panelHours.Controls.Add(lblPM);
            panelHours.Controls.Add(lblAM);

            // Hours 12–23 fill the left half of the ring and 0–11 the right half, so PM sits left
            // and AM right, 12 pixels inside the ring.
            lblPM.Left = centerX - radius + 12;
            lblPM.Top = centerY - (lblPM.Height / 2);

            lblAM.Left = centerX + radius - lblAM.Width - 12;
            lblAM.Top = centerY - (lblAM.Height / 2);

            lblPM.BringToFront();
            lblAM.BringToFront();

            // Days Row
            for (int i = 0; i < 7; i++)
            {
                // Buttons step 38 pixels for a 2-pixel gap. Tag 0 is Monday in both day arrays.
                var dayBtn = new Button
                {
                    Text = Days[i],
                    Size = new Size(36, 28),
                    Left = i * 38,
                    Top = 4,
                    FlatStyle = FlatStyle.Flat,
                    BackColor = Color.LightSteelBlue,
                    ForeColor = Color.Black,
                    Tag = i
                };
                dayBtn.FlatAppearance.BorderSize = 0;

                dayBtn.Click += DayButton_Click;
                panelDays.Controls.Add(dayBtn);
            }
            // Hooked after the buttons exist. Load runs once, so the handler is added once.
            panelHours.Paint += PanelHours_Paint;
        }
        
        private void PanelHours_Paint(object sender, PaintEventArgs e)
{
    // The hand (65) stays inside the dot ring (75), which stays inside the hour buttons' inner
    // edge (86). For value 15: angle = π/2, so the hand ends at (185,120).
    int minute = (int)nudInterval.Value % 60;

    int centerX = panelHours.Width / 2;
    int centerY = panelHours.Height / 2;
    int radius = 65;

    double angle = (2 * Math.PI / 60) * minute;

    int x = centerX + (int)(radius * Math.Sin(angle));
    int y = centerY - (int)(radius * Math.Cos(angle));

    // -----------------------------
    // Minuutstreepjes tekenen
    // -----------------------------
    int minuteRadius = 75;
    // markSize is the dot's radius, so each dot is drawn in a 6×6 box centred on its point.
    int markSize = 3;      // diameter stip = 2 * markSize

    for (int i = 0; i < 60; i++)
    {
        double a = (2 * Math.PI / 60) * i;
        int mx = centerX + (int)(minuteRadius * Math.Sin(a));
        int my = centerY - (int)(minuteRadius * Math.Cos(a));

        Brush brush = Brushes.Gray;
        if (i == minute) brush = Brushes.Red;

        e.Graphics.FillEllipse(
            brush,
            mx - markSize,
            my - markSize,
            markSize * 2,
            markSize * 2
        );
    }

    // -----------------------------
    // Rode lijn naar de hand
    // -----------------------------
    using var pen = new Pen(Color.Red, 2);
    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
    e.Graphics.DrawLine(pen, centerX, centerY, x, y);
}

        
        private void DayButton_Click(object sender, EventArgs e)
        {
            if (!(sender is Button b)) return;

            int dayIndex = (int)b.Tag;
            // Unlike the hour buttons, this toggles even with no item selected. That change lives
            // only in the working array, which the next selection replaces.
            _selectedDays[dayIndex] = !_selectedDays[dayIndex];

            b.BackColor = _selectedDays[dayIndex] ? Color.Green : Color.LightSteelBlue;

            if (_currentItem != null)
                _currentItem.SelectedDays = _selectedDays.ToArray();
        }

        private void btnAdd_Click(object sender, EventArgs e)
{
    using var ofd = new OpenFileDialog();
    ofd.Filter =
        "Audio|*.mp3;*.wav;*.wma;*.flac;*.mpeg";

    if (ofd.ShowDialog() != DialogResult.OK)
        return;

    // The match ignores case, so the same file picked again is silently ignored. SelectedDays is
    // not set on the new item.
    var exists = items.Any(a =>
        a.FilePath.Equals(
            ofd.FileName,
            StringComparison.OrdinalIgnoreCase));

    if (exists)
        return;

    items.Add(
        new AdvertisementItem
        {
            FilePath = ofd.FileName,
            Enabled = true,
            IntervalMinutes = 15,
            UseFixedClockMinutes = true,
            SelectedHours = new bool[24]
        });

    RefreshList();
}

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstAds.SelectedIndex < 0)
                return;

            // Valid because lstAds order matches items.
            items.RemoveAt(lstAds.SelectedIndex);
            // Edits made before another ad is chosen must not go into the removed one.
            _currentItem = null;
            lstAds.ClearSelected();
            RefreshList();
        }

        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (_currentItem == null) return;

            _currentItem.Enabled = chkEnabled.Checked;
            RefreshList();
        }

        private void nudInterval_ValueChanged(object sender, EventArgs e)
        {
            if (_currentItem == null) return;

            // The designer's range 0–59 keeps this a valid minute. Invalidate makes
            // PanelHours_Paint move the hand.
            _currentItem.IntervalMinutes = (int)nudInterval.Value;
            panelHours.Invalidate();   // <-- repaint cirkel wijzer+streepjes
            RefreshList();
        }

        private void chkFixedClock_CheckedChanged(object sender, EventArgs e)
        {
            if (_currentItem == null) return;

            _currentItem.UseFixedClockMinutes = chkFixedClock.Checked;
        }

        private void RefreshList()
        {
            // Clearing the items also clears the current selection, so the next
            // lstAds_SelectedIndexChanged call sees -1; the chosen ad is chosen again below, so
            // an edit leaves it ready for Delete.
            int selected = lstAds.SelectedIndex;
            lstAds.Items.Clear();

            foreach (var item in items)
            {
                lstAds.Items.Add(
                    (item.Enabled ? "[ON]" : "[OFF]") +
                    $" {Path.GetFileName(item.FilePath)} ");
            }

            // Chosen again without the change handler, as the ad shown is the same one.
            lstAds.SelectedIndexChanged -= lstAds_SelectedIndexChanged;
            if (selected < lstAds.Items.Count)
                lstAds.SelectedIndex = selected;
            lstAds.SelectedIndexChanged += lstAds_SelectedIndexChanged;
        }

        /// <summary>
        /// Falls back to English when no MainForm instance exists.
        /// </summary>
        private bool IsDutch =>
    MainForm.Instance != null && MainForm.Instance.IsDutch;

        private void ApplyLanguage()
{
    Text = IsDutch ? "Advertenties" : "Advertisements";

    chkEnabled.Text =
        IsDutch ? _nlTexts["Enabled"] : "Enabled";

    chkFixedClock.Text =
        IsDutch ? _nlTexts["FixedClock"] : "Exactly on the minute";
}
    }
}
