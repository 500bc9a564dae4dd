// Stands in for the peak quality bits of the outside MS/MS integrator.
using System;

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// The quality bits the integrator sets on a peak.
    /// </summary>
    [Flags]
    public enum quality_bits
    {
        approx_valley_speak = 1,
        no_slope_valley_speak = 2,
        minor_valley_speak = 4,
        major_valley_speak = 8,
        signal_0_speak = 16,
        fix_merge_effects = 32,
        probably_rest_of_a_merge = 64,
        sharp_speak = 128,
        ms_grad = 256
    }
}
