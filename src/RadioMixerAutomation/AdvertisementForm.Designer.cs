using System.Drawing.Drawing2D;

namespace RadioMixerAutomation
{
    public partial class AdvertisementForm
    {
        /// <summary>
        /// Vereiste ontwerpvariabele.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Maak alle gebruikte resources vrij.
        /// </summary>
        /// <param name="disposing">true als beheerde resources moeten worden verwijderd; anders false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Onderdeel van door de Windows Form-ontwerper gegenereerde code

        /// <summary>
        /// Ondersteuningsmethode voor Designer - wijzig de inhoud van deze methode niet met de code-editor.
        /// </summary>
        private void InitializeComponent()
        {
            lstAds = new ListBox();
            btnAdd = new Button();
            chkEnabled = new CheckBox();
            nudInterval = new NumericUpDown();
            btnDelete = new Button();
            label1 = new Label();
            chkFixedClock = new CheckBox();
            groupBox1 = new GroupBox();
            panelHours = new Panel();
            panelDays = new Panel();
            ((System.ComponentModel.ISupportInitialize)nudInterval).BeginInit();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // lstAds
            // 
            lstAds.FormattingEnabled = true;
            lstAds.ItemHeight = 15;
            lstAds.Location = new Point(12, 16);
            lstAds.Name = "lstAds";
            lstAds.Size = new Size(651, 379);
            lstAds.TabIndex = 0;
            lstAds.SelectedIndexChanged += lstAds_SelectedIndexChanged;
            // 
            // btnAdd
            // 
            btnAdd.BackColor = Color.MediumAquamarine;
            btnAdd.Location = new Point(782, 364);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(71, 23);
            btnAdd.TabIndex = 1;
            btnAdd.Text = "Add";
            btnAdd.UseVisualStyleBackColor = false;
            btnAdd.Click += btnAdd_Click;
            // 
            // chkEnabled
            // 
            chkEnabled.AutoSize = true;
            chkEnabled.Location = new Point(670, 367);
            chkEnabled.Name = "chkEnabled";
            chkEnabled.Size = new Size(68, 19);
            chkEnabled.TabIndex = 2;
            chkEnabled.Text = "Enabled";
            chkEnabled.UseVisualStyleBackColor = true;
            chkEnabled.CheckedChanged += chkEnabled_CheckedChanged;
            // 
            // nudInterval
            // 
            nudInterval.BackColor = Color.LightSteelBlue;
            nudInterval.Location = new Point(670, 330);
            nudInterval.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            nudInterval.Name = "nudInterval";
            nudInterval.Size = new Size(51, 23);
            nudInterval.TabIndex = 3;
            nudInterval.ValueChanged += nudInterval_ValueChanged;
            // 
            // btnDelete
            // 
            btnDelete.BackColor = Color.LightCoral;
            btnDelete.Location = new Point(859, 364);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(71, 23);
            btnDelete.TabIndex = 5;
            btnDelete.Text = "Delete";
            btnDelete.UseVisualStyleBackColor = false;
            btnDelete.Click += btnDelete_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(254, 342);
            label1.Name = "label1";
            label1.Size = new Size(89, 15);
            label1.TabIndex = 6;
            label1.Text = "Every x minutes";
            // 
            // chkFixedClock
            // 
            chkFixedClock.AutoSize = true;
            chkFixedClock.Checked = true;
            chkFixedClock.CheckState = CheckState.Checked;
            chkFixedClock.Location = new Point(707, 334);
            chkFixedClock.Name = "chkFixedClock";
            chkFixedClock.Size = new Size(137, 19);
            chkFixedClock.TabIndex = 7;
            chkFixedClock.Text = "Exactly to the minute";
            chkFixedClock.UseVisualStyleBackColor = true;
            chkFixedClock.CheckedChanged += chkFixedClock_CheckedChanged;
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            groupBox1.Controls.Add(panelHours);
            groupBox1.Location = new Point(669, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(260, 260);
            groupBox1.TabIndex = 8;
            groupBox1.TabStop = false;
            // 
            // panelHours
            // 
            panelHours.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            panelHours.Location = new Point(11, 14);
            panelHours.Name = "panelHours";
            panelHours.Size = new Size(240, 240);
            panelHours.TabIndex = 0;
            // 
            // panelDays
            // 
            panelDays.Location = new Point(670, 278);
            panelDays.Name = "panelDays";
            panelDays.Size = new Size(260, 40);
            panelDays.TabIndex = 9;
            // 
            // AdvertisementForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.LightSteelBlue;
            ClientSize = new Size(950, 414);
            Controls.Add(nudInterval);
            Controls.Add(panelDays);
            Controls.Add(groupBox1);
            Controls.Add(btnDelete);
            Controls.Add(chkEnabled);
            Controls.Add(btnAdd);
            Controls.Add(lstAds);
            Controls.Add(chkFixedClock);
            Controls.Add(label1);
            MaximumSize = new Size(966, 453);
            MinimumSize = new Size(966, 453);
            Name = "AdvertisementForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "AdvertisementForm";
            Load += AdvertisementForm_Load;
            ((System.ComponentModel.ISupportInitialize)nudInterval).EndInit();
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private ListBox lstAds;
        private Button btnAdd;
        private CheckBox chkEnabled;
        private NumericUpDown nudInterval;
        private Button btnDelete;
        private Label label1;
        private CheckBox chkFixedClock;
        private GroupBox groupBox1;
        private Panel panelHours;
        private Panel panelDays;
    }
    public class DoubleBufferedPanel : Panel
    {
        public DoubleBufferedPanel()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }
    }
}
