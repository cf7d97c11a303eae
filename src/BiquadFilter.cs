/*
 * The same one-sample second-order filter as Biquad, with low and high shelf setters; each setter
 * overwrites all five coefficients but keeps z1 and z2, so changing settings mid-stream keeps the
 * filter's history.
 */
using System;

public class BiquadFilter
{
    private float a0, a1, a2, b1, b2;
    private float z1, z2;

    public BiquadFilter()
    {
        a0 = 1f;
        a1 = a2 = 0f;
        b1 = b2 = 0f;
        z1 = z2 = 0f;
    }

    /// <summary>
    /// b1 and b2 are subtracted, so they hold the denominator coefficients after division by norm.
    /// </summary>
    public float Process(float input)
    {
        float output = input * a0 + z1;
        z1 = input * a1 + z2 - b1 * output;
        z2 = input * a2 - b2 * output;
        return output;
    }

    public void SetLowShelf(float sampleRate, float freq, float gainDb)
    {
        float A = (float)Math.Pow(10, gainDb / 40.0);
        // Normalised angular frequency, e.g. 1000 Hz at a 48000 Hz sample rate gives about 0.131
        // rad; a sampleRate of zero makes it infinite and every coefficient NaN.
        float omega = 2 * (float)Math.PI * freq / sampleRate;
        float cos_omega = (float)Math.Cos(omega);
        float sin_omega = (float)Math.Sin(omega);
        float alpha = (float)Math.Sqrt(A);

        a0 = A * ((A + 1) - (A - 1) * cos_omega + 2 * alpha * sin_omega);
        a1 = 2 * A * ((A - 1) - (A + 1) * cos_omega);
        a2 = A * ((A + 1) - (A - 1) * cos_omega - 2 * alpha * sin_omega);
        // norm is the denominator's leading term; dividing all five coefficients by it leaves the
        // recursion in Process with an implied leading 1.
        float norm = (A + 1) + (A - 1) * cos_omega + 2 * alpha * sin_omega;
        a0 /= norm;
        a1 /= norm;
        a2 /= norm;

        b1 = -2 * ((A - 1) + (A + 1) * cos_omega);
        b2 = (A + 1) + (A - 1) * cos_omega - 2 * alpha * sin_omega;
        b1 /= norm;
        b2 /= norm;
    }

    public void SetHighShelf(float sampleRate, float freq, float gainDb)
    {
        float A = (float)Math.Pow(10, gainDb / 40.0);
        float omega = 2 * (float)Math.PI * freq / sampleRate;
        float cos_omega = (float)Math.Cos(omega);
        float sin_omega = (float)Math.Sin(omega);
        float alpha = (float)Math.Sqrt(A);

        a0 = A * ((A + 1) + (A - 1) * cos_omega + 2 * alpha * sin_omega);
        a1 = -2 * A * ((A - 1) + (A + 1) * cos_omega);
        a2 = A * ((A + 1) + (A - 1) * cos_omega - 2 * alpha * sin_omega);
        float norm = (A + 1) - (A - 1) * cos_omega + 2 * alpha * sin_omega;
        a0 /= norm;
        a1 /= norm;
        a2 /= norm;

        b1 = 2 * ((A - 1) - (A + 1) * cos_omega);
        // As in the low shelf, gainDb 0 gives A of 1 and matching numerator and denominator, so
        // the filter passes samples unchanged.
        b2 = (A + 1) - (A - 1) * cos_omega - 2 * alpha * sin_omega;
        b1 /= norm;
        b2 /= norm;
    }
}
