/*
 * One peaking band of the master equalizer, centred on Frequency. GainDb may change while audio
 * runs: the coefficients are recalculated and the filter keeps its running state, so no click.
 */
using NAudio.Dsp;

namespace RadioAutomation.Audio
{
    public class BiquadBand
    {
        private const float Q = 1.0f;
        private BiQuadFilter filter;
        private float gainDb;

        public float Frequency { get; set; }
        public float SampleRate { get; set; }

        public float GainDb
        {
            get => gainDb;
            set
            {
                gainDb = value;
                filter?.SetPeakingEq(SampleRate, Frequency, Q, value);
            }
        }

        public float Process(float input)
        {
            filter ??= BiQuadFilter.PeakingEQ(SampleRate, Frequency, Q, gainDb);
            return filter.Transform(input);
        }
    }
}
