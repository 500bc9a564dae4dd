// Stands in for the scan record collection of the outside raw-data access library.
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The records of a set of scans, in scan order.
    /// </summary>
    public class MSScanRecordCollection : IBdaMsScanRecordCollection
    {
        private readonly List<MSScanRecInfo> m_records;

        /// <summary>
        /// Holds the records.
        /// </summary>
        public MSScanRecordCollection(IEnumerable<MSScanRecInfo> records)
        {
            m_records = new List<MSScanRecInfo>(records);
        }

        /// <inheritdoc/>
        public IEnumerable<MSScanRecInfo> Values
        {
            get { return m_records; }
        }

        /// <summary>
        /// The records of the polarity and MS level, in scan order; with m/z ranges, only those
        /// whose m/z of interest lies in one of them.
        /// </summary>
        public List<MSScanRecInfo> Select(IonPolarity polarity, MSLevel msLevel, IRange[] mzOfInterestRanges = null)
        {
            List<MSScanRecInfo> selected = new List<MSScanRecInfo>();
            foreach (MSScanRecInfo record in m_records)
            {
                if (record.IonPolarity == polarity && LevelMatches(record.MsLevel, msLevel)
                    && InRanges(record.MzOfInterest, mzOfInterestRanges))
                {
                    selected.Add(record);
                }
            }
            return selected;
        }

        /// <summary>
        /// True when a scan of the level passes the level filter: MS takes MS scans, MSMS takes
        /// MS/MS scans, any other level takes all.
        /// </summary>
        internal static bool LevelMatches(MSLevel level, MSLevel filter)
        {
            bool isMs = (level == MSLevel.MS);
            if (filter == MSLevel.MS)
            {
                return isMs;
            }
            if (filter == MSLevel.MSMS)
            {
                return !isMs;
            }
            return true;
        }

        private static bool InRanges(double value, IRange[] ranges)
        {
            if (ranges == null || ranges.Length == 0)
            {
                return true;
            }
            foreach (IRange range in ranges)
            {
                if (range.IsValueWithinRange(value))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
