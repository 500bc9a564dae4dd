// Stands in for a data file read through the outside raw-data access library.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A data file held in memory: the MS and MS/MS scans of one MS device, each with its own
    /// retention time. Every chromatogram, spectrum and scan record it returns is computed from
    /// the scans. Scan ids are the positions of the scans in retention time order, from 0.
    /// </summary>
    public class InMemoryDataFile : IDataAccess
    {
        private readonly string m_dataFileName;
        private readonly List<InMemoryScan> m_scans;
        private readonly DeviceType m_deviceType;
        private readonly MSStorageMode m_storageMode;
        private readonly InMemoryFileInformation m_fileInformation;
        private readonly AcquisitionMetaData m_acqMetaData;
        private readonly Dictionary<string, DataSet> m_sampleData = new Dictionary<string, DataSet>();

        /// <summary>
        /// Holds the scans, recorded by the device in the storage mode (peak or profile data).
        /// </summary>
        public InMemoryDataFile(string dataFileName, DeviceType deviceType, MSStorageMode storageMode, IEnumerable<InMemoryScan> scans)
        {
            m_dataFileName = dataFileName;
            m_deviceType = deviceType;
            m_storageMode = storageMode;
            m_scans = scans.OrderBy(s => s.RetentionTime).ToList();
            double[] times = new double[m_scans.Count];
            double[] basePeakMz = new double[m_scans.Count];
            for (int i = 0; i < m_scans.Count; i++)
            {
                times[i] = m_scans[i].RetentionTime;
                if (i > 0 && times[i] == times[i - 1])
                {
                    throw new ArgumentException("Each scan must have its own retention time.");
                }
                int basePeak = m_scans[i].BasePeakIndex;
                basePeakMz[i] = (basePeak < 0) ? 0.0 : m_scans[i].Mz[basePeak];
            }
            m_acqMetaData = new AcquisitionMetaData();
            ((IAcqMetaData)m_acqMetaData).SetData(times, basePeakMz, times.Length);
            m_fileInformation = new InMemoryFileInformation(m_scans, deviceType, storageMode);
            DesiredMSStorageTypeToUse = DesiredMSStorageType.PreferPeakDataIfAvailable;
        }

        /// <summary>
        /// Stores sample information under a category, for GetSampleData.
        /// </summary>
        public void AddSampleData(string category, DataSet data)
        {
            m_sampleData[category] = data;
        }

        #region IDataAccess

        /// <inheritdoc/>
        public string DataFileName
        {
            get { return m_dataFileName; }
        }

        /// <inheritdoc/>
        public IBDAFileInformation FileInformation
        {
            get { return m_fileInformation; }
        }

        /// <inheritdoc/>
        public DesiredMSStorageType DesiredMSStorageTypeToUse { get; set; }

        /// <summary>
        /// A copy of the retention times of the scans, with the m/z of each scan's highest point.
        /// </summary>
        IAcqMetaData IDataAccess.AcquisitionMetaData
        {
            get { return new AcquisitionMetaData(m_acqMetaData); }
        }

        /// <summary>
        /// Retention times are in minutes.
        /// </summary>
        IPSetUnits IDataAccess.DataUnit
        {
            get
            {
                IPSetUnits units = new PSetUnits();
                units.ChromXValueUnitType = DataUnit.Minutes;
                return units;
            }
        }

        /// <summary>
        /// Total ion chromatograms sum all heights of each selected scan; extracted ion
        /// chromatograms sum the heights whose m/z lies in the include ranges, one chromatogram
        /// for all ranges or one for each. No chromatogram when the storage type asked for is not
        /// the file's.
        /// </summary>
        public IChromatogram[] ReadChromatogram(IPSetExtractChrom request)
        {
            if (!StorageAvailable(request.DesiredMSStorage))
            {
                return new IChromatogram[0];
            }
            List<IRange> times = new List<IRange>();
            if (request.ScanRange != null)
            {
                times.Add(request.ScanRange);
            }
            List<InMemoryScan> scans = SelectScans(request.IonPolarityFilter, request.MSLevelFilter, request.MSScanTypeFilter,
                request.MzOfInterestFilter, request.CollisionEnergy, times);

            if (request.ChromatogramType == ChromType.TotalIon)
            {
                return new IChromatogram[] { MakeChromatogram(request, scans, null) };
            }
            if (request.ChromatogramType != ChromType.ExtractedIon)
            {
                throw new NotSupportedException("Only total and extracted ion chromatograms can be read from " + m_dataFileName + ".");
            }
            List<IRange> includeRanges = request.IncludeMassRanges.ToList();
            if (request.SingleChromatogram)
            {
                return new IChromatogram[] { MakeChromatogram(request, scans, includeRanges) };
            }
            return includeRanges.Select(r => MakeChromatogram(request, scans, new List<IRange> { r })).ToArray();
        }

        /// <summary>
        /// The spectrum of the scans with the request's ids, or else of the scans that pass its
        /// filters and time ranges: heights at the same m/z are added (averaged when asked).
        /// </summary>
        public ISpectrum[] ReadSpectrum(IPSetExtractSpectrum request)
        {
            if (!StorageAvailable(request.DesiredMSStorage))
            {
                return new ISpectrum[0];
            }
            List<InMemoryScan> scans;
            if (request.ScanIds != null && request.ScanIds.Count > 0)
            {
                scans = ScansById(request.ScanIds);
            }
            else
            {
                scans = SelectScans(request.IonPolarityFilter, request.MSLevelFilter, request.MSScanTypeFilter,
                    request.MzOfInterestFilter, request.CollisionEnergy, request.ScanRange);
            }
            return MakeSpectra(scans, request.AverageSpectrum);
        }

        /// <summary>
        /// The sum of the mass spectra of the scans.
        /// </summary>
        public ISpectrum[] ReadSpectrum(SpecType specType, int[] scanIds, DesiredMSStorageType storageType)
        {
            if (specType != SpecType.MassSpectrum)
            {
                throw new NotSupportedException("Only mass spectra can be read from " + m_dataFileName + ".");
            }
            if (!StorageAvailable(storageType))
            {
                return new ISpectrum[0];
            }
            return MakeSpectra(ScansById(scanIds), false);
        }

        /// <summary>
        /// The spectrum of the scans under a peak of the chromatogram that pass the request's
        /// filters: the scan nearest the apex, or all scans where the chromatogram is at least
        /// the height threshold (percent of the highest point of the peak).
        /// </summary>
        public ISpectrum[] ReadSpectrum(IPSetPeakSpectrumExtraction peakExtraction, IPSetExtractSpectrum request,
            IChromatogram chromatogram, ISpectrum[] backgroundSpectra, long peakIndex)
        {
            if (backgroundSpectra != null && backgroundSpectra.Length > 0)
            {
                throw new NotSupportedException("Background subtraction is not supported for " + m_dataFileName + ".");
            }
            IPeakList peaks = chromatogram.PeakList;
            if (peaks == null || peakIndex < 0 || peakIndex >= peaks.Count)
            {
                throw new ArgumentOutOfRangeException("peakIndex");
            }
            if (!StorageAvailable(request.DesiredMSStorage))
            {
                return new ISpectrum[0];
            }
            IChromPeak peak = peaks[(int)peakIndex] as IChromPeak;
            List<IRange> peakTime = new List<IRange> { new MinMaxRange(peak.StartX, peak.EndX) };
            List<InMemoryScan> scans = SelectScans(request.IonPolarityFilter, request.MSLevelFilter, request.MSScanTypeFilter,
                request.MzOfInterestFilter, request.CollisionEnergy, peakTime);
            PSetPeakSpectrumExtraction settings = peakExtraction as PSetPeakSpectrumExtraction;
            if (settings != null && settings.UseApexScan)
            {
                scans = scans.OrderBy(s => Math.Abs(s.RetentionTime - peak.CenterX)).Take(1).ToList();
            }
            else if (settings != null && settings.PeakHeightThreshold > 0)
            {
                IFXArrayStore store = chromatogram.XYStore as IFXArrayStore;
                double[] x = store.GetXArray();
                float[] y = store.GetYArray();
                List<int> inPeak = Enumerable.Range(0, x.Length).Where(i => x[i] >= peak.StartX && x[i] <= peak.EndX).ToList();
                double cutoff = (inPeak.Count == 0) ? 0.0 : inPeak.Max(i => y[i]) * settings.PeakHeightThreshold / 100.0;
                scans = scans.Where(s => inPeak.Any(i => x[i] == s.RetentionTime && y[i] >= cutoff)).ToList();
            }
            return MakeSpectra(scans, request.AverageSpectrum);
        }

        /// <summary>
        /// True when an MS/MS scan follows an MS scan of its polarity.
        /// </summary>
        public bool IsDataDependentScanInfoPresent()
        {
            return Enumerable.Range(0, m_scans.Count).Any(i => ParentIndex(i) >= 0);
        }

        /// <summary>
        /// Records of all scans; the parent of an MS/MS scan is the last MS scan of its polarity
        /// before it.
        /// </summary>
        public MSScanRecordCollection GetDataDependentScanInfo()
        {
            return new MSScanRecordCollection(Enumerable.Range(0, m_scans.Count).Select(MakeRecord));
        }

        /// <summary>
        /// Records of the scans whose type is one of the given types.
        /// </summary>
        public MSScanRecordCollection GetScanRecordsInfo(MSScanType scanType)
        {
            return new MSScanRecordCollection(Enumerable.Range(0, m_scans.Count)
                .Where(i => (m_scans[i].ScanType & scanType) != 0).Select(MakeRecord));
        }

        /// <summary>
        /// False: the file records no device delay.
        /// </summary>
        public bool GetMsDeviceDelayTime(out double delayTime)
        {
            delayTime = 0.0;
            return false;
        }

        /// <summary>
        /// One segment, from the first to the last scan.
        /// </summary>
        public List<ISerializedTimeSegmentRange> GetTimeSegmentRanges()
        {
            List<ISerializedTimeSegmentRange> segments = new List<ISerializedTimeSegmentRange>();
            if (m_scans.Count > 0)
            {
                segments.Add(new TimeSegmentRange(m_scans[0].RetentionTime, m_scans[m_scans.Count - 1].RetentionTime));
            }
            return segments;
        }

        /// <inheritdoc/>
        public DataSet GetSampleData(string category)
        {
            DataSet data;
            return m_sampleData.TryGetValue(category, out data) ? data : null;
        }

        #endregion

        private bool StorageAvailable(DesiredMSStorageType desired)
        {
            bool isProfile = (m_storageMode == MSStorageMode.ProfileSpectrum);
            if (desired == DesiredMSStorageType.PeakOnly)
            {
                return !isProfile;
            }
            if (desired == DesiredMSStorageType.ProfileOnly)
            {
                return isProfile;
            }
            return true;
        }

        /// <summary>
        /// The scans of the polarity (Positive or Negative; any other value takes both), level
        /// and scan types (none given takes all), whose precursor m/z, collision energy and
        /// retention time lie in the given ranges (empty ranges do not filter).
        /// </summary>
        private List<InMemoryScan> SelectScans(IonPolarity polarity, MSLevel level, MSScanType scanTypes,
            IEnumerable<IRange> mzOfInterest, IRange collisionEnergy, IEnumerable<IRange> times)
        {
            bool singlePolarity = (polarity == IonPolarity.Positive || polarity == IonPolarity.Negative);
            return m_scans.Where(s => (!singlePolarity || s.IonPolarity == polarity)
                && MSScanRecordCollection.LevelMatches(s.MSLevel, level)
                && (scanTypes == 0 || (s.ScanType & scanTypes) != 0)
                && InRanges(s.PrecursorMz, mzOfInterest)
                && InRanges(s.CollisionEnergy, new IRange[] { collisionEnergy })
                && InRanges(s.RetentionTime, times)).ToList();
        }

        private static bool InRanges(double value, IEnumerable<IRange> ranges)
        {
            List<IRange> used = (ranges == null) ? new List<IRange>() : ranges.Where(r => r != null && !r.IsEmpty()).ToList();
            return used.Count == 0 || used.Any(r => r.IsValueWithinRange(value));
        }

        private List<InMemoryScan> ScansById(IEnumerable<int> scanIds)
        {
            List<InMemoryScan> scans = new List<InMemoryScan>();
            foreach (int id in scanIds.Distinct())
            {
                if (id < 0 || id >= m_scans.Count)
                {
                    throw new ArgumentOutOfRangeException("scanIds", "No scan " + id + " in " + m_dataFileName + ".");
                }
                scans.Add(m_scans[id]);
            }
            return scans;
        }

        private int ParentIndex(int index)
        {
            InMemoryScan scan = m_scans[index];
            if (scan.IsMs1)
            {
                return -1;
            }
            for (int i = index - 1; i >= 0; i--)
            {
                if (m_scans[i].IsMs1 && m_scans[i].IonPolarity == scan.IonPolarity)
                {
                    return i;
                }
            }
            return -1;
        }

        private MSScanRecInfo MakeRecord(int index)
        {
            InMemoryScan scan = m_scans[index];
            int basePeak = scan.BasePeakIndex;
            return new MSScanRecInfo(index, ParentIndex(index), scan.RetentionTime, scan.IsMs1 ? MSLevel.MS : MSLevel.MSMS,
                scan.ScanType, scan.IonPolarity, scan.PrecursorMz, scan.CollisionEnergy, scan.ChargeState,
                (basePeak < 0) ? 0.0 : scan.Mz[basePeak], (basePeak < 0) ? 0.0 : scan.Heights[basePeak], scan.TotalIon);
        }

        /// <summary>
        /// A chromatogram of the scans: total ion, or the heights whose m/z lies in the ranges.
        /// </summary>
        private IChromatogram MakeChromatogram(IPSetExtractChrom request, List<InMemoryScan> scans, List<IRange> mzRanges)
        {
            int count = scans.Count;
            double[] x = new double[count];
            float[] y = new float[count];
            for (int i = 0; i < count; i++)
            {
                InMemoryScan scan = scans[i];
                x[i] = scan.RetentionTime;
                double sum = 0.0;
                for (int j = 0; j < scan.Mz.Length; j++)
                {
                    if (mzRanges == null || mzRanges.Any(r => r.IsValueWithinRange(scan.Mz[j])))
                    {
                        sum += scan.Heights[j];
                    }
                }
                y[i] = (float)sum;
            }

            MSChromatogram chromatogram = new MSChromatogram();
            ((ISpectralChromatogram)chromatogram).XValuesAreTime = true;
            ((IXYData)chromatogram).DefaultDrawingMode = DrawingMode.Lines;
            ((XYDataBase)chromatogram).AcquisitionMetaData = new AcquisitionMetaData(m_acqMetaData);
            IXYStore store = ((IFXData)chromatogram).XYStore;
            store.PrecisionDigits = 3;
            store.PrecisionType = DisplayPrecisionType.Decimals;
            IDataUnits units = new DataUnits();
            units.XValueType = DataValueType.RetentionTime;
            units.XUnit = DataUnit.Minutes;
            units.YValueType = DataValueType.Counts;
            units.YUnit = DataUnit.Counts;
            store.DataUnits = units;
            store.XSamplingType = XSamplingType.Irregular;
            IMinMaxRange xRange = (count > 0) ? new MinMaxRange(x[0], x[count - 1]) : new MinMaxRange();
            xRange.DataUnit = units.XUnit;
            xRange.DataValueType = units.XValueType;
            xRange.PrecisionDigits = store.PrecisionDigits;
            xRange.PrecisionType = store.PrecisionType;
            ((IFXArrayStore)store).SetData(x, y, count, xRange);

            MSDetails details = new MSDetails();
            bool singlePolarity = (request.IonPolarityFilter == IonPolarity.Positive || request.IonPolarityFilter == IonPolarity.Negative);
            details.IonPolarity = singlePolarity ? request.IonPolarityFilter : InMemoryFileInformation.Polarity(scans);
            details.FilteredOnIonPolarity = singlePolarity;
            details.MSScanType = request.MSScanTypeFilter;
            details.MSStage = (scans.Count > 0 ? scans.All(s => s.IsMs1) : request.MSLevelFilter == MSLevel.MS) ? 1 : 2;
            details.MSStorageMode = m_storageMode;
            details.MZOfInterest = (request.MzOfInterestFilter != null) ? request.MzOfInterestFilter.Clone() : new RangeCollection();

            RangeCollection signalRanges = new RangeCollection();
            if (mzRanges != null)
            {
                signalRanges.CopyFrom(request.IncludeMassRanges.UnitsAndPrecision);
                foreach (IRange range in mzRanges)
                {
                    signalRanges.Add(range.Clone());
                }
            }

            IAcqDataSource source = new AcqDataSource();
            source.DataSourceType = DataSourceType.Acq;
            source.SourcePath = m_dataFileName;
            source.DeviceType = m_deviceType;
            source.DeviceNumber = 1;

            MSChromDescription description = new MSChromDescription();
            description.ChromType = request.ChromatogramType;
            description.MSDetails = details;
            description.SignalRanges = signalRanges;
            IRange reference = new MinMaxRange();
            reference.DataValueType = DataValueType.Mz;
            reference.DataUnit = DataUnit.Thomsons;
            description.ReferenceRange = reference;
            description.ScanRange = (request.ScanRange != null) ? request.ScanRange.Clone() : new MinMaxRange();
            description.IsCycleSummed = request.DoCycleSum;
            description.DataSource = source;

            List<IFXData> operands = new List<IFXData>();
            operands.Add(chromatogram);
            IAlgorithmInfo algorithm = new AlgorithmInfo("Data Acquisition", "Reconstruction", "1.0", string.Empty, new List<IParameterSet>());
            XYProcessingHistory.CreateAndFillProcessingHistory(algorithm, description, operands, chromatogram);
            return chromatogram;
        }

        /// <summary>
        /// One mass spectrum adding up the heights of the scans at each m/z (divided by the
        /// number of scans when averaging); none when the scans hold no points.
        /// </summary>
        private ISpectrum[] MakeSpectra(List<InMemoryScan> scans, bool average)
        {
            SortedDictionary<double, double> sums = new SortedDictionary<double, double>();
            foreach (InMemoryScan scan in scans)
            {
                for (int i = 0; i < scan.Mz.Length; i++)
                {
                    double sum;
                    sums.TryGetValue(scan.Mz[i], out sum);
                    sums[scan.Mz[i]] = sum + scan.Heights[i];
                }
            }
            if (sums.Count == 0)
            {
                return new ISpectrum[0];
            }
            double divisor = average ? scans.Count : 1.0;
            List<InMemoryScan> msMsScans = scans.Where(s => !s.IsMs1).ToList();
            List<int> charges = msMsScans.Select(s => s.ChargeState).Where(z => z > 0).Distinct().ToList();
            List<double> energies = msMsScans.Select(s => s.CollisionEnergy).Distinct().ToList();

            IMassSpectrumFactory factory = new MassSpectrumFactory();
            factory.SpecType = SpecType.MassSpectrum;
            factory.IonPolarity = InMemoryFileInformation.Polarity(scans);
            factory.MSStage = (msMsScans.Count == 0) ? 1 : 2;
            factory.MSScanType = scans.Aggregate((MSScanType)0, (types, s) => types | s.ScanType);
            factory.MSStorageMode = m_storageMode;
            factory.XSamplingType = (m_storageMode == MSStorageMode.ProfileSpectrum) ? XSamplingType.Continuum : XSamplingType.Discrete;
            factory.XArray = sums.Keys.ToArray();
            factory.YArray = sums.Values.Select(v => (float)(v / divisor)).ToArray();
            factory.MzOfInterest = msMsScans.Select(s => s.PrecursorMz).Distinct().ToList();
            if (charges.Count == 1)
            {
                factory.ZOfInterest = charges[0];
            }
            if (energies.Count == 1)
            {
                factory.CollisionEnergy = energies[0];
            }
            factory.MinRtInMinutes = scans.Min(s => s.RetentionTime);
            factory.MaxRtInMinutes = scans.Max(s => s.RetentionTime);
            factory.NumberOfScans = scans.Count;
            factory.DeviceType = m_deviceType;
            factory.DeviceNumber = 1;
            factory.DataSourceType = DataSourceType.Acq;
            factory.DataSourcePath = m_dataFileName;
            return new ISpectrum[] { factory.CreateMassSpectrum() };
        }
    }
}
