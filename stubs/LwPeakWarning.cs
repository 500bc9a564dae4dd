// Stands in for the peak warnings of the outside lightweight data types.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The warnings of a lightweight peak.
    /// </summary>
    [Flags]
    public enum LwPeakWarning
    {
        // The order of the spellings of one value decides which of them ToString gives.
        None = 0,
        kSaturated = Saturation,
        Saturation = 1,
        PeakTruncated = 2,
        TruncatedBaselineStart = 4
    }
}
