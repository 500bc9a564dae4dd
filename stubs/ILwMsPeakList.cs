// Stands in for the lightweight mass spectrum peak list of the outside raw-data access library.
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An ordered list of lightweight mass spectrum peaks.
    /// </summary>
    public interface ILwMsPeakList
    {
        /// <summary>The peaks, in list order.</summary>
        List<ILwMsPeak> Peaks { get; set; }

        /// <summary>Number of peaks.</summary>
        int Count { get; }

        /// <summary>The peak at the index.</summary>
        ILwMsPeak this[int index] { get; }

        /// <summary>Appends a peak.</summary>
        void Add(ILwMsPeak peak);

        /// <summary>Removes the peak at the index.</summary>
        void RemoveAt(int index);

        /// <summary>Orders the peaks by the attribute.</summary>
        void Sort(LwPeakAttribute attribute, SortDirection direction);

        /// <summary>Keeps the first count peaks.</summary>
        void Truncate(long count);

        /// <summary>A copy holding copies of the peaks.</summary>
        ILwMsPeakList Clone();
    }
}
