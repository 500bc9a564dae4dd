// Stands in for the file information of the outside raw-data access library.
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What a set of MS scans recorded by one MS device holds. There is no data of other devices.
    /// </summary>
    public class InMemoryFileInformation : IBDAFileInformation, IBDAMSScanFileInformation
    {
        private readonly List<InMemoryScan> m_scans;
        private readonly DeviceType m_deviceType;
        private readonly MSStorageMode m_storageMode;

        /// <summary>
        /// Describes the scans, recorded by the device in the storage mode.
        /// </summary>
        public InMemoryFileInformation(IEnumerable<InMemoryScan> scans, DeviceType deviceType, MSStorageMode storageMode)
        {
            m_scans = new List<InMemoryScan>(scans);
            m_deviceType = deviceType;
            m_storageMode = storageMode;
        }

        #region IBDAFileInformation

        /// <inheritdoc/>
        public bool IsMSDataPresent()
        {
            return m_scans.Count > 0;
        }

        /// <inheritdoc/>
        public bool IsNonMSDataPresent()
        {
            return false;
        }

        /// <inheritdoc/>
        public IBDAMSScanFileInformation MSScanFileInformation
        {
            get { return this; }
        }

        /// <summary>
        /// The MS device for the acquisition device and run device tables when there are scans;
        /// no rows for the tables of other devices.
        /// </summary>
        public DataTable GetDeviceTable(StoredDataType storedDataType)
        {
            DataTable table = new DataTable(storedDataType.ToString());
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("DisplayName", typeof(string));
            table.Columns.Add("Type", typeof(int));
            table.Columns.Add("OrdinalNumber", typeof(int));
            table.Columns.Add("ModelNumber", typeof(string));
            table.Columns.Add("MultipleDevicesPresent", typeof(bool));
            if (IsMSDataPresent() && (storedDataType == StoredDataType.AcquisitionDevice
                || storedDataType == StoredDataType.DevicesOnWhichAnalyticalRun))
            {
                table.Rows.Add(m_deviceType.ToString(), m_deviceType.ToString(), (int)m_deviceType, 1, string.Empty, false);
            }
            return table;
        }

        /// <summary>
        /// False: the scans are the only data.
        /// </summary>
        public bool IsStoredDataTypePresent(string deviceName, StoredDataType storedDataType)
        {
            return false;
        }

        /// <summary>
        /// No rows: the MS device has no signals.
        /// </summary>
        public DataTable GetSignalTable(string deviceName, StoredDataType storedDataType)
        {
            DataTable table = new DataTable(deviceName);
            table.Columns.Add("SignalName", typeof(string));
            table.Columns.Add("SignalDescription", typeof(string));
            return table;
        }

        /// <summary>
        /// An empty range: there are no spectra of other devices.
        /// </summary>
        public IRange GetSpectrumXAxisLimit(string deviceName)
        {
            return new MinMaxRange();
        }

        /// <inheritdoc/>
        public IBDAFileInformation Clone()
        {
            return new InMemoryFileInformation(m_scans, m_deviceType, m_storageMode);
        }

        #endregion

        #region IBDAMSScanFileInformation

        /// <inheritdoc/>
        public bool FileHasMassSpectralData
        {
            get { return m_scans.Count > 0; }
        }

        /// <inheritdoc/>
        public MSScanType ScanTypes
        {
            get
            {
                MSScanType types = 0;
                foreach (InMemoryScan scan in m_scans)
                {
                    types |= scan.ScanType;
                }
                return types;
            }
        }

        /// <inheritdoc/>
        public DeviceType DeviceType
        {
            get { return m_deviceType; }
        }

        /// <inheritdoc/>
        public MSLevel MSLevel
        {
            get
            {
                bool hasMs = m_scans.Any(s => s.IsMs1);
                bool hasMsMs = m_scans.Any(s => !s.IsMs1);
                if (hasMs && !hasMsMs)
                {
                    return MSLevel.MS;
                }
                return (hasMsMs && !hasMs) ? MSLevel.MSMS : MSLevel.Unspecified;
            }
        }

        /// <inheritdoc/>
        public SpectraFormat SpectraFormat
        {
            get { return (m_storageMode == MSStorageMode.ProfileSpectrum) ? SpectraFormat.Profile : SpectraFormat.Centroid; }
        }

        /// <inheritdoc/>
        public IonPolarity IonPolarity
        {
            get { return Polarity(m_scans); }
        }

        /// <summary>
        /// Not recorded with the scans.
        /// </summary>
        public IonizationMode IonModes
        {
            get { return IonizationMode.Undefined; }
        }

        /// <summary>
        /// None: the scans are full and product ion scans.
        /// </summary>
        public IRange[] MRMTransitions
        {
            get { return new IRange[0]; }
        }

        /// <summary>
        /// None: the scans are full and product ion scans.
        /// </summary>
        public double[] SIMIons
        {
            get { return new double[0]; }
        }

        /// <summary>
        /// None: not recorded with the scans.
        /// </summary>
        public ICoreList<double> FragmentorVoltages
        {
            get { return new CoreList<double>(); }
        }

        /// <summary>
        /// The collision energies of the MS/MS scans, increasing.
        /// </summary>
        public ICoreList<double> CollisionEnergies
        {
            get
            {
                ICoreList<double> energies = new CoreList<double>();
                foreach (double energy in m_scans.Where(s => !s.IsMs1).Select(s => s.CollisionEnergy).Distinct().OrderBy(e => e))
                {
                    energies.Add(energy);
                }
                return energies;
            }
        }

        /// <summary>
        /// None: not recorded with the scans.
        /// </summary>
        public IList<float> CompensationFieldValues
        {
            get { return new List<float>(); }
        }

        /// <summary>
        /// None: not recorded with the scans.
        /// </summary>
        public IList<float> DispersionFieldValues
        {
            get { return new List<float>(); }
        }

        /// <summary>
        /// The precursor m/z values and polarity of the scans of a scan type present; null for an
        /// absent type or a combination of types.
        /// </summary>
        public IBDAMSScanTypeInformation GetMSScanTypeInformation(MSScanType scanType)
        {
            List<InMemoryScan> scans = m_scans.Where(s => s.ScanType == scanType).ToList();
            if (scans.Count == 0)
            {
                return null;
            }
            double[] mzOfInterest = scans.Where(s => !s.IsMs1).Select(s => s.PrecursorMz).Distinct().OrderBy(mz => mz).ToArray();
            return new InMemoryMSScanTypeInformation(mzOfInterest, Polarity(scans));
        }

        #endregion

        /// <summary>
        /// Positive or Negative when all scans have that polarity, Mixed when both are present.
        /// </summary>
        internal static IonPolarity Polarity(List<InMemoryScan> scans)
        {
            bool positive = scans.Any(s => s.IonPolarity == IonPolarity.Positive);
            bool negative = scans.Any(s => s.IonPolarity == IonPolarity.Negative);
            if (positive && negative)
            {
                return IonPolarity.Mixed;
            }
            return negative ? IonPolarity.Negative : (positive ? IonPolarity.Positive : IonPolarity.Unspecified);
        }
    }
}
