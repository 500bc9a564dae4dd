using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The parts of a library record to update.
    /// </summary>
    [Flags]
    public enum SendToPCDLUpdateOptions
    {
        SummaryInformation = 1,
        SpectraRecord = 2,
        Hits = 4
    }
}
