/*
 * Builds the station's whole audio graph and holds its playback state. Two deck engines, a news
 * engine and any live stream all feed one 44.1 kHz stereo float mixer. That mixer runs through a
 * MasterOutputProcessor and a MeteringSampleProvider into a single WaveOutEvent. The constructor
 * opens the database, wires the list views, loads devices and saved state, starts the
 * advertisement, UI, VU and fade-graph timers, and only then starts output and the web server.
 * Live input joins and leaves the same mixer through RegisterToMaster and UnregisterFromMaster,
 * while the folder and artist checks compare candidates against recent-history queues. T and
 * TranslateControlRecursive rewrite control texts to Dutch when that language is selected.
 */
using NAudio.CoreAudioApi;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using RadioAutomation;
using RadioAutomation.Audio;
using RadioAutomation.Models;
using RadioMixerAutomation;
using System.Runtime.InteropServices;
using System.Text.Json;
using static RadioAutomation.MainForm;



namespace RadioAutomation
{
    public partial class MainForm : Form
    {
        #region Keeping the PC awake, and the web server

        /// <summary>
        /// Win32 call that tells Windows the thread still needs the system and/or display awake; it
        /// returns the previous state, or zero if the call fails.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern uint SetThreadExecutionState(uint esFlags);

        /// <summary>
        /// With ES_CONTINUOUS included, the requested flags persist until a later call changes
        /// them; without it, they only reset the idle timer once.
        /// </summary>
        const uint ES_CONTINUOUS = 0x80000000;
        const uint ES_SYSTEM_REQUIRED = 0x00000001;
        const uint ES_DISPLAY_REQUIRED = 0x00000002;





        /// <summary>
        /// Created and started at the very end of the constructor, after audio output is playing
        /// and the web users are loaded.
        /// </summary>
        private WebServer _webServer;
        private WebControlForm _webControlForm;
        #endregion Keeping the PC awake, and the web server



        #region ==== Audio engines ====

        // Master output — één player voor alle audio
        RadioAutomation.Audio.MasterOutputProcessor masterProcessor;
        /// <summary>
        /// The only output device object; every deck, news item and live stream reaches the sound
        /// card through it via masterMixer.
        /// </summary>
        private WaveOutEvent masterOutput;
        /// <summary>
        /// Sits after masterProcessor in the chain, so the levels it reports through StreamVolume
        /// are post-processing levels.
        /// </summary>
        private MeteringSampleProvider outputMeter;
        /// <summary>
        /// Latest per-channel levels, returned as they stand by ExternalGetVuMeter.
        /// </summary>
        float vuLeft = 0f;
        float vuRight = 0f;
        /// <summary>
        /// Every input added here must match its format (44100 Hz, 2 channels, IEEE float), because
        /// NAudio's MixingSampleProvider rejects inputs with a different WaveFormat.
        /// </summary>
        MixingSampleProvider masterMixer;
        // ACTIVE = deck dat speelt
        AudioEngine activePlayer;

        // IDLE = deck dat preload / fade in
        AudioEngine idlePlayer;


        /// <summary>
        /// Returns a snapshot of the raw levels and peak LED values straight from the fields; no
        /// smoothing or decay is applied here.
        /// </summary>
        public (float left, float right, int peakLedLeft, int peakLedRight) ExternalGetVuMeter()
        {
            return (vuLeft, vuRight, peakLedLeft, peakLedRight);
        }

        // Singleton instance for external access
        public static MainForm Instance { get; private set; }

        /// <summary>
        /// Read-only view of newsActive for code outside the form.
        /// </summary>
        public bool NewsActive => newsActive;

        public RadioAutomation.Audio.MasterOutputProcessor MasterProcessor => masterProcessor;

        /// <summary>
        /// The two fixed deck engines; activePlayer and idlePlayer only swap references between
        /// these, and both report to the same Player_PlaybackEnded handler.
        /// </summary>
        private readonly RadioAutomation.Audio.AudioEngine player1 = new RadioAutomation.Audio.AudioEngine();
        private readonly RadioAutomation.Audio.AudioEngine player2 = new RadioAutomation.Audio.AudioEngine();
        #endregion


        #region ==== Lists, queues & models ====
        /// <summary>
        /// playlist is the full library; scheduler is the queue of upcoming tracks that
        /// IsTrackAlreadyScheduled scans by file path.
        /// </summary>
        private readonly List<Track> playlist = new();
        private Queue<Track> scheduler = new();
        // Live & Misc
        private string liveStreamUrl = "";
        private string _savedLiveStreamUrl = "";
        /// <summary>
        /// The starting value of -1 lies below any real playback position, so the first real
        /// reading always differs from it.
        /// </summary>
        private double lastPlayer1Pos = -1;
        private double lastPlayer2Pos = -1;
        /// <summary>
        /// DateTime.MinValue serves as the "not set" value, here and for the other timestamps
        /// below.
        /// </summary>
        private DateTime noPlaybackSince = DateTime.MinValue;
        private LiveStreamInput liveStream;
        private bool liveStreamActive = false;
        private DateTime liveLastAudioTime = DateTime.MinValue;
        private RadioState lastLoadedState = null;
        private string PlayNowStream = "";
        // Anti-repeat lists
        public bool NewsEnabled { get; set; } = true;
        /// <summary>
        /// Keyed by folder name with the default case-sensitive comparer; a folder that has no
        /// entry here is never restricted by CanUseFolder.
        /// </summary>
        private readonly Dictionary<string, FolderRule> folderRules = new();
        /// <summary>
        /// Oldest entries sit at the front and newest at the back, which is why CanUseFolder and
        /// CanUseArtist reverse the queue before taking the most recent N.
        /// </summary>
        private readonly Queue<string> recentFolders = new();
        private readonly Queue<string> recentArtists = new();
        string speeltnu = "";
        #endregion ==== Lists, queues & models ====


        #region ==== State & behavior flags ====
        bool LiveStreamStarted = false;
        bool newsPending = false;
        bool hourSwitchTriggered = false;
        /// <summary>
        /// Counted against MAX_MISSING_FILES (10).
        /// </summary>
        int missingFileCounter = 0;
        const int MAX_MISSING_FILES = 10;
        bool schedulerRefillInProgress = false;
        const int MIN_SCHEDULER_ITEMS = 3;  // aantal dat minstens in scheduler moet staan
        bool autoDjRunning = false;
        bool isTransitioning = false;
        bool manualSkipInProgress = false;
        bool autoFadeTriggered = false;
        bool currentTrackIsJingle = false;
        bool ignorePlaybackEnded = false;
        bool audioSystemReady = false;
        bool hardStopInProgress = false;
        #endregion ==== State & behavior flags ====



        #region ==== Timers & UI ====
        private System.Windows.Forms.Timer uiTimer;
        private System.Windows.Forms.Timer autoSaveTimer;
        OutputSettingsForm outputSettingsForm;

        #endregion ==== Timers & UI ====



        #region ==== Storage & paths ====
        /// <summary>
        /// Relative names, so they resolve against the process's current working directory, unlike
        /// _nowPlayingFile, which is anchored to the application base directory.
        /// </summary>
        private const string STATE_FILE = "radio_state.json";
        private const string BACKUP_FILE = "radio_state.backup.json";
        /// <summary>
        /// Upper bound for the length of the recentFolders history.
        /// </summary>
        private const int MAX_RECENT_FOLDERS = 20;
        #endregion ==== Storage & paths ====



        #region ==== Animation & visualization ====
        #region Now Playing
        #endregion Now Playing


        #region VU nu

        /// <summary>
        /// Number of seconds without playback, measured from noPlaybackSince.
        /// </summary>
        private const int NO_PLAYBACK_TIMEOUT_SECONDS = 5;

        /// <summary>
        /// Ticks every 30 ms and only invalidates the two VU panels; the actual drawing happens in
        /// their Paint handlers.
        /// </summary>
        System.Windows.Forms.Timer vuTimer;
        float vuLeftSmoothed = 0;
        float vuRightSmoothed = 0;

        float lastAudioLevel = 1f;
        float vuGain = 1f;
        /// <summary>
        /// How long a peak indication is held, in milliseconds (600 ms).
        /// </summary>
        int peakHoldMs = 600;

        /// <summary>
        /// Peak LED values paired with the timestamps below, which decide when each value has been
        /// held for peakHoldMs.
        /// </summary>
        int peakLedLeft = 0;
        int peakLedRight = 0;
        DateTime peakLedLeftTime = DateTime.MinValue;
        DateTime peakLedRightTime = DateTime.MinValue;
        DateTime clipLeftTime = DateTime.MinValue;
        DateTime clipRightTime = DateTime.MinValue;
        DateTime peakLeftTime = DateTime.MinValue;
        DateTime peakRightTime = DateTime.MinValue;
        #endregion VU nu
        #endregion ==== Animation & visualization ====



        #region ==== Advertisement ====
        // Timer
        System.Windows.Forms.Timer adTimer;

        // Status
        bool lastInsertedWasAdvertisement = false;

        /// <summary>
        /// Runtime state for advertisements; lastAdScheduledTime starts at MinValue, so it is
        /// earlier than any real scheduling time.
        /// </summary>
        List<AdRuntime> adRuntimeList = new List<AdRuntime>();
        DateTime lastAdScheduledTime = DateTime.MinValue;
        /// <summary>
        /// The files the advertisement timer has queued, so a queued advert is still known as one
        /// after it is deleted from the advertisement list.
        /// </summary>
        readonly HashSet<string> queuedAdFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Volume wrapper for the live stream; UnregisterFromMaster must receive this same
        /// reference that StartLiveStream registered.
        /// </summary>
        VolumeSampleProvider liveVolume;



        #endregion ==== Advertisement ====


        #region ==== News ====
        /// <summary>
        /// Separate from player1 and player2, so news playback never takes part in the active/idle
        /// deck swap.
        /// </summary>
        AudioEngine newsPlayer = new AudioEngine();

        bool newsActive = false;
        double newsDuration = 0;
        bool liveNewsEnabled = false;
        bool liveHourTriggered = false;

        /// <summary>
        /// Starts at -1, so the first check always differs from any real hour from 0 to 23.
        /// </summary>
        int lastNewsHour = -1;
        #endregion ==== News ====


        #region ==== Web UI users ====
        const string WebUsersFile = "webusers.json";
        /// <summary>
        /// Anchored to AppDomain.BaseDirectory, so it lands beside the executable whatever the
        /// working directory is.
        /// </summary>
        readonly string _nowPlayingFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NowPlaying.txt");
        List<WebUser> webUsers = new List<WebUser>();
        /// <summary>
        /// Get-only, so the list instance handed to the web server in the constructor stays the
        /// same; entries added to it later are visible to the server.
        /// </summary>
        public List<WebUser> WebUsers { get; } = new List<WebUser>();
        #endregion ==== Web UI users ====
         

        #region Planner

        // Simple planner
        bool plannerRunning = false;
        /// <summary>
        /// A System.Threading.Timer runs its callbacks on thread-pool threads, not the UI thread,
        /// so any control access from its callback needs Invoke.
        /// </summary>
        System.Threading.Timer backgroundTimer;
        int lastProcessedHour = -1;
        bool isLoadingItem = false;
        string outputFolder = "";
        /// <summary>
        /// Planner state: the advertisement folder, the selected files, and the items loaded from
        /// the database in the constructor.
        /// </summary>
        SimplePlanner planner = new SimplePlanner();
        string reclameFolder = "";
        List<string> geselecteerdeReclameFiles = new List<string>();
        string lastSelectedFile = "";

        List<ReclameItem> reclameItems = new List<ReclameItem>();
        List<ReclameItem> huidigBlokReclame = new List<ReclameItem>();  // Geplande reclame voor het NIEUWE blok
        string huidigBlokNieuws = "";  // Nieuws bestand voor NIEUWE blok
        int laatsteGeplandeUur = -1;   // Om te detecteren wanneer nieuw blok start

        /// <summary>
        /// Opened on planner.db in the constructor before anything else reads from it.
        /// </summary>
        DatabaseService database;

        #endregion












         

     

























        /// <summary>
        /// Counter used together with silenceThresholdLinear.
        /// </summary>
        int silenceCounter = 0;

        float silenceThresholdLinear = 0.02f; // basiswaarde, wordt overschreven door DB

        /// <summary>
        /// Fade length and effective end time for the current active track.
        /// </summary>
        int currentActiveFadeMs;
        double currentEffectiveEndTime;

        // Alle controls die we willen vertalen
        private Dictionary<string, string> _nlTexts = new Dictionary<string, string>
        {
            // Buttons
            ["Add Files"] = "Toevoegen",
            ["Remove Selected"] = "Verwijderen",
            ["Start AutoDJ"] = "Start Auto-DJ",
            ["Stop"] = "Stop",
            ["Next Track"] = "Volgende",
            ["Update Schedule"] = "Planning bijwerken",
            ["Refresh Files"] = "Verversen",
            ["Remove from Scheduler"] = "Uit planning verwijderen",
            ["Remove Folder"] = "Map verwijderen",
            ["Search"] = "Zoeken",
            ["Start Live"] = "Start live",
            ["Stop Live"] = "Stop live",
            ["Advertisement"] = "Advertenties",
            ["Audio"] = "Audio",
            ["Web Server"] = "Webserver",
            ["Start planner"] = "Start planner",
            ["Choose news folder"] = "Kies nieuws map",
            ["Choose advertisement files"] = "Kies Reclame Files",
            ["Choose output folder"] = "Kies output map",
            ["Remove selected item"] = "Verwijder geselecteerd item",
            ["Choose begin jingle"] = "Kies begin jingle",
            ["Choose before news jingle"] = "Kies voor nieuws jingle",
            ["Choose after news jingle"] = "Kies na nieuws jingle",
            ["Choose end jingle"] = "Kies eind jingle",

            // Groepsboxen
            ["Auto-DJ"] = "Auto-DJ",
            ["Settings"] = "Instellingen",
            ["Reclame Planner"] = "Reclame Planner",
            ["Search playlist"] = "Zoek playlist",
            ["Info"] = "Informatie",
            ["VU-Meter"] = "VU-meter",
            ["players"] = "Spelers",
            ["Manual"] = "Handmatig",
            ["Language"] = "Taal",
            ["Folders schedule planner"] = "Map planner",
            ["Save interval"] = "Opslag interval",
            ["SoundCard"] = "Geluidskaart",
            ["News"] = "Nieuws",
            ["Settings music"] = "Instellingen muziek",
            ["Settings Jingle"] = "Instellingen jingles",
            ["extern settings"] = "Externe instellingen",
            ["Setting"] = "Instelling",
            ["Reclame files"] = "Advertentie bestanden",
            ["Reclame setting"] = "Advertentie instellingen",
            ["Reclame output"] = "Advertentie output",
            ["Extra"] = "Extra",
            ["Planner"] = "Planner",

            // Labels
            ["Fade music (sec)"] = "Fade muziek (sec)",
            ["fade non music (sec)"] = "Fade niet-muziek (sec)",
            ["Song interval (hour)"] = "Nummer interval (uur)",
            ["Artist interval"] = "Artiest interval",
            ["Jingle interval"] = "Jingle interval",
            ["Limiter music boost"] = "Limiter muziek boost",
            ["Limiter music max"] = "Limiter muziek max",
            ["Limiter jingle boost"] = "Limiter jingle boost",
            ["Limiter jingle max"] = "Limiter jingle max",
            ["AutoSave (Min)"] = "Automatisch opslaan (min)",
            ["News every hour"] = "Nieuws elk uur",
            ["News when live"] = "Nieuws tijdens live",
            ["Folder"] = "Map",
            ["Artist"] = "Artiest",
            ["Live audio detected"] = "Live audio gedetecteerd",

            // Tooltips
            ["(Jingles needs folder jingles added to playlist)"] = "(Map jingles toevoegen aan de afspeellijst)",
            ["News needs a folder news added to playlist (News picks up the file in the News folder every hour, regardless of the file name.)"] = "Nieuws Map news toevoegen aan afspeellijst (Nieuws haalt het bestand elk uur op, ongeacht de bestandsnaam).",

            // Labels en status
            ["No folder selected"] = "Geen map geselecteerd",
            ["No advertisement folder selected"] = "Geen reclame map geselecteerd",
            ["Planner Off"] = "Planner uit",
            ["Amount before news"] = "Aantal voor het nieuws",
            ["Amount after news"] = "Aantal na het nieuws",
            ["Times per day"] = "Aantal keren per dag",
            ["Start"] = "Start",
            ["Stop"] = "Stop",
            ["Auto fill when short (allow overflow)"] = "Bij tekort aanvullen (overflow toestaan)",
            ["Begin jingle"] = "Begin jingle",
            ["Before news jingle"] = "Voor nieuws jingle",
            ["After news jingle"] = "Na nieuws jingle",
            ["End jingle"] = "Eind jingle",
            ["Planner on"] = "Planner aan",
            ["Planner off"] = "Planner uit",
            ["File created at:"] = "Bestand aangemaakt om:",
            ["Chosen:"] = "Gekozen:",
            ["Error:"] = "Fout:",
            ["Error selecting folder:"] = "Fout bij kiezen map:",
            ["Error selecting advertisement files:"] = "Fout bij kiezen reclame bestanden:",
            ["Error selecting news folder:"] = "Fout bij kiezen nieuwsmap:",
            ["Total:"] = "Totaal:",
            ["Kies begin jingle"] = "Kies begin jingle",
            ["Kies voor nieuws jingle"] = "Kies voor nieuws jingle",
            ["Kies na nieuws jingle"] = "Kies na nieuws jingle",
            ["Kies eind jingle"] = "Kies eind jingle",
            ["Remove selected item"] = "Verwijder geselecteerd item",
            ["No advertisement folder selected"] = "Geen reclame map geselecteerd",
            ["Settings"] = "Instellingen",
            ["Advertisement files"] = "Reclame bestanden",
            ["Advertisement settings"] = "Reclame instellingen",
            ["Advertisement output"] = "Reclame output",
        };




        /// <summary>
        /// The cast applies to Value before the multiplication, so fractions are dropped: a setting
        /// of 2.5 gives 2 * 1000 = 2000 ms.
        /// </summary>
        private int FadeTimeMs => (int)nudFadeTime.Value * 1000;
        private int JingleInterval => (int)nudJingleInterval.Value;
        private int ArtistDistance => (int)nudArtistDistance.Value;
        /// <summary>
        /// Unlike the fade properties, this keeps the fractional part of the control's value.
        /// </summary>
        private double MinIntervalHours => (double)nudMinIntervalHours.Value;
        /// <summary>
        /// Same truncation as FadeTimeMs, applied to the jingle fade setting.
        /// </summary>
        private int JingleFadeTimeMs => (int)nudJingleFade.Value * 1000;
        /// <summary>
        /// A HashSet ignores a repeated Add of the same provider instance.
        /// </summary>
        private readonly HashSet<ISampleProvider> registeredInputs = new HashSet<ISampleProvider>();
        /// <summary>
        /// The steps run in dependency order: the database and mixer exist before state loads,
        /// masterProcessor and the meter exist before output Init and Play, and the web server
        /// starts last, once audio is live.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // The database is made first.
            database = new DatabaseService("planner.db");
            // Database initialization runs before the first read from it, in
            // LoadReclameItemsFromDatabase.
            database.Initialize();
            LoadReclameItemsFromDatabase();





            // ReadFully = true makes the mixer return full buffers of silence when it has no
            // inputs, so output keeps running while the decks are empty or being swapped.
            masterMixer = new MixingSampleProvider(
            WaveFormat.CreateIeeeFloatWaveFormat(44100, 2))
            {
                ReadFully = true
            };
            // player1 starts as the playing deck and player2 as the preload deck.
            activePlayer = player1;
            idlePlayer = player2;

            Instance = this;
            // Both decks share one handler, so that handler has to work out which deck finished.
            player1.PlaybackEnded += Player_PlaybackEnded;
            player2.PlaybackEnded += Player_PlaybackEnded;

            lvTracks.DoubleClick += LvTracks_DoubleClick;
            lvSchedule.ItemDrag += LvSchedule_ItemDrag;
            lvSchedule.DragEnter += LvSchedule_DragEnter;
            lvSchedule.DragDrop += LvSchedule_DragDrop;

            lvTracks.ItemDrag += LvTracks_ItemDrag;


            // The checkbox is set before its CheckedChanged handler is attached, so this initial
            // assignment does not fire that handler.
            chkNewsEnabled.Checked = NewsEnabled;
            btnAdvertisement.Enabled = false;

            chkNewsEnabled.CheckedChanged += (s, e) =>
            {
                NewsEnabled = chkNewsEnabled.Checked;
            };


            chkLiveNewsEnabled.CheckedChanged += (s, e) =>
            {
                liveNewsEnabled = chkLiveNewsEnabled.Checked;
            };

            cmbAudioDevice.SelectedIndexChanged += cmbAudioDevice_SelectedIndexChanged;
            this.DoubleBuffered = true;
            // Calling the handler directly with nulls converts the control's initial dB value, so
            // the threshold matches the UI before the user touches it.
            numericSilenceDb_ValueChanged(null, null); // converteer nu
            dgvFolderRules.CellValueChanged += DgvFolderRules_CellValueChanged;
            // DataGridView raises CellValueChanged only after an edit is committed, which is why
            // the dirty-state event is subscribed as well.
            dgvFolderRules.CurrentCellDirtyStateChanged += DgvFolderRules_CurrentCellDirtyStateChanged;
            InitListViews();
            LoadAudioDevices();
            LoadState();
            InitAutoSaveTimer();


            // ===== ADVERTISEMENT TIMER =====
            adTimer = new System.Windows.Forms.Timer();
            // Windows Forms timers tick on the UI thread, so this handler and the UI timer's
            // handler may touch controls directly.
            adTimer.Interval = 1000;
            adTimer.Tick += AdTimer_Tick;
            adTimer.Start();

            // ===== UI TIMER =====
            uiTimer = new System.Windows.Forms.Timer();
            // Refreshes the UI five times per second.
            uiTimer.Interval = 200;
            uiTimer.Tick += UiTimer_Tick;
            uiTimer.Start();

            // VU Timer
            vuTimer = new System.Windows.Forms.Timer();
            // 30 ms works out to about 33 repaints per second.
            vuTimer.Interval = 30;
            vuTimer.Tick += (s, e) =>
            {
                panelVuLeft.Invalidate();
                panelVuRight.Invalidate();
            };
            vuTimer.Start();

            // Fade Graph Timer
            var fadeTimer = new System.Windows.Forms.Timer
            {
                Interval = 30
            };
            // Only this local variable refers to the fade-graph timer, so no other code can stop
            // or change it; it repaints panelFadeGraph about 33 times per second.
            fadeTimer.Tick += (s, e) =>
            {
                panelFadeGraph.Invalidate();
            };
            fadeTimer.Start();


      

            // The Paint handlers are attached after vuTimer has started, but the constructor runs
            // on the UI thread, so no tick runs before they are in place.
            panelVuLeft.Paint += PanelVuLeft_Paint;
            panelVuRight.Paint += PanelVuRight_Paint;
            

            // The processor wraps the mixer; its AGC is enabled from the start.
            masterProcessor = new MasterOutputProcessor(masterMixer);
            masterProcessor.Agc.Enabled = true;

            // One input object is created here and reused for every live session; StartLiveStream
            // resets its silence state for each new session.
            liveStream = new LiveStreamInput();
            liveStream.MetadataReceived += LiveStream_MetadataReceived;
            liveStream.ErrorTriggered += LiveStream_ErrorTriggered;



            LoadEqOnStartup();

            // In NAudio, DeviceNumber -1 selects the Windows wave mapper, which is the default
            // output device.
            masterOutput = new WaveOutEvent()
            {
                DeviceNumber = -1
            };
            // Applied before Init and Play, so the first samples played already use the loaded
            // master settings.
            ApplyMasterState();
            // The signal chain is mixer → masterProcessor → outputMeter → SampleToWaveProvider →
            // WaveOutEvent.
            outputMeter =
     new MeteringSampleProvider(masterProcessor);

            outputMeter.StreamVolume +=
                OutputMeter_StreamVolume;

            // Init must come before Play; SampleToWaveProvider presents the float samples as an
            // IEEE float wave stream for the device.
            masterOutput.Init(
     new SampleToWaveProvider(
         outputMeter));

            masterOutput.Play();

            // Set only after Play has succeeded; an exception in any earlier step leaves it false.
            audioSystemReady = true;


            // Users are loaded before the server starts, so the WebUsers list is already filled
            // when it is handed over.
            LoadWebUsers();
            _webServer = new WebServer();
            _webServer.Start(this, WebUsers);




        }
        /// <summary>
        /// Adds a source to the live mix; a null source, or a call made before masterMixer exists,
        /// is silently ignored.
        /// </summary>
        public void RegisterToMaster(ISampleProvider source)
        {
            if (source == null)
                return;

            if (masterMixer == null)
                return; // audio nog niet ready -> skip

            masterMixer.AddMixerInput(source);
        }
        /// <summary>
        /// Removes a source from the mix; the argument must be the same instance that was
        /// registered.
        /// </summary>
        public void UnregisterFromMaster(ISampleProvider source)
        {
            masterMixer.RemoveMixerInput(source);
        }

        /// <summary>
        /// Does nothing if a live stream is already active. Otherwise it stops both decks and
        /// clears autoDjRunning before connecting, so if the connection fails, the method returns
        /// with the decks silent and liveStreamActive still false.
        /// </summary>
        void StartLiveStream(string url)
        {
            if (liveStreamActive) return;

            liveStream.ResetSilenceState();   // nieuwe live sessie

            player1.Stop();
            player2.Stop();
            autoDjRunning = false;

            bool connected = liveStream.Connect(url);
            if (!connected) return;

            liveStreamActive = true;

            // The stream is wrapped at unity gain so its level can be changed through liveVolume;
            // the wrapper, not liveStream itself, is what joins the mixer.
            liveVolume = new VolumeSampleProvider(liveStream)
            {
                Volume = 1.0f
            };

            RegisterToMaster(liveVolume);
        }

        /// <summary>
        /// Clears the live flag, removes the volume wrapper from the mix, disconnects, and then
        /// resumes playback through ExternalStart.
        /// </summary>
        void StopLiveStream()
        {
            liveStreamActive = false;

            if (liveVolume != null)
            {
                UnregisterFromMaster(liveVolume);
            }

            liveStream.Disconnect();
            ExternalStart();
        }

        /// <summary>
        /// Unlike StartLiveStream, it leaves the decks and autoDjRunning untouched and adds
        /// liveStream to the mixer directly. It returns false when no input object exists or the
        /// connection fails.
        /// </summary>
        bool ConnectLiveStream(string url)
        {
            if (liveStream == null) return false;

            bool connected = liveStream.Connect(url);

            if (!connected)
                return false;

            liveStreamActive = true;
            RegisterToMaster(liveStream);
            return true;
        }

        // =======================
        // FORM CLOSING
        // =======================

        protected override void OnFormClosing(FormClosingEventArgs e)
        {

            // State is saved before base.OnFormClosing raises the FormClosing event, so it is
            // written even if a handler then cancels the close.
            SaveState();

            base.OnFormClosing(e);
        }


        /// <summary>
        /// Dragging from the library offers Copy, so the track stays in the library list.
        /// </summary>
        private void LvTracks_ItemDrag(object sender,
    ItemDragEventArgs e)
        {
            DoDragDrop(
                e.Item,
                DragDropEffects.Copy);
        }

        /// <summary>
        /// Dragging inside the schedule offers Move, which is used for reordering.
        /// </summary>
        private void LvSchedule_ItemDrag(object sender,
            ItemDragEventArgs e)
        {
            DoDragDrop(
                e.Item,
                DragDropEffects.Move);
        }

        /// <summary>
        /// Drops are accepted only when the data is a ListViewItem, which covers drags from both
        /// list views; anything else is refused.
        /// </summary>
        private void LvSchedule_DragEnter(object sender,
            DragEventArgs e)
        {
            if (e.Data.GetDataPresent(
                    typeof(ListViewItem)))
                e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }
        #region ListViews
        /// <summary>
        /// A linear scan with an exact, case-sensitive comparison of file paths; a queue of n items
        /// costs n comparisons.
        /// </summary>
        private bool IsTrackAlreadyScheduled(Track track)
        {
            return scheduler.Any(t =>
                t.FilePath == track.FilePath);
        }

        /// <summary>
        /// A folder is blocked if it appears among the last MinDistance entries of recentFolders.
        /// With MinDistance 3 and history A,B,C,D (oldest first), the check sees D,C,B, so B is
        /// refused and A is allowed.
        /// </summary>
        private bool CanUseFolder(string folderName)
        {
            if (!folderRules.TryGetValue(folderName, out var rule))
                return true;

            if (rule.MinDistance <= 0)
                return true;

            var recent = recentFolders
                .Reverse()
                .Take(rule.MinDistance);

            return !recent.Any(f => f == folderName);
        }

        /// <summary>
        /// True only during second 0 of minute 0. A caller that polls less than once a second can
        /// miss it, and one that polls several times within that second gets true more than once.
        /// </summary>
        private bool IsTopOfHour()
        {
            var now = DateTime.Now;
            return now.Minute == 0 && now.Second == 0;
        }


        /// <summary>
        /// BeginUpdate and EndUpdate suppress repainting while the list is rebuilt. Columns are
        /// title, artist, folder, and Tag keeps the Track itself for later lookup.
        /// </summary>
        private void FillTracksListView(IEnumerable<Track> tracks)
        {
            lvTracks.BeginUpdate();
            lvTracks.Items.Clear();

            foreach (var track in tracks)
            {
                var item = new ListViewItem(track.Title);
                item.SubItems.Add(track.Artist);
                item.SubItems.Add(track.FolderName);
                item.Tag = track;

                lvTracks.Items.Add(item);
            }

            lvTracks.EndUpdate();
        }

        /// <summary>
        /// A blank artist is always allowed. Otherwise the artist is compared case-insensitively
        /// against the last ArtistDistance entries, so "ABBA" blocks "abba", and a distance of 0
        /// checks nothing and allows every artist.
        /// </summary>
        private bool CanUseArtist(string artist)
        {
            if (string.IsNullOrWhiteSpace(artist))
                return true;

            var recent = recentArtists
                .Reverse()
                .Take(ArtistDistance);

            return !recent.Any(a =>
                a.Equals(artist, StringComparison.OrdinalIgnoreCase));
        }
        #endregion ListViews
        #region TranslationComponents

        /// <summary>
        /// Returns the text unchanged unless Dutch is selected. With Dutch selected, it looks up
        /// the exact, case-sensitive English text and falls back to the input when no entry exists.
        /// </summary>
        private string T(string englishText, string key)
        {
            if (!rbDutch.Checked)
                return englishText;

            if (_nlTexts.TryGetValue(englishText, out string dutch))
                return dutch;

            return englishText;
        }


        /// <summary>
        /// Lets callers outside the form read the current language choice.
        /// </summary>
        public bool IsDutch => rbDutch.Checked;

        /// <summary>
        /// Walks the whole control tree depth-first and rewrites each non-empty Text in place
        /// through T; controls with empty text are skipped, but their children are still visited.
        /// </summary>
        private void TranslateControlRecursive(Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                if (!string.IsNullOrWhiteSpace(ctrl.Text))
                {
                    ctrl.Text = T(ctrl.Text, ctrl.Text);
                }

                if (ctrl.HasChildren)
                    TranslateControlRecursive(ctrl);
            }
        }
        #endregion TranslationComponents

        #region Controls
        /// <summary>
        /// Designer-created controls; the Settings tab controls below are read live by the
        /// properties FadeTimeMs, JingleInterval, ArtistDistance and the others.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button BtnAddFiles;
        private Button BtnRemoveSelected;
        private Button BtnStartAutoDJ;
        private Button BtnStop;
        private Button BtnNextTrack;
        private Button BtnUpdateSchedule;
        private Panel panelPlayer1;
        private Panel panelPlayer2;
        private Label lblPlayer1Track;
        private Label lblPlayer2Track;
        private ProgressBar pbPlayer1;
        private ProgressBar pbPlayer2;
        private Label lblPlayer1Time;
        private Label lblPlayer2Time;
        private TextBox txtSearch;
        private Button btnSearch;
        private Button BtnRefreshFiles;
        private Button BtnRemoveFromScheduler;
        private Label lblPlaylistCount;
        private Label lblSchedulerCount;
        private Label lblStatus;
        private CheckBox chkFolder;
        private CheckBox chkArtist;
        private Button button2;
        private Button Stplive;
        /// <summary>
        /// Repainted every 30 ms by vuTimer through PanelVuLeft_Paint.
        /// </summary>
        private Panel panelVuLeft;
        private Panel panelVuRight;
        private Panel panelClipLeft;
        private Panel panelClipRight;
        private TableLayoutPanel tableLayoutPanel1;
        private ListView lvSchedule;
        private ListView lvTracks;
        private Panel panel1;
        private Label label8;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private GroupBox groupBox7;
        private GroupBox groupBox9;
        private GroupBox groupBox8;
        private GroupBox groupBox10;
        private GroupBox groupBox12;
        private PictureBox pictureBox1;
        private TabPage tabPlanner;
        private Button btnStartPlanner;
        private Label lblPlannerStatus;
        private Label txtOutputMap;
        private Button btnSelectOutputFolder;
        private GroupBox groupBox15;
        private GroupBox groupBox14;
        private Label lblReclameFolder;
        private Button btnSelectReclameFolder;
        private ListBox lstReclameFiles;
        private GroupBox groupBox16;
        private DateTimePicker dtTotDatum;
        private DateTimePicker dtVanDatum;
        private Label label13;
        private Label label12;
        private CheckBox chkSlimAanvullen;
        private Label label15;
        private Label label14;
        private NumericUpDown numReclameNa;
        private NumericUpDown numReclameVoor;
        private GroupBox Planner;
        private Label label16;
        private NumericUpDown numMaxPerDag;
        private CheckBox chkZondag;
        private CheckBox chkZaterdag;
        private CheckBox chkVrijdag;
        private CheckBox chkDonderdag;
        private CheckBox chkWoensdag;
        private CheckBox chkDinsdag;
        private CheckBox chkMaandag;
        private CheckedListBox clbUren;
        private Button btnVerwijderItem;
        private Label txtNieuwsMap;
        private Button btnNieuwsMap;
        private GroupBox groupBox17;
        private ListBox lstUurBlok;
        private GroupBox groupBox18;
        private TextBox txtEindJingle;
        private TextBox txtNaNieuwsJingle;
        private TextBox txtVoorNieuwsJingle;
        private TextBox txtBeginJingle;
        private Button btnEindJingle;
        private Button btnNaNieuwsJingle;
        private Button btnVoorNieuwsJingle;
        private Button btnBeginJingle;
        private CheckBox chkEindJingle;
        private CheckBox chkNaNieuwsJingle;
        private CheckBox chkVoorNieuwsJingle;
        private CheckBox chkBeginJingle;
        private TabPage tabPage2;
        private GroupBox groupBox13;
        private RadioButton rbEnglish;
        /// <summary>
        /// Its Checked state decides what T returns and what IsDutch reports.
        /// </summary>
        private RadioButton rbDutch;
        private GroupBox groupBox11;
        /// <summary>
        /// Edits are committed through the dirty-state handler, so CellValueChanged can update
        /// folder rules.
        /// </summary>
        private DataGridView dgvFolderRules;
        private Button btnRemoveFolder;
        private GroupBox groupBox6;
        private Label label5;
        private NumericUpDown nudAutoSaveMinutes;
        private GroupBox groupBox5;
        /// <summary>
        /// Its SelectedIndexChanged handler is attached in the constructor before LoadAudioDevices
        /// fills it.
        /// </summary>
        private ComboBox cmbAudioDevice;
        private GroupBox groupBox4;
        private Label label11;
        private CheckBox chkLiveNewsEnabled;
        private CheckBox chkNewsEnabled;
        private Label label6;
        private Label label10;
        private GroupBox groupBox3;
        private Label lblFadeTime;
        private Label label2;
        private Label label1;
        /// <summary>
        /// Read as whole seconds by FadeTimeMs.
        /// </summary>
        private NumericUpDown nudFadeTime;
        private NumericUpDown nudLimiterBoost;
        private NumericUpDown nudLimiterMax;
        private Label label7;
        private NumericUpDown nudArtistDistance;
        private NumericUpDown nudMinIntervalHours;
        private Label lblMinInterval;
        private GroupBox groupBox2;
        private Label lblJingleFade;
        private NumericUpDown nudJingleInterval;
        private Label label3;
        private NumericUpDown nudJingleFade;
        private Label label4;
        private Label label9;
        private NumericUpDown nudJingleLimiterBoost;
        private NumericUpDown nudJingleLimiterMax;
        private Label lblJingleInterval;
        private GroupBox groupBox1;
        private Button btnAdvertisement;
        private Button btnOutputSettings;
        private Button button1;
        /// <summary>
        /// Redrawn by the local fade-graph timer every 30 ms.
        /// </summary>
        private DoubleBufferedPanel panelFadeGraph;
        /// <summary>
        /// Its value is converted into silenceThresholdLinear, once directly in the constructor and
        /// again on each change.
        /// </summary>
        private NumericUpDown numericSilenceDb;
        private Label DBlabel;
        #endregion Controls
    }
}
