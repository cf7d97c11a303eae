/*
 * Builds the main window's tabs and controls, and wires their events to the form's handlers.
 */
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using NAudio.Wave;
using NAudio.CoreAudioApi;

namespace RadioAutomation
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Layout stays suspended until every property is set, so it is done once; int.MinValue
        /// makes decimal values negative.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.BtnAddFiles = new Button();
            this.BtnRemoveSelected = new Button();
            this.BtnStartAutoDJ = new Button();
            this.BtnStop = new Button();
            this.BtnNextTrack = new Button();
            this.BtnUpdateSchedule = new Button();
            this.panelPlayer1 = new Panel();
            this.lblPlayer1Track = new Label();
            this.panelPlayer2 = new Panel();
            this.lblPlayer2Track = new Label();
            this.pbPlayer1 = new ProgressBar();
            this.pbPlayer2 = new ProgressBar();
            this.lblPlayer1Time = new Label();
            this.lblPlayer2Time = new Label();
            this.txtSearch = new TextBox();
            this.btnSearch = new Button();
            this.BtnRefreshFiles = new Button();
            this.BtnRemoveFromScheduler = new Button();
            this.lblPlaylistCount = new Label();
            this.lblSchedulerCount = new Label();
            this.lblStatus = new Label();
            this.chkFolder = new CheckBox();
            this.chkArtist = new CheckBox();
            this.button2 = new Button();
            this.Stplive = new Button();
            this.panelVuLeft = new Panel();
            this.panelVuRight = new Panel();
            this.panelClipLeft = new Panel();
            this.panelClipRight = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            lvSchedule = new ListView();
            lvTracks = new ListView();
            panel1 = new Panel();
            label8 = new Label();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            panelFadeGraph = new RadioMixerAutomation.DoubleBufferedPanel();
            pictureBox1 = new PictureBox();
            groupBox12 = new GroupBox();
            groupBox10 = new GroupBox();
            groupBox9 = new GroupBox();
            groupBox8 = new GroupBox();
            groupBox7 = new GroupBox();
            tabPage2 = new TabPage();
            groupBox13 = new GroupBox();
            rbEnglish = new RadioButton();
            rbDutch = new RadioButton();
            groupBox11 = new GroupBox();
            dgvFolderRules = new DataGridView();
            btnRemoveFolder = new Button();
            groupBox6 = new GroupBox();
            label5 = new Label();
            nudAutoSaveMinutes = new NumericUpDown();
            groupBox5 = new GroupBox();
            cmbAudioDevice = new ComboBox();
            groupBox4 = new GroupBox();
            label11 = new Label();
            chkLiveNewsEnabled = new CheckBox();
            chkNewsEnabled = new CheckBox();
            label6 = new Label();
            label10 = new Label();
            groupBox3 = new GroupBox();
            DBlabel = new Label();
            numericSilenceDb = new NumericUpDown();
            lblFadeTime = new Label();
            label2 = new Label();
            label1 = new Label();
            nudFadeTime = new NumericUpDown();
            nudLimiterBoost = new NumericUpDown();
            nudLimiterMax = new NumericUpDown();
            label7 = new Label();
            nudArtistDistance = new NumericUpDown();
            nudMinIntervalHours = new NumericUpDown();
            lblMinInterval = new Label();
            groupBox2 = new GroupBox();
            lblJingleFade = new Label();
            nudJingleInterval = new NumericUpDown();
            label3 = new Label();
            nudJingleFade = new NumericUpDown();
            label4 = new Label();
            label9 = new Label();
            nudJingleLimiterBoost = new NumericUpDown();
            nudJingleLimiterMax = new NumericUpDown();
            lblJingleInterval = new Label();
            groupBox1 = new GroupBox();
            btnAdvertisement = new Button();
            btnOutputSettings = new Button();
            button1 = new Button();
            tabPlanner = new TabPage();
            groupBox18 = new GroupBox();
            txtEindJingle = new TextBox();
            txtNaNieuwsJingle = new TextBox();
            txtVoorNieuwsJingle = new TextBox();
            txtBeginJingle = new TextBox();
            btnEindJingle = new Button();
            btnNaNieuwsJingle = new Button();
            btnVoorNieuwsJingle = new Button();
            btnBeginJingle = new Button();
            chkEindJingle = new CheckBox();
            chkNaNieuwsJingle = new CheckBox();
            chkVoorNieuwsJingle = new CheckBox();
            chkBeginJingle = new CheckBox();
            groupBox17 = new GroupBox();
            lstUurBlok = new ListBox();
            btnVerwijderItem = new Button();
            Planner = new GroupBox();
            numReclameVoor = new NumericUpDown();
            chkSlimAanvullen = new CheckBox();
            numReclameNa = new NumericUpDown();
            label14 = new Label();
            label15 = new Label();
            groupBox16 = new GroupBox();
            clbUren = new CheckedListBox();
            chkZondag = new CheckBox();
            chkZaterdag = new CheckBox();
            chkVrijdag = new CheckBox();
            chkDonderdag = new CheckBox();
            chkWoensdag = new CheckBox();
            chkDinsdag = new CheckBox();
            chkMaandag = new CheckBox();
            label16 = new Label();
            numMaxPerDag = new NumericUpDown();
            label13 = new Label();
            label12 = new Label();
            dtTotDatum = new DateTimePicker();
            dtVanDatum = new DateTimePicker();
            groupBox15 = new GroupBox();
            lstReclameFiles = new ListBox();
            groupBox14 = new GroupBox();
            txtNieuwsMap = new Label();
            btnNieuwsMap = new Button();
            lblReclameFolder = new Label();
            btnSelectReclameFolder = new Button();
            btnStartPlanner = new Button();
            txtOutputMap = new Label();
            lblPlannerStatus = new Label();
            btnSelectOutputFolder = new Button();
            panelPlayer1.SuspendLayout();
            panelPlayer2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            groupBox12.SuspendLayout();
            groupBox10.SuspendLayout();
            groupBox9.SuspendLayout();
            groupBox8.SuspendLayout();
            groupBox7.SuspendLayout();
            tabPage2.SuspendLayout();
            groupBox13.SuspendLayout();
            groupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvFolderRules).BeginInit();
            groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudAutoSaveMinutes).BeginInit();
            groupBox5.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericSilenceDb).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudFadeTime).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudLimiterBoost).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudLimiterMax).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudArtistDistance).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudMinIntervalHours).BeginInit();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudJingleInterval).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudJingleFade).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudJingleLimiterBoost).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudJingleLimiterMax).BeginInit();
            groupBox1.SuspendLayout();
            tabPlanner.SuspendLayout();
            groupBox18.SuspendLayout();
            groupBox17.SuspendLayout();
            Planner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numReclameVoor).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numReclameNa).BeginInit();
            groupBox16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numMaxPerDag).BeginInit();
            groupBox15.SuspendLayout();
            groupBox14.SuspendLayout();
            SuspendLayout();
            // 
            // BtnAddFiles
            // 
            BtnAddFiles.Anchor = AnchorStyles.Top;
            BtnAddFiles.BackColor = Color.MediumAquamarine;
            BtnAddFiles.Location = new Point(128, 54);
            BtnAddFiles.Name = "BtnAddFiles";
            BtnAddFiles.Size = new Size(100, 30);
            BtnAddFiles.TabIndex = 6;
            BtnAddFiles.Text = "Add Files";
            BtnAddFiles.UseVisualStyleBackColor = false;
            BtnAddFiles.Click += BtnAddFiles_Click;
            // 
            // BtnRemoveSelected
            // 
            BtnRemoveSelected.BackColor = Color.LightCoral;
            BtnRemoveSelected.Location = new Point(136, 227);
            BtnRemoveSelected.Name = "BtnRemoveSelected";
            BtnRemoveSelected.Size = new Size(110, 30);
            BtnRemoveSelected.TabIndex = 7;
            BtnRemoveSelected.Text = "Remove Selected";
            BtnRemoveSelected.UseVisualStyleBackColor = false;
            BtnRemoveSelected.Click += BtnRemoveSelected_Click;
            // 
            // BtnStartAutoDJ
            // 
            BtnStartAutoDJ.Anchor = AnchorStyles.Top;
            BtnStartAutoDJ.BackColor = Color.MediumAquamarine;
            BtnStartAutoDJ.Location = new Point(22, 18);
            BtnStartAutoDJ.Name = "BtnStartAutoDJ";
            BtnStartAutoDJ.Size = new Size(100, 30);
            BtnStartAutoDJ.TabIndex = 8;
            BtnStartAutoDJ.Text = "Start AutoDJ";
            BtnStartAutoDJ.UseVisualStyleBackColor = false;
            BtnStartAutoDJ.Click += BtnStartAutoDJ_Click;
            // 
            // BtnStop
            // 
            BtnStop.Anchor = AnchorStyles.Top;
            BtnStop.BackColor = Color.LightCoral;
            BtnStop.Location = new Point(22, 54);
            BtnStop.Name = "BtnStop";
            BtnStop.Size = new Size(100, 30);
            BtnStop.TabIndex = 9;
            BtnStop.Text = "Stop";
            BtnStop.UseVisualStyleBackColor = false;
            BtnStop.Click += BtnStop_Click;
            // 
            // BtnNextTrack
            // 
            BtnNextTrack.Anchor = AnchorStyles.Top;
            BtnNextTrack.BackColor = Color.MediumAquamarine;
            BtnNextTrack.Location = new Point(128, 18);
            BtnNextTrack.Name = "BtnNextTrack";
            BtnNextTrack.Size = new Size(100, 30);
            BtnNextTrack.TabIndex = 10;
            BtnNextTrack.Text = "Next Track";
            BtnNextTrack.UseVisualStyleBackColor = false;
            BtnNextTrack.Click += BtnNextTrack_Click;
            // 
            // BtnUpdateSchedule
            // 
            BtnUpdateSchedule.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            BtnUpdateSchedule.BackColor = Color.MediumAquamarine;
            BtnUpdateSchedule.Location = new Point(1179, 228);
            BtnUpdateSchedule.Name = "BtnUpdateSchedule";
            BtnUpdateSchedule.Size = new Size(120, 30);
            BtnUpdateSchedule.TabIndex = 11;
            BtnUpdateSchedule.Text = "Update Schedule";
            BtnUpdateSchedule.UseVisualStyleBackColor = false;
            BtnUpdateSchedule.Click += BtnUpdateSchedule_Click;
            // 
            // panelPlayer1
            // 
            panelPlayer1.Anchor = AnchorStyles.Top;
            panelPlayer1.BorderStyle = BorderStyle.FixedSingle;
            panelPlayer1.Controls.Add(lblPlayer1Track);
            panelPlayer1.Location = new Point(20, 21);
            panelPlayer1.Name = "panelPlayer1";
            panelPlayer1.Size = new Size(554, 38);
            panelPlayer1.TabIndex = 12;
            // 
            // lblPlayer1Track
            // 
            lblPlayer1Track.Anchor = AnchorStyles.Top;
            lblPlayer1Track.BackColor = Color.White;
            lblPlayer1Track.Location = new Point(-1, 0);
            lblPlayer1Track.Name = "lblPlayer1Track";
            lblPlayer1Track.Size = new Size(554, 38);
            lblPlayer1Track.TabIndex = 0;
            lblPlayer1Track.Text = "Player 1: Stopped";
            lblPlayer1Track.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelPlayer2
            // 
            panelPlayer2.Anchor = AnchorStyles.Top;
            panelPlayer2.BorderStyle = BorderStyle.FixedSingle;
            panelPlayer2.Controls.Add(lblPlayer2Track);
            panelPlayer2.Location = new Point(597, 21);
            panelPlayer2.Name = "panelPlayer2";
            panelPlayer2.Size = new Size(555, 37);
            panelPlayer2.TabIndex = 13;
            // 
            // lblPlayer2Track
            // 
            lblPlayer2Track.Anchor = AnchorStyles.Top;
            lblPlayer2Track.BackColor = Color.White;
            lblPlayer2Track.Location = new Point(-1, 0);
            lblPlayer2Track.Name = "lblPlayer2Track";
            lblPlayer2Track.Size = new Size(555, 37);
            lblPlayer2Track.TabIndex = 0;
            lblPlayer2Track.Text = "Player 2: Stopped";
            lblPlayer2Track.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pbPlayer1
            // 
            pbPlayer1.Location = new Point(21, 61);
            pbPlayer1.Name = "pbPlayer1";
            pbPlayer1.Size = new Size(552, 10);
            pbPlayer1.TabIndex = 0;
            // 
            // pbPlayer2
            // 
            pbPlayer2.Location = new Point(597, 61);
            pbPlayer2.Name = "pbPlayer2";
            pbPlayer2.Size = new Size(555, 10);
            pbPlayer2.TabIndex = 2;
            // 
            // lblPlayer1Time
            // 
            lblPlayer1Time.Anchor = AnchorStyles.Top;
            lblPlayer1Time.Location = new Point(170, 74);
            lblPlayer1Time.Name = "lblPlayer1Time";
            lblPlayer1Time.Size = new Size(250, 20);
            lblPlayer1Time.TabIndex = 1;
            lblPlayer1Time.Text = "--:--";
            lblPlayer1Time.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblPlayer2Time
            // 
            lblPlayer2Time.Anchor = AnchorStyles.Top;
            lblPlayer2Time.Location = new Point(743, 74);
            lblPlayer2Time.Name = "lblPlayer2Time";
            lblPlayer2Time.Size = new Size(250, 20);
            lblPlayer2Time.TabIndex = 3;
            lblPlayer2Time.Text = "--:--";
            lblPlayer2Time.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtSearch
            // 
            txtSearch.Location = new Point(115, 22);
            txtSearch.Name = "txtSearch";
            txtSearch.Size = new Size(422, 23);
            txtSearch.TabIndex = 0;
            // 
            // btnSearch
            // 
            btnSearch.BackColor = Color.SkyBlue;
            btnSearch.Location = new Point(6, 18);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(103, 29);
            btnSearch.TabIndex = 1;
            btnSearch.Text = "Search";
            btnSearch.UseVisualStyleBackColor = false;
            btnSearch.Click += BtnSearch_Click;
            // 
            // BtnRefreshFiles
            // 
            BtnRefreshFiles.BackColor = Color.MediumAquamarine;
            BtnRefreshFiles.Location = new Point(12, 227);
            BtnRefreshFiles.Name = "BtnRefreshFiles";
            BtnRefreshFiles.Size = new Size(118, 30);
            BtnRefreshFiles.TabIndex = 0;
            BtnRefreshFiles.Text = "Refresh Files";
            BtnRefreshFiles.UseVisualStyleBackColor = false;
            BtnRefreshFiles.Click += BtnRefreshFiles_Click;
            // 
            // BtnRemoveFromScheduler
            // 
            BtnRemoveFromScheduler.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            BtnRemoveFromScheduler.BackColor = Color.LightCoral;
            BtnRemoveFromScheduler.Location = new Point(1305, 228);
            BtnRemoveFromScheduler.Name = "BtnRemoveFromScheduler";
            BtnRemoveFromScheduler.Size = new Size(160, 30);
            BtnRemoveFromScheduler.TabIndex = 0;
            BtnRemoveFromScheduler.Text = "Remove from Scheduler";
            BtnRemoveFromScheduler.UseVisualStyleBackColor = false;
            BtnRemoveFromScheduler.Click += BtnRemoveFromScheduler_Click;
            // 
            // lblPlaylistCount
            // 
            lblPlaylistCount.Anchor = AnchorStyles.Top;
            lblPlaylistCount.AutoSize = true;
            lblPlaylistCount.Location = new Point(18, 33);
            lblPlaylistCount.Name = "lblPlaylistCount";
            lblPlaylistCount.Size = new Size(91, 15);
            lblPlaylistCount.TabIndex = 24;
            lblPlaylistCount.Text = "Playlist: 0 Songs";
            // 
            // lblSchedulerCount
            // 
            lblSchedulerCount.Anchor = AnchorStyles.Top;
            lblSchedulerCount.AutoSize = true;
            lblSchedulerCount.Location = new Point(18, 50);
            lblSchedulerCount.Name = "lblSchedulerCount";
            lblSchedulerCount.Size = new Size(106, 15);
            lblSchedulerCount.TabIndex = 25;
            lblSchedulerCount.Text = "Scheduler: 0 Songs";
            // 
            // lblStatus
            // 
            lblStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblStatus.AutoSize = true;
            lblStatus.BackColor = Color.Transparent;
            lblStatus.Font = new Font("Segoe UI", 15.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblStatus.ForeColor = Color.Black;
            lblStatus.Location = new Point(8, 624);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(19, 30);
            lblStatus.TabIndex = 29;
            lblStatus.Text = ".";
            lblStatus.TextAlign = ContentAlignment.BottomCenter;
            // 
            // chkFolder
            // 
            chkFolder.AutoSize = true;
            chkFolder.Location = new Point(543, 33);
            chkFolder.Name = "chkFolder";
            chkFolder.Size = new Size(59, 19);
            chkFolder.TabIndex = 35;
            chkFolder.Text = "Folder";
            chkFolder.UseVisualStyleBackColor = true;
            // 
            // chkArtist
            // 
            chkArtist.AutoSize = true;
            chkArtist.Location = new Point(543, 18);
            chkArtist.Name = "chkArtist";
            chkArtist.Size = new Size(54, 19);
            chkArtist.TabIndex = 36;
            chkArtist.Text = "Artist";
            chkArtist.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            button2.Anchor = AnchorStyles.Top;
            button2.BackColor = Color.MediumAquamarine;
            button2.Location = new Point(234, 18);
            button2.Name = "button2";
            button2.Size = new Size(100, 30);
            button2.TabIndex = 37;
            button2.Text = "Start Live";
            button2.UseVisualStyleBackColor = false;
            button2.Click += button2_Click;
            // 
            // Stplive
            // 
            Stplive.Anchor = AnchorStyles.Top;
            Stplive.BackColor = Color.LightCoral;
            Stplive.Location = new Point(234, 54);
            Stplive.Name = "Stplive";
            Stplive.Size = new Size(100, 30);
            Stplive.TabIndex = 38;
            Stplive.Text = "Stop Live";
            Stplive.UseVisualStyleBackColor = false;
            Stplive.Click += Stplive_Click;
            // 
            // panelVuLeft
            // 
            panelVuLeft.Anchor = AnchorStyles.Top;
            panelVuLeft.BackColor = Color.Black;
            panelVuLeft.Location = new Point(31, 32);
            panelVuLeft.Name = "panelVuLeft";
            panelVuLeft.Size = new Size(510, 12);
            panelVuLeft.TabIndex = 39;
            // 
            // panelVuRight
            // 
            panelVuRight.Anchor = AnchorStyles.Top;
            panelVuRight.BackColor = Color.Black;
            panelVuRight.Location = new Point(31, 53);
            panelVuRight.Name = "panelVuRight";
            panelVuRight.Size = new Size(510, 12);
            panelVuRight.TabIndex = 40;
            // 
            // panelClipLeft
            // 
            panelClipLeft.Anchor = AnchorStyles.Top;
            panelClipLeft.BackColor = Color.DarkRed;
            panelClipLeft.Location = new Point(13, 31);
            panelClipLeft.Name = "panelClipLeft";
            panelClipLeft.Size = new Size(12, 12);
            panelClipLeft.TabIndex = 41;
            // 
            // panelClipRight
            // 
            panelClipRight.Anchor = AnchorStyles.Top;
            panelClipRight.BackColor = Color.DarkRed;
            panelClipRight.Location = new Point(13, 53);
            panelClipRight.Name = "panelClipRight";
            panelClipRight.Size = new Size(12, 12);
            panelClipRight.TabIndex = 42;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 51.21542F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 48.78458F));
            tableLayoutPanel1.Controls.Add(lvSchedule, 1, 0);
            tableLayoutPanel1.Controls.Add(lvTracks, 0, 0);
            tableLayoutPanel1.Location = new Point(9, 274);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 97.95918F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 2.040816F));
            tableLayoutPanel1.Size = new Size(1459, 347);
            tableLayoutPanel1.TabIndex = 44;
            // 
            // lvSchedule
            // 
            lvSchedule.AllowDrop = true;
            lvSchedule.Dock = DockStyle.Fill;
            lvSchedule.FullRowSelect = true;
            lvSchedule.Location = new Point(750, 3);
            lvSchedule.Name = "lvSchedule";
            lvSchedule.Size = new Size(706, 333);
            lvSchedule.TabIndex = 7;
            lvSchedule.UseCompatibleStateImageBehavior = false;
            lvSchedule.View = View.Details;
            // 
            // lvTracks
            // 
            lvTracks.Dock = DockStyle.Fill;
            lvTracks.FullRowSelect = true;
            lvTracks.Location = new Point(3, 3);
            lvTracks.Name = "lvTracks";
            lvTracks.Size = new Size(741, 333);
            lvTracks.TabIndex = 6;
            lvTracks.UseCompatibleStateImageBehavior = false;
            lvTracks.View = View.Details;
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top;
            panel1.BackColor = Color.DarkRed;
            panel1.Location = new Point(575, 34);
            panel1.Name = "panel1";
            panel1.Size = new Size(12, 12);
            panel1.TabIndex = 45;
            // 
            // label8
            // 
            label8.Anchor = AnchorStyles.Top;
            label8.Location = new Point(547, 52);
            label8.Name = "label8";
            label8.Size = new Size(65, 22);
            label8.TabIndex = 46;
            label8.Text = "Live audio detected";
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(tabPlanner);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(1484, 687);
            tabControl1.TabIndex = 49;
            // 
            // tabPage1
            // 
            tabPage1.BackColor = Color.LightSteelBlue;
            tabPage1.Controls.Add(panelFadeGraph);
            tabPage1.Controls.Add(pictureBox1);
            tabPage1.Controls.Add(groupBox12);
            tabPage1.Controls.Add(groupBox10);
            tabPage1.Controls.Add(groupBox9);
            tabPage1.Controls.Add(groupBox8);
            tabPage1.Controls.Add(groupBox7);
            tabPage1.Controls.Add(lblStatus);
            tabPage1.Controls.Add(BtnUpdateSchedule);
            tabPage1.Controls.Add(tableLayoutPanel1);
            tabPage1.Controls.Add(BtnRefreshFiles);
            tabPage1.Controls.Add(BtnRemoveSelected);
            tabPage1.Controls.Add(BtnRemoveFromScheduler);
            tabPage1.Location = new Point(4, 24);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(1476, 659);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Auto-DJ";
            // 
            // panelFadeGraph
            // 
            panelFadeGraph.Anchor = AnchorStyles.Top;
            panelFadeGraph.Location = new Point(872, 218);
            panelFadeGraph.Name = "panelFadeGraph";
            panelFadeGraph.Size = new Size(301, 50);
            panelFadeGraph.TabIndex = 54;
            panelFadeGraph.Paint += panelFadeGraph_Paint;
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.Top;
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.InitialImage = (Image)RadioMixerAutomation.Properties.Resources.topstil;
            pictureBox1.Location = new Point(1191, 19);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(274, 180);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 53;
            pictureBox1.TabStop = false;
            // 
            // groupBox12
            // 
            groupBox12.Anchor = AnchorStyles.Top;
            groupBox12.Controls.Add(btnSearch);
            groupBox12.Controls.Add(txtSearch);
            groupBox12.Controls.Add(chkFolder);
            groupBox12.Controls.Add(chkArtist);
            groupBox12.Location = new Point(252, 210);
            groupBox12.Name = "groupBox12";
            groupBox12.Size = new Size(614, 58);
            groupBox12.TabIndex = 52;
            groupBox12.TabStop = false;
            groupBox12.Text = "Search playlist";
            // 
            // groupBox10
            // 
            groupBox10.Anchor = AnchorStyles.Top;
            groupBox10.Controls.Add(lblSchedulerCount);
            groupBox10.Controls.Add(lblPlaylistCount);
            groupBox10.Location = new Point(636, 104);
            groupBox10.Name = "groupBox10";
            groupBox10.Size = new Size(189, 95);
            groupBox10.TabIndex = 50;
            groupBox10.TabStop = false;
            groupBox10.Text = "Info";
            // 
            // groupBox9
            // 
            groupBox9.Anchor = AnchorStyles.Top;
            groupBox9.Controls.Add(label8);
            groupBox9.Controls.Add(panelVuRight);
            groupBox9.Controls.Add(panel1);
            groupBox9.Controls.Add(panelVuLeft);
            groupBox9.Controls.Add(panelClipLeft);
            groupBox9.Controls.Add(panelClipRight);
            groupBox9.Location = new Point(12, 104);
            groupBox9.Name = "groupBox9";
            groupBox9.Size = new Size(618, 95);
            groupBox9.TabIndex = 49;
            groupBox9.TabStop = false;
            groupBox9.Text = "VU-Meter";
            // 
            // groupBox8
            // 
            groupBox8.Anchor = AnchorStyles.Top;
            groupBox8.Controls.Add(lblPlayer1Time);
            groupBox8.Controls.Add(pbPlayer1);
            groupBox8.Controls.Add(pbPlayer2);
            groupBox8.Controls.Add(lblPlayer2Time);
            groupBox8.Controls.Add(panelPlayer2);
            groupBox8.Controls.Add(panelPlayer1);
            groupBox8.Location = new Point(12, 7);
            groupBox8.Name = "groupBox8";
            groupBox8.Size = new Size(1173, 96);
            groupBox8.TabIndex = 48;
            groupBox8.TabStop = false;
            groupBox8.Text = "players";
            // 
            // groupBox7
            // 
            groupBox7.Anchor = AnchorStyles.Top;
            groupBox7.Controls.Add(BtnStartAutoDJ);
            groupBox7.Controls.Add(button2);
            groupBox7.Controls.Add(Stplive);
            groupBox7.Controls.Add(BtnAddFiles);
            groupBox7.Controls.Add(BtnStop);
            groupBox7.Controls.Add(BtnNextTrack);
            groupBox7.Location = new Point(831, 104);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new Size(354, 95);
            groupBox7.TabIndex = 47;
            groupBox7.TabStop = false;
            groupBox7.Text = "Manual";
            // 
            // tabPage2
            // 
            tabPage2.BackColor = Color.LightSteelBlue;
            tabPage2.BorderStyle = BorderStyle.FixedSingle;
            tabPage2.Controls.Add(groupBox13);
            tabPage2.Controls.Add(groupBox11);
            tabPage2.Controls.Add(groupBox6);
            tabPage2.Controls.Add(groupBox5);
            tabPage2.Controls.Add(groupBox4);
            tabPage2.Controls.Add(groupBox3);
            tabPage2.Controls.Add(groupBox2);
            tabPage2.Controls.Add(groupBox1);
            tabPage2.Location = new Point(4, 24);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(1476, 659);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Settings";
            // 
            // groupBox13
            // 
            groupBox13.Controls.Add(rbEnglish);
            groupBox13.Controls.Add(rbDutch);
            groupBox13.Location = new Point(400, 308);
            groupBox13.Name = "groupBox13";
            groupBox13.Size = new Size(99, 67);
            groupBox13.TabIndex = 58;
            groupBox13.TabStop = false;
            groupBox13.Text = "Language";
            // 
            // rbEnglish
            // 
            rbEnglish.AutoSize = true;
            rbEnglish.Location = new Point(6, 41);
            rbEnglish.Name = "rbEnglish";
            rbEnglish.Size = new Size(63, 19);
            rbEnglish.TabIndex = 57;
            rbEnglish.Text = "English";
            rbEnglish.UseVisualStyleBackColor = true;
            rbEnglish.CheckedChanged += rbEnglish_CheckedChanged;
            // 
            // rbDutch
            // 
            rbDutch.AutoSize = true;
            rbDutch.Checked = true;
            rbDutch.Location = new Point(6, 18);
            rbDutch.Name = "rbDutch";
            rbDutch.Size = new Size(57, 19);
            rbDutch.TabIndex = 56;
            rbDutch.TabStop = true;
            rbDutch.Text = "Dutch";
            rbDutch.UseVisualStyleBackColor = true;
            rbDutch.CheckedChanged += rbDutch_CheckedChanged;
            // 
            // groupBox11
            // 
            groupBox11.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            groupBox11.BackColor = Color.LightSteelBlue;
            groupBox11.Controls.Add(dgvFolderRules);
            groupBox11.Controls.Add(btnRemoveFolder);
            groupBox11.Location = new Point(149, 381);
            groupBox11.Name = "groupBox11";
            groupBox11.Size = new Size(350, 269);
            groupBox11.TabIndex = 55;
            groupBox11.TabStop = false;
            groupBox11.Text = "Folders schedule planner";
            // 
            // dgvFolderRules
            // 
            dgvFolderRules.AllowUserToAddRows = false;
            dgvFolderRules.AllowUserToDeleteRows = false;
            dgvFolderRules.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            dgvFolderRules.Location = new Point(19, 56);
            dgvFolderRules.MultiSelect = false;
            dgvFolderRules.Name = "dgvFolderRules";
            dgvFolderRules.RowHeadersVisible = false;
            dgvFolderRules.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvFolderRules.Size = new Size(310, 207);
            dgvFolderRules.TabIndex = 0;
            // 
            // btnRemoveFolder
            // 
            btnRemoveFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnRemoveFolder.BackColor = Color.LightCoral;
            btnRemoveFolder.Location = new Point(209, 18);
            btnRemoveFolder.Name = "btnRemoveFolder";
            btnRemoveFolder.Size = new Size(120, 32);
            btnRemoveFolder.TabIndex = 0;
            btnRemoveFolder.Text = "Remove Folder";
            btnRemoveFolder.UseVisualStyleBackColor = false;
            btnRemoveFolder.Click += BtnRemoveFolder_Click;
            // 
            // groupBox6
            // 
            groupBox6.BackColor = Color.LightSteelBlue;
            groupBox6.Controls.Add(label5);
            groupBox6.Controls.Add(nudAutoSaveMinutes);
            groupBox6.Location = new Point(149, 308);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new Size(245, 67);
            groupBox6.TabIndex = 54;
            groupBox6.TabStop = false;
            groupBox6.Text = "Save interval";
            // 
            // label5
            // 
            label5.Location = new Point(95, 27);
            label5.Name = "label5";
            label5.Size = new Size(91, 23);
            label5.TabIndex = 28;
            label5.Text = "AutoSave (Min)";
            // 
            // nudAutoSaveMinutes
            // 
            nudAutoSaveMinutes.Location = new Point(40, 25);
            nudAutoSaveMinutes.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            nudAutoSaveMinutes.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            nudAutoSaveMinutes.Name = "nudAutoSaveMinutes";
            nudAutoSaveMinutes.Size = new Size(49, 23);
            nudAutoSaveMinutes.TabIndex = 27;
            nudAutoSaveMinutes.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // groupBox5
            // 
            groupBox5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox5.BackColor = Color.LightSteelBlue;
            groupBox5.Controls.Add(cmbAudioDevice);
            groupBox5.Location = new Point(149, 235);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(1305, 67);
            groupBox5.TabIndex = 53;
            groupBox5.TabStop = false;
            groupBox5.Text = "SoundCard";
            // 
            // cmbAudioDevice
            // 
            cmbAudioDevice.FormattingEnabled = true;
            cmbAudioDevice.Location = new Point(40, 28);
            cmbAudioDevice.Name = "cmbAudioDevice";
            cmbAudioDevice.Size = new Size(312, 23);
            cmbAudioDevice.TabIndex = 19;
            // 
            // groupBox4
            // 
            groupBox4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox4.BackColor = Color.LightSteelBlue;
            groupBox4.Controls.Add(label11);
            groupBox4.Controls.Add(chkLiveNewsEnabled);
            groupBox4.Controls.Add(chkNewsEnabled);
            groupBox4.Controls.Add(label6);
            groupBox4.Controls.Add(label10);
            groupBox4.Location = new Point(149, 162);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(1305, 67);
            groupBox4.TabIndex = 52;
            groupBox4.TabStop = false;
            groupBox4.Text = "News";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(61, 37);
            label11.Name = "label11";
            label11.Size = new Size(89, 15);
            label11.TabIndex = 50;
            label11.Text = "News when live";
            // 
            // chkLiveNewsEnabled
            // 
            chkLiveNewsEnabled.AutoSize = true;
            chkLiveNewsEnabled.Location = new Point(40, 37);
            chkLiveNewsEnabled.Name = "chkLiveNewsEnabled";
            chkLiveNewsEnabled.Size = new Size(15, 14);
            chkLiveNewsEnabled.TabIndex = 49;
            chkLiveNewsEnabled.UseVisualStyleBackColor = true;
            // 
            // chkNewsEnabled
            // 
            chkNewsEnabled.AutoSize = true;
            chkNewsEnabled.Checked = true;
            chkNewsEnabled.CheckState = CheckState.Checked;
            chkNewsEnabled.Location = new Point(40, 17);
            chkNewsEnabled.Name = "chkNewsEnabled";
            chkNewsEnabled.Size = new Size(15, 14);
            chkNewsEnabled.TabIndex = 31;
            chkNewsEnabled.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(61, 16);
            label6.Name = "label6";
            label6.Size = new Size(95, 15);
            label6.TabIndex = 32;
            label6.Text = "News every hour";
            // 
            // label10
            // 
            label10.BackColor = Color.Transparent;
            label10.ForeColor = Color.DeepPink;
            label10.Location = new Point(169, 17);
            label10.Name = "label10";
            label10.Size = new Size(853, 23);
            label10.TabIndex = 48;
            label10.Text = "News needs a folder news added to playlist (News picks up the file in the News folder every hour, regardless of the file name.)";
            // 
            // groupBox3
            // 
            groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox3.BackColor = Color.LightSteelBlue;
            groupBox3.Controls.Add(DBlabel);
            groupBox3.Controls.Add(numericSilenceDb);
            groupBox3.Controls.Add(lblFadeTime);
            groupBox3.Controls.Add(label2);
            groupBox3.Controls.Add(label1);
            groupBox3.Controls.Add(nudFadeTime);
            groupBox3.Controls.Add(nudLimiterBoost);
            groupBox3.Controls.Add(nudLimiterMax);
            groupBox3.Controls.Add(label7);
            groupBox3.Controls.Add(nudArtistDistance);
            groupBox3.Controls.Add(nudMinIntervalHours);
            groupBox3.Controls.Add(lblMinInterval);
            groupBox3.Location = new Point(149, 89);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(1305, 67);
            groupBox3.TabIndex = 51;
            groupBox3.TabStop = false;
            groupBox3.Text = "Settings music";
            // 
            // DBlabel
            // 
            DBlabel.AutoSize = true;
            DBlabel.Location = new Point(248, 26);
            DBlabel.Name = "DBlabel";
            DBlabel.Size = new Size(22, 15);
            DBlabel.TabIndex = 36;
            DBlabel.Text = "DB";
            // 
            // numericSilenceDb
            // 
            numericSilenceDb.Location = new Point(194, 23);
            numericSilenceDb.Maximum = new decimal(new int[] { 10, 0, 0, int.MinValue });
            numericSilenceDb.Minimum = new decimal(new int[] { 60, 0, 0, int.MinValue });
            numericSilenceDb.Name = "numericSilenceDb";
            numericSilenceDb.Size = new Size(48, 23);
            numericSilenceDb.TabIndex = 35;
            numericSilenceDb.Value = new decimal(new int[] { 34, 0, 0, int.MinValue });
            numericSilenceDb.ValueChanged += numericSilenceDb_ValueChanged;
            // 
            // lblFadeTime
            // 
            lblFadeTime.Location = new Point(6, 26);
            lblFadeTime.Name = "lblFadeTime";
            lblFadeTime.Size = new Size(112, 20);
            lblFadeTime.TabIndex = 0;
            lblFadeTime.Text = "Fade music (sec)";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(296, 26);
            label2.Name = "label2";
            label2.Size = new Size(112, 15);
            label2.TabIndex = 17;
            label2.Text = "Limiter music boost";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(468, 26);
            label1.Name = "label1";
            label1.Size = new Size(104, 15);
            label1.TabIndex = 16;
            label1.Text = "Limiter music max";
            // 
            // nudFadeTime
            // 
            nudFadeTime.Location = new Point(124, 23);
            nudFadeTime.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            nudFadeTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudFadeTime.Name = "nudFadeTime";
            nudFadeTime.Size = new Size(48, 23);
            nudFadeTime.TabIndex = 1;
            nudFadeTime.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // nudLimiterBoost
            // 
            nudLimiterBoost.Location = new Point(414, 24);
            nudLimiterBoost.Maximum = new decimal(new int[] { 130, 0, 0, 0 });
            nudLimiterBoost.Minimum = new decimal(new int[] { 80, 0, 0, 0 });
            nudLimiterBoost.Name = "nudLimiterBoost";
            nudLimiterBoost.Size = new Size(48, 23);
            nudLimiterBoost.TabIndex = 15;
            nudLimiterBoost.Value = new decimal(new int[] { 110, 0, 0, 0 });
            // 
            // nudLimiterMax
            // 
            nudLimiterMax.Location = new Point(584, 23);
            nudLimiterMax.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
            nudLimiterMax.Name = "nudLimiterMax";
            nudLimiterMax.Size = new Size(48, 23);
            nudLimiterMax.TabIndex = 14;
            nudLimiterMax.Value = new decimal(new int[] { 85, 0, 0, 0 });
            // 
            // label7
            // 
            label7.Location = new Point(852, 26);
            label7.Name = "label7";
            label7.Size = new Size(84, 22);
            label7.TabIndex = 34;
            label7.Text = "Artist interval";
            // 
            // nudArtistDistance
            // 
            nudArtistDistance.Location = new Point(942, 23);
            nudArtistDistance.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            nudArtistDistance.Name = "nudArtistDistance";
            nudArtistDistance.Size = new Size(49, 23);
            nudArtistDistance.TabIndex = 33;
            nudArtistDistance.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // nudMinIntervalHours
            // 
            nudMinIntervalHours.Location = new Point(778, 24);
            nudMinIntervalHours.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
            nudMinIntervalHours.Name = "nudMinIntervalHours";
            nudMinIntervalHours.Size = new Size(49, 23);
            nudMinIntervalHours.TabIndex = 1;
            nudMinIntervalHours.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // lblMinInterval
            // 
            lblMinInterval.Location = new Point(655, 26);
            lblMinInterval.Name = "lblMinInterval";
            lblMinInterval.Size = new Size(117, 20);
            lblMinInterval.TabIndex = 0;
            lblMinInterval.Text = "Song interval (hour)";
            // 
            // groupBox2
            // 
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.BackColor = Color.LightSteelBlue;
            groupBox2.Controls.Add(lblJingleFade);
            groupBox2.Controls.Add(nudJingleInterval);
            groupBox2.Controls.Add(label3);
            groupBox2.Controls.Add(nudJingleFade);
            groupBox2.Controls.Add(label4);
            groupBox2.Controls.Add(label9);
            groupBox2.Controls.Add(nudJingleLimiterBoost);
            groupBox2.Controls.Add(nudJingleLimiterMax);
            groupBox2.Controls.Add(lblJingleInterval);
            groupBox2.Location = new Point(149, 16);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(1305, 67);
            groupBox2.TabIndex = 50;
            groupBox2.TabStop = false;
            groupBox2.Text = "Settings Jingle";
            // 
            // lblJingleFade
            // 
            lblJingleFade.Location = new Point(6, 26);
            lblJingleFade.Name = "lblJingleFade";
            lblJingleFade.Size = new Size(117, 22);
            lblJingleFade.TabIndex = 0;
            lblJingleFade.Text = "fade non music (sec)";
            // 
            // nudJingleInterval
            // 
            nudJingleInterval.Location = new Point(676, 24);
            nudJingleInterval.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            nudJingleInterval.Name = "nudJingleInterval";
            nudJingleInterval.Size = new Size(49, 23);
            nudJingleInterval.TabIndex = 1;
            nudJingleInterval.Value = new decimal(new int[] { 7, 0, 0, 0 });
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(194, 26);
            label3.Name = "label3";
            label3.Size = new Size(109, 15);
            label3.TabIndex = 23;
            label3.Text = "Limiter jingle boost";
            // 
            // nudJingleFade
            // 
            nudJingleFade.Location = new Point(124, 24);
            nudJingleFade.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            nudJingleFade.Name = "nudJingleFade";
            nudJingleFade.Size = new Size(48, 23);
            nudJingleFade.TabIndex = 1;
            nudJingleFade.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(366, 26);
            label4.Name = "label4";
            label4.Size = new Size(101, 15);
            label4.TabIndex = 22;
            label4.Text = "Limiter jingle max";
            // 
            // label9
            // 
            label9.ForeColor = Color.DeepPink;
            label9.Location = new Point(746, 30);
            label9.Name = "label9";
            label9.Size = new Size(261, 23);
            label9.TabIndex = 47;
            label9.Text = "(Jingles needs folder jingles added to playlist)";
            // 
            // nudJingleLimiterBoost
            // 
            nudJingleLimiterBoost.Location = new Point(312, 24);
            nudJingleLimiterBoost.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            nudJingleLimiterBoost.Minimum = new decimal(new int[] { 80, 0, 0, 0 });
            nudJingleLimiterBoost.Name = "nudJingleLimiterBoost";
            nudJingleLimiterBoost.Size = new Size(48, 23);
            nudJingleLimiterBoost.TabIndex = 21;
            nudJingleLimiterBoost.Value = new decimal(new int[] { 85, 0, 0, 0 });
            // 
            // nudJingleLimiterMax
            // 
            nudJingleLimiterMax.Location = new Point(482, 24);
            nudJingleLimiterMax.Maximum = new decimal(new int[] { 80, 0, 0, 0 });
            nudJingleLimiterMax.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
            nudJingleLimiterMax.Name = "nudJingleLimiterMax";
            nudJingleLimiterMax.Size = new Size(48, 23);
            nudJingleLimiterMax.TabIndex = 20;
            nudJingleLimiterMax.Value = new decimal(new int[] { 70, 0, 0, 0 });
            // 
            // lblJingleInterval
            // 
            lblJingleInterval.Location = new Point(584, 26);
            lblJingleInterval.Name = "lblJingleInterval";
            lblJingleInterval.Size = new Size(86, 23);
            lblJingleInterval.TabIndex = 0;
            lblJingleInterval.Text = "Jingle interval";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            groupBox1.BackColor = Color.LightSteelBlue;
            groupBox1.Controls.Add(btnAdvertisement);
            groupBox1.Controls.Add(btnOutputSettings);
            groupBox1.Controls.Add(button1);
            groupBox1.Location = new Point(8, 16);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(135, 635);
            groupBox1.TabIndex = 49;
            groupBox1.TabStop = false;
            groupBox1.Text = "extern settings";
            // 
            // btnAdvertisement
            // 
            btnAdvertisement.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAdvertisement.BackColor = Color.MediumAquamarine;
            btnAdvertisement.Location = new Point(18, 19);
            btnAdvertisement.Name = "btnAdvertisement";
            btnAdvertisement.Size = new Size(100, 30);
            btnAdvertisement.TabIndex = 43;
            btnAdvertisement.Text = "Advertisement";
            btnAdvertisement.UseVisualStyleBackColor = false;
            btnAdvertisement.Click += btnAdvertisement_Click;
            // 
            // btnOutputSettings
            // 
            btnOutputSettings.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOutputSettings.BackColor = Color.MediumAquamarine;
            btnOutputSettings.Location = new Point(18, 55);
            btnOutputSettings.Name = "btnOutputSettings";
            btnOutputSettings.Size = new Size(100, 30);
            btnOutputSettings.TabIndex = 30;
            btnOutputSettings.Text = "Audio";
            btnOutputSettings.UseVisualStyleBackColor = false;
            btnOutputSettings.Click += btnOutputSettings_Click;
            // 
            // button1
            // 
            button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button1.BackColor = Color.MediumAquamarine;
            button1.Location = new Point(18, 91);
            button1.Name = "button1";
            button1.Size = new Size(100, 30);
            button1.TabIndex = 26;
            button1.Text = "Web Server";
            button1.UseVisualStyleBackColor = false;
            button1.Click += button1_Click_1;
            // 
            // tabPlanner
            // 
            tabPlanner.BackColor = Color.LightSteelBlue;
            tabPlanner.Controls.Add(groupBox18);
            tabPlanner.Controls.Add(groupBox17);
            tabPlanner.Controls.Add(btnVerwijderItem);
            tabPlanner.Controls.Add(Planner);
            tabPlanner.Controls.Add(groupBox16);
            tabPlanner.Controls.Add(groupBox15);
            tabPlanner.Controls.Add(groupBox14);
            tabPlanner.Location = new Point(4, 24);
            tabPlanner.Name = "tabPlanner";
            tabPlanner.Padding = new Padding(3);
            tabPlanner.Size = new Size(1476, 659);
            tabPlanner.TabIndex = 2;
            tabPlanner.Text = "Reclame Planner";
            // 
            // groupBox18
            // 
            groupBox18.Controls.Add(txtEindJingle);
            groupBox18.Controls.Add(txtNaNieuwsJingle);
            groupBox18.Controls.Add(txtVoorNieuwsJingle);
            groupBox18.Controls.Add(txtBeginJingle);
            groupBox18.Controls.Add(btnEindJingle);
            groupBox18.Controls.Add(btnNaNieuwsJingle);
            groupBox18.Controls.Add(btnVoorNieuwsJingle);
            groupBox18.Controls.Add(btnBeginJingle);
            groupBox18.Controls.Add(chkEindJingle);
            groupBox18.Controls.Add(chkNaNieuwsJingle);
            groupBox18.Controls.Add(chkVoorNieuwsJingle);
            groupBox18.Controls.Add(chkBeginJingle);
            groupBox18.Location = new Point(820, 201);
            groupBox18.Name = "groupBox18";
            groupBox18.Size = new Size(645, 417);
            groupBox18.TabIndex = 15;
            groupBox18.TabStop = false;
            groupBox18.Text = "Extra";
            // 
            // txtEindJingle
            // 
            txtEindJingle.Location = new Point(14, 372);
            txtEindJingle.Name = "txtEindJingle";
            txtEindJingle.ReadOnly = true;
            txtEindJingle.Size = new Size(611, 23);
            txtEindJingle.TabIndex = 11;
            // 
            // txtNaNieuwsJingle
            // 
            txtNaNieuwsJingle.Location = new Point(14, 277);
            txtNaNieuwsJingle.Name = "txtNaNieuwsJingle";
            txtNaNieuwsJingle.ReadOnly = true;
            txtNaNieuwsJingle.Size = new Size(611, 23);
            txtNaNieuwsJingle.TabIndex = 10;
            // 
            // txtVoorNieuwsJingle
            // 
            txtVoorNieuwsJingle.Location = new Point(13, 177);
            txtVoorNieuwsJingle.Name = "txtVoorNieuwsJingle";
            txtVoorNieuwsJingle.ReadOnly = true;
            txtVoorNieuwsJingle.Size = new Size(611, 23);
            txtVoorNieuwsJingle.TabIndex = 9;
            // 
            // txtBeginJingle
            // 
            txtBeginJingle.Location = new Point(15, 83);
            txtBeginJingle.Name = "txtBeginJingle";
            txtBeginJingle.ReadOnly = true;
            txtBeginJingle.Size = new Size(611, 23);
            txtBeginJingle.TabIndex = 8;
            // 
            // btnEindJingle
            // 
            btnEindJingle.Location = new Point(15, 343);
            btnEindJingle.Name = "btnEindJingle";
            btnEindJingle.Size = new Size(141, 23);
            btnEindJingle.TabIndex = 7;
            btnEindJingle.Text = "Choose end jingle";
            btnEindJingle.UseVisualStyleBackColor = true;
            btnEindJingle.Click += btnEindJingle_Click;
            // 
            // btnNaNieuwsJingle
            // 
            btnNaNieuwsJingle.Location = new Point(15, 248);
            btnNaNieuwsJingle.Name = "btnNaNieuwsJingle";
            btnNaNieuwsJingle.Size = new Size(141, 23);
            btnNaNieuwsJingle.TabIndex = 6;
            btnNaNieuwsJingle.Text = "Choose after news jingle";
            btnNaNieuwsJingle.UseVisualStyleBackColor = true;
            btnNaNieuwsJingle.Click += btnNaNieuwsJingle_Click;
            // 
            // btnVoorNieuwsJingle
            // 
            btnVoorNieuwsJingle.Location = new Point(12, 148);
            btnVoorNieuwsJingle.Name = "btnVoorNieuwsJingle";
            btnVoorNieuwsJingle.Size = new Size(142, 23);
            btnVoorNieuwsJingle.TabIndex = 5;
            btnVoorNieuwsJingle.Text = "Choose before news jingle";
            btnVoorNieuwsJingle.UseVisualStyleBackColor = true;
            btnVoorNieuwsJingle.Click += btnVoorNieuwsJingle_Click;
            // 
            // btnBeginJingle
            // 
            btnBeginJingle.Location = new Point(14, 54);
            btnBeginJingle.Name = "btnBeginJingle";
            btnBeginJingle.Size = new Size(141, 23);
            btnBeginJingle.TabIndex = 4;
            btnBeginJingle.Text = "Choose begin jingle";
            btnBeginJingle.UseVisualStyleBackColor = true;
            btnBeginJingle.Click += btnBeginJingle_Click;
            // 
            // chkEindJingle
            // 
            chkEindJingle.AutoSize = true;
            chkEindJingle.Location = new Point(16, 318);
            chkEindJingle.Name = "chkEindJingle";
            chkEindJingle.Size = new Size(81, 19);
            chkEindJingle.TabIndex = 3;
            chkEindJingle.Text = "Eind jingle";
            chkEindJingle.UseVisualStyleBackColor = true;
            chkEindJingle.CheckedChanged += chkEindJingle_CheckedChanged;
            // 
            // chkNaNieuwsJingle
            // 
            chkNaNieuwsJingle.AutoSize = true;
            chkNaNieuwsJingle.Location = new Point(15, 223);
            chkNaNieuwsJingle.Name = "chkNaNieuwsJingle";
            chkNaNieuwsJingle.Size = new Size(113, 19);
            chkNaNieuwsJingle.TabIndex = 2;
            chkNaNieuwsJingle.Text = "Na nieuws jingle";
            chkNaNieuwsJingle.UseVisualStyleBackColor = true;
            chkNaNieuwsJingle.CheckedChanged += chkNaNieuwsJingle_CheckedChanged;
            // 
            // chkVoorNieuwsJingle
            // 
            chkVoorNieuwsJingle.AutoSize = true;
            chkVoorNieuwsJingle.Location = new Point(14, 126);
            chkVoorNieuwsJingle.Name = "chkVoorNieuwsJingle";
            chkVoorNieuwsJingle.Size = new Size(122, 19);
            chkVoorNieuwsJingle.TabIndex = 1;
            chkVoorNieuwsJingle.Text = "Voor nieuws jingle";
            chkVoorNieuwsJingle.UseVisualStyleBackColor = true;
            chkVoorNieuwsJingle.CheckedChanged += chkVoorNieuwsJingle_CheckedChanged;
            // 
            // chkBeginJingle
            // 
            chkBeginJingle.AutoSize = true;
            chkBeginJingle.Location = new Point(15, 30);
            chkBeginJingle.Name = "chkBeginJingle";
            chkBeginJingle.Size = new Size(88, 19);
            chkBeginJingle.TabIndex = 0;
            chkBeginJingle.Text = "Begin jingle";
            chkBeginJingle.UseVisualStyleBackColor = true;
            chkBeginJingle.CheckedChanged += chkBeginJingle_CheckedChanged;
            // 
            // groupBox17
            // 
            groupBox17.Controls.Add(lstUurBlok);
            groupBox17.Location = new Point(817, 16);
            groupBox17.Name = "groupBox17";
            groupBox17.Size = new Size(651, 179);
            groupBox17.TabIndex = 14;
            groupBox17.TabStop = false;
            groupBox17.Text = "Advertisement output";
            // 
            // lstUurBlok
            // 
            lstUurBlok.Dock = DockStyle.Fill;
            lstUurBlok.FormattingEnabled = true;
            lstUurBlok.ItemHeight = 15;
            lstUurBlok.Location = new Point(3, 19);
            lstUurBlok.Name = "lstUurBlok";
            lstUurBlok.Size = new Size(645, 157);
            lstUurBlok.TabIndex = 0;
            // 
            // btnVerwijderItem
            // 
            btnVerwijderItem.Location = new Point(9, 627);
            btnVerwijderItem.Name = "btnVerwijderItem";
            btnVerwijderItem.Size = new Size(206, 23);
            btnVerwijderItem.TabIndex = 10;
            btnVerwijderItem.Text = "Remove selected item";
            btnVerwijderItem.UseVisualStyleBackColor = true;
            btnVerwijderItem.Click += btnVerwijderItem_Click;
            // 
            // Planner
            // 
            Planner.Controls.Add(numReclameVoor);
            Planner.Controls.Add(chkSlimAanvullen);
            Planner.Controls.Add(numReclameNa);
            Planner.Controls.Add(label14);
            Planner.Controls.Add(label15);
            Planner.Location = new Point(525, 9);
            Planner.Name = "Planner";
            Planner.Size = new Size(286, 186);
            Planner.TabIndex = 9;
            Planner.TabStop = false;
            Planner.Text = "Planner";
            // 
            // numReclameVoor
            // 
            numReclameVoor.Location = new Point(16, 23);
            numReclameVoor.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            numReclameVoor.Name = "numReclameVoor";
            numReclameVoor.Size = new Size(53, 23);
            numReclameVoor.TabIndex = 4;
            numReclameVoor.Value = new decimal(new int[] { 3, 0, 0, 0 });
            numReclameVoor.ValueChanged += numReclameVoor_ValueChanged;
            // 
            // chkSlimAanvullen
            // 
            chkSlimAanvullen.AutoSize = true;
            chkSlimAanvullen.Location = new Point(16, 81);
            chkSlimAanvullen.Name = "chkSlimAanvullen";
            chkSlimAanvullen.Size = new Size(232, 19);
            chkSlimAanvullen.TabIndex = 8;
            chkSlimAanvullen.Text = "Bij tekort aanvullen (overflow toestaan)";
            chkSlimAanvullen.UseVisualStyleBackColor = true;
            chkSlimAanvullen.CheckedChanged += chkSlimAanvullen_CheckedChanged;
            // 
            // numReclameNa
            // 
            numReclameNa.Location = new Point(16, 52);
            numReclameNa.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            numReclameNa.Name = "numReclameNa";
            numReclameNa.Size = new Size(53, 23);
            numReclameNa.TabIndex = 5;
            numReclameNa.Value = new decimal(new int[] { 3, 0, 0, 0 });
            numReclameNa.ValueChanged += numReclameNa_ValueChanged;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(75, 54);
            label14.Name = "label14";
            label14.Size = new Size(117, 15);
            label14.TabIndex = 6;
            label14.Text = "Aantal na het nieuws";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(75, 25);
            label15.Name = "label15";
            label15.Size = new Size(128, 15);
            label15.TabIndex = 7;
            label15.Text = "Aantal voor het nieuws";
            // 
            // groupBox16
            // 
            groupBox16.Controls.Add(clbUren);
            groupBox16.Controls.Add(chkZondag);
            groupBox16.Controls.Add(chkZaterdag);
            groupBox16.Controls.Add(chkVrijdag);
            groupBox16.Controls.Add(chkDonderdag);
            groupBox16.Controls.Add(chkWoensdag);
            groupBox16.Controls.Add(chkDinsdag);
            groupBox16.Controls.Add(chkMaandag);
            groupBox16.Controls.Add(label16);
            groupBox16.Controls.Add(numMaxPerDag);
            groupBox16.Controls.Add(label13);
            groupBox16.Controls.Add(label12);
            groupBox16.Controls.Add(dtTotDatum);
            groupBox16.Controls.Add(dtVanDatum);
            groupBox16.Location = new Point(527, 201);
            groupBox16.Name = "groupBox16";
            groupBox16.Size = new Size(284, 417);
            groupBox16.TabIndex = 6;
            groupBox16.TabStop = false;
            groupBox16.Text = "Advertisement settings";
            // 
            // clbUren
            // 
            clbUren.CheckOnClick = true;
            clbUren.FormattingEnabled = true;
            clbUren.Location = new Point(6, 131);
            clbUren.Name = "clbUren";
            clbUren.Size = new Size(96, 274);
            clbUren.TabIndex = 19;
            clbUren.ItemCheck += clbUren_ItemCheck;
            // 
            // chkZondag
            // 
            chkZondag.AutoSize = true;
            chkZondag.Checked = true;
            chkZondag.CheckState = CheckState.Checked;
            chkZondag.Location = new Point(121, 206);
            chkZondag.Name = "chkZondag";
            chkZondag.Size = new Size(40, 19);
            chkZondag.TabIndex = 18;
            chkZondag.Text = "Zo";
            chkZondag.UseVisualStyleBackColor = true;
            chkZondag.CheckedChanged += chkWeekdag_CheckedChanged;
            // 
            // chkZaterdag
            // 
            chkZaterdag.AutoSize = true;
            chkZaterdag.Checked = true;
            chkZaterdag.CheckState = CheckState.Checked;
            chkZaterdag.Location = new Point(180, 181);
            chkZaterdag.Name = "chkZaterdag";
            chkZaterdag.Size = new Size(39, 19);
            chkZaterdag.TabIndex = 17;
            chkZaterdag.Text = "Za";
            chkZaterdag.UseVisualStyleBackColor = true;
            chkZaterdag.CheckedChanged += chkWeekdag_CheckedChanged;
            // 
            // chkVrijdag
            // 
            chkVrijdag.AutoSize = true;
            chkVrijdag.Checked = true;
            chkVrijdag.CheckState = CheckState.Checked;
            chkVrijdag.Location = new Point(121, 181);
            chkVrijdag.Name = "chkVrijdag";
            chkVrijdag.Size = new Size(37, 19);
            chkVrijdag.TabIndex = 16;
            chkVrijdag.Text = "Vr";
            chkVrijdag.UseVisualStyleBackColor = true;
            chkVrijdag.CheckedChanged += chkWeekdag_CheckedChanged;
            // 
            // chkDonderdag
            // 
            chkDonderdag.AutoSize = true;
            chkDonderdag.Checked = true;
            chkDonderdag.CheckState = CheckState.Checked;
            chkDonderdag.Location = new Point(180, 156);
            chkDonderdag.Name = "chkDonderdag";
            chkDonderdag.Size = new Size(41, 19);
            chkDonderdag.TabIndex = 15;
            chkDonderdag.Text = "Do";
            chkDonderdag.UseVisualStyleBackColor = true;
            chkDonderdag.CheckedChanged += chkWeekdag_CheckedChanged;
            // 
            // chkWoensdag
            // 
            chkWoensdag.AutoSize = true;
            chkWoensdag.Checked = true;
            chkWoensdag.CheckState = CheckState.Checked;
            chkWoensdag.Location = new Point(120, 156);
            chkWoensdag.Name = "chkWoensdag";
            chkWoensdag.Size = new Size(44, 19);
            chkWoensdag.TabIndex = 14;
            chkWoensdag.Text = "Wo";
            chkWoensdag.UseVisualStyleBackColor = true;
            chkWoensdag.CheckedChanged += chkWeekdag_CheckedChanged;
            // 
            // chkDinsdag
            // 
            chkDinsdag.AutoSize = true;
            chkDinsdag.Checked = true;
            chkDinsdag.CheckState = CheckState.Checked;
            chkDinsdag.Location = new Point(180, 131);
            chkDinsdag.Name = "chkDinsdag";
            chkDinsdag.Size = new Size(37, 19);
            chkDinsdag.TabIndex = 13;
            chkDinsdag.Text = "Di";
            chkDinsdag.UseVisualStyleBackColor = true;
            chkDinsdag.CheckedChanged += chkWeekdag_CheckedChanged;
            // 
            // chkMaandag
            // 
            chkMaandag.AutoSize = true;
            chkMaandag.Checked = true;
            chkMaandag.CheckState = CheckState.Checked;
            chkMaandag.Location = new Point(121, 131);
            chkMaandag.Name = "chkMaandag";
            chkMaandag.Size = new Size(43, 19);
            chkMaandag.TabIndex = 12;
            chkMaandag.Text = "Ma";
            chkMaandag.UseVisualStyleBackColor = true;
            chkMaandag.CheckedChanged += chkWeekdag_CheckedChanged;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new Point(62, 85);
            label16.Name = "label16";
            label16.Size = new Size(116, 15);
            label16.TabIndex = 11;
            label16.Text = "Aantal keren per dag";
            // 
            // numMaxPerDag
            // 
            numMaxPerDag.Location = new Point(6, 80);
            numMaxPerDag.Name = "numMaxPerDag";
            numMaxPerDag.Size = new Size(53, 23);
            numMaxPerDag.TabIndex = 10;
            numMaxPerDag.ValueChanged += numMaxPerDag_ValueChanged;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(212, 57);
            label13.Name = "label13";
            label13.Size = new Size(31, 15);
            label13.TabIndex = 3;
            label13.Text = "Stop";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(212, 28);
            label12.Name = "label12";
            label12.Size = new Size(31, 15);
            label12.TabIndex = 2;
            label12.Text = "Start";
            // 
            // dtTotDatum
            // 
            dtTotDatum.Checked = false;
            dtTotDatum.Format = DateTimePickerFormat.Short;
            dtTotDatum.Location = new Point(6, 51);
            dtTotDatum.Name = "dtTotDatum";
            dtTotDatum.ShowCheckBox = true;
            dtTotDatum.Size = new Size(200, 23);
            dtTotDatum.TabIndex = 1;
            dtTotDatum.ValueChanged += dtTotDatum_ValueChanged;
            // 
            // dtVanDatum
            // 
            dtVanDatum.Checked = false;
            dtVanDatum.Format = DateTimePickerFormat.Short;
            dtVanDatum.Location = new Point(6, 22);
            dtVanDatum.Name = "dtVanDatum";
            dtVanDatum.ShowCheckBox = true;
            dtVanDatum.Size = new Size(200, 23);
            dtVanDatum.TabIndex = 0;
            dtVanDatum.ValueChanged += dtVanDatum_ValueChanged;
            // 
            // groupBox15
            // 
            groupBox15.Controls.Add(lstReclameFiles);
            groupBox15.Location = new Point(6, 201);
            groupBox15.Name = "groupBox15";
            groupBox15.Size = new Size(507, 420);
            groupBox15.TabIndex = 5;
            groupBox15.TabStop = false;
            groupBox15.Text = "Advertisement files";
            // 
            // lstReclameFiles
            // 
            lstReclameFiles.Dock = DockStyle.Fill;
            lstReclameFiles.FormattingEnabled = true;
            lstReclameFiles.ItemHeight = 15;
            lstReclameFiles.Location = new Point(3, 19);
            lstReclameFiles.Name = "lstReclameFiles";
            lstReclameFiles.Size = new Size(501, 398);
            lstReclameFiles.TabIndex = 0;
            lstReclameFiles.SelectedIndexChanged += lstReclameFiles_SelectedIndexChanged;
            // 
            // groupBox14
            // 
            groupBox14.Controls.Add(txtNieuwsMap);
            groupBox14.Controls.Add(btnNieuwsMap);
            groupBox14.Controls.Add(lblReclameFolder);
            groupBox14.Controls.Add(btnSelectReclameFolder);
            groupBox14.Controls.Add(btnStartPlanner);
            groupBox14.Controls.Add(txtOutputMap);
            groupBox14.Controls.Add(lblPlannerStatus);
            groupBox14.Controls.Add(btnSelectOutputFolder);
            groupBox14.Location = new Point(8, 6);
            groupBox14.Name = "groupBox14";
            groupBox14.Size = new Size(505, 189);
            groupBox14.TabIndex = 4;
            groupBox14.TabStop = false;
            groupBox14.Text = "Setting";
            // 
            // txtNieuwsMap
            // 
            txtNieuwsMap.AutoSize = true;
            txtNieuwsMap.Location = new Point(195, 85);
            txtNieuwsMap.Name = "txtNieuwsMap";
            txtNieuwsMap.Size = new Size(130, 15);
            txtNieuwsMap.TabIndex = 7;
            txtNieuwsMap.Text = "Geen map geselecteerd";
            // 
            // btnNieuwsMap
            // 
            btnNieuwsMap.Location = new Point(6, 82);
            btnNieuwsMap.Name = "btnNieuwsMap";
            btnNieuwsMap.Size = new Size(175, 23);
            btnNieuwsMap.TabIndex = 6;
            btnNieuwsMap.Text = "Kies nieuws map";
            btnNieuwsMap.UseVisualStyleBackColor = true;
            btnNieuwsMap.Click += btnNieuwsMap_Click_1;
            // 
            // lblReclameFolder
            // 
            lblReclameFolder.AutoSize = true;
            lblReclameFolder.Location = new Point(194, 164);
            lblReclameFolder.Name = "lblReclameFolder";
            lblReclameFolder.Size = new Size(181, 15);
            lblReclameFolder.TabIndex = 5;
            lblReclameFolder.Text = "No advertisement folder selected";
            // 
            // btnSelectReclameFolder
            // 
            btnSelectReclameFolder.Location = new Point(6, 160);
            btnSelectReclameFolder.Name = "btnSelectReclameFolder";
            btnSelectReclameFolder.Size = new Size(175, 23);
            btnSelectReclameFolder.TabIndex = 4;
            btnSelectReclameFolder.Text = "Kies Reclame Files";
            btnSelectReclameFolder.UseVisualStyleBackColor = true;
            btnSelectReclameFolder.Click += btnSelectReclameFolder_Click;
            // 
            // btnStartPlanner
            // 
            btnStartPlanner.Location = new Point(6, 24);
            btnStartPlanner.Name = "btnStartPlanner";
            btnStartPlanner.Size = new Size(175, 23);
            btnStartPlanner.TabIndex = 0;
            btnStartPlanner.Text = "Start planner";
            btnStartPlanner.UseVisualStyleBackColor = true;
            btnStartPlanner.Click += btnStartPlanner_Click;
            // 
            // txtOutputMap
            // 
            txtOutputMap.AutoSize = true;
            txtOutputMap.Location = new Point(195, 57);
            txtOutputMap.Name = "txtOutputMap";
            txtOutputMap.Size = new Size(130, 15);
            txtOutputMap.TabIndex = 3;
            txtOutputMap.Text = "Geen map geselecteerd";
            // 
            // lblPlannerStatus
            // 
            lblPlannerStatus.AutoSize = true;
            lblPlannerStatus.Location = new Point(195, 28);
            lblPlannerStatus.Name = "lblPlannerStatus";
            lblPlannerStatus.Size = new Size(65, 15);
            lblPlannerStatus.TabIndex = 1;
            lblPlannerStatus.Text = "Planner Uit";
            // 
            // btnSelectOutputFolder
            // 
            btnSelectOutputFolder.Location = new Point(6, 53);
            btnSelectOutputFolder.Name = "btnSelectOutputFolder";
            btnSelectOutputFolder.Size = new Size(175, 23);
            btnSelectOutputFolder.TabIndex = 2;
            btnSelectOutputFolder.Text = "Kies output map";
            btnSelectOutputFolder.UseVisualStyleBackColor = true;
            btnSelectOutputFolder.Click += btnSelectOutputFolder_Click;
            // 
            // MainForm
            // 
            BackColor = Color.LightSteelBlue;
            ClientSize = new Size(1484, 687);
            Controls.Add(tabControl1);
            MinimumSize = new Size(1500, 700);
            Name = "MainForm";
            Text = "Radio Mixer Automation by ValtaNor";
            FormClosing += MainForm_FormClosing;
            Load += MainForm_Load;
            panelPlayer1.ResumeLayout(false);
            panelPlayer2.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            groupBox12.ResumeLayout(false);
            groupBox12.PerformLayout();
            groupBox10.ResumeLayout(false);
            groupBox10.PerformLayout();
            groupBox9.ResumeLayout(false);
            groupBox8.ResumeLayout(false);
            groupBox7.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            groupBox13.ResumeLayout(false);
            groupBox13.PerformLayout();
            groupBox11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvFolderRules).EndInit();
            groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)nudAutoSaveMinutes).EndInit();
            groupBox5.ResumeLayout(false);
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericSilenceDb).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudFadeTime).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudLimiterBoost).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudLimiterMax).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudArtistDistance).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudMinIntervalHours).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudJingleInterval).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudJingleFade).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudJingleLimiterBoost).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudJingleLimiterMax).EndInit();
            groupBox1.ResumeLayout(false);
            tabPlanner.ResumeLayout(false);
            groupBox18.ResumeLayout(false);
            groupBox18.PerformLayout();
            groupBox17.ResumeLayout(false);
            Planner.ResumeLayout(false);
            Planner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numReclameVoor).EndInit();
            ((System.ComponentModel.ISupportInitialize)numReclameNa).EndInit();
            groupBox16.ResumeLayout(false);
            groupBox16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numMaxPerDag).EndInit();
            groupBox15.ResumeLayout(false);
            groupBox14.ResumeLayout(false);
            groupBox14.PerformLayout();
            ResumeLayout(false);
        }

    }
}
