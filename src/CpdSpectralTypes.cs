using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kinds of spectra a compound has.
    /// </summary>
    [Flags]
    public enum CpdSpectralTypes
    {
        // The order of the spellings of one value decides which of them ToString gives.
        MassSpec = Ms,
        MsOnly = Ms,
        Ms = 1,
        FragmentationSpec = MsMs,
        MsMs = 2
    }
}
