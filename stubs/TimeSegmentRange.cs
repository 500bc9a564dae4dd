// Stands in for the time segment of the outside raw-data access library.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The retention time range, in minutes, of one time segment of a data file.
    /// </summary>
    [Serializable]
    public class TimeSegmentRange : MinMaxRange, ISerializedTimeSegmentRange
    {
        /// <summary>
        /// Holds the first and last retention time of the segment.
        /// </summary>
        public TimeSegmentRange(double start, double end)
            : base(start, end)
        {
        }
    }
}
