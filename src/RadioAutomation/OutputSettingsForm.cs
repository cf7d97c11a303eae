/*
 * The window of the "Audio" button. Bind fills the controls from the master processor, and from
 * then on every change is applied to that processor at once, so the output changes while the
 * user turns a knob. The live stream address is only kept here: MainForm hands it in and reads it
 * back when the window closes. Equalizer bands are shown in dB and converted with MainForm's
 * DbToGain and GainToDb; the AGC target is shown in percent and its speed in steps of 0.002.
 */
using RadioAutomation.Audio;

namespace RadioAutomation
{
    public partial class OutputSettingsForm : Form
    {
        private MasterOutputProcessor processor;

        /// <summary>
        /// True while Bind fills the controls, so their change handlers do not write back.
        /// </summary>
        private bool binding;

        private bool IsDutch => MainForm.Instance != null && MainForm.Instance.IsDutch;

        private readonly Dictionary<string, string> _nlTexts = new()
        {
            ["LiveStreamUrl"] = "Live stream URL",
            ["Volume"] = "Hoofdvolume (%)",
            ["Limiter"] = "Limiter",
            ["LimiterThreshold"] = "Limiter drempel (%)",
            ["LimiterGain"] = "Extra versterking (dB)",
            ["DeEsser"] = "De-esser",
            ["DeEsserThreshold"] = "De-esser drempel (%)",
            ["DeEsserReduction"] = "Demping (%)",
            ["AgcTarget"] = "AGC doelniveau (%)",
            ["AgcSpeed"] = "AGC snelheid"
        };

        public OutputSettingsForm()
        {
            InitializeComponent();
            ApplyLanguage();
        }

        public string LiveStreamUrl
        {
            get => txtLiveStreamUrl.Text.Trim();
            set => txtLiveStreamUrl.Text = value ?? "";
        }

        public void Bind(MasterOutputProcessor masterProcessor)
        {
            processor = masterProcessor;
            binding = true;
            try
            {
                nudVolume.Value = Percent(processor.MasterVolume, nudVolume);
                chkLimiter.Checked = processor.LimiterEnabled;
                nudLimiterThreshold.Value = Percent(processor.LimiterThreshold, nudLimiterThreshold);
                nudLimiterGain.Value = Db(processor.LimiterMakeUpGain, nudLimiterGain);
                chkDeEsser.Checked = processor.DeEsser.Enabled;
                nudDeEsserThreshold.Value = Percent(processor.DeEsser.Threshold, nudDeEsserThreshold);
                nudDeEsserReduction.Value = Percent(processor.DeEsser.Reduction, nudDeEsserReduction);

                nudEqBass.Value = Db(processor.Equalizer.BassGain, nudEqBass);
                nudEqLowMid.Value = Db(processor.Equalizer.LowMidGain, nudEqLowMid);
                nudEqMid.Value = Db(processor.Equalizer.MidGain, nudEqMid);
                nudEqHighMid.Value = Db(processor.Equalizer.HighMidGain, nudEqHighMid);
                nudEqHigh.Value = Db(processor.Equalizer.HighGain, nudEqHigh);

                chkAgc.Checked = processor.Agc.Enabled;
                nudAgcTarget.Value = Percent(processor.Agc.TargetLevel, nudAgcTarget);
                nudAgcSpeed.Value = Math.Clamp((decimal)Math.Round(processor.Agc.AdaptSpeed / 0.002f), nudAgcSpeed.Minimum, nudAgcSpeed.Maximum);
            }
            finally
            {
                binding = false;
            }
        }

        private void Setting_Changed(object sender, EventArgs e)
        {
            if (binding || processor == null)
                return;

            processor.MasterVolume = (float)nudVolume.Value / 100f;
            processor.LimiterEnabled = chkLimiter.Checked;
            processor.LimiterThreshold = (float)nudLimiterThreshold.Value / 100f;
            processor.LimiterMakeUpGain = MainForm.DbToGain((int)nudLimiterGain.Value);
            processor.DeEsser.Enabled = chkDeEsser.Checked;
            processor.DeEsser.Threshold = (float)nudDeEsserThreshold.Value / 100f;
            processor.DeEsser.Reduction = (float)nudDeEsserReduction.Value / 100f;

            processor.Equalizer.BassGain = MainForm.DbToGain((int)nudEqBass.Value);
            processor.Equalizer.LowMidGain = MainForm.DbToGain((int)nudEqLowMid.Value);
            processor.Equalizer.MidGain = MainForm.DbToGain((int)nudEqMid.Value);
            processor.Equalizer.HighMidGain = MainForm.DbToGain((int)nudEqHighMid.Value);
            processor.Equalizer.HighGain = MainForm.DbToGain((int)nudEqHigh.Value);

            processor.Agc.Enabled = chkAgc.Checked;
            processor.Agc.TargetLevel = (float)nudAgcTarget.Value / 100f;
            processor.Agc.AdaptSpeed = (float)nudAgcSpeed.Value * 0.002f;
        }

        /// <summary>
        /// The processor's value in whole dB or percent, kept inside the control's range.
        /// </summary>
        private static decimal Db(float gain, NumericUpDown nud)
            => Math.Clamp(MainForm.GainToDb(Math.Max(gain, 0.0001f)), nud.Minimum, nud.Maximum);

        private static decimal Percent(float fraction, NumericUpDown nud)
            => Math.Clamp((decimal)Math.Round(fraction * 100), nud.Minimum, nud.Maximum);

        private string T(string en, string key)
        {
            return IsDutch && _nlTexts.TryGetValue(key, out string nl) ? nl : en;
        }

        private void ApplyLanguage()
        {
            lblLiveStreamUrl.Text = T("Live stream URL", "LiveStreamUrl");
            lblVolume.Text = T("Master volume (%)", "Volume");
            chkLimiter.Text = T("Limiter", "Limiter");
            lblLimiterThreshold.Text = T("Limiter threshold (%)", "LimiterThreshold");
            lblLimiterGain.Text = T("Make-up gain (dB)", "LimiterGain");
            chkDeEsser.Text = T("De-esser", "DeEsser");
            lblDeEsserThreshold.Text = T("De-esser threshold (%)", "DeEsserThreshold");
            lblDeEsserReduction.Text = T("Reduction (%)", "DeEsserReduction");
            lblAgcTarget.Text = T("AGC target (%)", "AgcTarget");
            lblAgcSpeed.Text = T("AGC speed", "AgcSpeed");
        }
    }
}
