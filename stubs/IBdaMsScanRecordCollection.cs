// Stands in for the scan records of the outside raw-data access library.
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The records of a set of scans.
    /// </summary>
    public interface IBdaMsScanRecordCollection
    {
        /// <summary>The records, in scan order.</summary>
        IEnumerable<MSScanRecInfo> Values { get; }
    }
}
