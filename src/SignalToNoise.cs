namespace Agilent.MassSpectrometry.DataAnalysis
{
#region Using Directives
using System;
using System.Collections.Generic;
#endregion

    /// <summary>
    /// <see cref="ISignalToNoise"/> implementation that will calculate the signal to noise value for specific part of signal
    /// identified by its key (<see cref="IResultKey"/> interface).
    /// <para>When you set options for <see cref="IPSetSignalToNoise"/> object this class makes some default choices. See
    /// next abstract to know what can be configured.</para>
    /// </summary>
    public class SignalToNoise : ISignalToNoise
    {
        /// <summary>Minimum Assigned Noise option value for B.07</summary>
        public const double MinimumAssignedNoiseB07 = 1.0;
        /// <summary>
        /// Minimum Assigned Noise option value since B.08. It's a default value, and can be replaced with MinimumAssignedNoisee option value via <see cref="PSetSignalToNoise" />
        /// </summary>
        public const double MinimumAssignedNoiseB08 = 0.01;
        
        /// <summary>
        /// How to use this method with null values of signalPeak parameter
        /// <para>1. When you call for the first time for this sample you should use null because no peak quantification should happen yet</para>
        /// <para>2. User sets new exclude regions to the noise calculation, which will result int redoing the calculation for the same peak 
        /// from the quantification point of view, but the calculation should not consider changes in peak integration results. 
        /// Keep in mind that original excluded regions may change as a result of this operation, and this should not affect peak
        /// integration either.</para>
        /// </summary>
        /// <param name="signalPeak">
        /// Peak that was integrated by usual peak finder with same or bigger baseline width (which would be input as 
        /// chromatogram).. This parameter is used for peak related types of S/N calculation (RMS and StdOfMedian) to indicate
        /// what part of the chromatogram should be excluded from the noise calculation. This peak integration result
        /// is also used in the case of <see cref="IPSetSignalToNoise.AutoNoiseRangeSelection"/> option
        /// </param>
        /// <param name="data">Single signal for which S/N value should be calculated whose results should be a part of data object state</param>
        /// <param name="snrParameters">S/N calculation parameters</param>
        void ISignalToNoise.CalculateSignalToNoise(IChromPeak signalPeak, IChromatogram data, IPSetSignalToNoise snrParameters)
        {
            // Entry point for a single chromatogram with an optional signal peak; an empty signal
            // returns early without touching NoiseResult, so callers must not assume a result
            // exists.
            System.Diagnostics.Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            try
            {
                if (data == null)
                    throw new ArgumentNullException("data");
                if (snrParameters == null)
                    throw new ArgumentNullException("snrParameters");
                if (data.Count == 0)
                    return; // this signal is empty by some reason

                // The peak is passed on so auto noise range selection can place the noise window
                // relative to it; null lets the most significant peak be chosen later.
                CalculateNoise(signalPeak, data, snrParameters);

                // we should override signal type because it is very important for further
                // result reporting
                INoiseResult noise = data.NoiseResult;
                if (noise != null &&
                    snrParameters.SignalType != ResultAttribute.General)
                {
                    noise.SignalType = snrParameters.SignalType;
                    data.NoiseResult = noise;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLineIf(ts.TraceError, "SignalToNoise.CalculateSignalToNoise failed");
                throw;
            }
            finally
            { 
                System.Diagnostics.Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Noise only: no null, empty or signal type checks are done here beyond those in the
        /// private CalculateNoise, and no signal peak is supplied.
        /// </summary>
        void ISignalToNoise.CalculateNoise(IFXData data, IPSetSignalToNoise snrParameters)
        { CalculateNoise(null, data, snrParameters); }

        void ISignalToNoise.CalculateSignalToNoise(IFXData data, IPSetSignalToNoise snrParameters)
        {
            System.Diagnostics.Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            try
            {
                if (data == null)
                    throw new ArgumentNullException("data");
                if (snrParameters == null)
                    throw new ArgumentNullException("snrParameters");
                if (data.Count == 0)
                    return; // this signal is empty by some reason

                ((ISignalToNoise)this).CalculateNoise(data, snrParameters);

                // we should override signal type because it is very important for further
                // result reporting
                if (data.NoiseResult != null &&
                    snrParameters.SignalType != ResultAttribute.General)
                {
                    // NoiseResult is read, changed and assigned back so the change reaches the
                    // data object even if the property hands out a copy rather than a shared
                    // instance.
                    INoiseResult noise = data.NoiseResult;
                    noise.SignalType = snrParameters.SignalType;
                    data.NoiseResult = noise;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLineIf(ts.TraceError, "SignalToNoise.CalculateSignalToNoise failed");
                throw;
            }
            finally
            { 
                System.Diagnostics.Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Overload that may run peak finding first; the finder and its parameters are only
        /// required when the data carries no peaks yet.
        /// </summary>
        void ISignalToNoise.CalculateSignalToNoise(IFXData data, IPSetSignalToNoise snrParameters, IFindPeaks peakFinder, IFindPeaksParameters peakFindParameters)
        {
            System.Diagnostics.Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            try
            {
                if (data == null)
                    throw new ArgumentNullException("data");
                if (snrParameters == null)
                    throw new ArgumentNullException("snrParameters");

                IPeakList peaks = data.PeakList;
                if (peaks == null || peaks.Count == 0)
                {
                    if (peakFinder == null)
                        throw new ArgumentNullException("peakFinder");
                    if (peakFindParameters == null)
                        throw new ArgumentNullException("peakFindParameters");
                }

                // When a finder is supplied it always runs and replaces any existing peak list,
                // even a non-empty one.
                if (peakFinder != null)
                {
                    peakFinder.FindPeaks(data, peakFindParameters, out peaks);

                    data.PeakList = peaks;
                }

                ((ISignalToNoise)this).CalculateSignalToNoise(data, snrParameters);
            }
            catch
            {
                System.Diagnostics.Trace.WriteLineIf(ts.TraceError, "SignalToNoise.CalculateSignalToNoise failed");
                throw;
            }
            finally
            {
                System.Diagnostics.Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Chooses the noise regions (AutoRMS, auto range from peak gaps, or user ranges), picks
        /// the minimum noise floor, then computes noise into the data object. The units converter
        /// is switched for the delay time and restored in finally, so an exception cannot leave the
        /// data with shifted X values.
        /// </summary>
        private void CalculateNoise(IChromPeak signalPeak, IFXData data, IPSetSignalToNoise snrParameters)
        {
            System.Diagnostics.Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
            try
            {
                if (data == null)
                    throw new ArgumentNullException("data");
                if (snrParameters == null)
                    throw new ArgumentNullException("snrParameters");

                // we need to adjust for the delay time since snrParamters.NoiseRegions
                // assume an absolute time range
                double delayTime = data.DelayTime;
                IUnitsConverter iUnitConvert = data;
                // The returned factor must be handed to UnitConverterDelayRestore; keep this call
                // paired with the finally below.
                double factorForSavedXValues = FXDataBase.UnitConverterDelayChange(ref iUnitConvert, delayTime);
                
                try
                {
                    RangeCollection noiseRegions = null;
                    double noiseMultiplier = snrParameters.NoiseMultiplier;
                    if (snrParameters.NoiseTypeDefinition == NoiseType.AutoRMS)
                    {
                        if (data is IChromatogram)
                        {
                            // AutoRMS builds many fixed width windows across the time range; an
                            // empty set is turned into a user message rather than computing noise
                            // over nothing.
                            noiseRegions = GetAutoRmsNoiseRegions(data as IChromatogram, snrParameters);
                            if (noiseRegions.IsEmpty())
                            {
                                UserMessage um = new UserMessage(UserMessageLocation.NotSet, string.Empty, ProgramModule.CoreTypes,
                                    CoreTypesMessages.Msg_NoNoisePoints);
                                throw new MSDAApplicationException(um);
                            }
                            // AutoRMS uses its own multiplier, replacing the general
                            // NoiseMultiplier read above.
                            noiseMultiplier = snrParameters.NoiseMultiplierAutoRMS;
                        }
                        else
                            throw new System.NotSupportedException("AutoRMS is only supported for chromatograms");
                    }
                    else if (snrParameters.AutoNoiseRangeSelection)
                    {
                        if (data is IChromatogram)
                        {
                            // Null here means no peak list or no gap between peaks wide enough
                            // after buffering.
                            noiseRegions = AutoSelectNoiseRegion(iUnitConvert, signalPeak, data as IChromatogram, snrParameters);
                            if (noiseRegions == null)
                            {
                                UserMessage um = new UserMessage(UserMessageLocation.NotSet, string.Empty, ProgramModule.CoreTypes,
                                    CoreTypesMessages.Msg_NoNoiseRangeFound);
                                throw new MSDAApplicationException(um);
                            }
                        }
                        else
                            throw new System.NotSupportedException("Auto SNR is only supported for chromatograms");
                    }
                    else
                    {
                        // user specified noise regions are used for all other types of NoiseTypeDefinition
                        if (snrParameters.NoiseRegions == null ||
                            snrParameters.NoiseRegions.IsEmpty())
                        {
                            UserMessage um = new UserMessage(UserMessageLocation.NotSet, string.Empty, ProgramModule.CoreTypes,
                                CoreTypesMessages.Msg_NoNoiseRangeSpecified);
                            throw new MSDAApplicationException(um);
                        }

                        // Clone so that we don't mess with the caller's values
                        noiseRegions = snrParameters.NoiseRegions.Clone();

                        // Adjust X values for any specified delay time
                        DelayCalculator.Adjust(0, delayTime, noiseRegions.DataUnit, noiseRegions);

                        // clone() will copy over the data unit, no need to reset it.
                        IConvertibleValueContainer xRange = noiseRegions;
                        data.ConvertToXUnit(xRange);
                    }

                    IObjectMath2D noiser = new ObjMath2D();

                    // determine a reasonable minimum noise value
                    //   Minimum Assigned Noise was introduced Dataanalysis B.08 
                    //   and is a customer settable parameter in the method
                    //   and IBF setups.
                    //   for pre-B.08, we should hardcode the defaults such that
                    //   they are the same as the IBF values
                    //
                    //   note: MinimumAssignedNoice was earlier changed from
                    //   1.0 to 0.01
                    double minimumNoiseValue;
                    // Only the concrete PSetSignalToNoise carries the minimum noise option; any
                    // other implementation falls back to the 0.01 default.
                    PSetSignalToNoise p = snrParameters as PSetSignalToNoise;
                    if (p != null)
                    {
                        switch (p.MinimumAssignedNoiseOptions)
                        {
                            case MinimumAssignedNoiseOptions.MinimumAssignedNoiseB07:
                                minimumNoiseValue = SignalToNoise.MinimumAssignedNoiseB07;
                                break;
                            default:
                            // An unrecognised option value also falls to the 0.01 default.
                            case MinimumAssignedNoiseOptions.MinimumAssignedNoiseB08:
                                minimumNoiseValue = SignalToNoise.MinimumAssignedNoiseB08;
                                break;
                            case MinimumAssignedNoiseOptions.CustomMinimumAssignedNoise:
                                minimumNoiseValue = p.CustomMinimumAssignedNoise;
                                break;
                        }
                    }
                    else
                    {
                        minimumNoiseValue = SignalToNoise.MinimumAssignedNoiseB08;
                    }

                    noiser.Noise(data, noiseRegions, snrParameters.NoiseTypeDefinition, noiseMultiplier, minimumNoiseValue);
                }
                finally
                {
                    FXDataBase.UnitConverterDelayRestore(iUnitConvert, factorForSavedXValues);
                }

            }
            catch
            {
                System.Diagnostics.Trace.WriteLineIf(ts.TraceError, "SignalToNoise.CalculateNoise failed");
                throw;
            }
            finally
            {
                System.Diagnostics.Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }
        
        /// <summary>
        /// Slides a window of the configured width across the chromatogram, starting at each data
        /// point at or after the start time; e.g. start 1.0, end 2.0, width 0.5 and points every
        /// 0.1 min give windows 1.0-1.5 to 1.5-2.0. Times are converted for delay and then from
        /// minutes to the chromatogram X unit.
        /// </summary>
        private RangeCollection GetAutoRmsNoiseRegions(IChromatogram chrom, IPSetSignalToNoise snrParameters)
        {
            // Process the region range
            DataUnit chromCurrentUnits = chrom.DataUnits.XUnit;
            double delayTime = chrom.DelayTime;
            double startTimeInMin = snrParameters.StartTimeInMin;
            double endTimeInMin = snrParameters.EndTimeInMin;
            double widthInMin = snrParameters.NoiseRegionWidthInMin;
            
            // Adjust for the delay
            if (delayTime != 0)
            {
                // Start and end are shifted for delay here; the width is a length and needs no
                // delay shift.
                startTimeInMin = DelayCalculator.Adjust(0, delayTime, DataUnit.Minute, startTimeInMin);
                endTimeInMin = DelayCalculator.Adjust(0, delayTime, DataUnit.Minute, endTimeInMin);
            }

            // Covert to the same units as the chrom if not already the right unit
            if (chromCurrentUnits != DataUnit.Minute)
            {
                IUnitsConverter unitsConverter = chrom;
                // The converter is switched to the delay aware state only while converting and
                // restored in finally.
                double factorForSavedXValues = FXDataBase.UnitConverterDelayChange(ref unitsConverter, delayTime);
                try
                {
                    startTimeInMin = unitsConverter.Interpolate(DataUnit.Minute, chromCurrentUnits, startTimeInMin);
                    endTimeInMin = unitsConverter.Interpolate(DataUnit.Minute, chromCurrentUnits, endTimeInMin);
                    // Width is converted as the difference of two converted points, because a unit
                    // conversion may carry an offset.
                    widthInMin = ConvertWidthUnits(unitsConverter, DataUnit.Minute, chromCurrentUnits, widthInMin);
                }
                finally
                {
                    FXDataBase.UnitConverterDelayRestore(unitsConverter, factorForSavedXValues);
                }
            } 
            
            // Create the range collection
            RangeCollection noiseRegions = CreateAcqTimeRangeCollection(chromCurrentUnits);

            // Windows are only built when the store exposes an X array; otherwise the collection
            // stays empty and the caller reports no noise points.
            IFXArrayStore chromArrayStore = chrom.XYStore as IFXArrayStore;
            if (chromArrayStore != null)
            {
                double[] chromXArray = chromArrayStore.GetXArray();
                // Assumes at least one X point and ascending X values; the first window that runs
                // past the end time or the last point stops the loop.
                double lastPointInChrom = chromXArray[chromXArray.Length - 1];
                for (int i = 0; i < chromXArray.Length; ++i)
                {
                    if(chromXArray[i] >= startTimeInMin)
                    {               
                        double startRegionInUnit = chromXArray[i];
                        double endRegionInUnit = chromXArray[i] + widthInMin;

                        if (endRegionInUnit > endTimeInMin || endRegionInUnit > lastPointInChrom)
                            break; // outside the specified region or chromatogram

                        AddNoiseRegion(startRegionInUnit, endRegionInUnit, noiseRegions);
                    }
                }
            }

            return noiseRegions;
        }

        private static void AddNoiseRegion(double start, double end, RangeCollection noiseRegions)
        {
            // Zero or negative width windows are skipped, which also covers a zero configured
            // width.
            if (start < end)
            {
                IMinMaxRange regionToAdd = new MinMaxRange(start, end);
                IUnitsAndPrecision regionToAddUnitsAndPrecision = regionToAdd;
                regionToAddUnitsAndPrecision.DataValueType = noiseRegions.DataValueType;
                regionToAddUnitsAndPrecision.DataUnit = noiseRegions.DataUnit;
                noiseRegions.Add(regionToAdd);
            }
        }

        /// <summary>
        /// Returns the length in the new unit as |f(width) - f(0)|, so an offset in the conversion
        /// cancels out and the sign is dropped.
        /// </summary>
        private double ConvertWidthUnits(IUnitsConverter converter, DataUnit oldUnits, DataUnit newUnits, double width)
        {
            double oldStart = 0;
            double oldEnd = width;
            oldStart = converter.Interpolate(oldUnits, newUnits, oldStart);
            oldEnd = converter.Interpolate(oldUnits, newUnits, oldEnd);
            return Math.Abs(oldEnd - oldStart);
        }   

        /// <summary>
        /// Picks one noise window from the gaps between peaks: a gap of at least the desired length
        /// before the signal peak first, then after it; failing that, the first gap of at least the
        /// minimum length met in that search order. Returns null when nothing qualifies.
        /// </summary>
        private RangeCollection AutoSelectNoiseRegion(
            IUnitsConverter converter,
            IChromPeak signalPeak,
            IChromatogram data, 
            IPSetSignalToNoise snrParameters)
        {
            RangeCollection noiseRange = null;

            DataUnit chromCurrentUnits = data.DataUnits.XUnit;
            double desiredNoiseLength = ConvertWidthUnits(converter, DataUnit.Minute, chromCurrentUnits, snrParameters.DesiredNoiseLengthInMin);
            double minimumNoiseLength = ConvertWidthUnits(converter, DataUnit.Minute, chromCurrentUnits, snrParameters.MinimumNoiseLengthInMin);
            
            RangeCollection noiseRegionCandidates = FindNoiseRegionCandidates(data);
            if (noiseRegionCandidates != null)
            {
                // If signalPeak is null we assume this is the first time this chromatogram
                // has been integrated, so the most significant peak of the peak list is used.
                if (signalPeak == null)
                {
                    // Assumes a non-empty peak list with at least one significant peak;
                    // FindNoiseRegionCandidates returns null for an empty list, so this only runs
                    // when peaks exist.
                    List<int> peakIDS = data.PeakList.MostSignificantPeaks(snrParameters.SignalType, SignificantPeaks.General, 1);
                    int peakIndex = data.PeakList.IndexFromID(peakIDS[0]);
                    signalPeak = data.PeakList[peakIndex] as IChromPeak;
                }

                // Only the peak start is used, so gaps are split into before and after by their
                // start compared with this value.
                double signalPeakStartX = signalPeak.StartX;

                // locate the noise region of equal or greater width than the desired length
                // the first one found, prior to the location of the signal peak will be used.
                //
                // If no NR prior to the signal peak is found then
                // the first one after the signal peak is used.
                //
                // If neither exist, a min length candidate, prior to the signal peak, is locted
                // If none exists, then a min length candidate, after the signal peak, is located
                //
                // find the index of the last signalPeak in noiseRegionCandidates
                // then work backwards until that can be 'conformed to the desired length'
                // then work forwards from that index


                // locate the signal peak in the RangeCollection
                int signalPeakForwardIndex = 0;
                // Leaves the index at the first candidate starting after the peak start, or Count
                // if none does; candidates are assumed ordered by time.
                for(;signalPeakForwardIndex<noiseRegionCandidates.Count;++signalPeakForwardIndex)
                {
                    IRange rangeAtI = noiseRegionCandidates[signalPeakForwardIndex];
                    if(rangeAtI.Start > signalPeakStartX)
                        break;
                }

                // prefer the first suitable region prior to the signal peak
                IRange bestRegionRange = null;
                IRange secondBestRegionRange = null; // closer to the signalPeak in time but not desired length
                bool noiseRegionFound = false;
                // Walks backward so the gap nearest the peak on its earlier side is tried first.
                for (int i = signalPeakForwardIndex - 1; i >= 0; --i)
                {
                    // A gap that is only long enough for the minimum is recorded as second best
                    // but does not stop the search.
                    noiseRegionFound = IsBestNoiseRegion(noiseRegionCandidates[i], ref bestRegionRange, ref secondBestRegionRange, desiredNoiseLength, minimumNoiseLength, true);
                    if (noiseRegionFound)
                        break;
                }
            
                // if there are none prior then select the first suitable one
                // following the start of the peak or closest in time if not enough
                // length is yet available
                if (!noiseRegionFound)
                {
                    // Searched only when no desired length gap exists before the peak; the second
                    // best from the backward pass is kept, so an earlier short gap still beats a
                    // later one.
                    for (int i = signalPeakForwardIndex; i < noiseRegionCandidates.Count; ++i)
                    {
                        noiseRegionFound = IsBestNoiseRegion(noiseRegionCandidates[i], ref bestRegionRange, ref secondBestRegionRange, desiredNoiseLength, minimumNoiseLength, false);
                        if (noiseRegionFound)
                            break;
                    }
                }

                if (bestRegionRange != null)
                {
                    noiseRange = CreateAcqTimeRangeCollection(chromCurrentUnits);
                    noiseRange.Add(bestRegionRange);
                }
                else if (secondBestRegionRange != null)
                {
                    noiseRange = CreateAcqTimeRangeCollection(chromCurrentUnits);
                    noiseRange.Add(secondBestRegionRange);
                }
            }

            return noiseRange;
        }

        /// <summary>
        /// For a gap of at least the desired length, trims it to exactly the desired length on the
        /// side next to the peak; e.g. a gap 2-6 with desired length 1 gives 5-6 searching backward
        /// and 2-3 searching forward.
        /// </summary>
        private bool IsBestNoiseRegion(IRange curRange, ref IRange bestRegion, ref IRange secondBestRegion, double desiredLength, double minLength, bool searchBackwardInTime)
        {
            bool noiseRegionFound = false;

            double length = curRange.End - curRange.Start;       
            if (length >= desiredLength)
            {
                noiseRegionFound = true;
                if (searchBackwardInTime)
                {
                    // Keeps the end, the part nearest a later peak, when searching backward in
                    // time.
                    double newStart = curRange.End - desiredLength;
                    bestRegion = CreateAcqTimeRange(newStart, curRange.End, curRange.DataUnit);
                }
                else
                {
                    double newEnd = curRange.Start + desiredLength;
                    bestRegion = CreateAcqTimeRange(curRange.Start, newEnd, curRange.DataUnit);
                }
            }
            else if (secondBestRegion == null && length >= minLength)
                secondBestRegion = curRange;

            return noiseRegionFound;
        }

        /// <summary>
        /// Builds the gaps between consecutive peaks, plus the gaps before the first and after the
        /// last, each shrunk at both ends by a buffer derived from peak width. Returns null with no
        /// peaks or when every gap vanishes after buffering.
        /// </summary>
        private RangeCollection FindNoiseRegionCandidates(IChromatogram data)
        {
            IPeakList prevPeakList = data.PeakList;
            DataUnit chromCurrentUnits = data.DataUnits.XUnit;

            if (prevPeakList != null && prevPeakList.Count != 0)
            {
                RangeCollection tempRegions = CreateAcqTimeRangeCollection(chromCurrentUnits);
                // Assumes the store exposes an X array; the first and last X values bound the
                // outer gaps.
                double[] chromXArray = (data.XYStore as IFXArrayStore).GetXArray();
                double startX = chromXArray[0];
                double endX = chromXArray[chromXArray.Length - 1];
                double peakWidth = -1;

                foreach (IChromPeak peak in prevPeakList)
                {
                    // Each gap runs from the previous peak's end (or the first data point) to this
                    // peak's start.
                    double rangeEndX = peak.StartX;
                    // this is not valid for all situations (multi peaks, dropped inflections, ...)
                    // but too costly to find the correct right baseline width.
                    if (peak.HasValue(ResultAttribute.Midpoint))
                        peakWidth = peak.Width;
                    else
                        peakWidth = (peak.EndX - peak.StartX) / 2.0;

                    if (AddBuffer(ref startX, ref rangeEndX, peakWidth))
                    {
                        IMinMaxRange newRange = CreateAcqTimeRange(startX, rangeEndX, chromCurrentUnits);
                        tempRegions.Add(newRange);
                    }

                    // The next gap starts at this peak's end; overlapping peaks give a gap that
                    // AddBuffer rejects.
                    startX = peak.EndX;
                }

                // The trailing gap uses the width of the last peak as its buffer.
                if (AddBuffer(ref startX, ref endX, peakWidth))
                {
                    IMinMaxRange newRange = CreateAcqTimeRange(startX, endX, chromCurrentUnits);
                    tempRegions.Add(newRange);
                }

                if (tempRegions.IsEmpty())
                    return null;
                else
                    return tempRegions;
            }
            else
                return null;
        }

        /// <summary>
        /// Shrinks [startX, endX] by bufWidth at each end, in place; returns false for a negative
        /// buffer or when the range collapses, e.g. 1.0-1.3 with buffer 0.2 gives 1.2 &gt;= 1.1 and
        /// is rejected.
        /// </summary>
        private bool AddBuffer(ref double startX, ref double endX, double bufWidth)
        {
            if (bufWidth < 0)
                return false;

            startX = startX + bufWidth;
            endX = endX - bufWidth;

            if (startX >= endX)
                return false;

            return true;
        }

        private RangeCollection CreateAcqTimeRangeCollection(DataUnit units)
        {
            // Ranges use the acquisition time precision for the given unit, so noise ranges round
            // like retention times.
            DataValueType dataValueType = DataValueType.DeconvAcqTimeCentroid;

            IPrecisionInfo pInfo = PrecisionLibrary.GetPrecision(dataValueType, units);

            RangeCollection retRC = new RangeCollection();
            retRC.InitializeUnitsAndPrecision(units,
                dataValueType,
                pInfo.PrecisionType,
                pInfo.Digits);

            return retRC;
        }

        private IMinMaxRange CreateAcqTimeRange(double minval, double maxval, DataUnit units)
        {
            DataValueType dataValueType = DataValueType.DeconvAcqTimeCentroid;

            IPrecisionInfo pInfo = PrecisionLibrary.GetPrecision(dataValueType, units);

            IMinMaxRange noiseRange = new MinMaxRange(minval, maxval);
            noiseRange.DataUnit = units;
            noiseRange.DataValueType = dataValueType;
            noiseRange.PrecisionDigits = pInfo.Digits;
            noiseRange.PrecisionType = pInfo.PrecisionType;

            return noiseRange;
        }

        private RangeCollection CreateRangeCollectionForRT_InMinutes()
        {
            DataValueType dataValueType = DataValueType.DeconvAcqTimeCentroid;
            DataUnit units = DataUnit.Minute; //expected to always be in min

            IPrecisionInfo pInfo = PrecisionLibrary.GetPrecision(dataValueType, units);

            RangeCollection retRC = new RangeCollection();
            retRC.InitializeUnitsAndPrecision(units,
                dataValueType,
                pInfo.PrecisionType,
                pInfo.Digits);

            return retRC;
        }

        private IMinMaxRange CreateMinMaxRangeForRT_InMinutes(double minval, double maxval)
        {
            DataValueType dataValueType = DataValueType.DeconvAcqTimeCentroid;
            DataUnit units = DataUnit.Minute; //expected to always be in min

            IPrecisionInfo pInfo = PrecisionLibrary.GetPrecision(dataValueType, units);

            IMinMaxRange noiseRange = new MinMaxRange(minval, maxval);
            noiseRange.DataUnit = units;
            noiseRange.DataValueType = dataValueType;
            noiseRange.PrecisionDigits = pInfo.Digits;
            noiseRange.PrecisionType = pInfo.PrecisionType;

            return noiseRange;
        }

        /// <summary>
        /// Trace switch for the signal to noise calculation
        /// </summary>
        protected static System.Diagnostics.TraceSwitch ts = new System.Diagnostics.TraceSwitch("CoreAlgorithms", "SignalToNoise");
    }   
}
