using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// MsMsIntBase serves as the base class for the versions of MS/MS 
    /// integrators based on QQ Bacon (MsMsInt). It uses FindPeaksChromBase
    /// to provide infrastructure for dealing with data objects
    /// such as XYStore and XYUnits and to define such infrastructure in terms
    /// of BI Tools defined interfaces such as IXYData and IXYUnits. 
    /// It provides the processing flow for the non-algorithm portions of
    /// this class, including at the points where this base class calls upon
    /// an algorithm the derived classes deal with particular versions of the
    /// MsMsInt algorithm.
    /// </summary>
    public abstract class MsMsIntBase : FindPeaksChromBase, IFindPeaks
    {
        /// <summary>
        /// Shared by every derived integrator; the "FindPeaksChrom" switch name sets which trace
        /// levels are written.
        /// </summary>
        protected static TraceSwitch ts = new TraceSwitch("FindPeaksChrom", "");

        // Unique to MS/MS Integrator
        private const int SECONDS_PER_MINUTE = 60;
        private const bool SPIKES_SUPPORTED = true;
        /// <summary>
        /// Peak, spike and baseline locations from the inner algorithm are 1-based; subtracting
        /// this gives a 0-based point index.
        /// </summary>
        private const int INDEX_ADJUSTMENT = 1;

        private IPSetPeakFilter m_filterParams;
        private IPSetRangeCollection m_rangeParams;
        private List<IUnitsAndPrecision> m_upList;
        private bool m_algorithmFinished;
        // capture info returned by new interfaces on inner algorithms
        private MsMsIntPeak[] m_innerPkArray;
        private MsMsIntSpike[] m_innerSpikeArray;
        private MsMsIntSummary m_innerSummary;

        /// <summary>
        /// A wrapper around the call to the algorithm. 
        /// This should not modify the members of the object.
        /// The following parameters are always the same for all algorithms:
        /// - solvent vent start & end used to re-integrate:  0, 0
        /// - filePath: never used (unlikely to change)
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="filePath"></param>
        /// <param name="solventVentStart"></param>
        /// <param name="solventVentEnd"></param>
        /// <param name="isScan"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        protected abstract FindPeaksMsMsChromError VCallInnerAlgorithm(double[,] inputData,
            string filePath, double solventVentStart, double solventVentEnd, bool isScan, out string errorMessage);

        /// <summary>
        /// The name of the particular variation, e.g. "OriginalMsMsInt". Derived classes must implement this.
        /// </summary>
        protected abstract string VAlgorithmVariationName { get; }

        /// <summary>
        /// Translates messages returned from the algorithm's InfoSummary structure
        /// into a FindPeaksChromError value and additional message text.
        /// </summary>
        /// <param name="sordidError"></param>
        /// <param name="innerMessages"></param>
        /// <param name="numCgramPoints"></param>
        /// <param name="newMessage"></param>
        /// <returns></returns>
        protected FindPeaksMsMsChromError TranslateErrorMessage(object sordidError,
            string[] innerMessages, int numCgramPoints,
            out string newMessage)
        {
            // The argument must box a SordidError, otherwise this cast throws
            // InvalidCastException.
            var errorReturned = (SordidError)sordidError;
            FindPeaksMsMsChromError fpc_error = FindPeaksMsMsChromError.NoError;
            newMessage = string.Empty;

            switch (errorReturned)
            {
                case SordidError.NoError:
                    fpc_error = FindPeaksMsMsChromError.NoError;
                    newMessage = string.Empty;
                    break;
                case SordidError.BaseLine:
                    fpc_error = FindPeaksMsMsChromError.NotEnoughBaseline;
                    newMessage = BaseUtilities.GetResourceString("PF_Integrator_Msg_InsufficientBaseline", true);
                    break;
                case SordidError.Signal:
                    fpc_error = FindPeaksMsMsChromError.NotEnoughSignal;
                    newMessage = BaseUtilities.GetResourceString("PF_Integrator_Msg_InsufficientSignal", true);
                    break;
                case SordidError.NumberOfPoints:
                    fpc_error = FindPeaksMsMsChromError.NotEnoughPoints;
                    string template = BaseUtilities.GetResourceString("PF_Integrator_Msg_InsufficientPoints", true);
                    // The point count goes into the resource template, so the template must
                    // contain a {0} placeholder.
                    newMessage = string.Format(template, numCgramPoints);
                    break;
                case SordidError.ThresholdData:
                    fpc_error = FindPeaksMsMsChromError.ThresholdData;
                    newMessage = BaseUtilities.GetResourceString("PF_Integrator_Msg_ThresholdedData", true);
                    break;
                default:
                    fpc_error = FindPeaksMsMsChromError.UnknownError;
                    newMessage = BaseUtilities.GetResourceString("PF_Integrator_Msg_UnknownError", true);
                    break;
            }

            return fpc_error;
        }
        #region Things required from the MSchart inheritance
        private string m_algorithmName = "Integrate";
        private string m_algorithmVersion = "1.0.0.0";
        private string m_algorithmAuthor = "Agilent Technologies, Inc.";
        #endregion

        public MsMsIntBase()
            : base(DataUnit.Minutes, 0.0)
        {
            // The base constructor gets minutes as the x unit and zero, and the derived algorithms
            // add no setup of their own here.
            Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

            // do other initialization... different for specific algorithms
            Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
        }

        #region IFindPeaks Interface
        /// <summary>
        /// GetInnerPeakArray returns the inner algorithm peak list in the 
        /// inner format
        /// </summary>
        protected object InnerPkArray { get { return m_innerPkArray; } set { m_innerPkArray = value as MsMsIntPeak[]; } }
        /// <summary>
        /// GetInnerSpikeArray returns the inner algorithm spike list in the 
        /// inner format
        /// </summary>
        protected object InnerSpikeArray { get { return m_innerSpikeArray; } set { m_innerSpikeArray = value as MsMsIntSpike[]; } }
        /// <summary>
        /// GetInnerSummary returns the inner algorithm summary of the findpeak in the 
        /// inner format
        /// </summary>
        protected object InnerSummary { get { return m_innerSummary; } set { m_innerSummary = (MsMsIntSummary)value; } }

        void IFindPeaks.FindPeaks(IFXData fxData, IFindPeaksParameters parameters, out Agilent.MassSpectrometry.DataAnalysis.IPeakList peakList)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                InitAndValidateInputs(fxData, parameters);
                // Any exception is traced and then rethrown unchanged, so the caller still sees
                // the original type and stack trace.
                peakList = DoFindPeaks();
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(ts.TraceError, ex.Message);
                throw;
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        bool IFindPeaks.SupportsManualPeakFinding
        {
            get { return false; }
        }

        IPeak IFindPeaks.ManualPeak(IFXData fxData, IFindPeaksParameters parameters, ref Agilent.MassSpectrometry.DataAnalysis.IPeakList peakList)
        {
            // mtI find peaks does not support manual peak finding.
            throw new NotSupportedException(BaseUtilities.GetResourceString("ParameterlessMSMSIntegrators_DoNotSupport_ManualIntegration", true));
        }
        #endregion

        #region Internal processing methods
        /// <summary>
        /// Collect the inputs from the method call and validate them against
        /// the requirements of the C code integrator...
        /// </summary>
        private void InitAndValidateInputs(IFXData fxData, IFindPeaksParameters parameters)
        {
            // check for non-chromatogram data
            if (!(fxData is IChromatogram))
            {
                // Only chromatograms can be integrated; other IFXData is rejected before any state
                // is saved.
                throw new System.ArgumentException(BaseUtilities.GetResourceString("MSMS_Input_IsNot_Chrom", true));
            }

            // check for MS chromatogram which cannot be integrated
            // - MS/MS MRM, MS/MS SIR, MS/MS Full Scan (non-summed), MS/MS Scan (non-summed)

            if ((!IsIntegrateableChromatogram(fxData)))
            {
                // generate Non-Integrateable Chromatogram message
                UserMessage userMessage = new UserMessage(
                    0, String.Empty,
                    ProgramModule.BaseCommon,
                    CoreTypesMessages.MSG_Non_Integrateable_Chromatogram);
                // Mixed MS/MS scan types that are not cycle-summed are turned down with a
                // user-facing message, not an argument error.
                throw new MSDAApplicationException(userMessage);
            }

            var armInput = fxData.XYStore as FXArrayStore;
            if (armInput == null)
            {
                // ConvertChromatogramToInnerFormat reads points through the array store, so other
                // store types are refused here.
                throw new System.ArgumentException("MS/MS Integrator: Inner data is not FXArrayStore");
            }

            // inputs check out. Save them.
            Chrom_AppUnits = fxData;
            if (parameters == null)
            {
                m_filterParams = new PSetChromPeakFilter();
                m_rangeParams = new PSetTimeRangeCollection();
                // Without parameters, a default peak filter is used and every retention time is
                // accepted.
                m_rangeParams.UseRanges = false;
            }
            else
            {
                FindPeaksMsMsChromParameters fpp = parameters as FindPeaksMsMsChromParameters;
                if (fpp == null)
                {
                    throw new System.ArgumentException("MS/MS integrator requires parameters of type FindPeaksMsMsChromParameters.");
                }

                m_filterParams = fpp.PeakFilterParameters;
                m_rangeParams = fpp.TimeRangeRestrictions;
                if (m_rangeParams == null)
                {
                    // When no time-range set is given, an empty collection is used so the history
                    // still records one.
                    m_rangeParams = new PSetTimeRangeCollection();
                }

                // if type-cast fails for any IParameterSet or they are null then throw exception.
                if (m_filterParams == null)
                {
                    throw new System.ArgumentException("MS/MS Integrator: Missing required input parameters of type PSetChromPeakFilter");
                }
            }
            // Cleared on every call so that ranges from an earlier run are never applied again.
            RtRangeLimits_AppUnits = null;
            if (m_rangeParams != null && m_rangeParams.UseRanges)
            {
                RtRangeLimits_AppUnits = m_rangeParams.Ranges;
            }
        }

        /// <summary>
        /// Determines whether we are able to integrate the chromatogram or not
        /// </summary>
        /// <returns></returns>
        private bool IsIntegrateableChromatogram(IFXData fxData)
        {
            bool did = true;
            if (!(fxData is IChromatogram))
                did = false;
            if (did && (fxData is IMSChromatogram))
            {
                IMSChromDescription msd = fxData.Description as IMSChromDescription;
                // msd is not null-checked, so an IMSChromatogram description that is not an
                // IMSChromDescription throws here.
                MSScanType scanType = msd.MSDetails.MSScanType;
                if (BaseUtilities.IsScanTypeMixedMSMS_MS(scanType))
                {
                    if (!msd.IsCycleSummed)
                        did = false;
                }
            }

            return did;
        }

        /// <summary>
        /// Exercise the previously validated inputs against MSDAInt algorithm (Bacon)
        /// </summary>
        private IPeakList DoFindPeaks()
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                // Standard units hold x in minutes or seconds; ConvertChromatogramToInnerFormat
                // throws on any other unit.
                IFXData fxData = Chrom_StandardUnits;
                IFXStore fxStore = fxData.XYStore;
                m_upList = SetUnitsAndPrecision(fxStore);
                ChromPeakList<MsMsChromPeak> pkl = CreatePeakList();

                // working variables
                MsMsIntPeak[] pkArray = null;
                MsMsIntSpike[] spikeArray = null;
                MsMsIntSummary infoSummary = new MsMsIntSummary();

                int numPoints = fxData.Count;
                if (numPoints == 0)
                {
                    // An empty chromatogram skips the algorithm and still returns an empty peak
                    // list, with error code 4 set.
                    pkl.LastError = 4;
                    pkl.LastErrorMessage = "The chromatogram did not contain any data points";
                    Trace.WriteLineIf(ts.TraceVerbose, "LastError/Message initialized to 'empty chromatogram'");
                }
                else
                {
                    double[,] innerFormat = ConvertChromatogramToInnerFormat(fxData);

                    // Determine whether FileDataAccess can be used during integration...
                    bool scanBasedIntegration = IsBasedOnScanData(fxData);

                    // Passed through only; the derived algorithms get it but never use it to read
                    // data.
                    string filePath = fxData.Description.DataSource.SourcePath;
                    string errorMessage;
                    double solventVentStart = 0;
                    double solventVentEnd = 0;

                    // The solvent vent window is always 0 to 0, so no part of the trace is
                    // re-integrated.
                    FindPeaksMsMsChromError retC = VCallInnerAlgorithm(innerFormat, filePath, solventVentStart, solventVentEnd,
                        scanBasedIntegration, out errorMessage);
                    // ThresholdData counts as a success: its peaks are kept, and the LastError
                    // stays 0 because retC is dropped here.
                    if ((retC != FindPeaksMsMsChromError.NoError) && (retC != FindPeaksMsMsChromError.ThresholdData))
                    {
                        // Error from FindPeaks
                        m_algorithmFinished = false;

                        pkl.LastError = (int)retC;
                        pkl.LastErrorMessage = errorMessage;

                        // On failure no peaks or spikes are converted, so the result keeps only
                        // the error code and message.
                        pkArray = null;
                        spikeArray = null;
                    }
                    else
                    {
                        // Successful Run of FindPeaks:
                        // Convert peak and summary data from local format
                        // to internal APP format.
                        m_algorithmFinished = true;

                        pkArray = InnerPkArray as MsMsIntPeak[];
                        spikeArray = InnerSpikeArray as MsMsIntSpike[];
                        infoSummary = (MsMsIntSummary)InnerSummary;
                    }
                }

                // Runs on both paths; on failure it gets a null array and yields an empty list, so
                // the conversion below still runs.
                List<MsMsIntPeak> pkList = RtSortedPeakList(pkArray);
                // Needs the list sorted by retention time, because only next-door peaks are
                // compared.
                FixOverlappingPeaks(pkList);
                ConvertPeakListFromInnerFormat(pkl, pkList, spikeArray, infoSummary, fxData);
                IPeakList resultPeakList = pkl;

                if (m_algorithmFinished)
                {
                    Trace.WriteLineIf(ts.TraceVerbose, "Filtering peaks");
                    // The user's filter is applied only when the algorithm finished, so failed
                    // runs are never filtered.
                    FilterAndPostProcessPeakList(ref resultPeakList, m_filterParams);
                }
                else
                {
                    // This (FilterAndPostProcessPeakList with a null filter) will
                    // cause the Currency Factor to be updated.
                    FilterAndPostProcessPeakList(ref resultPeakList, null);
                }

                // Update the processing history for the chromatogram.
                UpdateProcessingHistory(fxData, new IParameterSet[] { m_filterParams, m_rangeParams });

                // pkl is returned, not resultPeakList, so a filter that swaps the list for a new
                // object is not passed on.
                return pkl;
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(ts.TraceError, ex.Message);
                throw;
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        private ChromPeakList<MsMsChromPeak> CreatePeakList()
        {
            ChromPeakList<MsMsChromPeak> pkl = new ChromPeakList<MsMsChromPeak>(m_upList);
            // Zero means no error; DoFindPeaks sets other codes after this.
            pkl.LastError = 0;  // No error
            pkl.LastErrorMessage = string.Empty;
            return pkl;
        }
        private void ConvertPeakListFromInnerFormat(ChromPeakList<MsMsChromPeak> pkl, List<MsMsIntPeak> innerPkList, MsMsIntSpike[] innerSpikeArray, MsMsIntSummary innerSummary, IFXData fxData)
        {
            ConvertSummaryInfo(pkl, innerSummary);
            ConvertSpikeInfo(pkl, innerSummary, innerSpikeArray);

            if (innerPkList != null)
            {
                Trace.WriteLineIf(ts.TraceVerbose, "Adding peaks");

                // convert and add each valid peak (within time ranges, if using ranges)
                IMinMaxRange[] ranges = GetRangeLimits(RtRangeLimits_StdUnits);

                for (int peakNum = 0; peakNum < innerPkList.Count; peakNum++)
                {
                    // if there are no peak ranges then all peaks are valid.
                    bool validPeak = true;

                    MsMsIntPeak innerPk = innerPkList[peakNum];

                    // if there were peak ranges specified then only include
                    // peaks which intersect those ranges
                    if (ranges.Length != 0)
                    {
                        validPeak = false;
                        // Inner retention times are in seconds; dividing by 60 gives minutes to
                        // match the ranges.
                        double peakRt = innerPk.retentiontime / SECONDS_PER_MINUTE;

                        for (int r = 0; !validPeak && (r < ranges.Length); r++)
                        {
                            IMinMaxRange peakRange = ranges[r];
                            // Both range ends are inclusive, so a peak exactly on a boundary is
                            // kept.
                            if (peakRt >= peakRange.Start && peakRt <= peakRange.End)
                            {
                                validPeak = true;
                                break;
                            }
                        }
                    }

                    if (validPeak)
                    {
                        IMsMsChromPeak chromPk = ConvertPeak(pkl, innerPk, fxData);
                        pkl.Add(chromPk);
                    }
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pkl"></param>
        /// <param name="innerSummary"></param>
        private void ConvertSummaryInfo(ChromPeakList<MsMsChromPeak> pkl, MsMsIntSummary innerSummary)
        {
            // Summary values are only meaningful after a successful run, so otherwise the list
            // keeps its defaults.
            if (m_algorithmFinished)
            {
                // Note: Issue if cgram has 1-2 points - we have these (89771) and yet don't
                // get a points error back from the integrator???
                // Perhaps SordidError::NumberPoints is in the info_messages stuff
                // which we're not processing?

                pkl.AnalysisPass = innerSummary.passes;
                pkl.BaselineOffset = innerSummary.bl;
                pkl.BaselinePoints = innerSummary.seglength;
                pkl.BaselineStdDev = innerSummary.sd;
                pkl.FilterWidth = innerSummary.filterwidth;

                // Cleared first so that only this run's messages are appended.
                pkl.MessageList = string.Empty;
                if (innerSummary.messages != null)
                {
                    int messageCount = innerSummary.messages.Length;
                    for (int m = 0; m < messageCount; m++)
                    {
                        pkl.AppendToMessageList(innerSummary.messages[m]);
                    }
                }
            }
        }
        private void ConvertSpikeInfo(ChromPeakList<MsMsChromPeak> pkl, MsMsIntSummary innerSummary, MsMsIntSpike[] spikeArray)
        {
            // A null spike array leaves the list's SpikeList as it was; an empty array sets an
            // empty list.
            if (spikeArray != null)
            {
                // convert the spike array into a list of spikes
                List<Spike> spikeList = new List<Spike>();

                for (int sindex = 0; sindex < spikeArray.Length; sindex++)
                {
                    Spike s = new Spike();
                    // maxloc is 1-based, so INDEX_ADJUSTMENT is subtracted, as for the peak
                    // indices.
                    s.PointNumber = spikeArray[sindex].maxloc - INDEX_ADJUSTMENT;
                    s.OriginalYValue = spikeArray[sindex].maxht;
                    s.ReplaceYValue = spikeArray[sindex].corrht;
                    spikeList.Add(s);
                }

                pkl.SpikeList = spikeList;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pk"></param>
        /// <param name="innerPk"></param>
        /// <param name="fxData"></param>
        /// <returns></returns>
        private IMsMsChromPeak ConvertPeak(ChromPeakList<MsMsChromPeak> pkl, MsMsIntPeak innerPk, IFXData fxData)
        {
            IMsMsChromPeak pk = ((IPeakList)pkl).NewPeak as IMsMsChromPeak;

            double signal_offset = innerPk.signal_offset;
            // Inner heights leave out signal_offset; adding it back gives absolute y values. The
            // corrected height is taken without it.
            pk.MaxY = innerPk.maxht + signal_offset;
            pk.Height = innerPk.correctedht;

            pk.StartY = innerPk.earliestht + signal_offset;      //  X value is -
            pk.EndY = innerPk.latestht + signal_offset;        //  based on chromatogram and not on peak filter.

            // list indices returned by int MS/MS are 1-based. RI uses
            // 0 based. Subtract one to get a valid index in the point
            // list.
            pk.StartIndex = innerPk.earliestloc - INDEX_ADJUSTMENT;
            pk.EndIndex = innerPk.latestloc - INDEX_ADJUSTMENT;
            pk.ValidIndices = true;

            // Net area: for example posarea 120 minus negarea 20 gives 100.
            pk.Area = innerPk.posarea - innerPk.negarea;
            pk.MergedPeakCount = innerPk.merged;
            pk.MaxMergeHeight = innerPk.mergehtpct;

            // Inner times are in seconds; 90 s becomes 1.5 min.
            pk.CenterX = innerPk.retentiontime / SECONDS_PER_MINUTE;
            pk.StartX = innerPk.startingtime / SECONDS_PER_MINUTE;
            pk.EndX = innerPk.endingtime / SECONDS_PER_MINUTE;
            double ihhInMinutes = innerPk.interpolated_width_at_half_height / SECONDS_PER_MINUTE;
            // A width of zero or less leaves Width at its default and records an initial width of
            // 0.
            if (ihhInMinutes > 0)
            {
                pk.Width = ihhInMinutes;
                ((ChromPeak)pk).InitialWidthInMinutes = ihhInMinutes;
            }
            else
            {
                ((ChromPeak)pk).InitialWidthInMinutes = 0.0;
            }

            // The baseline coefficients use StartX and EndX, so the times above must be set first.
            ConvertBaselineStartEnd(pk, innerPk, fxData);
            ConvertBaselineCoefficients(pk, innerPk, fxData);
            AssignPeakSymmetry(pk, innerPk);
            AssignBasePeakMass(pk, innerPk, fxData);
            AssignAccumulationTime(pk, innerPk, fxData);
            ConvertPeakStatus(pk, innerPk);
            ConvertPeakErrors(pk, innerPk);

            return pk;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="p"></param>
        /// <param name="innerPk"></param>
        private void AssignPeakSymmetry(IMsMsChromPeak p, MsMsIntPeak innerPk)
        {
            if (innerPk.backarea != 0)
            {
                // Front area over back area as an absolute value; with no back area, Symmetry is
                // not set.
                p.Symmetry = Math.Abs(innerPk.frontarea / innerPk.backarea);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pk"></param>
        /// <param name="innerPk"></param>
        /// <param name="fxData"></param>
        private void AssignBasePeakMass(IMsMsChromPeak p, MsMsIntPeak innerPk, IFXData fxData)
        {
            IMSChromatogram mscgram = fxData as IMSChromatogram;
            if (mscgram != null)
            {
                // first convert from list index to xyindex. then get the
                // base peak mass from the mschromatogram.
                int xyindex = innerPk.maxloc - INDEX_ADJUSTMENT;
                // Only positive masses are stored; zero or negative leaves BasePeakMz at its
                // default.
                double bpMass = mscgram.GetBasePeakMass(xyindex);
                if (bpMass > 0)
                {
                    p.BasePeakMz = bpMass;
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="p"></param>
        /// <param name="innerPk"></param>
        /// <param name="fxData"></param>
        private void AssignAccumulationTime(IMsMsChromPeak p, MsMsIntPeak innerPk, IFXData fxData)
        {
            IMSChromatogram mscgram = fxData as IMSChromatogram;
            if (mscgram != null)
            {
                // first convert from list index to xyindex. then get the
                // accumulation time from the xystore.
                int xyindex = innerPk.maxloc - INDEX_ADJUSTMENT;
                IFXStore fxStore = fxData.XYStore;
                double Atime = fxStore.GetAccumulationTime(xyindex);
                if (Atime > 0)
                {
                    p.AccumulationTime = Atime;
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="p"></param>
        /// <param name="innerPk"></param>
        /// <param name="fxData"></param>
        private void ConvertBaselineStartEnd(IMsMsChromPeak p, MsMsIntPeak innerPk, IFXData fxData)
        {
            int base1startNdx = -1;
            int base1endNdx = -1;
            int base2startNdx = -1;
            int base2endNdx = -1;
            // Base 1 is present when its end is positive, base 2 when its start is positive; the
            // two are tested differently.
            if (innerPk.base1end > 0) // there is base 1
            {
                // The ends may come back reversed, so they are put in ascending order before
                // conversion.
                if (innerPk.base1end >= innerPk.base1start)
                {
                    base1startNdx = innerPk.base1start - INDEX_ADJUSTMENT;
                    base1endNdx = innerPk.base1end - INDEX_ADJUSTMENT;
                }
                else
                {
                    base1startNdx = innerPk.base1end - INDEX_ADJUSTMENT;
                    base1endNdx = innerPk.base1start - INDEX_ADJUSTMENT;
                }
            }
            if (innerPk.base2start > 0) // there is base 2
            {
                if (innerPk.base2end >= innerPk.base2start)
                {
                    base2startNdx = innerPk.base2start - INDEX_ADJUSTMENT;
                    base2endNdx = innerPk.base2end - INDEX_ADJUSTMENT;
                }
                else
                {
                    base2startNdx = innerPk.base2end - INDEX_ADJUSTMENT;
                    base2endNdx = innerPk.base2start - INDEX_ADJUSTMENT;
                }
            }
            IFXStore xyStore = fxData.XYStore;
            // A value of -1 means that baseline is absent, and its x values are then left unset.
            if (base1startNdx >= 0)
            {
                p.Base1Start = xyStore.GetX(base1startNdx);
                p.Base1End = xyStore.GetX(base1endNdx);
            }
            if (base2startNdx >= 0)
            {
                p.Base2Start = xyStore.GetX(base2startNdx);
                p.Base2End = xyStore.GetX(base2endNdx);
            }
        }

        private void ConvertBaselineCoefficients(IMsMsChromPeak p, MsMsIntPeak innerPk, IFXData fxData)
        {
            // The fit runs in 0-based point index; this re-expresses it around the start point in
            // x units.
            double rawCoeff0 = innerPk.fitintercept + innerPk.signal_offset;
            double rawCoeff1 = innerPk.fitslope;
            double rawCoeff2 = innerPk.fitxsquared;

            double startIntScan = innerPk.earliestloc - INDEX_ADJUSTMENT;
            double endIntScan = innerPk.latestloc - INDEX_ADJUSTMENT;
            // Points per minute. If EndX equals StartX this divides by zero and gives Infinity or
            // NaN.
            double slopeFactor = (endIntScan - startIntScan) / (p.EndX - p.StartX);

            // calculate the polynomical coefficients in the units of the x-axis
            double x = startIntScan;
            // Taylor expansion at x=startIntScan: the value, then the slope and curvature scaled
            // by slopeFactor.
            double x0 = rawCoeff0 + rawCoeff1 * x + rawCoeff2 * x * x;
            double x1 = slopeFactor * (rawCoeff1 + rawCoeff2 * 2 * x);
            double x2 = rawCoeff2 * slopeFactor * slopeFactor;

            double[] baselineCoeffs;
            // A zero quadratic term gives a straight-line baseline with only two coefficients.
            if (rawCoeff2 == 0)
            {
                baselineCoeffs = new double[2];
                baselineCoeffs[0] = x0;
                baselineCoeffs[1] = x1;
            }
            else
            {
                baselineCoeffs = new double[3];
                baselineCoeffs[0] = x0;
                baselineCoeffs[1] = x1;
                baselineCoeffs[2] = x2;
            }

            p.BaselineCoefficients = baselineCoeffs;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="p"></param>
        /// <param name="innerPk"></param>
        private void ConvertPeakStatus(IMsMsChromPeak p, MsMsIntPeak innerPk)
        {
            // Any other judgement leaves PeakStatus at its default.
            switch (innerPk.judgement)
            {
                case MsMsIntJudgement.good:
                    p.PeakStatus = PeakStatus.Valid;
                    break;
                case MsMsIntJudgement.fair:
                    p.PeakStatus = PeakStatus.NeedsReview;
                    break;
                case MsMsIntJudgement.poor:
                    p.PeakStatus = PeakStatus.Invalid;
                    break;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="p"></param>
        /// <param name="innerPk"></param>
        private void ConvertPeakErrors(IMsMsChromPeak p, MsMsIntPeak innerPk)
        {
            // Each inner quality bit is mapped to its own PeakErrorFlags value; inner bits with no
            // mapping are dropped.
            quality_bits innerErrors = (quality_bits)innerPk.qualitybits;
            var pkErrors = PeakErrorFlags.None;
            if ((innerErrors & quality_bits.approx_valley_speak) > 0) { pkErrors |= PeakErrorFlags.ApproxValleySpeak; }
            if ((innerErrors & quality_bits.no_slope_valley_speak) > 0) { pkErrors |= PeakErrorFlags.NoSlopeValleySpeak; }
            if ((innerErrors & quality_bits.minor_valley_speak) > 0) { pkErrors |= PeakErrorFlags.MinorValleySpeak; }
            if ((innerErrors & quality_bits.major_valley_speak) > 0) { pkErrors |= PeakErrorFlags.MajorValleySpeak; }
            if ((innerErrors & quality_bits.signal_0_speak) > 0) { pkErrors |= PeakErrorFlags.Signal0Speak; }
            if ((innerErrors & quality_bits.fix_merge_effects) > 0) { pkErrors |= PeakErrorFlags.FixMergeEffects; }
            if ((innerErrors & quality_bits.probably_rest_of_a_merge) > 0) { pkErrors |= PeakErrorFlags.ProbablyPartOfMerge; }
            if ((innerErrors & quality_bits.sharp_speak) > 0) { pkErrors |= PeakErrorFlags.SharpSpeak; }
            if ((innerErrors & quality_bits.ms_grad) > 0) { pkErrors |= PeakErrorFlags.MsGradient; }
            p.PeakError = pkErrors;
        }

        /// <summary>
        /// Converts peak values of time, area, and amount into other units
        /// </summary>
        /// <param name="pkl"></param>
        private void ConvertUnits(ChromPeakList<MsMsChromPeak> pkl, IFXData fxData)
        {
            // Convert the units of the peaks to standard analysis units
            fxData.ConvertToXUnit(pkl);
        }
        private List<IUnitsAndPrecision> SetUnitsAndPrecision(IFXStore fxStore)
        {
            List<IUnitsAndPrecision> upList = new List<IUnitsAndPrecision>();

            // The list order sets the units of each peak field, so keep the order unchanged.
            upList.Add(new DvTypeAndUnits(DataValueType.Double, DataUnit.Minutes));
            upList.Add(new DvTypeAndUnits(DataValueType.Integer, DataUnit.Count));
            upList.Add(fxStore.YUnitsAndPrecision);
            DataValueType upYunitsData = fxStore.YUnitsAndPrecision.DataValueType;

            // These four copy the y units and take a DataUnit from the y value type below.
            IUnitsAndPrecision height_pct = new DvTypeAndUnits(fxStore.YUnitsAndPrecision);
            height_pct.DataValueType = DataValueType.Height_Percent;

            IUnitsAndPrecision uncorrHeight = new DvTypeAndUnits(fxStore.YUnitsAndPrecision);
            uncorrHeight.DataValueType = DataValueType.UncorrectedHeight;

            IUnitsAndPrecision baseline = new DvTypeAndUnits(fxStore.YUnitsAndPrecision);
            baseline.DataValueType = DataValueType.Baseline;

            IUnitsAndPrecision sigToNoise = new DvTypeAndUnits(fxStore.YUnitsAndPrecision);
            sigToNoise.DataValueType = DataValueType.SignalToNoise;

            switch (upYunitsData)
            {
                case DataValueType.FractionalHeight:
                    height_pct.DataUnit = DataUnit.FractionalHeight;
                    uncorrHeight.DataUnit = DataUnit.FractionalHeight;
                    baseline.DataUnit = DataUnit.FractionalHeight;
                    sigToNoise.DataUnit = DataUnit.FractionalHeight;
                    break;
                case DataValueType.Amount:
                    height_pct.DataUnit = DataUnit.Concentration;
                    uncorrHeight.DataUnit = DataUnit.Concentration;
                    baseline.DataUnit = DataUnit.Concentration;
                    sigToNoise.DataUnit = DataUnit.Concentration;
                    break;
                case DataValueType.Response:
                    height_pct.DataUnit = DataUnit.Response;
                    uncorrHeight.DataUnit = DataUnit.Response;
                    baseline.DataUnit = DataUnit.Response;
                    sigToNoise.DataUnit = DataUnit.Response;
                    break;
                default:
                    height_pct.DataUnit = DataUnit.Unknown;
                    uncorrHeight.DataUnit = DataUnit.Unknown;
                    baseline.DataUnit = DataUnit.Unknown;
                    sigToNoise.DataUnit = DataUnit.Unknown;
                    break;
            }
            upList.Add(height_pct);
            upList.Add(uncorrHeight);
            upList.Add(baseline);
            upList.Add(sigToNoise);
            upList.Add(new DvTypeAndUnits(DataValueType.Time, DataUnit.Milliseconds));
            upList.Add(new DvTypeAndUnits(DataValueType.Constant, DataUnit.Milliseconds));
            upList.Add(new DvTypeAndUnits(DataValueType.AccumulationTimeSTD, DataUnit.Milliseconds));
            upList.Add(new DvTypeAndUnits(DataValueType.Duration, DataUnit.Milliseconds));
            return upList;
        }

        /// <summary>
        /// create a range limits from the RangeCollection of time ranges
        /// already converted into minutes.
        /// </summary>
        /// <param name="rColl"></param>
        /// <returns></returns>
        private IMinMaxRange[] GetRangeLimits(RangeCollection rColl)
        {
            List<IMinMaxRange> limList = new List<IMinMaxRange>();
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                if ((rColl != null) && (!rColl.IsEmpty()))
                {
                    for (int i = 0; i < rColl.Count; i++)
                    {
                        IRange rng = rColl[i];
                        // Ranges of zero length are skipped, so a range with Start equal to End
                        // never limits the peaks.
                        if ((rng != null) && (rng.Start != rng.End))
                        {
                            double s = rColl[i].Start;
                            double e = rColl[i].End;
                            limList.Add(new MinMaxRange(s, e));
                        }
                    }
                }

                IMinMaxRange[] limits = new IMinMaxRange[limList.Count];
                limList.CopyTo(limits);
                return limits;
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }
        /// <summary>
        /// Take an IFXData object containing a chromatogram, get its size and
        /// X Units, then create a two-dimensional array containing the chromatogram
        /// data. This can be optimized to avoid copying.
        /// </summary>
        /// <param name="fxData"></param>
        private double[,] ConvertChromatogramToInnerFormat(IFXData fxData)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                int count = fxData.Count;

                // get units
                DataUnit xUnits = fxData.DataUnits.XUnit;

                IFXArrayStore arrayStore = fxData.XYStore as IFXArrayStore;
                IFXStore fxStore = arrayStore as IFXStore;

                // Row 0 is a header that holds the point count, and data rows start at 1 to match
                // the inner algorithm's 1-based indices.
                double[,] innerArray = new double[count + 1, 2];
                double xFactor = 1.0d;

                // translate x-values to seconds.
                if (xUnits == DataUnit.Minutes)
                {
                    xFactor = SECONDS_PER_MINUTE;
                }
                else if (xUnits == DataUnit.Seconds)
                {
                    // no conversion needed
                }
                else
                {
                    // can't happen! x-values are internally converted to minutes
                    throw new InvalidOperationException("Internal data was not converted to minutes");
                }

                for (int i = 0; i < count; i++)
                {
                    // arrayStore is not null-checked here; InitAndValidateInputs only checked the
                    // store of the application-unit data.
                    fxStore.GetPoint(i, out innerArray[i + 1, 0], out innerArray[i + 1, 1]);
                    innerArray[i + 1, 0] *= xFactor;
                }
                // Both header cells hold the count; for example 500 points gives [0,0]=[0,1]=500,
                // which the algorithms read back.
                innerArray[0, 0] = innerArray[0, 1] = count;
                return innerArray;
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        private List<MsMsIntPeak> RtSortedPeakList(MsMsIntPeak[] pkArray)
        {
            List<MsMsIntPeak> nonZeroPeaks = new List<MsMsIntPeak>();
            if (pkArray != null)
            {
                Int32 high = pkArray.GetUpperBound(0);

                // only copy peaks that have non-zero widths or the peak RT 
                // is in between the start and end times
                for (int i = 0; i <= high; i++)
                {
                    double startT = pkArray[i].startingtime;
                    double endT = pkArray[i].endingtime;
                    double rtT = pkArray[i].retentiontime;

                    // Keeps peaks with positive width whose RT lies within start to end; the
                    // epsilon allows RT to sit on a boundary.
                    if (startT < endT && (startT - Double.Epsilon) <= rtT && rtT <= (endT + Double.Epsilon))
                    {
                        nonZeroPeaks.Add(pkArray[i]);
                    }
                }
                // List.Sort is not stable, so the order of peaks with equal RT is not defined.
                nonZeroPeaks.Sort(new MsMsIntPeakComparer());
            }
            return nonZeroPeaks;
        }
        private class MsMsIntPeakComparer : IComparer<MsMsIntPeak>
        {
            int IComparer<MsMsIntPeak>.Compare(MsMsIntPeak x, MsMsIntPeak y)
            {
                if (x.retentiontime < y.retentiontime)
                    return -1;
                else if (x.retentiontime > y.retentiontime)
                    return 1;
                else
                    return 0;
            }
        }

        private void FixOverlappingPeaks(List<MsMsIntPeak> pkList)
        {
            // Fix overlaps on start and ends (so that they do not overlap)
            if (pkList.Count > 1)
            {
                for (int i = 1; i < pkList.Count; i++)
                {
                    int j = i - 1;
                    double endingtimeJ = pkList[j].endingtime;
                    double startingtimeI = pkList[i].startingtime;
                    // Only overlapping neighbours are changed; for example an end of 10 s and a
                    // start of 8 s both move to 9 s.
                    if (endingtimeJ > startingtimeI)
                    {
                        double midpoint = (endingtimeJ + startingtimeI) / 2;
                        // If the midpoint would empty either peak, the overlap is left as it is.
                        if (midpoint > pkList[j].startingtime && midpoint < pkList[i].endingtime)
                        {
                            // decrease the ending time of the earlier peak
                            MsMsIntPeak curpk = pkList[j];
                            // MsMsIntPeak is changed as a copy and then written back into the
                            // list, so the change is kept.
                            curpk.endingtime = midpoint;
                            pkList[j] = curpk;
                            // increase the starting time of the later peak
                            curpk = pkList[i];
                            curpk.startingtime = midpoint;
                            pkList[i] = curpk;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Stash a copy of the search parameter sets in the history collection of the result object.
        /// </summary>
        /// <param name="resultObject"></param>
        /// <param name="psets"></param>
        private void UpdateProcessingHistory(IFXData resultObject, params IParameterSet[] psets)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                List<IParameterSet> psetList = new List<IParameterSet>();
                // Null parameter sets are dropped, so a filter that was never set up is not
                // recorded.
                for (int i = 0; i < psets.Length; i++)
                {
                    if (psets[i] != null)
                    {
                        psetList.Add(psets[i]);
                    }
                }

                List<IFXData> xyList = new List<IFXData>();
                xyList.Add(resultObject);

                IAlgorithmInfo algorithmInfo = new AlgorithmInfo(m_algorithmName, VAlgorithmVariationName, m_algorithmVersion, m_algorithmAuthor, psetList);
                XYProcessingHistory.CreateAndFillProcessingHistory(algorithmInfo, xyList, resultObject);
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        private bool IsBasedOnScanData(IFXData fxData)
        {
            bool did = false;
            if (fxData is IMSChromatogram)
            {
                IMSChromDescription msd = fxData.Description as IMSChromDescription;
                MSScanType scanType = msd.MSDetails.MSScanType;
                // Bitwise tests: only data with none of the MRM, SIR or Scan bits counts as
                // scan-based.
                bool isMRM = (((int)scanType) & (int)MSScanType.MRM) > 0;
                bool isSIR = (((int)scanType) & (int)MSScanType.SIR) > 0;
                bool isMS = (((int)scanType) & (int)MSScanType.Scan) > 0;

                if (!isSIR && !isMRM && !isMS) did = true;
            }

            return did;
        }
        #endregion
    }

}
