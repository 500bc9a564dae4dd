// Stands in for the scan record of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The record of one scan: when it was taken, what it selected and what it saw.
    /// </summary>
    public class MSScanRecInfo
    {
        /// <summary>
        /// Holds the record of a scan.
        /// </summary>
        public MSScanRecInfo(long scanId, long parentScanId, double scanTime, MSLevel msLevel, MSScanType scanType,
            IonPolarity polarity, double mzOfInterest, double collisionEnergy, int chargeState,
            double basePeakMz, double basePeakAbundance, double totalIon)
        {
            ScanIDInfo = scanId;
            DDScanID = parentScanId;
            ScanTimeInfo = scanTime;
            MsLevel = msLevel;
            ScanType = scanType;
            IonPolarity = polarity;
            MzOfInterest = mzOfInterest;
            CollisionEnergy = collisionEnergy;
            ChargeStateInfo = chargeState;
            BasePeakMz = basePeakMz;
            BasePeakAbundance = basePeakAbundance;
            TotalIon = totalIon;
        }

        /// <summary>Id of the scan.</summary>
        public long ScanIDInfo { get; private set; }

        /// <summary>Id of the scan (same as ScanIDInfo).</summary>
        public long ScanId
        {
            get { return ScanIDInfo; }
        }

        /// <summary>Id of the MS scan whose data chose this MS/MS scan's precursor; -1 for none.</summary>
        public long DDScanID { get; private set; }

        /// <summary>Id of the data-dependent parent scan (same as DDScanID).</summary>
        public long DdParentScanId
        {
            get { return DDScanID; }
        }

        /// <summary>Retention time in minutes.</summary>
        public double ScanTimeInfo { get; private set; }

        /// <summary>Retention time in minutes (same as ScanTimeInfo).</summary>
        public double ScanTime
        {
            get { return ScanTimeInfo; }
        }

        /// <summary>MS level.</summary>
        public MSLevel MsLevel { get; private set; }

        /// <summary>Scan type.</summary>
        public MSScanType ScanType { get; private set; }

        /// <summary>Ion polarity.</summary>
        public IonPolarity IonPolarity { get; private set; }

        /// <summary>Precursor m/z of an MS/MS scan.</summary>
        public double MzOfInterest { get; private set; }

        /// <summary>Collision energy.</summary>
        public double CollisionEnergy { get; private set; }

        /// <summary>Charge state of the precursor; 0 when unknown.</summary>
        public int ChargeStateInfo { get; private set; }

        /// <summary>m/z of the highest point.</summary>
        public double BasePeakMz { get; private set; }

        /// <summary>Abundance of the highest point.</summary>
        public double BasePeakAbundance { get; private set; }

        /// <summary>Sum of all abundances.</summary>
        public double TotalIon { get; private set; }
    }
}
