/*
 * Applies a five-band equalizer in place to interleaved stereo float buffers, with bands at 120,
 * 400, 1000, 3000 and 8000 Hz. Gains are set as linear factors and converted to decibels at the
 * start of each ProcessBuffer call. Each channel then passes through all five bands in series.
 */
namespace RadioAutomation.Audio;

public class MasterEqualizer
{
    /// <summary>
    /// Each band has separate instances for the left and right channels, so the two channels never
    /// share a filter object.
    /// </summary>
    private readonly BiquadBand bassL, bassR;
    private readonly BiquadBand lowMidL, lowMidR;
    private readonly BiquadBand midL, midR;
    private readonly BiquadBand highMidL, highMidR;
    private readonly BiquadBand highL, highR;

    public float BassGain { get; set; } = 1.0f;
    public float LowMidGain { get; set; } = 1.0f;
    public float MidGain { get; set; } = 1.0f;
    public float HighMidGain { get; set; } = 1.0f;
    public float HighGain { get; set; } = 1.0f;

    /// <summary>
    /// NaN never equals a number, so the first ProcessBuffer call always pushes gains to every
    /// band.
    /// </summary>
    private float lastBassDb = float.NaN, lastLowMidDb = float.NaN, lastMidDb = float.NaN, lastHighMidDb = float.NaN, lastHighDb = float.NaN;

    public MasterEqualizer()
    {
        bassL = CreateBand(120); bassR = CreateBand(120);
        lowMidL = CreateBand(400); lowMidR = CreateBand(400);
        midL = CreateBand(1000); midR = CreateBand(1000);
        highMidL = CreateBand(3000); highMidR = CreateBand(3000);
        highL = CreateBand(8000); highR = CreateBand(8000);
    }

    /// <summary>
    /// The sample rate is fixed at 44100 whatever the format of the buffer.
    /// </summary>
    private static BiquadBand CreateBand(float freq)
    {
        return new BiquadBand
        {
            Frequency = freq,
            SampleRate = 44100,
            GainDb = 0 
        };
    }

    public void ProcessBuffer(float[] buffer, int offset, int count)
    {
        // Update filter gains if changed (flat = 1.0 linear = 0 dB, avoid log 0)
        UpdateGain(BassGain, ref lastBassDb, bassL, bassR);
        UpdateGain(LowMidGain, ref lastLowMidDb, lowMidL, lowMidR);
        UpdateGain(MidGain, ref lastMidDb, midL, midR);
        UpdateGain(HighMidGain, ref lastHighMidDb, highMidL, highMidR);
        UpdateGain(HighGain, ref lastHighDb, highL, highR);

        // Steps over left/right pairs, so count must be even and the buffer must hold interleaved
        // stereo.
        for (int n = 0; n < count; n += 2)
        {
            int i = offset + n;
            float l = buffer[i];
            float r = buffer[i + 1];

            // Seriële verwerking: Bass -> LowMid -> Mid -> HighMid -> High
            l = bassL.Process(l);
            l = lowMidL.Process(l);
            l = midL.Process(l);
            l = highMidL.Process(l);
            l = highL.Process(l);

            r = bassR.Process(r);
            r = lowMidR.Process(r);
            r = midR.Process(r);
            r = highMidR.Process(r);
            r = highR.Process(r);

            buffer[i] = l;
            buffer[i + 1] = r;
        }
    }

    private static void UpdateGain(float linearGain, ref float lastDb, BiquadBand left, BiquadBand right)
    {
        // The clamp avoids taking the log of zero: a gain of 0 becomes 0.0001, which is -80 dB,
        // while 1.0 gives 0 dB and 2.0 gives about 6.02 dB.
        float g = Math.Max(0.0001f, linearGain);
        float db = 20f * (float)Math.Log10(g);
        // The bands are updated only when the decibel value changes.
        if (db != lastDb)
        {
            left.GainDb = db;
            right.GainDb = db;
            lastDb = db;
        }
    }
}
