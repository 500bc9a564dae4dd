// Stands in for the lightweight peak lists of the outside raw-data access library.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An ordered list of lightweight peaks.
    /// </summary>
    [Serializable]
    public abstract class LwPeakList<T> where T : class
    {
        private List<T> m_peaks = new List<T>();

        /// <summary>
        /// The peaks, in list order.
        /// </summary>
        public List<T> Peaks
        {
            get { return m_peaks; }
            set { m_peaks = value ?? new List<T>(); }
        }

        /// <summary>
        /// Number of peaks.
        /// </summary>
        public int Count
        {
            get { return m_peaks.Count; }
        }

        /// <summary>
        /// The peak at the index.
        /// </summary>
        public T this[int index]
        {
            get { return m_peaks[index]; }
        }

        /// <summary>
        /// Appends a peak.
        /// </summary>
        public void Add(T peak)
        {
            m_peaks.Add(peak);
        }

        /// <summary>
        /// Removes the peak at the index.
        /// </summary>
        public void RemoveAt(int index)
        {
            m_peaks.RemoveAt(index);
        }

        /// <summary>
        /// Keeps the first count peaks.
        /// </summary>
        public void Truncate(long count)
        {
            if (count < m_peaks.Count)
            {
                m_peaks.RemoveRange((int)count, m_peaks.Count - (int)count);
            }
        }

        /// <summary>
        /// Orders the peaks by the attribute; peaks with equal values keep their order.
        /// </summary>
        public void Sort(LwPeakAttribute attribute, SortDirection direction)
        {
            IComparer<T> comparer = LwPeakComparerFactory<T>.Comparer(attribute);
            List<T> sorted = (direction == SortDirection.Descending)
                ? m_peaks.OrderByDescending(p => p, comparer).ToList()
                : m_peaks.OrderBy(p => p, comparer).ToList();
            m_peaks.Clear();
            m_peaks.AddRange(sorted);
        }
    }
}
