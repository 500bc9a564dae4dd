// Stands in for the lightweight chromatogram peak list of the outside raw-data access library.
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An ordered list of lightweight chromatogram peaks.
    /// </summary>
    public interface ILwChromPeakList
    {
        /// <summary>The peaks, in list order.</summary>
        List<ILwChromPeak> Peaks { get; }

        /// <summary>Number of peaks.</summary>
        int Count { get; }

        /// <summary>Appends a peak.</summary>
        void Add(ILwChromPeak peak);

        /// <summary>Orders the peaks by the attribute.</summary>
        void Sort(LwPeakAttribute attribute, SortDirection direction);

        /// <summary>Keeps the first count peaks.</summary>
        void Truncate(long count);
    }
}
