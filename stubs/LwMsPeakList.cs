// Stands in for the lightweight mass spectrum peak list of the outside raw-data access library.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An ordered list of lightweight mass spectrum peaks.
    /// </summary>
    [Serializable]
    public class LwMsPeakList : LwPeakList<ILwMsPeak>, ILwMsPeakList
    {
        /// <summary>
        /// A copy holding copies of the peaks, so changing a copied peak leaves this list alone.
        /// </summary>
        public ILwMsPeakList Clone()
        {
            LwMsPeakList copy = new LwMsPeakList();
            foreach (ILwMsPeak peak in Peaks)
            {
                LwMsPeak lwPeak = peak as LwMsPeak;
                copy.Add(lwPeak != null ? new LwMsPeak(lwPeak) : peak);
            }
            return copy;
        }
    }
}
