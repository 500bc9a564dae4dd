/*
 * Wraps several MS/MS and GC/MS inner integration routines behind ILwIntegrator, turning a
 * chromatogram into a filtered list of chromatographic peaks. FindChromPeaks first validates the
 * chromatogram and parameters and keeps them in fields. DoFindPeaks then converts the data to a
 * seconds-based two-column array and lets a subclass run its routine and publish raw peaks through
 * the protected Inner* properties. It then sorts peaks, trims overlaps, filters by retention-time
 * range, height, area and peak count, and converts units and indices. Each sealed subclass differs
 * only in which inner routine it calls, and manual integration is not supported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Versioning;

using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public abstract class LwMsMsIntBase : ILwIntegrator
    {
        #region public methods
        public LwMsMsIntBase()
        {
        }
        #endregion public methods

        #region private classes
        /// <summary>
        /// Orders peaks by ascending apex retention time. Equal times, and any NaN (since both
        /// comparisons are then false), compare as 0.
        /// </summary>
        private class MsMsIntPeakComparer : IComparer<MsMsIntPeak>
        {
            #region IComparer<MsMsIntPeak> Members
            int IComparer<MsMsIntPeak>.Compare(MsMsIntPeak x, MsMsIntPeak y)
            {
                if (x.retentiontime < y.retentiontime) { return -1; }
                if (x.retentiontime > y.retentiontime) { return 1; }
                return 0;
            }
            #endregion IComparer<MsMsIntPeak> Members
        } // class MsMsIntPeakComparer
        #endregion private classes

        #region protected -- wrappers around inner data structures
        /// <summary>
        /// The setter uses as, so a value of any other type is stored as null rather than throwing.
        /// DoFindPeaks reads this back after VCallInnerAlgorithm returns.
        /// </summary>
        protected object InnerPkArray
        {
            set { m_innerPkArray = value as MsMsIntPeak[]; }
            get { return m_innerPkArray; }
        }
        /// <summary>
        /// Same pattern as InnerPkArray, for the spike array.
        /// </summary>
        protected object InnerSpikeArray
        {
            set { m_innerSpikeArray = value as MsMsIntSpike[]; }
            get { return m_innerSpikeArray; }
        }
        /// <summary>
        /// Unlike the two array properties, this setter casts, so a value of another type throws
        /// InvalidCastException.
        /// </summary>
        protected object InnerSummary
        {
            set { m_innerSummary = (MsMsIntSummary) value; }
            get { return m_innerSummary; }
        }
        #endregion protected -- wrappers around inner data structures

        #region ILwIntegrator API methods
        /// <summary>
        /// Analyze the chromatogram and find the peaks that meet the selection criteria.
        /// </summary>
        ILwChromPeakList ILwIntegrator.FindChromPeaks(IFindPeaksParameters parameters, ILwXyData chromatogram)
        {
            try
            {
                // Validation must run first, because it fills m_chromData, m_filterParams and the
                // range fields that DoFindPeaks and the conversion methods read.
                InitAndValidateInputs(chromatogram, parameters);
                return DoFindPeaks();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Always false, matching ManualPeak, which throws NotSupportedException for any input.
        /// </summary>
        bool ILwIntegrator.SupportsManualIntegration { get { return false; } }

        ILwChromPeak ILwIntegrator.ManualPeak(ILwXyData chromatogram, IFindPeaksParameters parameters, double base1X, double base2X, double base1Y, double base2Y, ref ILwChromPeakList peakList)
        {
            throw new System.NotSupportedException();
        }
        #endregion ILwIntegrator API methods

        #region protected member methods

        /// <summary>
        /// Maps the inner routine's status to the public error code and a localized message.
        /// sordidError must be a boxed SordidError, or the cast throws. Only the
        /// insufficient-points case formats its message, inserting numCgramPoints; the subclasses
        /// read that value from row 0 of the inner array, which holds the chromatogram's point
        /// count. Any status not listed maps to UnknownError.
        /// </summary>
        protected FindPeaksMsMsChromError TranslateErrorMessage(
                                            object sordidError,
                                            string[] innerMessages,
                                            int numCgramPoints,
                                            out string newMessage)
        {
            SordidError sError = (SordidError)sordidError;
            FindPeaksMsMsChromError errCode = FindPeaksMsMsChromError.NoError;
            newMessage = string.Empty;
            switch (sError)
            {
                case SordidError.okay:
                    errCode = FindPeaksMsMsChromError.NoError;
                    newMessage = string.Empty;
                    break;
                case SordidError.badvertex:
                    errCode = FindPeaksMsMsChromError.NotEnoughBaseline;
                    newMessage = BaseUtilities.GetResourceString("PF_Integrator_Msg_InsufficientBaseline", true);
                    break;
                case SordidError.lowsignaltonoise:
                    errCode = FindPeaksMsMsChromError.NotEnoughSignal;
                    newMessage = BaseUtilities.GetResourceString("PF_Integrator_Msg_InsufficientSignal", true);
                    break;
                case SordidError.lowpointsperpeak:
                    errCode = FindPeaksMsMsChromError.NotEnoughPoints;
                    string resources = BaseUtilities.GetResourceString("PF_Integrator_Msg_InsufficientPoints", true);
                    newMessage = string.Format(resources, numCgramPoints);
                    break;
                // ThresholdData is still returned as a distinct code, but DoFindPeaks treats it
                // like NoError and keeps the peaks.
                case SordidError.thresholddata:
                    errCode = FindPeaksMsMsChromError.ThresholdData;
                    newMessage = BaseUtilities.GetResourceString("PF_Integrator_Msg_ThresholdedData", true);
                    break;
                default:
                    errCode = FindPeaksMsMsChromError.UnknownError;
                    newMessage = BaseUtilities.GetResourceString("PF_Integrator_Msg_UnknownError", true);
                    break;
            } // switch (sError)
            return errCode;
        }
        #endregion protected member methods

        #region abstract methods defined by subclass
        /// <summary>
        /// Subclass contract: run one inner routine on inputData, where row 0 holds the point count
        /// and later rows hold time in seconds and height. Store the routine's peaks, spikes and
        /// summary through InnerPkArray, InnerSpikeArray and InnerSummary before returning.
        /// DoFindPeaks reads those properties only when the returned code is NoError or
        /// ThresholdData; for any other code it discards them and keeps errorMessage.
        /// </summary>
        protected abstract FindPeaksMsMsChromError VCallInnerAlgorithm(double[,] inputData,
                                                                    string filePath,
                                                                    double solventVentStart,
                                                                    double solventVentEnd,
                                                                    bool isScan,
                                                                    out string errorMessage);
        protected abstract string VAlgorithmVariationName { get; }
        #endregion abstract methods defined by subclass

        #region private methods

        /// <summary>
        /// Checks the inputs in a fixed order. Non-chromatogram data throws ArgumentException. Data
        /// that is not IBDAChromData, or is mixed MS/MS-MS without cycle summing, throws
        /// MSDAApplicationException. Parameters of any type other than FindPeaksMsMsChromParameters
        /// throw ArgumentException.
        /// </summary>
        private void InitAndValidateInputs(ILwXyData xyData, IFindPeaksParameters lwParameters)
        {
            if (!xyData.IsChromatogram)
            {
                throw new ArgumentException(BaseUtilities.GetResourceString("MSMS_Input_IsNot_Chrom", true));
            }

            // The as cast yields null for other ILwXyData implementations.
            // IsIntegrateableChromatogram treats null as not integrateable, so that case ends in
            // the MSDAApplicationException below.
            IBDAChromData chromData = xyData as IBDAChromData;
            if (!IsIntegrateableChromatogram(chromData))
            {
                UserMessage message = new UserMessage(0,
                                                      string.Empty,
                                                      ProgramModule.DataAnalysisModule,
                                                      CoreTypesMessages.MSG_Non_Integrateable_Chromatogram);
                throw new MSDAApplicationException(message);
            }

            // save for use in result processing
            m_chromData = chromData;

            if (lwParameters == null)
            {
                // With no parameters, defaults are built: a new peak filter, and a range set with
                // UseRanges off so that no retention-time restriction applies.
                m_filterParams = new PSetChromPeakFilter();
                m_rangeParams = new PSetTimeRangeCollection();
                m_rangeParams.UseRanges = false;
            }
            else
            {
                FindPeaksMsMsChromParameters parameters = lwParameters as FindPeaksMsMsChromParameters;
                if (parameters == null)
                {
                    throw new ArgumentException("MS/MS integrator requires parameters of type FindPeaksMsMsChromParameters.");
                }
                m_filterParams = parameters.PeakFilterParameters;
                m_rangeParams = parameters.TimeRangeRestrictions;
                // A missing range set is replaced with a new default one. A missing peak filter is
                // an error, because ConvertPeakListFromInnerFormat reads m_filterParams.PeakFilter
                // on every run.
                if (m_rangeParams == null)
                {
                    m_rangeParams = new PSetTimeRangeCollection();
                }
                if (m_filterParams == null)
                {
                    throw new System.ArgumentException("MS/MS Integrator: Missing required input parameters of type PSetChromPeakFilter");
                }
            }
            // also save for use in result processing
            m_rtRangeLimits = null;
            // The limits are cleared first so that ranges from a previous run never carry over.
            // Ranges are kept only when UseRanges is on; null means no retention-time restriction.
            if (m_rangeParams != null && m_rangeParams.UseRanges)
            {
                m_rtRangeLimits = m_rangeParams.Ranges;
            }
        }

        /// <summary>
        /// Rejects null. Also rejects data from a Qqq, Dmr or QToF device whose scan type mixes
        /// MS/MS and MS without cycle summing. Every other device type passes without a scan-type
        /// check.
        /// </summary>
        private bool IsIntegrateableChromatogram(IBDAChromData chromData)
        {
            bool isIntegrateableCgram = true;

            if (chromData == null)
            {
                return false;
            }
            if (chromData.DeviceType == DeviceType.Qqq || chromData.DeviceType == DeviceType.Dmr || chromData.DeviceType == DeviceType.QToF)
            {
                MSScanType scanType = chromData.MSScanType;
                if (BaseUtilities.IsScanTypeMixedMSMS_MS(scanType) && !chromData.IsCycleSummed)
                {
                    return false;
                }
            }
            return isIntegrateableCgram;
        }
        private ILwChromPeakList DoFindPeaks()
        {
            try
            {
                IBDAChromData innerChromData = m_chromData;

                // to be returned... and now it's empty
                ILwChromPeakList peakList = new LwChromPeakList();

                // next we convert our data to the inner algorithm's format
                MsMsIntPeak[] innerPkArray = null;
                // A fixed placeholder path, passed by ref to the inner routine.
                string filePath = "unknown path";
                MsMsIntSpike[] innerSpikeArray = null;
                MsMsIntSummary innerSummary = new MsMsIntSummary();
                int chromLength = (innerChromData.YArray).Length; // number of data points in chromatogram
                // An empty chromatogram skips the inner routine entirely: the error fields are set
                // and the empty list is returned.
                if (chromLength == 0)
                {
                    m_lastError = (int)FindPeaksMsMsChromError.NotEnoughPoints;
                    m_lastErrorMessage = "The chromatogram did not contain any data points";
                    return peakList;
                }

                double[,] innerChromDataArray = ConvertChromatogramToInnerFormat(innerChromData);
                // The scan flag is worked out for every run, but only the GC subclasses pass it to
                // their inner routine.
                bool isScan = IsBasedOnScanData(innerChromData);

                // These parameters are not currently used
                double solventVentStart = 0;
                double solventVentEnd = 0;
                string errorMsg = null;
                FindPeaksMsMsChromError errVal = VCallInnerAlgorithm(innerChromDataArray, filePath, solventVentStart, solventVentEnd, isScan, out errorMsg);
                // NoError and ThresholdData both count as success and pull the subclass's results
                // from the Inner* properties. Every other code records the error and nulls the
                // arrays, which RtSortedPeakList turns into an empty list. A failed run therefore
                // returns an empty peak list instead of throwing.
                switch (errVal)
                {
                    case FindPeaksMsMsChromError.NoError:
                    case FindPeaksMsMsChromError.ThresholdData:
                        m_algorithmFinished = true;
                        innerPkArray = InnerPkArray as MsMsIntPeak[];
                        innerSpikeArray = InnerSpikeArray as MsMsIntSpike[];
                        innerSummary = (MsMsIntSummary)InnerSummary;
                        break;

                    default:
                        m_algorithmFinished = false;
                        m_lastError = (int)errVal;
                        m_lastErrorMessage = errorMsg;
                        innerPkArray = null;
                        innerSpikeArray = null;
                        break;
                }

                // Order matters: peaks must be in retention-time order before FixOverlappingPeaks
                // runs, since it compares each peak only with its predecessor.
                List<MsMsIntPeak> pkList = RtSortedPeakList(innerPkArray);
                FixOverlappingPeaks(pkList);

                // Convert the peaks to Agilent.MassSpectrometry.DataAnalysis format
                peakList = ConvertPeakListFromInnerFormat(pkList, innerSpikeArray, innerSummary, innerChromData);

                return peakList;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        private ILwChromPeakList ConvertPeakListFromInnerFormat(
                                  List<MsMsIntPeak> innerPkList,
                                  MsMsIntSpike[] innerSpikeArray,
                                  MsMsIntSummary innerSummary,
                                  IBDAChromData chromData)
        {
            // A null list gives an empty result. Thresholds are computed from all peaks, including
            // dropped ones, before any peak is removed.
            ILwChromPeakList peakList = new LwChromPeakList();
            if (innerPkList == null)
            {
                return peakList;
            }

            double filterHeightThreshold = 0.0d;
            double filterAreaThreshold = 0.0d;
            const double SECONDS_PER_MINUTE = 60.0d;

            // Each filter is a bit in the PeakFilter flags. An inactive height or area filter
            // leaves its threshold at 0.
            bool heightAbsActive = ((int)m_filterParams.PeakFilter & (int)ChromPeakFilter.HeightAbs) > 0;
            bool heightPctActive = ((int)m_filterParams.PeakFilter & (int)ChromPeakFilter.HeightPct) > 0;
            bool areaAbsActive = ((int)m_filterParams.PeakFilter & (int)ChromPeakFilter.AreaAbs) > 0;
            bool areaPctActive = ((int)m_filterParams.PeakFilter & (int)ChromPeakFilter.AreaPct) > 0;

            // Find the maximum peak height and area among all peaks.
            double maxPeakHeight = double.MinValue;
            double maxPeakArea = double.MinValue;
            for (int pkIndex = 0; pkIndex < innerPkList.Count; pkIndex++)
            {
                MsMsIntPeak innerPk = innerPkList[pkIndex];
                // Net area is positive area minus negative area. The same formula is used for
                // filtering and for the converted peak's Area.
                double peakArea = innerPk.posarea - innerPk.negarea;
                if (peakArea > maxPeakArea)
                {
                    maxPeakArea = peakArea;
                }
                if (innerPk.correctedht > maxPeakHeight)
                {
                    maxPeakHeight = innerPk.correctedht;
                }
            }

            // Set the height threshold to the greater of the absolute threshold and
            // the percent threshold, multiplied by the maximum peak height.
            if( heightAbsActive )
            {
                filterHeightThreshold = m_filterParams.PeakHeightAbsThreshold;
            }
            // Example: an absolute threshold of 1000, a percent threshold of 5 and a tallest
            // corrected height of 50000 give 50000 * 5 / 100 = 2500. That exceeds 1000, so 2500
            // becomes the threshold.
            if( heightPctActive)
            {
                double heightThresholdFromPercent = maxPeakHeight * m_filterParams.PeakHeightPctThreshold / 100.0F;
                if (heightThresholdFromPercent > filterHeightThreshold)
                {
                    filterHeightThreshold = heightThresholdFromPercent;
                }
            }

            // Set the area threshold to the greater of the absolute threshold and
            // the percent threshold, multiplied by the maximum peak area.
            if( areaAbsActive)
            {
                filterAreaThreshold = m_filterParams.PeakAreaAbsThreshold;
            }
            if( areaPctActive)
            {
                double areaThresholdFromPercent = maxPeakArea * m_filterParams.PeakAreaPctThreshold / 100.0F;

                if (areaThresholdFromPercent > filterAreaThreshold)
                {
                    filterAreaThreshold = areaThresholdFromPercent;
                }
            }

            // An empty array means no restriction, so every peak passes the range test.
            IMinMaxRange[] rtRangeLimits = GetRangeLimits(m_rtRangeLimits);
            for (int pkIndex = 0; pkIndex < innerPkList.Count; pkIndex++)
            {
                MsMsIntPeak innerPk = innerPkList[pkIndex];
                // A dropped peak, or one with no width estimate, is skipped unless its span and
                // corrected height are both positive. In that case its half-height width is set to
                // a quarter of its span. Example: start 30 s and end 42 s give a 12 s span, so 3
                // s, which ConvertPeak reports as an Fwhm of 0.05 min. Such a peak is then
                // filtered and kept like any other.
                if (innerPk.judgement == MsMsIntJudgement.dropped ||
                    innerPk.interpolated_width_at_half_height < 0.0d)
                {
                    // Try to recover from the times when the inner algorithm
                    // can't estimate peak width.
                    double doubleChromPeakWidth = innerPk.endingtime - innerPk.startingtime;
                    if (doubleChromPeakWidth <= 0.0d || innerPk.correctedht <= 0.0d)
                        continue;
                    innerPk.interpolated_width_at_half_height = doubleChromPeakWidth / 4.0d;
                }

                bool isWithinRtRange = true;
                if (rtRangeLimits.Length > 0)
                {
                    isWithinRtRange = false;
                    // Ranges are in minutes while inner times are in seconds, so the apex is
                    // converted. Bounds are inclusive, and one matching range is enough.
                    double peakApexRt = innerPk.retentiontime / SECONDS_PER_MINUTE;
                    for (int i = 0; isWithinRtRange != true && i < rtRangeLimits.Length; i++)
                    {
                        IMinMaxRange limits = rtRangeLimits[i];
                        if (peakApexRt >= limits.Start && peakApexRt <= limits.End)
                        {
                            isWithinRtRange = true;
                            break;
                        }
                    }
                }

                if(isWithinRtRange)
                { 
                    // Test the peak against the height and area thresholds
                    MsMsIntPeak peak = innerPkList[pkIndex];
                    double peakArea = peak.posarea - peak.negarea;
                    double peakHeight = peak.correctedht;
                    // Peaks exactly at a threshold are kept. With no height or area filter active
                    // both thresholds are 0, so a peak with negative net area or negative
                    // corrected height is still excluded.
                    if (peakArea < filterAreaThreshold || peakHeight < filterHeightThreshold)
                    { 
                        continue;
                    }
                    ILwChromPeak newPeak = ConvertPeak(innerPk, chromData);
                    peakList.Add(newPeak);
                }
            }
            // The count limit is applied last, after range and threshold filtering. Example: with
            // 12 peaks and a limit of 10, the list is sorted by height descending and the two
            // lowest are removed. The rest are re-sorted by StartX, so the result is again in time
            // order.
            if (((int)m_filterParams.PeakFilter & (int)ChromPeakFilter.PeakCount) > 0)
            {
                long maxPeaks = m_filterParams.MaximumPeakCount;
                if (peakList.Count > maxPeaks)
                {
                    // remove lower peaks
                    peakList.Sort(LwPeakAttribute.Height, SortDirection.Descending);
                    peakList.Truncate((int)maxPeaks);
                    peakList.Sort(LwPeakAttribute.StartX, SortDirection.Ascending);
                }
            }
            return peakList;
        }

        /// <summary>
        /// Converts one inner peak. Times go from seconds to minutes, and 1-based point indices
        /// become 0-based. The Y values from raw heights are shifted by signal_offset, while Height
        /// stays the corrected height without the offset. Example: retentiontime 90 s gives CenterX
        /// 1.5, and earliestloc 1 gives StartIndex 0.
        /// </summary>
        private ILwChromPeak ConvertPeak(MsMsIntPeak innerPk, IBDAChromData chromData)
        {
            ILwChromPeak baPeak = new LwChromPeak();

            double signal_offset = innerPk.signal_offset;
            baPeak.ApexY = innerPk.maxht + signal_offset;
            baPeak.Area = innerPk.posarea - innerPk.negarea;
            baPeak.EndY = (float)(innerPk.latestht + signal_offset);
            baPeak.Height = innerPk.correctedht;
            baPeak.StartY = (float)(innerPk.earliestht + signal_offset);

            baPeak.StartIndex = innerPk.earliestloc - 1;
            baPeak.EndIndex = innerPk.latestloc - 1;
            baPeak.CenterX = innerPk.retentiontime / SECONDS_PER_MINUTE;

            baPeak.StartX = innerPk.startingtime / SECONDS_PER_MINUTE;
            baPeak.EndX = innerPk.endingtime / SECONDS_PER_MINUTE;
            double innerFwhmValue = innerPk.interpolated_width_at_half_height / SECONDS_PER_MINUTE;
            // Fwhm is assigned only for a positive width; otherwise it is not set here.
            if (innerFwhmValue > 0.0d)
                baPeak.Fwhm = innerFwhmValue;
            // Baseline X values are read from the chromatogram's X array by index, so they stay in
            // the chromatogram's own units.
            ConvertBaselineStartEnd(baPeak, innerPk, chromData);
            ConvertBaselineCoefficients(baPeak, innerPk);

            return baPeak;
        }

        /// <summary>
        /// Maps the inner routine's two baseline segments, given as 1-based point indices, to X
        /// positions. A segment is used only when its marker index is positive: base1end for the
        /// first segment, base2start for the second. Reversed pairs are swapped; for example,
        /// base1start 5 and base1end 3 become indices 2 and 4. A segment whose lower index falls
        /// below 0 keeps -1 and is not written.
        /// </summary>
        private void ConvertBaselineStartEnd(ILwChromPeak p, MsMsIntPeak innerPk, IBDAChromData chromData)
        {
            int basestart1Index = -1;
            int baseend1Index   = -1;
            int basestart2Index = -1;
            int baseend2Index   = -1;

            const int INDEX_ADJUSTMENT = 1;

            if (innerPk.base1end > 0)
            {
                if( innerPk.base1end >= innerPk.base1start)
                {
                    basestart1Index = innerPk.base1start - INDEX_ADJUSTMENT;
                    baseend1Index = innerPk.base1end - INDEX_ADJUSTMENT;
                }
                else
                {
                    basestart1Index = innerPk.base1end - INDEX_ADJUSTMENT;
                    baseend1Index = innerPk.base1start - INDEX_ADJUSTMENT;
                }
            }
            if (innerPk.base2start > 0)
            {
                if( innerPk.base2end >= innerPk.base2start)
                {
                    basestart2Index = innerPk.base2start - INDEX_ADJUSTMENT;
                    baseend2Index = innerPk.base2end - INDEX_ADJUSTMENT;
                }
                else
                {
                    basestart2Index = innerPk.base2end - INDEX_ADJUSTMENT;
                    baseend2Index = innerPk.base2start - INDEX_ADJUSTMENT;
                }
            }
            if (basestart1Index >= 0)
            {
                p.Base1StartX = chromData.XArray[basestart1Index];
                p.Base1EndX = chromData.XArray[baseend1Index];
            }
            if (basestart2Index >= 0)
            {
                p.Base2StartX = chromData.XArray[basestart2Index];
                p.Base2EndX = chromData.XArray[baseend2Index];
            }
        }

        /// <summary>
        /// Copies the non-null ranges whose Start differs from End into an array. A null or empty
        /// collection gives an empty array. So does a collection holding only zero-width ranges, in
        /// which case no retention-time restriction is applied at all.
        /// </summary>
        private IMinMaxRange[] GetRangeLimits(RangeCollection rColl)
        {
            List<IMinMaxRange> rangesList = new List<IMinMaxRange>();
            if (rColl != null && !rColl.IsEmpty())
            {
                for (int i = 0; i < rColl.Count; i++)
                {
                    IRange rng = rColl[i];
                    if (rng != null && rng.Start != rng.End)
                    {
                        double rangeStart = rColl[i].Start;
                        double rangeEnd = rColl[i].End;
                        rangesList.Add(new MinMaxRange(rangeStart, rangeEnd));
                    }
                }
            }

            IMinMaxRange[] ret = new IMinMaxRange[rangesList.Count];
            rangesList.CopyTo(ret);
            return ret;
        }

        // Row 0 holds the point count; the following rows hold time (seconds) and height.
        private double[,] ConvertChromatogramToInnerFormat(IBDAChromData chromData)
        {
            // The array has len + 1 rows, and times are converted from minutes to seconds as they
            // are copied. Example: three points at 0.5, 1.0 and 1.5 min fill rows 1 to 3 with 30,
            // 60 and 90 s.
            int len = (chromData.YArray).Length;
            double[,] innerChromData = new double[len + 1, 2];
            const double SECONDS_PER_MINUTE = 60.0d;

            int index;
            double[] xArray = chromData.XArray;
            float[] yArray = chromData.YArray;
            for (index = 0; index < len; index++)
            {
                innerChromData[index + 1, (int)MsMsIntQqQuantitation.Dim.column_time] = SECONDS_PER_MINUTE * xArray[index];
                innerChromData[index + 1, (int)MsMsIntQqQuantitation.Dim.column_ht] = yArray[index];
            }
            // After the loop, index equals len. The chained assignment writes that count into both
            // columns of the info row, and the subclasses read it back as inputData[0, 0].
            innerChromData[(int)MsMsIntQqQuantitation.Dim.row_cgramRowInfo,
                            (int)MsMsIntQqQuantitation.Dim.column_ht]
                        = innerChromData[(int)MsMsIntQqQuantitation.Dim.row_cgramRowInfo,
                                         (int)MsMsIntQqQuantitation.Dim.column_time]
                        = index;

            return innerChromData;
        }

        /// <summary>
        /// Keeps peaks whose start is before their end and whose apex lies within [start, end],
        /// then sorts them by retention time. A null array, as after a failed inner run, gives an
        /// empty list.
        /// </summary>
        private List<MsMsIntPeak> RtSortedPeakList(MsMsIntPeak[] pkArray)
        {
            List<MsMsIntPeak> pkList = new List<MsMsIntPeak>();
            if (pkArray != null)
            {
                for (int i = 0; i <= pkArray.GetUpperBound(0); i++)
                {
                    // filter out broken peaks.
                    double start = pkArray[i].startingtime;
                    double end = pkArray[i].endingtime;
                    double rt = pkArray[i].retentiontime;
                    if (start < end && start - double.Epsilon <= rt && rt <= end + double.Epsilon)
                    {
                        pkList.Add(pkArray[i]);
                    }
                }
                pkList.Sort(new MsMsIntPeakComparer());
            }
            return pkList;
        }

        /// <summary>
        /// Makes neighbouring peaks in the sorted list meet instead of overlap. Example: a peak
        /// spanning 10 to 20 s followed by one spanning 16 to 30 s gives a middle of 18, so the
        /// first now ends at 18 s and the second starts there. The split is skipped when the middle
        /// falls at or outside the first peak's start or the second peak's end. Pairs are taken
        /// left to right, so a peak whose start was moved is then compared with its successor using
        /// that new start.
        /// </summary>
        private void FixOverlappingPeaks(List<MsMsIntPeak> pkList)
        {
            if (pkList.Count > 1)
            {
                for (int pkIndex = 1; pkIndex < pkList.Count; pkIndex++)
                {
                    int prevIndex = pkIndex - 1;
                    // this code should give us a non-overlapping peak list.
                    double prevEnd = pkList[prevIndex].endingtime;
                    double startNext = pkList[pkIndex].startingtime;

                    if (prevEnd > startNext)
                    {
                        double middle = (prevEnd + startNext) / 2;
                        if (middle > pkList[prevIndex].startingtime && middle < pkList[pkIndex].endingtime)
                        {
                            // overlap
                            MsMsIntPeak peak = pkList[prevIndex];
                            peak.endingtime = middle;
                            pkList[prevIndex] = peak;
                            peak = pkList[pkIndex];
                            peak.startingtime = middle;
                            pkList[pkIndex] = peak;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for the listed device types, and only when the scan type has none of
        /// the Scan, GcMsAveraged or GcMsScan flags; any other device type gives false.
        /// </summary>
        private bool IsBasedOnScanData(IBDAChromData chromData)
        {
            bool isScan = false;
            if (chromData.DeviceType == DeviceType.Qqq ||
                chromData.DeviceType == DeviceType.GcQQQ ||
                chromData.DeviceType == DeviceType.Dmr ||
                chromData.DeviceType == DeviceType.QToF ||
                chromData.DeviceType == DeviceType.BDARead)
            {
                MSScanType scanType = chromData.MSScanType;
                bool bGcMsAveraged = ((int)scanType & (int)MSScanType.GcMsAveraged) > 0;
                bool bMsScan = ((int)scanType & (int)MSScanType.Scan) > 0;
                bool bGcMsScan = ((int)scanType & (int)MSScanType.GcMsScan) > 0;
                if (!bMsScan && !bGcMsAveraged && !bGcMsScan)
                {
                    // must be a "Broadcast" chromatogram (not from "Scan" or "GCMS Averaged" data)
                    isScan = true;
                }
            }
            return isScan;
        }

        /// <summary>
        /// Base Y values are the raw earliest and latest heights without signal_offset, unlike
        /// StartY and EndY set in ConvertPeak.
        /// </summary>
        private void ConvertBaselineCoefficients(ILwChromPeak p, MsMsIntPeak innerPk)
        {
            p.BaseStartY = innerPk.earliestht;
            p.BaseEndY = innerPk.latestht;
        }
        #endregion private methods

        #region member variables
        /// <summary>
        /// Used by ConvertPeak; ConvertPeakListFromInnerFormat and ConvertChromatogramToInnerFormat
        /// declare their own local 60.0 instead.
        /// </summary>
        private const int SECONDS_PER_MINUTE = 60;
        private const bool SPIKES_SUPPORTED = true;
        private const int INDEX_ADJUSTMENT = 1;

        /// <summary>
        /// Holds a FindPeaksMsMsChromError value cast to int. It is set when a chromatogram has no
        /// points or the inner routine reports a failure.
        /// </summary>
        private int     m_lastError;
        private string  m_lastErrorMessage;
        private string  m_algorithmName = "Integrate";
        private string  m_algorithmVersion = "1.0.0.0";
        private string  m_algorithmAuthor = "Agilent Technologies, Inc.";
        /// <summary>
        /// Null unless the range set has UseRanges on; GetRangeLimits turns null into an empty
        /// array.
        /// </summary>
        private RangeCollection m_rtRangeLimits = null;

        // these are the input values
        private IBDAChromData m_chromData = null;
        private IPSetPeakFilter m_filterParams = null;
        private IPSetRangeCollection m_rangeParams = null;
        // retained to process name/label queries
        private bool m_algorithmFinished = false;
        private MsMsIntPeak[] m_innerPkArray = null;
        private MsMsIntSpike[] m_innerSpikeArray = null;
        private MsMsIntSummary m_innerSummary;
        #endregion member variables
    } // class LwMsMsIntBase

    /// <summary>
    /// Runs the DiscreditedVestigialInt routine. Each subclass follows the same steps: it calls its
    /// inner routine with refs for the peaks, summary, spikes and status. It then publishes the
    /// results through the Inner* properties and translates the status using the point count from
    /// inputData[0, 0]. An ApplicationException becomes UnknownError with its message; other
    /// exceptions propagate to the caller.
    /// </summary>
    public sealed class LwOriginalMsMsInt : LwMsMsIntBase
    {
        #region private methods
        protected override string VAlgorithmVariationName { get { return "LwOriginalMsMsInt"; } }
        protected override FindPeaksMsMsChromError VCallInnerAlgorithm(double[,] inputData,
            string filePath,
            double solventVentStart,
            double solventVentEnd,
            bool isScan,
            out string errorMessage)
        {
            MsMsIntPeak[] innerPkArray = null;
            MsMsIntSpike[] innerSpikeArray = null;
            MsMsIntSummary innerSummary = new MsMsIntSummary();
            FindPeaksMsMsChromError errCode = FindPeaksMsMsChromError.NoError;
            errorMessage = string.Empty;
            try
            {
                SordidError errVal = SordidError.okay;

                MsMsIntQqQuantitation msMsIntQqQuant = new MsMsIntQqQuantitation();
                msMsIntQqQuant.DiscreditedVestigialInt(ref inputData, ref innerPkArray, ref innerSummary,
                                                       ref filePath, ref innerSpikeArray, ref errVal);
                InnerPkArray = innerPkArray;
                InnerSpikeArray = innerSpikeArray;
                InnerSummary = innerSummary;
                errCode = TranslateErrorMessage(errVal, innerSummary.messages, (int)inputData[0, 0], out errorMessage);
            }
            catch (ApplicationException exp)
            {
                errorMessage = exp.Message;
                errCode = FindPeaksMsMsChromError.UnknownError;
            }
            return errCode;
        }
        #endregion private methods
    } // class LwOriginalMsMsInt

    /// <summary>
    /// Same steps as LwOriginalMsMsInt, calling MsMsInt; the solvent-vent and scan arguments are
    /// not passed on.
    /// </summary>
    public sealed class LwLcMsMsIntFlatBase : LwMsMsIntBase
    {
        #region private methods
        protected override string VAlgorithmVariationName { get { return "LwLcMsMsIntFlatBase"; } }
        protected override FindPeaksMsMsChromError VCallInnerAlgorithm( double[,] inputData,
                                                                        string filePath,
                                                                        double solventVentStart,
                                                                        double solventVentEnd,
                                                                        bool isScan,
                                                                        out string errorMessage)
        {
            MsMsIntPeak[] innerPkArray = null;
            MsMsIntSpike[] innerSpikeArray = null;
            MsMsIntSummary innerSummary = new MsMsIntSummary();
            FindPeaksMsMsChromError errCode = FindPeaksMsMsChromError.NoError;
            errorMessage = string.Empty;
            try
            {
                SordidError errVal = SordidError.okay;
                MsMsIntQqQuantitation msMsIntQqQuant = new MsMsIntQqQuantitation();
                msMsIntQqQuant.MsMsInt( ref inputData, ref innerPkArray, ref innerSummary,
                                        ref filePath, ref innerSpikeArray, ref errVal);
                InnerPkArray = innerPkArray;
                InnerSpikeArray = innerSpikeArray;
                InnerSummary = innerSummary;
                errCode = TranslateErrorMessage(errVal, innerSummary.messages, (int)inputData[0, 0], out errorMessage);
            }
            catch (ApplicationException exp)
            {
                errorMessage = exp.Message;
                errCode = FindPeaksMsMsChromError.UnknownError;
            }
            return errCode;
        }
        #endregion private methods
    } // class LwLcMsMsIntFlatBase

    /// <summary>
    /// Same steps as LwOriginalMsMsInt, calling MsMsBase; the solvent-vent and scan arguments are
    /// not passed on.
    /// </summary>
    public sealed class LwLcMsMsIntCurvedBase : LwMsMsIntBase
    {
        #region private methods
        protected override string VAlgorithmVariationName { get { return "LwLcMsMsIntCurvedBase"; } }
        protected override FindPeaksMsMsChromError VCallInnerAlgorithm( double[,] inputData,
                                                                        string filePath,
                                                                        double solventVentStart,
                                                                        double solventVentEnd,
                                                                        bool isScan,
                                                                        out string errorMessage)
        {
            MsMsIntPeak[] innerPkArray = null;
            MsMsIntSpike[] innerSpikeArray = null;
            MsMsIntSummary innerSummary = new MsMsIntSummary();
            FindPeaksMsMsChromError errCode = FindPeaksMsMsChromError.NoError;
            errorMessage = string.Empty;
            try
            {
                SordidError errVal = SordidError.okay;
                MsMsIntQqQuantitation msMsIntQqQuant = new MsMsIntQqQuantitation();
                msMsIntQqQuant.MsMsBase(    ref inputData, ref innerPkArray, ref innerSummary,
                                            ref filePath, ref innerSpikeArray, ref errVal);
                InnerPkArray = innerPkArray;
                InnerSpikeArray = innerSpikeArray;
                InnerSummary = innerSummary;
                errCode = TranslateErrorMessage(errVal, innerSummary.messages, (int)inputData[0, 0], out errorMessage);
            }
            catch (ApplicationException exp)
            {
                errorMessage = exp.Message;
                errCode = FindPeaksMsMsChromError.UnknownError;
            }
            return errCode;
        }
        #endregion private methods
    } // class LwLcMsMsIntCurvedBase

    /// <summary>
    /// Same steps as LwOriginalMsMsInt, calling GcMsInt, which also receives the solvent-vent
    /// times, which DoFindPeaks always sets to 0.
    /// </summary>
    public sealed class LwGcMsIntFlatBase : LwMsMsIntBase
    {
        #region private methods
        protected override string VAlgorithmVariationName { get { return "LwGcMsIntFlatBase"; } }
        protected override FindPeaksMsMsChromError VCallInnerAlgorithm( double[,] inputData,
                                                                        string filePath,
                                                                        double solventVentStart,
                                                                        double solventVentEnd,
                                                                        bool isScan,
                                                                        out string errorMessage)
        {
            MsMsIntPeak[] innerPkArray = null;
            MsMsIntSpike[] innerSpikeArray = null;
            MsMsIntSummary innerSummary = new MsMsIntSummary();
            FindPeaksMsMsChromError errCode = FindPeaksMsMsChromError.NoError;
            errorMessage = string.Empty;
            // The routine receives both the scan flag and its negation by ref.
            bool isMsScanType = !isScan;
            try
            {
                SordidError errVal = SordidError.okay;

                MsMsIntQqQuantitation msMsIntQqQuant = new MsMsIntQqQuantitation();
                msMsIntQqQuant.GcMsInt( ref inputData, ref innerPkArray, ref innerSummary,
                                        ref filePath, ref innerSpikeArray, ref solventVentStart,
                                        ref solventVentEnd, ref isMsScanType, ref isScan, ref errVal);
                InnerPkArray = innerPkArray;
                InnerSpikeArray = innerSpikeArray;
                InnerSummary = innerSummary;
                errCode = TranslateErrorMessage(errVal, innerSummary.messages, (int)inputData[0, 0], out errorMessage);
            }
            catch (ApplicationException exp)
            {
                errorMessage = exp.Message;
                errCode = FindPeaksMsMsChromError.UnknownError;
            }
            return errCode;
        }
        #endregion private methods
    } // class LwGcMsIntFlatBase

    /// <summary>
    /// Same steps as LwGcMsIntFlatBase but calling GCMsBase. It also offers a public helper for
    /// post-processing a peak list.
    /// </summary>
    public sealed class LwGcMsIntCurvedBase : LwMsMsIntBase
    {
        #region private methods
        protected override string VAlgorithmVariationName { get { return "LwGcMsIntCurvedBase"; } }
        protected override FindPeaksMsMsChromError VCallInnerAlgorithm( double[,] inputData,
                                                                        string filePath,
                                                                        double solventVentStart,
                                                                        double solventVentEnd,
                                                                        bool isScan,
                                                                        out string errorMessage)
        {
            MsMsIntPeak[] innerPkArray = null;
            MsMsIntSpike[] innerSpikeArray = null;
            MsMsIntSummary innerSummary = new MsMsIntSummary();
            FindPeaksMsMsChromError errCode = FindPeaksMsMsChromError.NoError;
            errorMessage = string.Empty;
            bool isMsScanType = !isScan;
            try
            {
                SordidError errVal = SordidError.okay;
                MsMsIntQqQuantitation msMsIntQqQuant = new MsMsIntQqQuantitation();
                msMsIntQqQuant.GCMsBase( ref inputData, ref innerPkArray, ref innerSummary,
                                        ref filePath, ref innerSpikeArray, ref solventVentStart,
                                        ref solventVentEnd, ref isMsScanType, ref isScan, ref errVal);
                InnerPkArray = innerPkArray;
                InnerSpikeArray = innerSpikeArray;
                InnerSummary = innerSummary;
                errCode = TranslateErrorMessage(errVal, innerSummary.messages, (int)inputData[0, 0], out errorMessage);
            }
            catch (ApplicationException exp)
            {
                errorMessage = exp.Message;
                errCode = FindPeaksMsMsChromError.UnknownError;
            }
            return errCode;
        }

        /// <summary>
        /// Applies the given filters through IPeakHiding when filters are supplied, then sorts by
        /// result item name. A null list is left untouched. The list must implement
        /// ISortByAttribute, and IPeakHiding when filters are given, for these calls to succeed.
        /// </summary>
        public void FilterAndPostProcessPeakList(ref ILwChromPeakList peakList, IPSetPeakFilter peakFilters)
        {
            if (peakList == null) { return; }

            if (peakFilters != null)
            {
                (peakList as IPeakHiding).FilterPeaks(peakFilters);
            }
            (peakList as ISortByAttribute).Sort(ResultAttribute.ResultItemName);
        }
        #endregion private methods
    } // class LwGcMsIntCurvedBase
}// Agilent.MassSpectrometry.DataAnalysis
