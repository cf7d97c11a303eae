/*
 * Main window logic for jingle selection, audio clean-up, the hourly planner and the crossfade
 * display. Every jingle checkbox change or file choice writes all four paths and their flags to
 * the database together, so the stored set always matches the form. TrimSilence and NormalizeToDb
 * each read their source to the end into memory, change the samples, and return them in a new
 * BufferedSampleProvider. ControleerPlannerMoment starts a block build at most once per hour at
 * minute 58 and records the hour before working. The fade graph and the silence threshold handler
 * turn UI values into drawing coordinates and a linear amplitude.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace RadioAutomation;

public partial class MainForm : Form
{
    /// <summary>
    /// Disposes the designer-created components only when called from Dispose(), not from a
    /// finalizer, then lets the base form release its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void chkBeginJingle_CheckedChanged(object sender, EventArgs e)
    {
        // Sends all four paths and flags, not just this one, so one call replaces the whole stored
        // jingle set.
        database.UpdateJingles(
            txtBeginJingle.Text, chkBeginJingle.Checked,
            txtVoorNieuwsJingle.Text, chkVoorNieuwsJingle.Checked,
            txtNaNieuwsJingle.Text, chkNaNieuwsJingle.Checked,
            txtEindJingle.Text, chkEindJingle.Checked);
    }

    private void chkVoorNieuwsJingle_CheckedChanged(object sender, EventArgs e)
    {
        database.UpdateJingles(
            txtBeginJingle.Text, chkBeginJingle.Checked,
            txtVoorNieuwsJingle.Text, chkVoorNieuwsJingle.Checked,
            txtNaNieuwsJingle.Text, chkNaNieuwsJingle.Checked,
            txtEindJingle.Text, chkEindJingle.Checked);
    }

    private void chkNaNieuwsJingle_CheckedChanged(object sender, EventArgs e)
    {
        database.UpdateJingles(
            txtBeginJingle.Text, chkBeginJingle.Checked,
            txtVoorNieuwsJingle.Text, chkVoorNieuwsJingle.Checked,
            txtNaNieuwsJingle.Text, chkNaNieuwsJingle.Checked,
            txtEindJingle.Text, chkEindJingle.Checked);
    }

    private void chkEindJingle_CheckedChanged(object sender, EventArgs e)
    {
        database.UpdateJingles(
            txtBeginJingle.Text, chkBeginJingle.Checked,
            txtVoorNieuwsJingle.Text, chkVoorNieuwsJingle.Checked,
            txtNaNieuwsJingle.Text, chkNaNieuwsJingle.Checked,
            txtEindJingle.Text, chkEindJingle.Checked);
    }

    /// <summary>
    /// Shared by the four browse buttons. The database is updated only when the dialog returns OK,
    /// so Cancel leaves both the textbox and the stored settings unchanged.
    /// </summary>
    private void KiesJingle(TextBox targetTextBox)
    {
        using (OpenFileDialog dlg = new OpenFileDialog())
        {
            dlg.Filter = "Audio|*.mp3;*.wav;*.wma;*.flac;*.mpeg";

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                targetTextBox.Text = dlg.FileName;

                database.UpdateJingles(
                    txtBeginJingle.Text, chkBeginJingle.Checked,
                    txtVoorNieuwsJingle.Text, chkVoorNieuwsJingle.Checked,
                    txtNaNieuwsJingle.Text, chkNaNieuwsJingle.Checked,
                    txtEindJingle.Text, chkEindJingle.Checked);
            }
                    
        }
    }

    private void btnBeginJingle_Click(object sender, EventArgs e)
    {
        KiesJingle(txtBeginJingle);
    }

    private void btnVoorNieuwsJingle_Click(object sender, EventArgs e)
    {
        KiesJingle(txtVoorNieuwsJingle);
    }

    private void btnNaNieuwsJingle_Click(object sender, EventArgs e)
    {
        KiesJingle(txtNaNieuwsJingle);
    }

    private void btnEindJingle_Click(object sender, EventArgs e)
    {
        KiesJingle(txtEindJingle);
    }

    /// <summary>
    /// Cuts leading and trailing silence measured in windows of 20 ms (sampleRate/50 frames of
    /// all channels). At 44100 Hz stereo a window is 1764 samples, and the default 300 ms needs
    /// 300/20 = 15 consecutive quiet windows before any cut is made.
    /// </summary>
    private ISampleProvider TrimSilence(
    ISampleProvider source,
    float dbThreshold = -35f,
    int silenceMs = 300)
    {
        var samples = new List<float>();

        float[] temp = new float[8192];
        int read;

        // Lees alles in
        while ((read = source.Read(temp, 0, temp.Length)) > 0)
        {
            for (int i = 0; i < read; i++)
            {
                samples.Add(temp[i]);
            }
        }

        // An empty source gives an empty provider in the same format, so callers always get a
        // valid ISampleProvider.
        if (samples.Count == 0)
        {
            return new BufferedSampleProvider(
                Array.Empty<float>(),
                source.WaveFormat);
        }

        int sampleRate = source.WaveFormat.SampleRate;
        int channels = source.WaveFormat.Channels;

        int windowSize = sampleRate / 50 * channels;
        int requiredSilence = silenceMs / 20;

        // Integer division drops any tail shorter than one window, so those last samples are never
        // scanned.
        int totalFrames = samples.Count / windowSize;

        int start = 0;
        int end = samples.Count - 1;

        int silentCounter;

        // -------------------------
        // START zoeken
        // -------------------------

        silentCounter = 0;

        for (int frame = 0; frame < totalFrames; frame++)
        {
            float sum = 0f;

            for (int i = 0; i < windowSize; i++)
            {
                float s = samples[(frame * windowSize) + i];
                sum += s * s;
            }

            float rms = (float)Math.Sqrt(sum / windowSize);

            // The tiny offset keeps Log10 away from zero on digital silence and gives a floor of
            // about -200 dB instead of negative infinity.
            float db = 20f * (float)Math.Log10(rms + 0.0000000001f);

            if (db < dbThreshold)
            {
                silentCounter++;
            }
            else
            {
                silentCounter = 0;
            }

            // Once 15 quiet windows are counted, start follows each further quiet window. The
            // first loud window resets the counter and stops the scan. Example: 20 quiet windows
            // then sound moves start to 19*1764 = 33516. A quiet run shorter than 15 windows leaves
            // start at 0.
            if (silentCounter >= requiredSilence)
            {
                start = frame * windowSize;
            }
            else if (silentCounter == 0)
            {
                break;
            }
        }

        // -------------------------
        // END zoeken
        // -------------------------

        silentCounter = 0;

        // Mirrors the start scan from the last whole window backwards. end lands on the first
        // sample of the earliest window in a trailing quiet run of at least 15 windows.
        for (int frame = totalFrames - 1; frame >= 0; frame--)
        {
            float sum = 0f;

            for (int i = 0; i < windowSize; i++)
            {
                float s = samples[(frame * windowSize) + i];
                sum += s * s;
            }

            float rms = (float)Math.Sqrt(sum / windowSize);
            float db = 20f * (float)Math.Log10(rms + 0.0000000001f);

            if (db < dbThreshold)
            {
                silentCounter++;
            }
            else
            {
                silentCounter = 0;
            }

            if (silentCounter >= requiredSilence)
            {
                end = frame * windowSize;
            }
            else if (silentCounter == 0)
            {
                break;
            }
        }

        // Audio that is quiet all the way through drives start to the last window and end to the
        // first. This case returns empty audio instead of a negative Take count.
        if (end <= start)
        {
            return new BufferedSampleProvider(
                Array.Empty<float>(),
                source.WaveFormat);
        }

        var trimmed = samples
            .Skip(start)
            .Take(end - start)
            .ToArray();

        return new BufferedSampleProvider(
            trimmed,
            source.WaveFormat);
    }

    /// <summary>
    /// Scales the whole clip by one gain so its overall RMS level lands on targetDb, or lower
    /// where that gain would take the loudest sample past full scale. The gain is not adjusted
    /// per section.
    /// </summary>
    private ISampleProvider NormalizeToDb(
    ISampleProvider source,
    float targetDb = -16f)
    {
        var allSamples = new List<float>();

        float[] temp = new float[8192];
        int read;

        // Alles inlezen
        while ((read = source.Read(temp, 0, temp.Length)) > 0)
        {
            for (int i = 0; i < read; i++)
            {
                allSamples.Add(temp[i]);
            }
        }

        if (allSamples.Count == 0)
        {
            return new BufferedSampleProvider(
                Array.Empty<float>(),
                source.WaveFormat);
        }

        // Bereken RMS
        double sum = 0;

        foreach (float s in allSamples)
        {
            sum += s * s;
        }

        // Example: an RMS of 0.05 is about -26 dB, so with the -16 dB target gainDb is 10 and
        // gainLinear is about 3.16.
        double rms = Math.Sqrt(sum / allSamples.Count);

        // Huidige loudness
        float currentDb =
            20f * (float)Math.Log10(rms + 0.0000000001f);

        // Verschil naar target
        float gainDb = targetDb - currentDb;

        // dB -> lineair, no more than brings the loudest sample to full scale, so the clip is
        // never pushed into clipping.
        float gainLinear =
            (float)Math.Pow(10, gainDb / 20f);
        gainLinear = Math.Min(gainLinear, 1f / allSamples.Max(s => Math.Abs(s)));

        // Gain toepassen
        for (int i = 0; i < allSamples.Count; i++)
        {
            allSamples[i] *= gainLinear;
        }

        return new BufferedSampleProvider(
            allSamples.ToArray(),
            source.WaveFormat);
    }

    private void UpdatePlannerButton(bool enabled)
    {
        btnStartPlanner.Text = T("Planner", "Planner");

        if (enabled)
        {
            btnStartPlanner.BackColor = Color.Green;
            btnStartPlanner.ForeColor = Color.White;
            lblPlannerStatus.Text = T("Planner on", "Planner On");
        }
        else
        {
            btnStartPlanner.BackColor = Color.DarkRed;
            btnStartPlanner.ForeColor = Color.White;
            lblPlannerStatus.Text = T("Planner off", "Planner Off");
        }
    }

    /// <summary>
    /// Called repeatedly, and it acts only when the planner is enabled, the minute is 58, and this
    /// hour has not been handled yet.
    /// </summary>
    private async void ControleerPlannerMoment()
    {
        if (!database.GetPlannerEnabled())
            return;

        var now = DateTime.Now;

                if (now.Minute != 58)
            return;

        if (laatsteGeplandeUur == now.Hour)
            return;

        // The hour is recorded before the work starts. A later call in the same minute returns at
        // once, and a failed run is not retried until the next hour's minute 58.
        laatsteGeplandeUur = now.Hour;

        try
        {
            // GenereerUurBlok runs on the UI thread. Only the file rendering is moved to the
            // thread pool, and its error text comes back through the captured fout.
            GenereerUurBlok();

            string fout = "";
            bool okMp3 = await Task.Run(
                () => MaakUurBlokMp3(out fout));

            if (!okMp3)
            {
                Logger.Log("Info", "Planner fout: " + fout);
            }
        }
        catch (Exception ex)
        {
            // This is an async void method, so catching here keeps a failure from escaping to the
            // message loop. The failure is only logged.
            Logger.Log("Info", "Planner crash voorkomen: " + ex.Message);
        }
    }

    private void label17_Click(object sender, EventArgs e)
    {

    }

    private void panelFadeGraph_Paint(object sender, PaintEventArgs e)
    {
        var g = e.Graphics;

        // With no active player nothing is drawn.
        if (activePlayer == null) return;

        float actiefProgress = activePlayer?.FadeProgress ?? 0f;
        float idleProgress = idlePlayer?.FadeProgress ?? 0f;

        int w = panelFadeGraph.Width;
        int h = panelFadeGraph.Height;

        // Actieve speler stijgt (fade in)
        using (var pen = new Pen(Color.Lime, 2))
        {
            // Draws a quarter sine rising from 0 to full height across the panel width. y is
            // subtracted from h because GDI+ y grows downward.
            for (int i = 0; i < w - 1; i++)
            {
                float x1 = (float)i / w;
                float x2 = (float)(i + 1) / w;
                float y1 = (float)Math.Sin(x1 * Math.PI * 0.5);
                float y2 = (float)Math.Sin(x2 * Math.PI * 0.5);
                g.DrawLine(pen, i, h - y1 * h, i + 1, h - y2 * h);
            }
        }

        // Idle speler daalt (fade out)
        using (var pen = new Pen(Color.Cyan, 2))
        {
            for (int i = 0; i < w - 1; i++)
            {
                float x1 = (float)i / w;
                float x2 = (float)(i + 1) / w;
                // The cosine quarter is the mirror image, falling as the sine rises. The two
                // curves cross at half height near the middle.
                float y1 = (float)Math.Cos(x1 * Math.PI * 0.5);
                float y2 = (float)Math.Cos(x2 * Math.PI * 0.5);
                g.DrawLine(pen, i, h - y1 * h, i + 1, h - y2 * h);
            }
        }

        // Huidige positie als lijn
        using (var pen = new Pen(Color.Red, 2))
        {
            int xPos = (int)(actiefProgress * w);
            g.DrawLine(pen, xPos, 0, xPos, h);
        }

        using (var pen = new Pen(Color.Orange, 2))
        {
            // The idle marker runs from right to left as its progress grows, so the two markers
            // move towards each other during a crossfade.
            int xPos = (int)((1.0f - idleProgress) * w);
            g.DrawLine(pen, xPos, 0, xPos, h);
        }
    }

    private void numericSilenceDb_ValueChanged(object sender, EventArgs e)
    {
        float silenceDb = (float)numericSilenceDb.Value;
        // Converts dB to linear amplitude for the silenceThresholdLinear field. Example: -40 dB
        // gives 10^(-2) = 0.01.
        silenceThresholdLinear = (float)Math.Pow(10.0, silenceDb / 20f);
    }
}
