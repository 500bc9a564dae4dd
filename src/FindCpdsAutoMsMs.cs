/*
 * Finds compounds in data-dependent MS/MS runs by working from the precursor records of the MS/MS
 * scans rather than from peaks in a chromatogram. FindCompounds copies its settings into fields.
 * For each polarity it then clusters precursor m/z values into 10 ppm chains and splits each
 * cluster's MS/MS scans into retention-time groups. It merges groups whose precursors lie within
 * the m/z tolerance, thins repeated low-TIC precursors, and turns the survivors into numbered
 * ICompound objects. Optional stages then attach data objects to each compound in a fixed order:
 * an MS/MS TIC chromatogram, an MS spectrum, an MS/MS spectrum and EICs. Each stage polls the
 * shared cancel indicator and returns true to stop the stages after it. GetCpdDataObjects reruns
 * the same stages for one stored compound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Permissions;


using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Per-run settings, time ranges, background spectra and the cached TIC live in instance
    /// fields. Each FindCompounds or GetCpdDataObjects call overwrites them, so calls made on one
    /// instance share that state.
    /// </summary>
    public class FindCpdsAutoMsMs : IFindCompounds, IInterruptAlgorithm
    {
        /// <summary>
        /// Progress texts passed to NotifyAlgorithmProgress. The {0} / {1} forms are filled with
        /// the one-based item index and the item count of the current stage.
        /// </summary>
        private const string STR_START = "Starting";
        private const string STR_GET_PRECURSOR_LIST = "Examining precursor ion data";
        private const string STR_EXTRACT_ECC = "Extracting ECC {0} / {1}";
        private const string STR_EXTRACT_EIC = "Extracting EIC {0} / {1}";
        private const string STR_EXTRACT_EIC2 = "Extracting EIC group {0} / {1}";
        private const string STR_EXTRACT_MS = "Extracting MS spectrum {0} / {1}";
        private const string STR_EXTRACT_MSMS = "Extracting MS/MS spectrum {0} / {1}";
        private const string STR_DONE = "Done";

        /// <summary>
        /// These four values make up the AlgorithmInfo written into every processing-history node.
        /// m_algorithmVariationName also becomes each compound's AlgorithmName.
        /// </summary>
        string m_algorithmName = "Find Compound";
        string m_algorithmVariationName = BaseUtilities.GetResourceString("AutoMsMs", true);
        string m_algorithmVersion = "1.0.0.0";
        string m_algorithmAuthor = "Agilent Technologies, Inc.";

        bool m_doEIC = false; // generate E(L)ICs
        bool m_doECC = false; // generate ECible ECs
        bool m_doMS = false;
        bool m_doMSMS = false;
        /// <summary>
        /// An absolute m/z difference, compared in MergeGroupsWithinMzTolerance against the
        /// distance from a compound's precursor to the running mean of the merged precursors.
        /// </summary>
        double m_mzTolerance = 0.0;
        /// <summary>
        /// m_eicWidth is halved and used as retention-time padding, both for grouping compounds and
        /// for the EIC extraction window. m_eicExpansion is doubled into a ppm width for
        /// single-precursor m/z ranges.
        /// </summary>
        double m_eicWidth = 0.0;
        double m_eicExpansion = 0.0;
        bool m_doIntegrate = false;
        /// <summary>
        /// RemoveBackgroundCompounds compares these two values. When more than m_maxBgCpdCount
        /// compounds share the same precursor list, the compounds among them whose MaxTic is below
        /// m_bgCpdThreshold are dropped.
        /// </summary>
        long m_maxBgCpdCount = 0;
        double m_bgCpdThreshold = 0.0;

        /// <summary>
        /// Starts at the caller's FirstCompoundNumber and is post-incremented once per final
        /// compound. The result's MaxUsedGroupNumber is therefore this value minus one.
        /// </summary>
        int m_nextCpdNumber = 0;
        string m_analysisFile = null;
        IDataAccess m_dataAccess = null;
        IPSetFindCpdsAutoMsMs m_PSetAutoMSMS = null;

        /// <summary>
        /// Stays null unless the background source is a file and the caller supplied spectra. When
        /// set, the MS and MS/MS stages subtract a compatible spectrum from it.
        /// </summary>
        IMassSpectrum[] m_BackgroundSpectra = null;

        /// <summary>
        /// True only when the supplied time-range collection holds at least one range with Start
        /// &lt; End. The EIC stage restricts its scan range only when this flag is true.
        /// </summary>
        bool m_timeRangeisValid = false;

        /// <summary>
        /// Every data-object stage polls this at the top of its per-compound loop.
        /// GetCpdDataObjects swaps in a fresh indicator, so an indicator assigned earlier through
        /// the property is no longer consulted afterwards.
        /// </summary>
        CancelIndicator m_cancelIndicator = new CancelIndicator();

        RangeCollection m_UserSelectedTimeRanges = null;
        ICreateFXDataList m_fxDataCoreListCreator = null;

        /// <summary>
        /// This is a cache of the unfiltered MS/MS TIC used as the template for each MS/MS TIC
        /// chromatogram. It is re-read only when the data file name differs from m_dataFile.
        /// </summary>
        IMSChromatogram m_sampleTic = null;
        string m_dataFile = null;

        /// <summary>
        /// A working record for one candidate compound. GroupScansIntoCompounds fills its scans and
        /// RT span, CreateCompoundObjects sets Compound, and PrepareForObjectExtraction sets the FX
        /// list and the precursor range that the extraction stages read and may replace.
        /// </summary>
        internal class CpdInfo
        {
            /// <summary>
            /// Set when a precursor cluster's MS/MS scans split into more than one retention-time
            /// group. Merging ORs the flag of each absorbed compound into the survivor.
            /// </summary>
            public bool SharedPrecursor;
            public double MaxTic;
            public List<int> ChargeStates;
            public double BasePeakMz;
            public double BasePeakAbund;
            public int CompoundNumber;
            public AutoMsMsCpdDetails CpdDetails;
            /// <summary>
            /// Reset by PrepareForObjectExtraction. The EIC stage sets it when a chromatogram is
            /// matched, so each compound receives at most one EIC.
            /// </summary>
            public bool HasEICMatch;
            public IRange PrecursorMzRange;
            public ICompound Compound;
            public ICoreList<IFXData> FxDataList;


            public CpdInfo()
            {
                SharedPrecursor = false;
                MaxTic = 0.0;
                ChargeStates = new List<int>();
                BasePeakMz = 0.0;
                BasePeakAbund = 0.0;
                CompoundNumber = 0;
                CpdDetails = new AutoMsMsCpdDetails();
                HasEICMatch = false;
                PrecursorMzRange = null;
                Compound = null;
                FxDataList = null;
            }
        }


        /// <summary>
        /// Holds one polarity's working data. The three precursor lists are parallel: index i gives
        /// the mean, the smallest and the largest m/z of one 10 ppm cluster.
        /// </summary>
        internal class CpdGroup
        {
            public List<double> UniquePrecursorList;
            public List<double> MinPrecursorList;
            public List<double> MaxPrecursorList;
            /// <summary>
            /// A compound survives grouping only if its largest MS/MS TIC is strictly above this
            /// value. The EIC stage also sets its peak-height threshold to 0.9 times this value.
            /// </summary>
            public double TicThreshold;
            public List<CpdInfo> Compounds;


            public CpdGroup()
            {
                UniquePrecursorList = new List<double>();
                MinPrecursorList = new List<double>();
                MaxPrecursorList = new List<double>();
                TicThreshold = 0.0;
                Compounds = new List<CpdInfo>();
            }
        }


        /// <summary>
        /// Orders scan entries by ascending RT, with null entries first. The MS/MS TIC stage uses
        /// it so the time array it builds is ascending and the first and last entries give the
        /// measured range.
        /// </summary>
        internal class ScanInfoCompareRT : IComparer<AutoMsMsScanInfo>
        {
            #region IComparer<AutoMsMsScanInfo> Members

            public int Compare(AutoMsMsScanInfo x, AutoMsMsScanInfo y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }
                else if (x == null)
                {
                    return -1;
                }
                else if (y == null)
                {
                    return 1;
                }

                double xRt = x.RT;
                double yRt = y.RT;
                if (xRt < yRt)
                {
                    return -1;
                }
                else if (xRt > yRt)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            #endregion
        }

        /// <summary>
        /// Orders compounds by the midpoint of their MS/MS RT span, with nulls first. For example,
        /// a compound spanning 2.0–3.0 sorts as 2.5, before one spanning 2.2–2.9, which sorts as
        /// 2.55.
        /// </summary>
        internal class CpdInfoComparerRT : IComparer<CpdInfo>
        {
            #region IComparer<CpdInfo> Members

            public int Compare(CpdInfo x, CpdInfo y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }
                else if (x == null)
                {
                    return -1;
                }
                else if (y == null)
                {
                    return 1;
                }

                double xRt = ((x.CpdDetails.MinMsMsRT + x.CpdDetails.MaxMsMsRT)/2.0);
                double yRt = ((y.CpdDetails.MinMsMsRT + y.CpdDetails.MaxMsMsRT)/2.0);
                if (xRt < yRt)
                {
                    return -1;
                }
                else if (xRt > yRt)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            #endregion
        }

        /// <summary>
        /// Orders compounds first by how many precursors they carry, then element by element with a
        /// 1e-8 tolerance. A result of 0 means both compounds have equally long lists whose values
        /// agree pairwise within 1e-8, which is how RemoveBackgroundCompounds spots repeats.
        /// </summary>
        internal class CpdInfoComparerMz : IComparer<CpdInfo>
        {
            double eps = 1e-8;

            #region IComparer<CpdInfo> Members

            public int Compare(CpdInfo x, CpdInfo y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }
                else if (x == null)
                {
                    return -1;
                }
                else if (y == null)
                {
                    return 1;
                }

                int xSize = x.CpdDetails.PrecursorMzList.Count;
                int ySize = y.CpdDetails.PrecursorMzList.Count;
                if (xSize < ySize)
                {
                    return -1;
                }
                else if (xSize > ySize)
                {
                    return 1;
                }
                else
                {
                    for (int i = 0; i < xSize; i++)
                    {
                        double xMz = x.CpdDetails.PrecursorMzList[i];
                        double yMz = y.CpdDetails.PrecursorMzList[i];
                        if (xMz < yMz - eps)
                        {
                            return -1;
                        }
                        else if (xMz > yMz + eps)
                        {
                            return 1;
                        }
                    }
                    return 0;
                }
            }

            #endregion
        }

        /// <summary>
        /// Orders compounds by the largest TIC found in their MS/MS scan list, recomputed on every
        /// comparison. An empty list counts as 0.
        /// </summary>
        internal class CpdInfoComparerMsMsTic : IComparer<CpdInfo>
        {
            #region IComparer<CpdInfo> Members

            public int Compare(CpdInfo x, CpdInfo y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }
                else if (x == null)
                {
                    return -1;
                }
                else if (y == null)
                {
                    return 1;
                }

                double xMaxTic = 0.0;
                List<AutoMsMsScanInfo> scanList = x.CpdDetails.MsMsScanList;
                for (int i = 0; i < scanList.Count; i++)
                {
                    double tic = scanList[i].TIC;
                    if (tic > xMaxTic)
                    {
                        xMaxTic = tic;
                    }
                }

                double yMaxTic = 0.0;
                scanList = y.CpdDetails.MsMsScanList;
                for (int i = 0; i < scanList.Count; i++)
                {
                    double tic = scanList[i].TIC;
                    if (tic > yMaxTic)
                    {
                        yMaxTic = tic;
                    }
                }

                if (xMaxTic < yMaxTic)
                {
                    return -1;
                }
                else if (xMaxTic > yMaxTic)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            #endregion
        }


        /// <summary>
        /// Returns at once and leaves pset untouched.
        /// </summary>
        public static void SetToAlgorithmDefaults(IParameterSet pset)
        {
            return;
        }


        /// <summary>
        /// The algorithm is offered only for data files that report data-dependent scan
        /// information.
        /// </summary>
        public static bool IsAlgorithmApplicableForData(IDataAccess dataFile)
        {
            bool ddPresent = dataFile.IsDataDependentScanInfoPresent();
            return ddPresent;
        }


        /// <summary>
        /// When set, PrepareForObjectExtraction asks this creator for each compound's FX data list.
        /// When it is null, a plain CoreList is used instead.
        /// </summary>
        ICreateFXDataList IFindCompounds.FXDataCoreListCreator
        {
            get
            {
                return m_fxDataCoreListCreator;
            }
            set
            {
                m_fxDataCoreListCreator = value;
            }
        }


        /// <summary>
        /// Runs the whole search and returns the result object. An early cancel or an interrupted
        /// data-object stage returns the object as constructed, with no compound list set. A
        /// missing precursor list or missing background spectrum raises a user message instead.
        /// </summary>
        IFindCpdResults IFindCompounds.FindCompounds(IFindCompoundsParameters findParameters)
        {
            IFindCpdResults results = new FindCpdResults();

            // Only FindCpdsAutoMsMsParameters is accepted. Any other type, or null, fails the cast
            // and throws.
            FindCpdsAutoMsMsParameters autoMsMsParameters = findParameters as FindCpdsAutoMsMsParameters;
            if (autoMsMsParameters == null)
            {
                throw new ArgumentException("Auto MSMs parameters is null");
            }

            IPSetExcludeMass psetExcludeMzRanges = autoMsMsParameters.ExcludedMasses;
            IPSetPeakFilter peakFilter = autoMsMsParameters.ChromatogramPeakFilters;

            m_PSetAutoMSMS = autoMsMsParameters.FindCpdParameters;
            if (m_PSetAutoMSMS == null)
            {
                throw new ArgumentException("Parameter Set for Auto -MSMS not found");
            }
            // Copies the settings into fields because the helper methods read these fields rather
            // than the parameter set.
            m_eicWidth = m_PSetAutoMSMS.MinimumEicWidth;
            m_eicExpansion = m_PSetAutoMSMS.EicMzExpansion;
            m_doIntegrate = m_PSetAutoMSMS.IntegrateEic;
            m_doEIC = m_PSetAutoMSMS.GenerateMsChrom;
            m_doECC = m_PSetAutoMSMS.GenerateMsMsChrom;
            m_doMS = m_PSetAutoMSMS.GenerateMsSpectra;
            m_doMSMS = m_PSetAutoMSMS.GenerateMsMsSpectra;
            m_mzTolerance = m_PSetAutoMSMS.MzTolerance;
            m_maxBgCpdCount = m_PSetAutoMSMS.MaxBackgroundCount;
            m_bgCpdThreshold = m_PSetAutoMSMS.BackgroundThresholdMultiplier;

            m_dataAccess = autoMsMsParameters.DataAccess;
            if (m_dataAccess == null)
            {
                throw new ArgumentException("Input parameter m_dataAccess is null.");
            }

            // if there is a delay time, later, we will shift our data up by that amount (this function returns false if there is no delay time) may not have MsDeviceDelayTime parameter set.
            double timeDelayInMin = 0.0;
            // The delay is later subtracted from each compound's RT span before the allowed-time
            // test. When the data reports no delay, 0.0 is used so that spans are not shifted.
            bool shiftData = m_dataAccess.GetMsDeviceDelayTime(out timeDelayInMin);
            if (!shiftData)
            {
                timeDelayInMin = 0.0;
            }

            IPSetRangeCollection rangeCollection = autoMsMsParameters.TimeRangeFilters;
            m_timeRangeisValid = false;
            if (rangeCollection != null)
            {
                m_timeRangeisValid = IsValidRangeCollection(rangeCollection.Ranges);
            }
            m_UserSelectedTimeRanges = null;
            // User time ranges apply only when they are valid and switched on. They are then
            // converted in place to minutes, the unit in which compound RT spans are compared
            // against them.
            if (m_timeRangeisValid && rangeCollection.UseRanges)
            {
                m_UserSelectedTimeRanges = rangeCollection.Ranges;
                m_UserSelectedTimeRanges.DataUnit = rangeCollection.Ranges.DataUnit;
                m_UserSelectedTimeRanges.DataValueType = rangeCollection.Ranges.DataValueType;

                ConvertUserSelectedTimeRanges(m_dataAccess);
            }


            m_BackgroundSpectra = null;
            // A background is attached only when the source type is File and spectra were given.
            // If MS spectra are requested and the array is empty, the run stops with a user
            // message.
            if (m_PSetAutoMSMS.BackgroundSource == BackgroundSourceType.File && autoMsMsParameters.BackgroundSpectrum != null)
            {
                m_BackgroundSpectra = autoMsMsParameters.BackgroundSpectrum;

                if (m_doMS)
                {
                    if (m_BackgroundSpectra == null || m_BackgroundSpectra.Length == 0)
                    {
                        ThrowUserMessage(UserMessageType.ApplicationError, "Msg_NoMsBackgroundSpectrum", null);
                    }
                }
            }

            m_nextCpdNumber = autoMsMsParameters.FirstCompoundNumber;

            m_analysisFile = autoMsMsParameters.AnalysisFileName;

            double pctCompleted = 0.0;
            double totalPct = 0.0;
            int localPctCompleted = 0;

            // A cancel requested before any work returns an empty result without firing any
            // progress event.
            if (m_cancelIndicator.Cancel) // leave before doing something
            {
                return results;
            }

            NotifyAlgorithmProgress(ProgressStage.Start, STR_START, localPctCompleted);

            // determining percent complete
            double pctStart = 10.0;
            // The phase weights are rescaled so that the enabled stages sum to 100. With all four
            // stages on, the total is 10+10+25+10+30 = 85, which gives start 11.76, TIC
            // chromatogram 11.76, MS 11.76, MS/MS 29.41 and EIC 35.29. With none on, the total is
            // 10 and the start phase alone is 100.
            double pctGetCpdsList = 10.0;
            double pctMsChrom = 30.0;
            double pctMs = 10.0;
            double pctMsMs = 25.0;

            double totalPctComplete = pctStart;
            if (m_doECC)
            {
                totalPctComplete += pctGetCpdsList;
            }
            if (m_doMSMS)
            {
                totalPctComplete += pctMsMs;
            }
            if (m_doMS)
            {
                totalPctComplete += pctMs;
            }
            if (m_doEIC)
            {
                totalPctComplete += pctMsChrom;
            }
            pctStart = (100.0 * pctStart) / totalPctComplete;
            pctGetCpdsList = (100.0 * pctGetCpdsList) / totalPctComplete;
            pctMsChrom = (100.0 * pctMsChrom) / totalPctComplete;
            pctMs = (100.0 * pctMs) / totalPctComplete;
            pctMsMs = (100.0 * pctMsMs) / totalPctComplete;

            pctCompleted = 0.0;
            totalPct = 0.0;

            MSScanRecordCollection ddScanInfo = m_dataAccess.GetDataDependentScanInfo();


            // set up the tic thresholds
            CpdGroup positiveGroup = new CpdGroup();
            positiveGroup.TicThreshold = m_PSetAutoMSMS.AbundanceThresholdPositive;
            CpdGroup negativeGroup = new CpdGroup();
            negativeGroup.TicThreshold = m_PSetAutoMSMS.AbundanceThresholdNegative;

            // get the list of cpds to generate
            InitializeUniquePrecursorIons(ddScanInfo, IonPolarity.Positive, psetExcludeMzRanges, positiveGroup);
            InitializeUniquePrecursorIons(ddScanInfo, IonPolarity.Negative, psetExcludeMzRanges, negativeGroup);

            // If neither polarity yields a precursor m/z outside the excluded ranges,
            // ThrowUserMessage throws and the search ends here.
            if (positiveGroup.UniquePrecursorList.Count == 0 && negativeGroup.UniquePrecursorList.Count == 0)
            {
                ThrowUserMessage(UserMessageType.ApplicationError, "MSG_NO_MZ_OF_INTEREST", null);
            }

            // pctCompleted counts progress within the start phase and steps through 10, 22, 34,
            // 50, 62, 74 and 90 to 100. It is scaled by pctStart and rounded; for example, 50% of
            // an 11.76 start phase reports (int)(5.88+0.5) = 6.
            pctCompleted = 10.0;
            double pctCompleteBase = totalPct + (pctStart * pctCompleted) / 100.0;
            localPctCompleted = (int)(pctCompleteBase + 0.5);
            NotifyAlgorithmProgress(ProgressStage.Phase1, STR_GET_PRECURSOR_LIST, localPctCompleted);
            // group cpds by rt
            double rtWindow = m_PSetAutoMSMS.RetentionTimeWindow; // amounts in minutes
            // For each polarity the order is fixed. Merging needs the compounds built by grouping,
            // and background removal compares the precursor lists as merging left them.
            GroupScansIntoCompounds(ddScanInfo, positiveGroup, IonPolarity.Positive, rtWindow, m_UserSelectedTimeRanges, timeDelayInMin);

            pctCompleted += 12.0;
            pctCompleteBase = totalPct + (pctStart * pctCompleted) / 100.0;
            localPctCompleted = (int)(pctCompleteBase + 0.5);
            NotifyAlgorithmProgress(ProgressStage.Phase1, STR_GET_PRECURSOR_LIST, localPctCompleted);
            // merge cpds across mz tolerance
            MergeGroupsWithinMzTolerance(positiveGroup, m_mzTolerance, rtWindow);

            pctCompleted += 12.0;
            pctCompleteBase = totalPct + (pctStart * pctCompleted) / 100.0;
            localPctCompleted = (int)(pctCompleteBase + 0.5);
            NotifyAlgorithmProgress(ProgressStage.Phase1, STR_GET_PRECURSOR_LIST, localPctCompleted);
            // remove high tic background mz values
            RemoveBackgroundCompounds(positiveGroup);

            pctCompleted += 16.0;
            pctCompleteBase = totalPct + (pctStart * pctCompleted) / 100.0;
            localPctCompleted = (int)(pctCompleteBase + 0.5);
            NotifyAlgorithmProgress(ProgressStage.Phase1, STR_GET_PRECURSOR_LIST, localPctCompleted);
            GroupScansIntoCompounds(ddScanInfo, negativeGroup, IonPolarity.Negative, rtWindow, m_UserSelectedTimeRanges, timeDelayInMin);

            pctCompleted += 12.0;
            pctCompleteBase = totalPct + (pctStart * pctCompleted) / 100.0;
            localPctCompleted = (int)(pctCompleteBase + 0.5);
            NotifyAlgorithmProgress(ProgressStage.Phase1, STR_GET_PRECURSOR_LIST, localPctCompleted);
            MergeGroupsWithinMzTolerance(negativeGroup, m_mzTolerance, rtWindow);

            pctCompleted += 12.0;
            pctCompleteBase = totalPct + (pctStart * pctCompleted) / 100.0;
            localPctCompleted = (int)(pctCompleteBase + 0.5);
            NotifyAlgorithmProgress(ProgressStage.Phase1, STR_GET_PRECURSOR_LIST, localPctCompleted);
            RemoveBackgroundCompounds(negativeGroup);

            pctCompleted += 16.0;
            pctCompleteBase = totalPct + (pctStart * pctCompleted) / 100.0;
            localPctCompleted = (int)(pctCompleteBase + 0.5);
            NotifyAlgorithmProgress(ProgressStage.Phase1, STR_GET_PRECURSOR_LIST, localPctCompleted);

            // Get desired MS storage
            bool getStorageForOverall = true;
            // The storage type is chosen once per polarity from the overall data and stamped on
            // every compound of that polarity. Later spectrum and chromatogram reads pass it on to
            // the data access.
            if (positiveGroup.Compounds.Count > 0)
            {
                IMSChromatogram overallTic;
                DesiredMSStorageType desiredStorage = FindCpdsUtilities.GetStorageTypeToUse(m_dataAccess, IonPolarity.Positive, getStorageForOverall, MSLevel.MSAny, out overallTic);
                foreach (CpdInfo cpdinfo in positiveGroup.Compounds)
                {
                    cpdinfo.CpdDetails.DesiredMSStorageType = desiredStorage;
                }
            }
            {
                IMSChromatogram overallTic;
                DesiredMSStorageType desiredStorage;
                if (negativeGroup.Compounds.Count > 0)
                {
                    desiredStorage = FindCpdsUtilities.GetStorageTypeToUse(m_dataAccess, IonPolarity.Negative, getStorageForOverall, MSLevel.MSAny, out overallTic);
                    foreach (CpdInfo cpdinfo in negativeGroup.Compounds)
                    {
                        cpdinfo.CpdDetails.DesiredMSStorageType = desiredStorage;
                    }
                }

                // combine list of cpds, sort and limit by rt, number of cpds
                List<CpdInfo> finalCpdList = new List<CpdInfo>();
                if (positiveGroup.Compounds != null && positiveGroup.Compounds.Count > 0)
                {
                    finalCpdList.AddRange(positiveGroup.Compounds);
                }
                if (negativeGroup.Compounds != null && negativeGroup.Compounds.Count > 0)
                {
                    finalCpdList.AddRange(negativeGroup.Compounds);
                }

                // limit by n compounds
                if (m_PSetAutoMSMS.LimitCompounds && finalCpdList.Count > m_PSetAutoMSMS.MaxCompounds)
                {
                    long userMax = m_PSetAutoMSMS.MaxCompounds;
                    if (userMax < int.MaxValue)
                    {
                        int trimSize = (int)userMax;

                        // sort by ms/ms tic
                        finalCpdList.Sort(new CpdInfoComparerMsMsTic());
                        finalCpdList.Reverse();

                        // trim
                        finalCpdList.RemoveRange(trimSize, finalCpdList.Count - trimSize);
                    }
                }

                // sort by rt
                finalCpdList.Sort(new CpdInfoComparerRT());

                // assign cpd numbers
                for (int i = 0; i < finalCpdList.Count; i++)
                {
                    CpdInfo cpdinfo = finalCpdList[i];
                    cpdinfo.CompoundNumber = m_nextCpdNumber++;
                }

                pctCompleted = 100.0;
                pctCompleteBase = totalPct + (pctStart * pctCompleted) / 100.0;
                localPctCompleted = (int)(pctCompleteBase + 0.5);
                NotifyAlgorithmProgress(ProgressStage.Phase1, STR_GET_PRECURSOR_LIST, localPctCompleted);

                // CreateCompoundObjects must run first, because PrepareForObjectExtraction reads
                // each CpdInfo's Compound to copy its compound number.
                CreateCompoundObjects(finalCpdList, m_dataAccess);

                PrepareForObjectExtraction(finalCpdList);

                // start creating child chroms
                bool interruptRequested = false;
                // Each stage receives the running percentage base and its own share, and adds that
                // share afterwards. The first stage that reports a cancel prevents every later
                // stage from starting.
                if (m_doECC)
                {
                    interruptRequested = AddECCToCompounds(finalCpdList, m_dataAccess, pctCompleteBase, pctGetCpdsList);
                    pctCompleteBase += pctGetCpdsList;
                }
                if (m_doMS && !interruptRequested)
                {
                    interruptRequested = AddMSToCompounds(finalCpdList, m_dataAccess, pctCompleteBase, pctMs);
                    pctCompleteBase += pctMs;
                }
                if (m_doMSMS && !interruptRequested)
                {
                    interruptRequested = AddMsMsToCompounds(finalCpdList, m_dataAccess, pctCompleteBase, pctMsMs);
                    pctCompleteBase += pctMsMs;
                }
                if (m_doEIC && !interruptRequested)
                {
                    interruptRequested = AddEICToCompounds2(finalCpdList, m_dataAccess, pctCompleteBase, pctMsChrom);
                    pctCompleteBase += pctMsChrom;
                }

                if (!interruptRequested)
                {
                    // create results
                    ICoreList<ICpdResult> resultList = new CoreList<ICpdResult>();
                    // Each result pairs the compound with its FX data list. No chromatogram is
                    // attached, and the overall-TIC index is set to -1.
                    for (int i = 0; i < finalCpdList.Count; i++)
                    {
                        IChromatogram chrom = null;
                        int overallTicChromIndex = -1;
                        CpdInfo cpdinfo = finalCpdList[i];
                        ICpdResult newResult = new CpdResult(
                            cpdinfo.Compound,
                            cpdinfo.FxDataList,
                            chrom,
                            overallTicChromIndex);
                        resultList.Add(newResult);
                    }

                    results.MaxUsedGroupNumber = m_nextCpdNumber - 1;
                    results.GrpRawSpectra = null;
                    results.OverallChromatograms = null;

                    results.CpdResultList = resultList;

                    NotifyAlgorithmProgress(ProgressStage.Phase1, STR_DONE, 100);

                    return results;
                }
            }


            // Reached only when a data-object stage reports a cancel. The result is returned
            // without any compound list.
            return results;
        }

        // ICpdDetails must be of type AutoMsMsCpdDetails
        // generate msms chrom, EIC(N)_c, MS spectrum or MSMS spectrum
        List<IFXData> IFindCompounds.GetCpdDataObjects(ICompound compound, ICpdDetails details, CpdDataObjectType type, IDataAccess dataAccess)
        {
            // Each requested object kind is a bit in type, and any combination of bits is handled,
            // in the same stage order as FindCompounds.
            bool gotECC = (type & CpdDataObjectType.ECC) > 0;
            bool gotMSMS = (type & CpdDataObjectType.MSMS) > 0;
            bool gotMS = (type & CpdDataObjectType.MS) > 0;
            bool gotEIC = (type & CpdDataObjectType.EIC) > 0;

			if (compound == null || details == null)
			{
				throw new ArgumentNullException("Null ICompound or ICpdDetails in FindCpdsAutoMsMs");
			}
			if (dataAccess == null)
			{
				throw new ArgumentNullException("Null IDataAccess in FindCpdsAutoMsMs");
			}

			// The details must both be AutoMsMsCpdDetails and report this class as their algorithm
			// type. Otherwise the scan lists and precursors the stages need could be missing.
			AutoMsMsCpdDetails autoDetails = details as AutoMsMsCpdDetails;
			if (details.AlgorithmType != typeof(FindCpdsAutoMsMs) || autoDetails == null)
			{
				throw new ArgumentException("Incorrect type of ICpdDetails for FindCpdsAutoMsMs");
			}

			// Details stored with the Default storage type get a concrete type resolved from the
			// data for their polarity before any read.
			if (autoDetails.DesiredMSStorageType == DesiredMSStorageType.Default)
			{
				bool getStorageForOverall = true;
				IMSChromatogram overallTic;
				autoDetails.DesiredMSStorageType = FindCpdsUtilities.GetStorageTypeToUse(dataAccess, autoDetails.Polarity, getStorageForOverall, MSLevel.MSAny, out overallTic);
			}

            List<IFXData> fxDataList = new List<IFXData>();

			// The stored compound is wrapped in a single-item list so that the batch stage methods
			// can be reused. PrepareForObjectExtraction rebuilds its FX list and precursor range
			// from the details.
			CpdInfo cpdInfo = new CpdInfo();
			cpdInfo.Compound = compound;
			cpdInfo.CpdDetails = autoDetails;
			// create the EIC cpd list
			List<CpdInfo> cpdInfoList = new List<CpdInfo>();
			cpdInfoList.Add(cpdInfo);
			PrepareForObjectExtraction(cpdInfoList);

            // A fresh, uncancelled indicator replaces the field, so the stage return values below
            // are ignored.
            m_cancelIndicator = new CancelIndicator();
            m_cancelIndicator.Cancel = false;

			// Integration is forced on and user time ranges are switched off, so the EIC scan
			// range comes only from the compound's own RT span.
			m_doIntegrate = true;
			m_timeRangeisValid = false;

            if (gotECC)
            {
                // The fixed progress shares are 0–25 for the MS/MS TIC chromatogram, 25–50 for MS,
                // 50–75 for MS/MS (100 − 50 − 25 = 25) and 75–100 for the EIC.
                AddECCToCompounds(cpdInfoList, dataAccess, 0.0, 25.0); 
            }
            if (gotMS)
            {
                AddMSToCompounds(cpdInfoList, dataAccess, 25.0, 25.0);
            }
            if (gotMSMS)
            {
                double percentLeft = 100.0 - 50.0;
                AddMsMsToCompounds(cpdInfoList, dataAccess, 50.0, percentLeft - 25.0);
            }
            if (gotEIC)
            {
                AddEICToCompounds2(cpdInfoList, dataAccess, 75.0, 25.0);
            }
			// The stages append to the compound's core list, and its items are copied into a plain
			// List for the return value.
			foreach (IFXData fx in cpdInfo.FxDataList)
			{
				fxDataList.Add(fx);
			}
            
            return fxDataList;
        }

        #region IInterruptAlgorithm Members

        /// <summary>
        /// The caller can hand in a shared indicator before FindCompounds and then set Cancel to
        /// stop the per-compound loops.
        /// </summary>
        public CancelIndicator CancelIndicator
        {
            get
            {
                return m_cancelIndicator;
            }
            set
            {
                m_cancelIndicator = value;
            }
        }

        #endregion

        // IProgressIndicator Members
        public event ProgressEventHandler ProgressEvent;

        /// <summary>
        /// A collection counts as valid only if it is non-null, has at least one entry, and holds
        /// at least one range whose Start is below its End. A collection containing only [5, 5] is
        /// therefore invalid.
        /// </summary>
        bool IsValidRangeCollection(RangeCollection m_TimeSegmentRanges)
        {
            bool retVal = false;

            if (m_TimeSegmentRanges != null && m_TimeSegmentRanges.Count > 0 && NonEmptyRangePresent(m_TimeSegmentRanges))
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// The loop stops at the first range with Start &lt; End. Zero-length and reversed ranges
        /// are skipped.
        /// </summary>
        bool NonEmptyRangePresent(RangeCollection TimeSegmentRanges)
        {
            bool nonEmptyRangePresent = false;

            for (int i = 0; (nonEmptyRangePresent == false) && i < TimeSegmentRanges.Count; i++)
            {
                if (TimeSegmentRanges[i].Start < TimeSegmentRanges[i].End)
                {
                    nonEmptyRangePresent = true;
                }
            }

            return nonEmptyRangePresent;
        }

        #region helper methods

        /// <summary>
        /// Collects every MS/MS precursor m/z of one polarity, sorts them, and chains neighbours
        /// that are less than 10 ppm apart into clusters. Each step is measured from the previous
        /// member, so a long chain can span more than 10 ppm in total. Only the first value of each
        /// cluster is tested against the excluded ranges.
        /// </summary>
        void InitializeUniquePrecursorIons(MSScanRecordCollection ddScanInfo, IonPolarity polarity, IPSetExcludeMass psetExcludeMzRanges, CpdGroup group)
        {
            group.UniquePrecursorList.Clear();

            List<MSScanRecInfo> ms2s = ddScanInfo.Select(polarity, MSLevel.MSMS, null);
            if (ms2s.Count == 0)
            {
                // no results with this polarity
                return;
            }


            // selection m/z of interest
            List<double> mzList = new List<double>();
            List<int> chargeList = new List<int>();
            for (int i = 0; i < ms2s.Count; i++)
            {
                double metric = ms2s[i].MzOfInterest;
                mzList.Add(metric);
                chargeList.Add(ms2s[i].ChargeStateInfo);
            }
            mzList.Sort();

            RangeCollection incExcRanges = null;
            if (psetExcludeMzRanges != null && psetExcludeMzRanges.ExcludeMasses && psetExcludeMzRanges.ExcludeMassRanges.Count > 0)
            {
                incExcRanges = psetExcludeMzRanges.ExcludeMassRanges;
            }

            List<double> uniqueMzList = new List<double>();
            List<double> minMzList = new List<double>();
            List<double> maxMzList = new List<double>();

            // Trace for 500.000, 500.003, 500.006 and 501.0. The first step is 6 ppm and the
            // second about 6 ppm, so both join, giving mean 500.003, min 500.000 and max 500.006.
            // The step to 501.0 is about 1988 ppm, which closes the cluster, and 501.0 then forms
            // a single-value cluster.
            for (int i = 0; i < mzList.Count; i++)
            {
                double prevMz = mzList[i];
                if (incExcRanges != null && MzIsExcluded(prevMz, incExcRanges))
                {
                    continue;
                }
                // Because the list is ascending, minMz stays at the cluster's first value and
                // maxMz tracks the last value that joined.
                double avgMz = prevMz;
                double minMz = prevMz;
                double maxMz = prevMz;
                int nVal = 1;
                int j = i + 1;
                if (j >= mzList.Count)
                {
                    // single value left
                    uniqueMzList.Add(prevMz);
                    minMzList.Add(minMz);
                    maxMzList.Add(maxMz);
                }
                else
                {
                    for (; j < mzList.Count; j++)
                    {
                        bool gotMatch = false;
                        double curMz = mzList[j];
                        double ppmDiff = (curMz - prevMz) * 1e6 / prevMz; // 10 ppm window for histogram

                        if (ppmDiff < 10.0)
                        {
                            avgMz += curMz;
                            nVal++;
                            prevMz = curMz;

                            // make sure to keep keep the min and max counts updated
                            if (curMz < minMz)
                            {
                                minMz = curMz;
                            }
                            else if (curMz > maxMz)
                            {
                                maxMz = curMz;
                            }

                            // When the last value joins, j is pushed to Count so that the outer
                            // loop ends after the assignment below.
                            if (j == mzList.Count - 1) // on last mz value
                            {
                                // nail it down
                                gotMatch = true;
                                j++;
                            }
                        }
                        else
                        {
                            gotMatch = true;
                        }

                        if (gotMatch)
                        {
                            double resultMz = avgMz / nVal;
                            uniqueMzList.Add(resultMz);
                            minMzList.Add(minMz);
                            maxMzList.Add(maxMz);
                            break;
                        }
                    }
                }

                // Sets i so that the outer loop's increment resumes at the first value not
                // absorbed. After a single value this leaves i unchanged before the increment.
                i = j - 1;
            }

            group.UniquePrecursorList = uniqueMzList;
            group.MinPrecursorList = minMzList;
            group.MaxPrecursorList = maxMzList;
        }

        /// <summary>
        /// A value counts as excluded only if it lies strictly inside a range by at least 1e-7 on
        /// each side. For the range 100–200, the value 150 is excluded but 100.0 and 200.0 are not.
        /// </summary>
        bool MzIsExcluded(double mzVal, RangeCollection excludedValues)
        {
            bool retVal = false;

            const double epsilon = 1e-7;

            if (excludedValues != null && !excludedValues.IsEmpty())
            {
                foreach (IRange range in excludedValues)
                {
                    if (mzVal >= (range.Start + epsilon) && mzVal <= (range.End - epsilon))
                    {
                        retVal = true;
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// For each precursor cluster, takes the MS/MS scans whose precursor lies in the cluster's
        /// min–max range and walks them in the order Select returns them. Each seed scan absorbs
        /// the following scans within rtWindow of the seed's own RT. The first scan outside the
        /// window closes the compound and seeds the next one, which marks the split as a shared
        /// precursor.
        /// </summary>
        void GroupScansIntoCompounds(MSScanRecordCollection ddScanInfo, CpdGroup group, IonPolarity polarity, double rtWindow, RangeCollection allowedTimeRanges, double timeDelay)
        {
            group.Compounds.Clear();
            List<double> mzList = group.UniquePrecursorList;
            List<double> minList = group.MinPrecursorList;
            List<double> maxList = group.MaxPrecursorList;
            int nCpds = mzList.Count;

            // select scans matching mz
            // group scans by rt window
            for (int i = 0; i < nCpds; i++)
            {
                List<MSScanRecInfo> qualifiedScans = QualifiedMsMsScans(ddScanInfo, polarity, minList[i], maxList[i]);
                bool sharedPrecursor = false;


                for (int j = 0; j < qualifiedScans.Count; j++)
                {
                    MSScanRecInfo scanInfo = qualifiedScans[j];

                    CpdInfo currInfo = new CpdInfo();
                    AutoMsMsCpdDetails details = currInfo.CpdDetails;
                    currInfo.ChargeStates.Clear();
                    details.Polarity = polarity;
                    // Each new compound starts with the cluster's mean m/z as its only precursor.
                    // Merging may append more later.
                    details.PrecursorMzList.Add(mzList[i]);  // geberate one chrom per precursor range
                    details.EicExpansion = m_eicExpansion;
                    details.EicWidth = m_eicWidth;
                    details.AbundanceThreshold = group.TicThreshold;

                    currInfo.SharedPrecursor = sharedPrecursor;

                    currInfo.BasePeakMz = scanInfo.BasePeakMz;
                    currInfo.BasePeakAbund = scanInfo.BasePeakAbundance;

                    // Each grouped record yields two scan entries. The DDScanID entry is read
                    // later as the MS spectrum, and the ScanIDInfo entry, with its RT and TIC,
                    // feeds the MS/MS stages.
                    AutoMsMsScanInfo msScan = new AutoMsMsScanInfo();
                    msScan.ScanID = scanInfo.DDScanID;

                    AutoMsMsScanInfo msmsScan = new AutoMsMsScanInfo();
                    msmsScan.ScanID = scanInfo.ScanIDInfo;
                    msmsScan.RT = scanInfo.ScanTimeInfo;
                    msmsScan.TIC = scanInfo.TotalIon;

                    int charge = scanInfo.ChargeStateInfo;
                    // Only positive charge states are recorded, and each value only once. The list
                    // is sorted when the compound is kept.
                    if (charge > 0 && !currInfo.ChargeStates.Contains(charge))
                    {
                        currInfo.ChargeStates.Add(charge);
                    }

                    currInfo.CpdDetails.MsScanList.Add(msScan);
                    currInfo.CpdDetails.MsMsScanList.Add(msmsScan);

                    // look for other scans within range
                    for (int k = j + 1; k < qualifiedScans.Count; k++)
                    {
                        MSScanRecInfo dptr = qualifiedScans[k];
                        double prevRt = dptr.ScanTimeInfo;
                        // The window is measured from the seed scan's RT. With rtWindow 0.2 and
                        // scans at 1.0, 1.1 and 1.3, the scan at 1.1 (0.1 away) joins and the scan
                        // at 1.3 (0.3 away) starts a new compound.
                        if (Math.Abs(prevRt - msmsScan.RT) <= rtWindow)
                        {
                            // The compound's base peak is taken from the grouped record with the
                            // highest base-peak abundance.
                            double tmpTic = dptr.BasePeakAbundance;
                            if (tmpTic > currInfo.BasePeakAbund)
                            {
                                currInfo.BasePeakAbund = tmpTic;
                                currInfo.BasePeakMz = dptr.BasePeakMz;
                            }

                            AutoMsMsScanInfo sInfo = new AutoMsMsScanInfo();
                            sInfo.ScanID = dptr.DDScanID;
                            AutoMsMsScanInfo mInfo = new AutoMsMsScanInfo();
                            mInfo.ScanID = dptr.ScanIDInfo;
                            mInfo.RT = dptr.ScanTimeInfo;
                            mInfo.TIC = dptr.TotalIon;

                            currInfo.CpdDetails.MsScanList.Add(sInfo);
                            currInfo.CpdDetails.MsMsScanList.Add(mInfo);

                            charge = dptr.ChargeStateInfo;
                            if (charge > 0 && !currInfo.ChargeStates.Contains(charge))
                            {
                                currInfo.ChargeStates.Add(charge);
                            }

                            // Moving j to k makes the outer loop's increment skip every scan
                            // already absorbed.
                            j = k;
                        }
                        else
                        {
                            currInfo.SharedPrecursor = true;
                            sharedPrecursor = true;
                            j = k - 1; // reset to current k minus 1 because it will be incremented by the for loop
                            break;
                        }
                    }

                    // find tic of result chrom
                    List<AutoMsMsScanInfo> scanList = currInfo.CpdDetails.MsMsScanList;
                    // The list always holds at least the seed scan, so index 0 is present. The
                    // loop gathers the largest TIC and the RT span.
                    double maxTic = scanList[0].TIC;
                    currInfo.CpdDetails.MinMsMsRT = scanList[0].RT;
                    currInfo.CpdDetails.MaxMsMsRT = scanList[0].RT;
                    for (int k = 1; k < scanList.Count; k++)
                    {
                        double currTic = scanList[k].TIC;
                        double currRt = scanList[k].RT;
                        if (currTic > maxTic)
                        {
                            maxTic = currTic;
                        }
                        if (currRt < currInfo.CpdDetails.MinMsMsRT)
                        {
                            currInfo.CpdDetails.MinMsMsRT = currRt;
                        }
                        else if (currRt > currInfo.CpdDetails.MaxMsMsRT)
                        {
                            currInfo.CpdDetails.MaxMsMsRT = currRt;
                        }
                    }

                    // The delay is subtracted before the allowed-time test. For example, a span of
                    // 5.2–5.6 with a 0.1 delay is tested as 5.1–5.5. The TIC test is strict, so a
                    // largest TIC equal to the threshold is dropped.
                    if (maxTic > group.TicThreshold && IsWithinAllowedTime(currInfo.CpdDetails.MinMsMsRT - timeDelay, currInfo.CpdDetails.MaxMsMsRT - timeDelay, allowedTimeRanges))
                    {
                        currInfo.MaxTic = maxTic;
                        currInfo.ChargeStates.Sort();
                        group.Compounds.Add(currInfo);
                    }
                }
            }
        }

        /// <summary>
        /// After an RT-midpoint sort, each surviving compound i absorbs any later compound j whose
        /// MS/MS span ends by i's start plus rtWindow and whose first precursor lies within
        /// mzWindow of i's running precursor mean. Scanning j from the end down to i+1 keeps the
        /// indices below j valid when j is removed.
        /// </summary>
        void MergeGroupsWithinMzTolerance(CpdGroup grp, double mzWindow, double rtWindow)
        {
            // sort the list by rt/mz
            List<CpdInfo> groupList = grp.Compounds;
            groupList.Sort(new CpdInfoComparerRT());

            List<CpdInfo> retList = new List<CpdInfo>();

            for (int i = 0; i < groupList.Count; i++)
            {
                CpdInfo cpdInfo1 = groupList[i];

                double cpdRt1Min = cpdInfo1.CpdDetails.MinMsMsRT;
                double cpdRt1Max = cpdInfo1.CpdDetails.MaxMsMsRT;

                // do all chroms right before chrom i
                double sum = cpdInfo1.CpdDetails.PrecursorMzList[0];
                double cpdMz1Max = sum;
                double cpdMz1Min = sum;
                int n = 1;
                double avgMz1 = sum;

                for (int j = groupList.Count - 1; j > i; j--)
                {
                    CpdInfo cpdInfo2 = groupList[j];

                    double cpdRt2Max = cpdInfo2.CpdDetails.MaxMsMsRT;

                    // cpdRt1Min can move earlier as merges happen, which changes the window for
                    // the compounds examined after it. For example, with start 2.0 and window 0.5,
                    // a compound ending at 2.4 qualifies.
                    if (cpdRt2Max <= (cpdRt1Min + rtWindow))
                    {
                        double cpdMz2 = cpdInfo2.CpdDetails.PrecursorMzList[0];

                        // For example, 300.001 against a mean of 300.000 with tolerance 0.01
                        // merges. The mean then becomes the average of all precursors merged so
                        // far.
                        if (Math.Abs(cpdMz2 - avgMz1) < mzWindow)
                        {
                            double cpdRt2Min = cpdInfo2.CpdDetails.MinMsMsRT;

                            if (cpdRt2Min < cpdRt1Min)
                            {
                                cpdRt1Min = cpdRt2Min;
                            }

                            if (cpdRt2Max > cpdRt1Max)
                            {
                                cpdRt1Max = cpdRt2Max;
                            }

                            if (cpdMz2 > cpdMz1Max)
                            {
                                cpdMz1Max = cpdMz2;
                            }
                            else if (cpdMz2 < cpdMz1Min)
                            {
                                cpdMz1Min = cpdMz2;
                            }

                            sum += cpdMz2;  // sum can be greater than cpdMz1Max
                            n++;
                            avgMz1 = sum / ((double)n);

                            // do actual merge
                            cpdInfo1.CpdDetails.MinMsMsRT = cpdRt1Min;
                            cpdInfo1.CpdDetails.MaxMsMsRT = cpdRt1Max;
                            // The survivor takes the absorbed compound's precursor, both scan
                            // lists and its shared flag. Its own first precursor stays at index 0,
                            // which later comparisons use.
                            cpdInfo1.CpdDetails.PrecursorMzList.Add(cpdMz2);
                            cpdInfo1.CpdDetails.MsScanList.AddRange(cpdInfo2.CpdDetails.MsScanList);
                            cpdInfo1.CpdDetails.MsMsScanList.AddRange(cpdInfo2.CpdDetails.MsMsScanList);
                            cpdInfo1.SharedPrecursor |= cpdInfo2.SharedPrecursor;

                            groupList.RemoveAt(j);  // groupList.Count is now less
                        }
                    }
                }

                retList.Add(cpdInfo1);
            }

            grp.Compounds = retList;
        }

        /// <summary>
        /// Sorts the group's own compound list (tmpList is grp.Compounds) so that identical
        /// precursor lists sit together, then counts each run. Runs longer than m_maxBgCpdCount
        /// lose every member whose MaxTic is below m_bgCpdThreshold. For example, with limit 2,
        /// threshold 1000 and MaxTic values 500, 2000, 800 and 3000, the compounds at 500 and 800
        /// are removed.
        /// </summary>
        void RemoveBackgroundCompounds(CpdGroup grp)
        {
            List<CpdInfo> tmpList = grp.Compounds;
            CpdInfoComparerMz mzComparer = new CpdInfoComparerMz();

            // sort cpds by mz
            tmpList.Sort(mzComparer);

            List<CpdInfo> retList = new List<CpdInfo>();
            for (int i = 0; i < tmpList.Count; i++)
            {
                CpdInfo cpdInfo1 = tmpList[i];

                List<double> list1 = cpdInfo1.CpdDetails.PrecursorMzList;
                int nPrecursors = list1.Count;

                // get number of repeats of mz value
                int nRepeats = 1;
                for (int j = i + 1; j < tmpList.Count; j++)
                {
                    CpdInfo cpdInfo2 = tmpList[j];

                    List<double> list2 = cpdInfo2.CpdDetails.PrecursorMzList;

                    if (mzComparer.Compare(cpdInfo1, cpdInfo2) == 0)
                    {
                        nRepeats++;
                    }
                    else
                    {
                        break;
                    }
                }

                if (nRepeats > m_maxBgCpdCount)
                {
                    // must test
                    bool removed = false;
                    // Removing from the end of the run backwards keeps the earlier indices i + j
                    // valid.
                    for (int j = nRepeats - 1; j >= 0; j--)
                    {
                        CpdInfo cpdInfo2 = tmpList[i + j];

                        if (cpdInfo2.MaxTic < m_bgCpdThreshold)
                        {
                            tmpList.RemoveAt(i + j);
                            removed = true;
                        }
                    }

                    // Stepping i back re-examines the shortened run. Its survivors are all at or
                    // above the threshold, so the second pass removes nothing and moves on.
                    if (removed)
                    {
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Turns each CpdInfo into an ICompound. The height is the largest MS/MS TIC, the
        /// significant ion is the mean precursor m/z, the retention time is the midpoint of the
        /// MS/MS span, and the charge range comes from the recorded charges. The compound is then
        /// shifted by the device delay and converted to the data's units.
        /// </summary>
        void CreateCompoundObjects(List<CpdInfo> cpdInfoList, IDataAccess dataAccess)
        {
            IPSetUnits dataUnit = dataAccess.DataUnit;
            IAcqMetaData metaData = dataAccess.AcquisitionMetaData;
            double delay;
            bool shiftData = dataAccess.GetMsDeviceDelayTime(out delay);

            for (int i = 0; i < cpdInfoList.Count; i++)
            {
                CpdInfo info = cpdInfoList[i];

                List<AutoMsMsScanInfo> msmsScanID = info.CpdDetails.MsMsScanList;
                double maxTic = msmsScanID[0].TIC;
                for (int j = 1; j < msmsScanID.Count; j++)
                {
                    if (msmsScanID[j].TIC > maxTic)
                    {
                        maxTic = msmsScanID[j].TIC;
                    }
                }
                double sigMz = 0.0;
                List<double> mzList = info.CpdDetails.PrecursorMzList;
                if (mzList.Count > 0)
                {
                    double sumMz = mzList[0];
                    for (int j = 1; j < mzList.Count; j++)
                    {
                        double mz = mzList[j];
                        sumMz += mz;
                    }
                    sigMz = sumMz / mzList.Count;
                }

                List<int> chargeList = info.ChargeStates;
                int maxCharge = 0;
                int minCharge = 0;
                int nValidCharges = 0;
                // GroupScansIntoCompounds stores only positive charges, so the first entry sets
                // both bounds. For the list [1, 2, 3], ZCount is 3, MinZ is 1 and MaxZ is 3. With
                // no charges recorded, the Z fields are left unset.
                for (int j = 0; j < chargeList.Count; j++)
                {
                    int charge = chargeList[j];
                    if (charge > 0)
                    {
                        nValidCharges++;
                        if (j == 0)
                        {
                            minCharge = charge;
                            maxCharge = charge;
                        }
                        else
                        {
                            if (charge > maxCharge)
                            {
                                maxCharge = charge;
                            }
                            if (charge < minCharge)
                            {
                                minCharge = charge;
                            }
                        }
                    }
                }


                ICompound compound = new Compound();
                compound.AcquisitionMetaData = metaData;

                compound.CpdMiningAlgorithm = CpdMiningAlgorithm.AutoMSMS;
                compound.CompoundNumber = info.CompoundNumber;
                compound.CompoundName = String.Format("Compound {0}", info.CompoundNumber);
                compound.IonPolarity = info.CpdDetails.Polarity;
                compound.CpdSpectralTypes = CpdSpectralTypes.MassSpec | CpdSpectralTypes.FragmentationSpec;

                compound.StartTime = info.CpdDetails.MinMsMsRT;
                compound.RetentionTime = (info.CpdDetails.MinMsMsRT + info.CpdDetails.MaxMsMsRT) / 2.0;
                compound.EndTime = info.CpdDetails.MaxMsMsRT;

                // account for drift device delay time
                if (shiftData)
                {
                    compound.AdjustToDelay(delay);
                }

                compound.Height = maxTic;
                compound.SignificantIonMz = sigMz;
                compound.AlgorithmName = m_algorithmVariationName;
                compound.DataFileName = m_analysisFile;


                if (nValidCharges > 0)
                {
                    compound.ZCount = nValidCharges;
                    compound.MinZ = minCharge;
                    compound.MaxZ = maxCharge;
                }


                if (info.BasePeakMz > 0.0)
                {
                    compound.BasePeakMz = info.BasePeakMz;
                }

                // The details are stored under their algorithm type, which GetCpdDataObjects later
                // checks when the compound comes back.
                ICpdDetails details = info.CpdDetails;
                compound.SetCpdDetails(details.AlgorithmType, details);

                compound.ConvertUnits(dataUnit, (IUnitsConverter)compound);
                info.Compound = compound;
            }
        }

        /// <summary>
        /// Resets each compound's extraction state: its number, a cleared EIC match flag and a new
        /// FX list. It also builds the precursor m/z range. Several precursors give a min–max
        /// range; one gives a zero-width ppm range at its value, which the MS/MS TIC and EIC stages
        /// widen. For example, [300.10, 300.12] becomes 300.10–300.12.
        /// </summary>
        void PrepareForObjectExtraction(List<CpdInfo> cpdInfoList)
        {
            for (int i = 0; i < cpdInfoList.Count; i++)
            {
                CpdInfo info = cpdInfoList[i];
                ICompound cpd = info.Compound;
                info.CompoundNumber = cpd.CompoundNumber;
                info.HasEICMatch = false;
                if (m_fxDataCoreListCreator != null)
                {
                    info.FxDataList = m_fxDataCoreListCreator.CreateFXCoreList();
                }
                else
                {
                    info.FxDataList = new CoreList<IFXData>();
                }

                double precursorMzRangeCenter = 0.0;
                double minMz = 0.0;
                double maxMz = 0.0;
                List<double> mzList = info.CpdDetails.PrecursorMzList;
                if (mzList.Count > 0)
                {
                    double sum = mzList[0];
                    minMz = sum;
                    maxMz = sum;
                    for (int j = 1; j < mzList.Count; j++)
                    {
                        double val = mzList[j];
                        sum += val;
                        if (val < minMz)
                        {
                            minMz = val;
                        }
                        else if (val > maxMz)
                        {
                            maxMz = val;
                        }
                    }
                    precursorMzRangeCenter = sum / mzList.Count;
                }

                IRange mzRange = null;
                if (mzList.Count > 1)
                {
                    mzRange = new MinMaxRange(minMz, maxMz);
                }
                else
                {
                    mzRange = new CenterWidthPpmRange(precursorMzRangeCenter, 0.0);
                }

                info.PrecursorMzRange = mzRange;
            }

            return;
        }

        /// <summary>
        /// Passes when no ranges are set. Otherwise the span must overlap some range strictly.
        /// Against [2, 4], a span of 4.0–4.5 fails but 3.9–4.5 passes.
        /// </summary>
        bool IsWithinAllowedTime(double minRT, double maxRT, RangeCollection allowedTimes)
        {
            if (allowedTimes == null || allowedTimes.IsEmpty())
            {
                return true;
            }
            else
            {
                for (int i = 0; i < allowedTimes.Count; i++)
                {
                    IRange timeRange = allowedTimes[i];
                    if (minRT < timeRange.End && maxRT > timeRange.Start)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The cluster's min and max are widened by 1e-9 so that scans whose precursor equals an
        /// edge value still fall inside the selection range.
        /// </summary>
        List<MSScanRecInfo> QualifiedMsMsScans(MSScanRecordCollection ddScanInfo, IonPolarity polarity, double minPrecursorMz, double maxPrecursorMz)
        {
            const double eps = 1e-9;

            double minMz = minPrecursorMz - eps;
            double maxMz = maxPrecursorMz + eps;

            // for MS2 scans in given time range and mz range
            IRange mzRange = new MinMaxRange(minMz, maxMz);
            IRange[] mzRanges = { mzRange };
            List<MSScanRecInfo> qualifiedMs2Scans = ddScanInfo.Select(polarity, MSLevel.MSMS, mzRanges);

            return qualifiedMs2Scans;
        }

        /// <summary>
        /// Builds an empty chromatogram template from the sample TIC. A TIC not in minutes is
        /// converted in place to minutes first. The template copies the TIC's units, precision and
        /// time segments, uses uneven sampling and bar drawing, and gets a cloned TotalIon
        /// description whose m/z of interest is replaced by one range with the collection's units.
        /// </summary>
        IMSChromatogram CreateBaseECC(IMSChromatogram tic, out IMSChromDescription description)
        {
            IXYStore store = tic.XYStore;
            IDataUnits dataUnits = store.DataUnits;
            long precision = store.PrecisionDigits;
            DisplayPrecisionType precisionType = store.PrecisionType;

            if (dataUnits.XUnit != DataUnit.Minutes)
            {
                // sampling type basE NA currently force to minutes
                IPSetUnits psetUnits = new PSetUnits();
                psetUnits.ChromXValueUnitType = DataUnit.Minutes;
                tic.ConvertUnits(psetUnits, tic);
                store = tic.XYStore;
                dataUnits = store.DataUnits;
                precision = store.PrecisionDigits;
                precisionType = store.PrecisionType;
            }

            IChromatogram chrom = new MSChromatogram();
            chrom.AcquisitionMetaData = tic.AcquisitionMetaData;

            MSChromatogram mschrom = chrom as MSChromatogram;
            mschrom.DefaultDrawingMode = DrawingMode.Bars;
            mschrom.DefaultSuppressNegativeYValues = true;

            mschrom.SamplingPeriod = 0.0;
            mschrom.TimeSegments = tic.TimeSegments;

            IFXStore newStore = mschrom.XYStore;
            newStore.DataUnits = dataUnits;
            newStore.XSamplingType = XSamplingType.Unevenly;
            IXYStore xystore = newStore as IXYStore;
            xystore.PrecisionDigits = precision;
            xystore.PrecisionType = precisionType;
            IFXArrayStore arrayStore = newStore as IFXArrayStore;
            IRange measuredRange = arrayStore.MeasuredRange;
            measuredRange.DataUnit = dataUnits.XUnit;
            measuredRange.DataValueType = dataUnits.XValueType;
            measuredRange.PrecisionDigits = precision;
            measuredRange.PrecisionType = precisionType;

            description = tic.Description.Clone() as IMSChromDescription;
            description.ChromType = ChromType.TotalIon;
            description.CpdMiningAlgorithm = CpdMiningAlgorithm.AutoMSMS;
            IMSDetails info = description.MSDetails;
            info.FilteredOnIonPolarity = true;

            RangeCollection signalRanges = info.MZOfInterest;
            signalRanges.SetEmpty();

            IRange range = new CenterWidthRange(50.0, 0.0);
            MakeRangeMatchUnits(range, signalRanges);
            signalRanges.Add(range);

            return mschrom;
        }

        // returns interrupt
        bool AddECCToCompounds(List<CpdInfo> cpds, IDataAccess dataAccess, double initialPctComplete, double pctForThisStage)
        {
            

            // get total tic
            PSetExtractChrom extractTicParameters = new PSetExtractChrom(false);

            //-- Ion polarity filter --//
            extractTicParameters.IonPolarityFilter = IonPolarity.Either;

            //-- Filter on MSLevel		Default - "MS" 	custom filter	MSLevelImpl --//
            extractTicParameters.MSLevelFilter = MSLevel.MSMS;

            //-- Filter on MS Scan Type	Default - "MRM" 	custom filter	MSScanTypeImpl --//
            extractTicParameters.MSScanTypeFilter = MSScanType.All;

            // The first read uses polarity Either, no m/z filter and no scan range, so
            // ticChroms[0] is the full MS/MS TIC.
            extractTicParameters.MzOfInterestFilter.Clear();
            extractTicParameters.ScanRange.SetEmpty();
            extractTicParameters.DesiredMSStorage = DesiredMSStorageType.Default;

            try
            {
                // ticExtractValues[0] will always be the total ion chromatogram for the chromType/ionPolarity combination since no filter is applied
                if (m_sampleTic == null || m_dataFile != dataAccess.DataFileName)
                {
                    m_dataFile = dataAccess.DataFileName;
                    IChromatogram[] ticChroms = dataAccess.ReadChromatogram(extractTicParameters);
                    m_sampleTic = ticChroms[0] as IMSChromatogram;
                }
                
                // The TIC's delay is applied to every chromatogram built below, after its points
                // are set.
                double delay = m_sampleTic.DelayTime;

                IMSChromDescription posDesc;
                IMSChromatogram basePosTic = CreateBaseECC(m_sampleTic, out posDesc);
                // copy into both polarity
                posDesc.MSDetails.IonPolarity = IonPolarity.Positive;
                // The negative template is a clone of the positive one with only the description's
                // polarity changed.
                IMSChromatogram baseNegTic = basePosTic.Clone();
                IMSChromDescription negDesc = posDesc.Clone() as IMSChromDescription;
                negDesc.MSDetails.IonPolarity = IonPolarity.Negative;

                IUnitsConverter converter = basePosTic;
                IPSetUnits units = dataAccess.DataUnit;

                double cumPct = initialPctComplete;
                double nChroms = (double)cpds.Count;                
                for (int i = 0; i < cpds.Count; i++)
                {
                    if (m_cancelIndicator.Cancel)
                    {
						return true;
                    }


                    // Progress is reported for the first compound and then whenever it has grown
                    // by more than half a point. With an 11.76 share over 100 compounds, each
                    // compound adds 0.1176, so about every fifth compound reports.
                    double localPct = pctForThisStage * ((double)i) / nChroms;
                    double newPct = (initialPctComplete + localPct);
                    if (i == 0 || newPct > (cumPct + 0.5))
                    {
                        string message = String.Format(STR_EXTRACT_ECC, i + 1, nChroms);
                        int newLocalPct = (int)(newPct + 0.5);
                        NotifyAlgorithmProgress(ProgressStage.Phase1, message, newLocalPct);
                        cumPct = newPct;
                    }

                    CpdInfo info = cpds[i];

                    // get all in range rts
                    List<AutoMsMsScanInfo> scanInfoList = info.CpdDetails.MsMsScanList;
                    // Sorts the compound's own MS/MS scan list in place. Later stages that read
                    // this list, such as the MS/MS spectrum read, therefore see it in RT order.
                    scanInfoList.Sort(new ScanInfoCompareRT());

                    IMSChromatogram newBase = null;
                    IMSChromDescription newChromDesc = null;
                    if (info.CpdDetails.Polarity == IonPolarity.Positive)
                    {
                        newBase = basePosTic.Clone();
                        newChromDesc = posDesc.Clone() as IMSChromDescription;
                    }
                    else
                    {
                        newBase = baseNegTic.Clone();
                        newChromDesc = negDesc.Clone() as IMSChromDescription;
                    }

                    // mz of interest
                    RangeCollection mzOfInterest = extractTicParameters.MzOfInterestFilter.Clone();
                    mzOfInterest.SetEmpty();
                    IRange mzRange = info.PrecursorMzRange;
                    // This widens the compound's own stored range object, so the EIC stage later
                    // starts from the widened range. An eicExpansion of 10 gives a width of 20
                    // ppm.
                    ICenterWidthPpmRange ppmRange = mzRange as ICenterWidthPpmRange;
                    if (ppmRange != null)
                    {
                        ppmRange.WidthPpm = 2.0 * m_eicExpansion;
                    }
                    mzRange.DataUnit = mzOfInterest.DataUnit;
                    mzRange.DataValueType = mzOfInterest.DataValueType;
                    mzRange.PrecisionDigits = mzOfInterest.PrecisionDigits;
                    mzRange.PrecisionType = mzOfInterest.PrecisionType;
                    mzOfInterest.Add(mzRange);

                    newChromDesc.MSDetails.MZOfInterest = mzOfInterest;

                    	ICoreList<int> cpdList = new CoreList<int>();
					    cpdList.Add(info.Compound.CompoundNumber);
					    newChromDesc.CompoundNumbers = cpdList;

                    IFXArrayStore arrayStore = newBase.XYStore as IFXArrayStore;
                    double[] timeEntries = new double[scanInfoList.Count];
                    float[] ticEntries = new float[scanInfoList.Count];                    
                    for (int j = 0; j < timeEntries.Length; j++)
                    {
                        timeEntries[j] = scanInfoList[j].RT;
                        ticEntries[j] = System.Convert.ToSingle(scanInfoList[j].TIC);
                    }
                    // The scans are sorted, so the first and last times give the measured range.
                    // The list always holds at least one scan.
                    IMinMaxRange measuredRange = new MinMaxRange(timeEntries[0], timeEntries[timeEntries.Length - 1]);
                    arrayStore.SetData(timeEntries, ticEntries, -1, measuredRange);

                    // The shared parameter object is rewritten for each compound and then cloned
                    // into that compound's history, so each chromatogram records its own filters.
                    extractTicParameters.IonPolarityFilter = info.CpdDetails.Polarity;
                    extractTicParameters.DesiredMSStorage = info.CpdDetails.DesiredMSStorageType;
                    extractTicParameters.MzOfInterestFilter = mzOfInterest.Clone();

                    List<IFXData> operands = new List<IFXData>();
                    operands.Add(newBase);
                    UpdateProcessingHistoryInfoNode(newBase, newChromDesc, extractTicParameters.Clone(), operands);

                    MSChromatogram mschrom = newBase as MSChromatogram;
                    if (mschrom != null)
                    {
                        mschrom.AdjustToDelay(delay);
                    }

                    newBase.ConvertUnits(units, converter);

                    info.FxDataList.Add(newBase);
                }
            }
            catch
            {
                throw;
            }

            return false;
        }

        /// <summary>
        /// Groups compounds by polarity and RT, reads one EIC set per group with one include mass
        /// range per compound, and gives each returned chromatogram to the first unmatched compound
        /// whose precursor range equals its signal range. With integration on, peaks outside the
        /// compound's MS/MS span are hidden. Returns true on cancel.
        /// </summary>
        bool AddEICToCompounds2(List<CpdInfo> cpds, IDataAccess dataAccess, double initialPctComplete, double pctForThisStage)
        {
            if (cpds.Count == 0)
            {
                return false;
            }

            double cumPct = initialPctComplete;
            double nCpds = (double)cpds.Count;

            // The width and expansion are taken from the first compound and applied to all of
            // them.
            double eicWidth = cpds[0].CpdDetails.EicWidth;
            double eicExpansion = cpds[0].CpdDetails.EicExpansion;

            // EIC parameters
            // create two since different only in polarity
            IPSetExtractChrom extractParamPos = new PSetExtractChrom();

            extractParamPos.ChromatogramType = ChromType.ExtractedIon;
            extractParamPos.DoCycleSum = false;
            extractParamPos.ExtractOneChromatogramPerScanSegment = false;
            extractParamPos.IncludeMassRanges.SetEmpty();
            extractParamPos.Integrate = false;
            extractParamPos.IonizationMode = IonizationMode.NotSpecified;
            extractParamPos.IonPolarityFilter = IonPolarity.Positive;
            FilterPropagator.SetupExtractChromForMSScanType(extractParamPos, MSScanType.Scan);
            extractParamPos.MzOfInterestFilter.SetEmpty();
            extractParamPos.SingleChromatogram = false;
            extractParamPos.SingleMzExpansionMode = SingleMzExpansionMode.Width_is_in_ppm;
            extractParamPos.SinglePpmWidth = 2.0 * eicExpansion;
            extractParamPos.ScanRange.SetEmpty();

            IMinMaxRange timeRange;
            // With valid user ranges, the extraction is limited to their overall envelope. Gaps
            // between the ranges are therefore included.
            if (m_timeRangeisValid && m_UserSelectedTimeRanges != null)
            {
                timeRange = GetSingleOverallRange(m_UserSelectedTimeRanges);
                extractParamPos.ScanRange = timeRange;
            }

            IPSetExtractChrom extractParamNeg = extractParamPos.Clone();
            extractParamNeg.IonPolarityFilter = IonPolarity.Negative;

            // Carries the include-mass collection's units and precision. CopyFrom later stamps
            // these onto each compound's range before the range is added.
            ICenterWidthPpmRange ctrwidthRange = new CenterWidthPpmRange();


            RangeCollection incExcMzRanges = extractParamPos.IncludeMassRanges;
            ctrwidthRange.DataUnit = incExcMzRanges.DataUnit;
            ctrwidthRange.DataValueType = incExcMzRanges.DataValueType;
            ctrwidthRange.PrecisionDigits = incExcMzRanges.PrecisionDigits;
            ctrwidthRange.PrecisionType = incExcMzRanges.PrecisionType;

            // create groups of cpd
            List<object> allCpds = MakeGroupedCpdList(cpds, IonPolarity.Positive);
            List<object> allNegCpds = MakeGroupedCpdList(cpds, IonPolarity.Negative);
            allCpds.AddRange(allNegCpds);

            // create our find peaks
            double peakWindowMin = 1e6;
            if (eicWidth > 0.0)
            {
                peakWindowMin = eicWidth / 2.0;
            }
            IFindPeaks peakFinder = new FindPeaksMsMsChrom();
            IFindPeaksParameters findPeaksParam = new FindPeaksMsMsChromParameters();
            IPSetPeakFilter psetPeakFilter = new PSetChromPeakFilter();
            psetPeakFilter.PeakAreaAbsThreshold = 0.0;
            psetPeakFilter.PeakFilter = PeakFilterType.HeightAndNumberThresholds;
            // update psetPeakFilter with correct height for each cpd
            List<IParameterSet> parameterSets = findPeaksParam.ParameterSets;
            // Only the first existing chromatogram peak filter is removed, and the local one is
            // appended. The height threshold set on psetPeakFilter for each group therefore
            // reaches the peak finder.
            for (int i = 0; i < parameterSets.Count; i++)
            {
                if (parameterSets[i] as PSetChromPeakFilter != null)
                {
                    parameterSets.RemoveAt(i);
                    break;
                }
            }
            parameterSets.Add(psetPeakFilter);
            findPeaksParam.ParameterSets = parameterSets;

            try
            {
                int nTotalGrp = allCpds.Count;
                for (int i = 0; i < allCpds.Count; i++)
                {
                    if (m_cancelIndicator.Cancel)
                    {
                        return true;
                    }

                    double localPct = pctForThisStage * ((double)i) / ((double)nTotalGrp);
                    double newPct = (initialPctComplete + localPct);
                    if (i == 0 || newPct > (cumPct + 0.5))
                    {
                        string message = String.Format(STR_EXTRACT_EIC2, i + 1, nTotalGrp);
                        int newLocalPct = (int)(newPct + 0.5);
                        NotifyAlgorithmProgress(ProgressStage.Phase1, message, newLocalPct);
                        cumPct = newPct;
                    }

                    List<CpdInfo> grpCpds = allCpds[i] as List<CpdInfo>;
                    if (grpCpds.Count == 0)
                    {
                        continue;
                    }
                    double minRt = grpCpds[0].CpdDetails.MinMsMsRT;
                    double maxRt = grpCpds[0].CpdDetails.MaxMsMsRT;

                    // read eic --
                    List<IRange> includeMZRanges = new List<IRange>();
                    // All compounds in a group share one polarity and so one abundance threshold.
                    // A threshold of 5000 gives a height threshold of 4500.
                    psetPeakFilter.PeakHeightAbsThreshold = 0.9 * grpCpds[0].CpdDetails.AbundanceThreshold;
                    for (int j = 0; j < grpCpds.Count; j++)
                    {
                        CpdInfo info = grpCpds[j];
                        if (info.CpdDetails.MinMsMsRT < minRt)
                        {
                            minRt = info.CpdDetails.MinMsMsRT;
                        }
                        if (info.CpdDetails.MaxMsMsRT > maxRt)
                        {
                            maxRt = info.CpdDetails.MaxMsMsRT;
                        }

                        IRange mzRange = info.PrecursorMzRange;
                        ICenterWidthPpmRange ppmRange = mzRange as ICenterWidthPpmRange;
                        if (ppmRange != null)
                        {
                            ppmRange.WidthPpm = 2.0 * eicExpansion;
                        }

                        // For a multi-precursor min–max range, a ppm range of width 2×eicExpansion
                        // is built around its midpoint. That range replaces the min–max range only
                        // if it starts lower, that is, if it is wider.
                        IMinMaxRange minMaxRange = mzRange as IMinMaxRange;
                        // adjust precursor based on actual window size --
                        if (minMaxRange != null)
                        {
                            double centerVal = (mzRange.Start + mzRange.End) / 2.0;
                            ICenterWidthPpmRange adjustPpmRange = new CenterWidthPpmRange(centerVal, 2.0 * eicExpansion);
                            if (adjustPpmRange.Start < mzRange.Start)
                            {
                                mzRange = adjustPpmRange;
                                info.PrecursorMzRange = adjustPpmRange; // important that m/z range be same as one extracted
                            }
                        }

                        includeMZRanges.Add(mzRange);
                    }

                    // conditional for pos / neg
                    IPSetExtractChrom param = null;
                    if (grpCpds[0].CpdDetails.Polarity == IonPolarity.Positive)
                    {
                        param = extractParamPos.Clone();
                    }
                    else
                    {
                        param = extractParamNeg.Clone();
                    }

                    // use desired MS storage
                    param.DesiredMSStorage = grpCpds[0].CpdDetails.DesiredMSStorageType;

                    // modify time range of EIC by +-defaultBufferInSec.
                    IMinMaxRange mzChromTimeRange = param.ScanRange as IMinMaxRange;

                    // we need to correct rt with timeDelay because the source data has not yet been corrected with this delay.
                    double timeDelay;
                    bool validDelay = dataAccess.GetMsDeviceDelayTime(out timeDelay);
                    if (validDelay && timeDelay != 0.0)
                    {
                        minRt = DelayCalculator.Adjust(0.0, timeDelay, minRt);
                        maxRt = DelayCalculator.Adjust(0.0, timeDelay, maxRt);
                    }

                    // Uses the group's RT span, merged from all its compounds and delay-corrected,
                    // padded by peakWindowMin on each side.
                    mzChromTimeRange.Min = minRt - peakWindowMin;
                    mzChromTimeRange.Max = maxRt + peakWindowMin;

                    // mz range of eic
                    for (int j = 0; j < includeMZRanges.Count; j++)
                    {
                        IRange tmpRange = includeMZRanges[j];
                        tmpRange.CopyFrom(ctrwidthRange);

                        param.IncludeMassRanges.Add(tmpRange);
                    }

                    IChromatogram[] eicChrom = dataAccess.ReadChromatogram(param);

                    if (eicChrom.Length > 0)
                    {
                        IMSChromDescription eicDesc = eicChrom[0].Description as IMSChromDescription;
                        IUnitsAndPrecision newRange = eicDesc.SignalRanges[0]; // only expecting one range since this extraction param has one include mass range

                        //// NOTE: it is important we copy back the extracted X range here
                        // because the code above modifies the X range prior to extraction.
                        // The data read back in this function is offset by +-0.01 min 
                        // from what we initial load the m_vectorDataResults with.  Therefore
                        // we need to update rt range over which we are integrating this EIC
                        for (int j = 0; j < grpCpds.Count; j++)
                        {
                            // Every compound in the group takes the units and precision of the
                            // signal range the reader returned, so the Equals match below succeeds.
                            grpCpds[j].PrecursorMzRange.CopyFrom(newRange);
                        }
                    }

                    DataUnit desiredRTUnit = dataAccess.DataUnit.GetUnits(DataValueType.XValue);
                    for (int j = 0; j < eicChrom.Length; j++)
                    {
                        IMSChromatogram eicch = eicChrom[j] as IMSChromatogram;

                        IMSChromDescription desc = eicch.Description;
                        desc.CpdMiningAlgorithm = CpdMiningAlgorithm.AutoMSMS;
                        IRange extractedPrecursorMzRange = desc.SignalRanges[0];

                        // A chromatogram goes to the first compound still unmatched whose range
                        // equals its signal range, and the break stops it matching any other
                        // compound. Chromatograms that match no compound are not attached to
                        // anything.
                        for (int k = 0; k < grpCpds.Count; k++)
                        {
                            CpdInfo currInfo = grpCpds[k];
                            if (currInfo.HasEICMatch)
                            {
                                continue;
                            }

                            IRange mzRange = currInfo.PrecursorMzRange;
                            if (mzRange.Equals(extractedPrecursorMzRange)) // equal is implemented with floating point equality check
                            {
                                currInfo.HasEICMatch = true;

                                // integrate
                                if (m_doIntegrate)
                                {
                                    // convert start and end rt to data access unit
                                    double startRt = currInfo.CpdDetails.MinMsMsRT;
                                    double endRt = currInfo.CpdDetails.MaxMsMsRT;
                                    if (desiredRTUnit != DataUnit.Minutes)
                                    {
                                        startRt = ConvertToDataAccessUnits(startRt, DataUnit.Minutes, dataAccess);
                                        endRt = ConvertToDataAccessUnits(endRt, DataUnit.Minutes, dataAccess);
                                    }

                                    IPeakList peaklist;
                                    peakFinder.FindPeaks((IFXData)eicch, findPeaksParam, out peaklist);
                                    if (peaklist != null && (peaklist as ICollection<IPeak>).Count < 1 && eicch.Limits.Count < 100)
                                    {
                                        //this scenario occurs sometimes when setLocalLine code (simple baseline in the DPP) has an error when performing its calculation (i.e. a constant over at the end points)
                                        //if no peaks are found --we extend the scan range and repeat the findpeaks method with for double the time
                                        peaklist = FindPeaksUtilities.ExtendAndIntegrate(eicch, peakFinder, findPeaksParam);
                                    }

                                    eicch.PeakList = peaklist;

                                    // Peaks whose extent does not overlap the compound's span are
                                    // marked invisible rather than removed. For a span of 5.0–5.3,
                                    // a peak at 4.0–4.4 is hidden and one at 5.2–5.6 stays. A
                                    // single peak always stays visible, and the previous
                                    // consistency-checking state is restored after the loop.
                                    if (peaklist != null && (peaklist as ICollection<IPeak>).Count > 1)
                                    {
                                        // By sorting by X, we make it more likely that our overlap checks will
                                        // be successful ( we are modifying visible property and affects overlap
                                        // algorithm)
                                        IConsistency cpeaklist = peaklist as IConsistency;
                                        peaklist.Sort(ResultAttribute.X);
                                        bool preCheckSuspended = cpeaklist.CheckingSuspended;
                                        cpeaklist.CheckingSuspended = true;
                                        for (int m = peaklist.Count - 1; m >= 0; m--)
                                        {
                                            IChromPeak cpTemp = peaklist[m] as IChromPeak;
                                            if (!((startRt < cpTemp.EndX) && (endRt > cpTemp.StartX)))
                                            {
                                                ((IPeakInternals)cpTemp).Visible = false;
                                            }
                                        }
                                        cpeaklist.CheckingSuspended = preCheckSuspended;
                                    }
                                }

                                // processing history --
                                MSChromDescription newHwpCon = new MSChromDescription((IMSChromDescription)eicch.Description);
                                newHwpCon.CompoundNumbers.Add(currInfo.CompoundNumber);


                                List<IFXData> operands = new List<IFXData>();
                                operands.Add(eicch);
                                UpdateProcessingHistoryInfoNode(eicch, newHwpCon, null, operands);
                                eicch.XYProcessingHistory.InfoOnly = true;


                                currInfo.FxDataList.Add(eicch);
								break;
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }


            return false;
        }

        /// <summary>
        /// Reads the MS scans behind each compound's MS/MS scans in one request and keeps the first
        /// spectrum returned. It sets the precursors as selection ions and takes the height of the
        /// detected peak nearest the mean precursor as the compound's abundance. It then records
        /// history, subtracts any background and attaches the spectrum. Returns true on cancel.
        /// </summary>
        bool AddMSToCompounds(List<CpdInfo> cpds, IDataAccess dataAccess, double initialPctComplete, double pctForThisStage)
        {
            double cumPct = initialPctComplete;
            double nCpds = (double)cpds.Count;

            // use object math to subtract off background if we have it
            IObjectMath2D objMath = new ObjMath2D();

            // create peak detection
            IPSetPeakFilter peakFilter = new PSetMSPeakFilter();


            IPSetTofPeakFinder ppeamtofparam = new PSetTofPeakFinder();
            ppeamtofparam.DoRestrictXRange = true;
            // range is the TOF parameters' own restricted X range, so rewriting its Min and Max
            // for each compound moves the peak search window.
            IMinMaxRange range = ppeamtofparam.RestrictedXRange as IMinMaxRange;

            // set default values (copied from findpep, showspec4.f)
            peakFilter.MaximumPeakCount = 20;
            peakFilter.PeakHeightPctThreshold = 1.0;
            peakFilter.PeakFilter = PeakFilterType.PointHeightPercentageAndNumber;

            FindPeaksMSParameters defaultPeaksMSParams = new FindPeaksMSParameters();
            defaultPeaksMSParams.PeakFilterParameters = peakFilter;
            defaultPeaksMSParams.TOFParameters = ppeamtofparam;
            IFindPeaks findPeaksMS = new FindPeaksMS();

            try
            {
                // get mass spectra one by one
                for (int i = 0; i < cpds.Count; i++)
                {
                    if (m_cancelIndicator.Cancel)
                    {
                        return true;
                    }
                    double localPct = pctForThisStage * ((double)i) / nCpds;
                    double newPct = (initialPctComplete + localPct);
                    // This stage reports progress whenever it has grown by more than 0.1 of a
                    // point, compared with 0.5 in the chromatogram stages.
                    if (i == 0 || newPct > (cumPct + 0.1))
                    {
                        string message = String.Format(STR_EXTRACT_MS, i + 1, nCpds);
                        int newLocalPct = (int)(newPct + 0.5);
                        NotifyAlgorithmProgress(ProgressStage.Phase1, message, newLocalPct);
                        cumPct = newPct;
                    }

                    CpdInfo info = cpds[i];

                    // can read msms scans one by one or all at once since they are probably all about the same m/z
                    IMassSpectrum spec = null;
                    List<AutoMsMsScanInfo> msScanIdList = info.CpdDetails.MsScanList;

                    List<int> scanIdList = new List<int>();
                    for (int j = 0; j < msScanIdList.Count; j++)
                    {
                        scanIdList.Add((int)(msScanIdList[j].ScanID));
                    }
                    scanIdList.Sort();

                    // The IDs are sorted first, so repeats are adjacent and each ID is kept once.
                    // For example, [12, 12, 15] becomes [12, 15].
                    List<int> uniqueIdList = new List<int>();
                    for (int j = 0; j < scanIdList.Count; j++)
                    {
                        int id1 = scanIdList[j];
                        uniqueIdList.Add(id1);
                        for (int k = j + 1; k < scanIdList.Count; k++)
                        {
                            int id2 = scanIdList[k];
                            if (id1 != id2)
                            {
                                break;
                            }
                            j = k;
                        }
                    }

                    DesiredMSStorageType desiredStorage = (DesiredMSStorageType)info.CpdDetails.DesiredMSStorageType;
                    ISpectrum[] spectra = dataAccess.ReadSpectrum(SpecType.MassSpectrum, uniqueIdList.ToArray(), desiredStorage);

                    // read all in mass spec context
                    spec = spectra[0] as IMassSpectrum;

                    spec.PeakId = 0;

                    List<double> selectionIons = new List<double>();
                    selectionIons.AddRange(info.CpdDetails.PrecursorMzList);

                    spec.SelectionIons = selectionIons;

                    double sum = 0.0;
                    int n = 0;
                    for (int j = 0; j < selectionIons.Count; j++)
                    {
                        sum += selectionIons[j];
                        n++;
                    }
                    double avgMz = sum / (double)n;

                    IPeakList peaklist = null;

                    // Peaks are sought only within 2 m/z of the mean precursor. A mean of 400.2
                    // searches 398.2–402.2.
                    range.Min = avgMz - 2.0;
                    range.Max = avgMz + 2.0;
                    findPeaksMS.FindPeaks(spec, defaultPeaksMSParams, out peaklist);
                    int idx = peaklist.NearestPeak(ResultAttribute.X, avgMz, ClosestType.Nearer);
                    // When no peak is found, the compound's abundance is left unchanged.
                    if (idx >= 0)
                    {
                        info.Compound.Abundance = peaklist[idx].Height;
                    }

                    IMassSpecDescription specDesc = new MassSpecDescription(spec.Description);
                    specDesc.CompoundNumber = info.Compound.CompoundNumber;
                    specDesc.CpdMiningAlgorithm = CpdMiningAlgorithm.AutoMSMS;

                    List<IFXData> operands = new List<IFXData>();
                    operands.Add(spec);
                    UpdateProcessingHistoryInfoNode(spec, specDesc, null, operands);
                    spec.XYProcessingHistory.InfoOnly = true;

                    // CompatibleSpectrum picks one spectrum from the background array. When none
                    // fits, the raw spectrum is kept. The subtraction result replaces spec after
                    // the history was written on the original.
                    if (m_BackgroundSpectra != null && m_BackgroundSpectra.Length > 0)
                    {
                        IMassSpectrum bgSpec = spec.CompatibleSpectrum(m_BackgroundSpectra);
                        if (bgSpec != null)
                        {
                            spec = objMath.Subtract(spec, bgSpec) as IMassSpectrum;
                        }
                    }

                    info.FxDataList.Add(spec);
                }
            }
            catch
            {
                throw;
            }

            return false;
        }

        /// <summary>
        /// Reads all of a compound's MS/MS scans in one request without removing duplicates, and
        /// keeps the first spectrum returned. It records history, subtracts any compatible
        /// background, and then resets the compound's BasePeakMz from this spectrum, replacing the
        /// value CreateCompoundObjects took from the scan records. Returns true on cancel.
        /// </summary>
        bool AddMsMsToCompounds(List<CpdInfo> cpds, IDataAccess dataAccess, double initialPctComplete, double pctForThisStage)
        {
            double cumPct = initialPctComplete;
            double nCpds = (double)cpds.Count;

            // use object math to subtract off background if we have it
            IObjectMath2D objMath = new ObjMath2D();

            // create peak detection
            IPSetPeakFilter peakFilter = new PSetMSPeakFilter();
            IPSetTofPeakFinder ppeamtofparam = new PSetTofPeakFinder();

            // set default values (copied from findpep, showspec4.f)
            peakFilter.MaximumPeakCount = 5;
            peakFilter.PeakHeightPctThreshold = 50.0;
            peakFilter.PeakFilter = PeakFilterType.PointHeightPercentageAndNumber;

            FindPeaksMSParameters defaultPeaksMSParams = new FindPeaksMSParameters();
            defaultPeaksMSParams.PeakFilterParameters = peakFilter;
            defaultPeaksMSParams.TOFParameters = ppeamtofparam;

            IFindPeaks findPeaksMS = new FindPeaksMS();


            try
            {
                // get mass spectra one by one
                for (int i = 0; i < cpds.Count; i++)
                {
                    if (m_cancelIndicator.Cancel)
                    {
                        return true;
                    }
                    double localPct = pctForThisStage * ((double)i) / nCpds;
                    double newPct = (initialPctComplete + localPct);
                    if (i == 0 || newPct > (cumPct + 0.1))
                    {
                        string message = String.Format(STR_EXTRACT_MSMS, i + 1, nCpds);
                        int newLocalPct = (int)(newPct + 0.5);
                        NotifyAlgorithmProgress(ProgressStage.Phase1, message, newLocalPct);
                        cumPct = newPct;
                    }


                    // get single spectrum for all scans
                    CpdInfo info = cpds[i];


                    // can read msms scans one by one or all at once since they are probably all about the same m/z
                    IMassSpectrum spec = null;
                    List<AutoMsMsScanInfo> msmsScanIdList = info.CpdDetails.MsMsScanList;

                    int[] msmsScanIds = new int[msmsScanIdList.Count];
                    for (int j = 0; j < msmsScanIds.Length; j++)
                    {
                        msmsScanIds[j] = (int)(msmsScanIdList[j].ScanID);
                    }


                    DesiredMSStorageType desiredStorage = (DesiredMSStorageType)info.CpdDetails.DesiredMSStorageType;
                    ISpectrum[] spectra = dataAccess.ReadSpectrum(SpecType.MassSpectrum, msmsScanIds, desiredStorage);
                    spec = spectra[0] as IMassSpectrum;
                    spec.PeakId = 0;
                    IMassSpecDescription resultDescription = spec.Description;


                    IMassSpecDescription specDesc = new MassSpecDescription(resultDescription);
                    specDesc.CompoundNumber = info.Compound.CompoundNumber;
                    specDesc.CpdMiningAlgorithm = CpdMiningAlgorithm.AutoMSMS;

                    List<IFXData> operands = new List<IFXData>();
                    operands.Add(spec);
                    UpdateProcessingHistoryInfoNode(spec, specDesc, null, operands);
                    spec.XYProcessingHistory.InfoOnly = true;


                    // don't want optimization threshold to prevent peaks from showing up
                    if (m_BackgroundSpectra != null && m_BackgroundSpectra.Length > 0)
                    {
                        IMassSpectrum bgSpec = spec.CompatibleSpectrum(m_BackgroundSpectra);
                        if (bgSpec != null)
                        {
                            spec = objMath.Subtract(spec, bgSpec) as IMassSpectrum;
                        }
                    }

                    // find base peak mz
                    if (spec.IsProfile)
                    {
                        IPeakList fullSpecPeakList = null;
                        findPeaksMS.FindPeaks(spec, defaultPeaksMSParams, out fullSpecPeakList);
                        if (fullSpecPeakList != null && fullSpecPeakList.Count > 0)
                        {
                            fullSpecPeakList.Sort(ResultAttribute.Height);

                            // reverse to put tallest first
                            fullSpecPeakList.Reverse();
                            info.Compound.BasePeakMz = fullSpecPeakList[0].CenterX;
                        }
                    }
                    else
                    {
                        // looked at all available spectra in agilent.msd.datafile.peakdetect and found GetParameterValue to be the only functions which allowed for getting a profile spec
                        // first loop through values to set limits
                        // below we're basically emulating GetParameterValue for single spectrum
                        // in this block, PeakList is used as a transient calculation value. It is not the defacto
                        // accessible IPeakList for the result, this is done later as part of the feature manager operation( inserts chemstation integration)
                        IXYStore resultSpecXYData = spec.XYStore;
                        // For non-profile data, the X value at the largest Y over the whole X
                        // limits is used. Nothing changes when the store has no limits.
                        IXYLimits resultSpecLimits = resultSpecXYData.Limits;
                        if (resultSpecLimits.Count > 0)
                        {
                            double minX = resultSpecXYData.Limits.XMin;
                            double maxX = resultSpecXYData.Limits.XMax;
                            int indx = resultSpecXYData.IndexOfMaximumY(minX, maxX);
                            info.Compound.BasePeakMz = resultSpecXYData.GetX(indx);
                        }
                    }


                    info.FxDataList.Add(spec);
                }
            }
            catch
            {
                throw;
            }

            return false;
        }

        /// <summary>
        /// Converts the range in place to the data's unit for the range's own value type, using the
        /// acquisition metadata as converter. It does nothing when the units already agree.
        /// </summary>
        void ConvertToDataAccessUnits(ref IMinMaxRange rtRange, IDataAccess dataAccess)
        {
            IPSetUnits dataUnit = dataAccess.DataUnit;
            DataUnit units = dataUnit.GetUnits(rtRange.DataValueType);
            if (units != rtRange.DataUnit)
            {
                IAcqMetaData metaData = dataAccess.AcquisitionMetaData;
                IUnitsConverter converter = metaData as IUnitsConverter;
                converter.Convert(rtRange.DataUnit, units, rtRange);
                rtRange.DataUnit = units;
            }
        }

        /// <summary>
        /// Returns value converted from oldUnit to the data's X-value unit through the acquisition
        /// metadata. When the two units match, it returns value unchanged.
        /// </summary>
        double ConvertToDataAccessUnits(double value, DataUnit oldUnit, IDataAccess dataAccess)
        {
            double retVal = value;
            IPSetUnits dataUnit = dataAccess.DataUnit;
            DataUnit newUnit = dataUnit.GetUnits(DataValueType.XValue);
            if (newUnit != oldUnit)
            {
                IAcqMetaData metaData = dataAccess.AcquisitionMetaData;
                IUnitsConverter converter = metaData as IUnitsConverter;
                retVal = converter.Convert(oldUnit, newUnit, value);
            }

            return retVal;
        }

        /// <summary>
        /// Within one polarity, groups compounds whose RT midpoint is at most half the EIC width
        /// after the group's first midpoint, with at most 90 compounds per group. Other-polarity
        /// entries are skipped. The input was RT-sorted in FindCompounds. For example, half-width
        /// 0.2 with midpoints 1.0, 1.1, 1.25 and 1.5 gives the groups {1.0, 1.1}, {1.25} and {1.5}.
        /// </summary>
        List<object> MakeGroupedCpdList(List<CpdInfo> cpds, IonPolarity polarity)
        {
            double eicWidth = 1e6;
            if (m_eicWidth > 0.0)
            {
                eicWidth = m_eicWidth / 2.0;
            }

            List<object> retList = new List<object>();

            for (int i = 0; i < cpds.Count; i++)
            {
                CpdInfo info = cpds[i];

                if (info.CpdDetails.Polarity == polarity)
                {
                    double minRt = (info.CpdDetails.MaxMsMsRT + info.CpdDetails.MinMsMsRT) / 2.0;
                    List<CpdInfo> posGrp = new List<CpdInfo>();
                    posGrp.Add(info);
                    bool grpAdded = false;

                    for (int j = i + 1; j < cpds.Count; j++)
                    {
                        CpdInfo info2 = cpds[j];

                        if (info2.CpdDetails.Polarity == polarity)
                        {
                            double rt2 = (info2.CpdDetails.MaxMsMsRT + info2.CpdDetails.MinMsMsRT) / 2.0;

                            // A compound that fails the test closes the group, and setting i to j
                            // - 1 makes the outer loop restart at that compound. Reaching the last
                            // index also closes the group.
                            if (rt2 <= minRt + eicWidth && posGrp.Count < 90)
                            {
                                posGrp.Add(info2);
                                i = j;

                                if (j == cpds.Count - 1)
                                {
                                    retList.Add(posGrp);
                                    grpAdded = true;
                                }
                            }
                            else
                            {
                                retList.Add(posGrp);
                                grpAdded = true;
                                i = j - 1;
                                break;
                            }
                        }
                    }

                    // Covers groups whose inner loop ended without a closing compound, such as a
                    // compound with no later compound of the same polarity.
                    if (!grpAdded)
                    {
                        retList.Add(posGrp);
                    }
                }
            }

            return retList;
        }

        void MakeRangeMatchUnits(IRange range, RangeCollection collection)
        {
            range.DataUnit = collection.DataUnit;
            range.DataValueType = collection.DataValueType;
            range.PrecisionType = collection.PrecisionType;
            range.PrecisionDigits = collection.PrecisionDigits;
        }

        /// <summary>
        /// Converts the user ranges in place to minutes using the acquisition metadata, so that
        /// they can be compared with the compound RT spans.
        /// </summary>
        void ConvertUserSelectedTimeRanges(IDataAccess dataAccess)
        {
            IPSetUnits units = new PSetUnits();
            units.ChromXValueUnitType = DataUnit.Minutes;
            m_UserSelectedTimeRanges.ConvertUnits(units, dataAccess.AcquisitionMetaData);
        }

        /// <summary>
        /// Always throws an MSDAApplicationException carrying a UserMessage for messageKey,
        /// wrapping innerException when one is given. Callers never continue past it.
        /// </summary>
        private void ThrowUserMessage(UserMessageType type, string messageKey, System.Exception innerException)
        {
            MSDAApplicationException outerException = null;

            UserMessage uMessage = new UserMessage(type, 0, string.Empty, messageKey);

            if (innerException != null)
            {
                outerException = new MSDAApplicationException(uMessage, innerException);
            }
            else
            {
                outerException = new MSDAApplicationException(uMessage);
            }

            throw outerException;
        }

        /// <summary>
        /// Passes ProgressEvent, this object as sender and the stage, message and integer percent
        /// to EventHelper.FireEventSynchronously.
        /// </summary>
        void NotifyAlgorithmProgress(ProgressStage stage, string message, int intPctComplete)
        {
            ProgressEventArgs progArgs = new ProgressEventArgs(stage, message, intPctComplete);

            EventHelper.FireEventSynchronously(ProgressEvent, new object[] { this, progArgs });
        }

        /// <summary>
        /// Returns the envelope from the smallest Start to the largest End, carrying the
        /// collection's units. For example, [1, 2] and [5, 6] give [1, 6]. The collection must hold
        /// at least one range.
        /// </summary>
        IMinMaxRange GetSingleOverallRange(RangeCollection coll)
        {
            double min = coll[0].Start;
            double max = coll[0].End;
            for (int i = 1; i < coll.Count; i++)
            {
                if (coll[i].Start < min)
                {
                    min = coll[i].Start;
                }
                if (coll[i].End > max)
                {
                    max = coll[i].End;
                }
            }
            IMinMaxRange retVal = new MinMaxRange(min, max);

            MakeRangeMatchUnits(retVal, coll);
            return retVal;
        }

        /// <summary>
        /// Wraps the optional parameter set with this algorithm's name, variation, version and
        /// author. It throws when no operands are given, otherwise it has XYProcessingHistory build
        /// the node on resultObject.
        /// </summary>
        void UpdateProcessingHistoryInfoNode(IFXData resultObject, IDescription desc, IParameterSet pset, List<IFXData> operands)
        {
            List<IParameterSet> psets = new List<IParameterSet>();
            if (pset != null)
            {
                psets.Add(pset);
            }

            if (operands == null || operands.Count == 0)
            {
                throw new ArgumentException(" No operands available for the info node.");
            }
            AlgorithmInfo algoInfo = new AlgorithmInfo(m_algorithmName, m_algorithmVariationName, m_algorithmVersion, m_algorithmAuthor, psets);

            XYProcessingHistory.CreateAndFillProcessingHistory(algoInfo, desc, operands, resultObject);
        }

        #endregion
    }
}
