/*
 * A second-order filter run one sample at a time: a setter fills five coefficients, then Process
 * carries two state values between calls, so one instance serves one continuous stream.
 */
using System;

public class Biquad
{
    private float a0, a1, a2, b1, b2;
    private float z1, z2;

    public Biquad()
    {
        a0 = 1f;
        a1 = a2 = b1 = b2 = 0f;
        z1 = z2 = 0f;
    }

    /// <summary>
    /// z1 is updated from the old z2 before z2 is overwritten; swapping these two lines would
    /// change every later output.
    /// </summary>
    public float Process(float input)
    {
        float output = input * a0 + z1;
        z1 = input * a1 + z2 - b1 * output;
        z2 = input * a2 - b2 * output;
        return output;
    }

    public void SetGainOnly(float gainDb)
    {
        // Decibels to amplitude ratio, e.g. 6 dB gives about 1.995; with all other coefficients
        // zero the filter is a plain multiplier.
        float A = (float)Math.Pow(10, gainDb / 20.0);
        a0 = A;
        a1 = a2 = b1 = b2 = 0f;
    }

    public void SetLowShelf(float sampleRate, float freq, float gainDb)
    {
        // Divided by 40, not 20, so A is the square root of the amplitude gain.
        float A = (float)Math.Pow(10, gainDb / 40f);
        float omega = 2f * (float)Math.PI * freq / sampleRate;
        float cosW = (float)Math.Cos(omega);
        float sinW = (float)Math.Sin(omega);
        float alpha = (float)Math.Sqrt(A);

        a0 = A * ((A + 1) - (A - 1) * cosW + 2 * alpha * sinW);
        a1 = 2 * A * ((A - 1) - (A + 1) * cosW);
        a2 = A * ((A + 1) - (A - 1) * cosW - 2 * alpha * sinW);
        b1 = -2 * ((A - 1) + (A + 1) * cosW);
        b2 = (A + 1) + (A - 1) * cosW - 2 * alpha * sinW;
        // With gainDb 0, A is 1 and the feedforward terms equal the feedback terms, so samples
        // pass unchanged.
        float norm = (A + 1) + (A - 1) * cosW + 2 * alpha * sinW;

        a0 /= norm;
        a1 /= norm;
        a2 /= norm;
        b1 /= norm;
        b2 /= norm;
    }
}
