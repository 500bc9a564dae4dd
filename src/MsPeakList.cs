using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The peaks of a mass spectrum.
    /// </summary>
    /// <typeparam name="T">The mass spectral peak class the list creates.</typeparam>
    [Serializable]
    public class MsPeakList<T> : PeakListBase<T>, IMsPeakList
        where T : MsPeak, new()
    {
        /// <summary>
        /// Initializes an empty list.
        /// </summary>
        public MsPeakList()
            : base((List<IUnitsAndPrecision>)null)
        {
        }

        /// <summary>
        /// Initializes an empty list whose new peaks take the units of the list given.
        /// </summary>
        public MsPeakList(List<IUnitsAndPrecision> upList)
            : base(upList)
        {
        }

        /// <summary>
        /// Initializes a list holding copies of the source's peaks.
        /// </summary>
        public MsPeakList(MsPeakList<T> source)
            : base(source)
        {
        }

        protected override object VMakeClone()
        {
            return new MsPeakList<T>(this);
        }

        /// <summary>
        /// Gets the height of the tallest peak (0 for an empty list).
        /// </summary>
        public double MaxHeight
        {
            get
            {
                double maxHeight = 0.0, height;
                foreach (IPeak peak in this)
                {
                    if (TryGetValue(peak, ResultAttribute.Height, out height))
                        maxHeight = Math.Max(maxHeight, height);
                }
                return maxHeight;
            }
        }
    }
}
