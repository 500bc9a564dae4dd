// Stands in for the lightweight peak comparers of the outside raw-data access library.
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Makes comparers that order lightweight peaks by one attribute.
    /// </summary>
    public static class LwPeakComparerFactory<T> where T : class
    {
        /// <summary>
        /// Orders peaks by the value of the attribute, smallest first; a peak without the value
        /// comes before one with it.
        /// </summary>
        public static IComparer<T> Comparer(LwPeakAttribute attribute)
        {
            return Comparer<T>.Create(delegate(T x, T y)
            {
                IComparable xValue = Value(x, attribute);
                IComparable yValue = Value(y, attribute);
                if (xValue == null)
                {
                    return (yValue == null) ? 0 : -1;
                }
                return (yValue == null) ? 1 : xValue.CompareTo(yValue);
            });
        }

        private static IComparable Value(T peak, LwPeakAttribute attribute)
        {
            LwPeak lwPeak = peak as LwPeak;
            return (lwPeak == null) ? null : lwPeak.Value(attribute) as IComparable;
        }
    }
}
