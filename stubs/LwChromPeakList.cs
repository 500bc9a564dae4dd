// Stands in for the lightweight chromatogram peak list of the outside raw-data access library.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An ordered list of lightweight chromatogram peaks.
    /// </summary>
    [Serializable]
    public class LwChromPeakList : LwPeakList<ILwChromPeak>, ILwChromPeakList
    {
    }
}
