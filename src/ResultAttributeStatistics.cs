using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Statistics of one result attribute over several objects; objects without a value for the
    /// attribute are left out.
    /// </summary>
    public static class ResultAttributeStatistics
    {
        /// <summary>
        /// Mean of the values; NaN when there is none.
        /// </summary>
        public static double Average(IEnumerable<IResultAttributes> items, ResultAttribute attribute)
        {
            List<double> values = Values(items, attribute);
            if (values.Count == 0)
            {
                return double.NaN;
            }
            double sum = 0.0;
            foreach (double value in values)
            {
                sum += value;
            }
            return sum / values.Count;
        }

        /// <summary>
        /// Median of the values; NaN when there is none.
        /// </summary>
        public static double Median(IEnumerable<IResultAttributes> items, ResultAttribute attribute)
        {
            List<double> values = Values(items, attribute);
            if (values.Count == 0)
            {
                return double.NaN;
            }
            values.Sort();
            int middle = values.Count / 2;
            return (values.Count % 2 == 1) ? values[middle] : (values[middle - 1] + values[middle]) / 2.0;
        }

        /// <summary>
        /// Relative standard deviation (sample standard deviation over mean); NaN for fewer than
        /// two values.
        /// </summary>
        public static double RSD(IEnumerable<IResultAttributes> items, ResultAttribute attribute)
        {
            List<double> values = Values(items, attribute);
            if (values.Count < 2)
            {
                return double.NaN;
            }
            double mean = Average(items, attribute);
            double sumOfSquares = 0.0;
            foreach (double value in values)
            {
                sumOfSquares += (value - mean) * (value - mean);
            }
            return Math.Sqrt(sumOfSquares / (values.Count - 1)) / mean;
        }

        /// <summary>
        /// Largest minus smallest value; NaN when there is none.
        /// </summary>
        public static double Span(IEnumerable<IResultAttributes> items, ResultAttribute attribute)
        {
            List<double> values = Values(items, attribute);
            if (values.Count == 0)
            {
                return double.NaN;
            }
            values.Sort();
            return values[values.Count - 1] - values[0];
        }

        private static List<double> Values(IEnumerable<IResultAttributes> items, ResultAttribute attribute)
        {
            List<double> values = new List<double>();
            foreach (IResultAttributes item in items)
            {
                if (item != null && item.HasValue(attribute))
                {
                    values.Add(Convert.ToDouble(item.Value(attribute), System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return values;
        }
    }
}
