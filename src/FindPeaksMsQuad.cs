using System;
using System.Collections.Generic;
using System.Diagnostics;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    ///    Peak-Finding Algorithm for Quadrupole Mass Spectrometry data
    /// </summary>
    /// <remarks>
    ///    <para>
    ///    Given M/Z vs. Abundance profile mass spectrometry data, this class
    ///    can locate peaks that are a bit rounded on the top. We search for such peaks 
    ///    by comparing total overall data spread to data point spacing. If we detect
    ///    that those are significantly "out of line", we assume that we have profile
    ///    (quadrupole) data - and create a temporary array where each data point is 
    ///    evenly spaced - meaning there are a bunch of zeros between our yArray values.
    ///    Now we send that evenly spaced "synthetic" yArray data along with firstX and
    ///    stepSize information to the peak finder, that will search for peaks symmetric
    ///    about a local maximum data point, with decent signal to noise in the window in
    ///    question. Implicitly it will not detect peakage with Nyquist frequencies at
    ///    all, thereby treating each (regular) single quadrupole mass spec peak as
    ///    effectively 2 points wide no matter what, and honoring the sampling thereby 
    ///    thereby.
    ///    Peak widths are "weird". They are as much due to data spacing as by any input
    ///    peak widths. If you sparsely sample, you just won't find any peaks!
    ///   
    ///    WARNING: This algo makes a "synthetic" duplicate of the data - with much more
    ///    spacing! This could (partially) explain the insane memory consumption...

    ///    </para>
    /// </remarks>
    internal class FindPeaksMsQuad
    {

        //--- Class Data --------------------
        /// Trace switch for debugging.
        protected static TraceSwitch ts = new TraceSwitch("FindPeaksMs", "");
        /// <summary>
        /// The search range is set empty in the constructor, so FindPeaksFull searches the whole
        /// array unless the range is given values.
        /// </summary>
        private IRange m_searchRange;
        private String m_algorithmName = "Find Peak";
        private String m_algorithmVariationName = "Quad";
        private String m_algorithmVersion = "1.0.0.0";
        private String m_algorithmAuthor = "Agilent Technologies, Inc.";

        #region Construction
        #region Finalization
        #endregion // Finalization

        /// <summary>
        ///    Standard constructor.
        /// </summary>
        public FindPeaksMsQuad()
        {
            try
            {
                Trace.WriteLineIf(ts.TraceVerbose, Tm.Start);

                // The range is built in AMU with one decimal place, and SetEmpty leaves it
                // inactive until it is set.
                m_searchRange = new MinMaxRange();
                m_searchRange.DataUnit = DataUnit.MassAMU;
                m_searchRange.DataValueType = DataValueType.XVariableX;
                m_searchRange.PrecisionDigits = 1;
                m_searchRange.PrecisionType = DisplayPrecisionType.DecimalPoint;
                m_searchRange.SetEmpty();
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceVerbose, Tm.Finish);
            }
        }
        #endregion // Construction


        #region Public Methods
        /// <summary>
        ///    Top level peak-finding routine.
        /// <para> Locates peaks in profile x-y data, and tries to avoid using any point more than once. 
        ///  </para>
        ///  <para>
        ///  In the case of a peak being split between adjacent bins of data, current algorithm calls
        ///  them two "separate" peaks - but, they only contribute their abundance value to the sum once.
        ///   That is, the summations proprietary/accurate mass uses Abundance versus Centroid: 
        ///   if we call the 2 "componets" of the quad peak by separate names using Z from the profile
        ///   peak finder, their peak height could still equal like 1 million, but their additive 
        ///   centroid abundance would then be 500,000.   </para>
        ///    <para>
        ///     Widebore width-checking is NOT implemented as of 2009Apr28, and probably needs it especially
        ///     for "splitting double peaks" and their proper area calculations.
        ///   As of this date, I conclude that Agilent's algorithm never look at section of neighborhood
        ///   wider than +|- 2 points worth of time - see the 3-point and 5-point PeakFinding algorithms.
        /// WARNING: Abundances are calculated for the exact bin maxima ONLY! (i.e. the simple peak snatcher I
        /// am working on ignores fractional amplitudes/widths.)
        /// </para>
        /// </summary>
        /// <param name="xArray">x-axis data values</param>
        /// <param name="yArray">y-axis data values</param>
        /// <param name="pkFilters">peak searching/filtering criteria</param>
        /// <returns>snatched Peaks</returns>
        public ILwMsPeakList FindMsPeaksLw( double[] xArray, float[] yArray, Agilent.MassSpectrometry.PeakFilterParamWrapper pkFilters)
        {
            // Unequal X and Y lengths are rejected before any indexing, because the resampling
            // loop reads both arrays at the same index.
            if (xArray.Length != yArray.Length)
            {
                throw new System.ArgumentException("Quadrupole peak finder requires equal-sized X and Y arrays");
            }
            // Two points or fewer cannot give a step size check and cannot hold a peak, so an
            // empty list is returned instead of an exception.
            if (xArray.Length <= 2)
            {
                return new LwMsPeakList();
            }
            float[] localYarray = null;
            double firstX = xArray[0];
            // The first gap is the starting guess for the grid step, and the loop below may shrink
            // it.
            double stepSize = xArray[1] - xArray[0];
            // The tolerance is an absolute 0.0001 X units, so gaps that differ by less than this
            // count as equal to the step.
            double stepSizeFuzzFactor = 0.0001;
            double upperStepSize = stepSize + stepSizeFuzzFactor;
            double lowerStepSize = stepSize - stepSizeFuzzFactor;
            bool profileDataFound = false;
            // Figure out "smallest" x spacing between adjacent data X-values!
            for (int i = 2; i < xArray.Length; i++)
            {
                // The loop starts at index 2 because the first gap has already been taken as the
                // step.
                double currStepSize = System.Math.Abs(xArray[i] - xArray[i - 1]);               
                // Any gap wider than the step means the points are not evenly spaced, so the data
                // must be placed on a grid.
                if (currStepSize > upperStepSize && stepSize > 0.0)
                {
                    profileDataFound = true;

                }
                else if (currStepSize > 0.0 && (currStepSize < lowerStepSize || stepSize <= 0.0))
                {
                    //Oops! We were wrong - there are smaller x spacings than we thought!
                    profileDataFound = true;   //figure this check is probably not necessary, but no harm done
                    // The smallest gap becomes the grid step. For gaps of 0.1, 0.1 and 0.05 the
                    // step ends at 0.05.
                    stepSize = currStepSize;  //store found smaller quanta o' spacing 
                    upperStepSize = stepSize + stepSizeFuzzFactor;   //reset our acceptance tolerance
                    lowerStepSize = stepSize - stepSizeFuzzFactor;  //reset our acceptance tolerance
                }
            }
            if (profileDataFound)
            {//re-sample our data for more even spacing (better for profile data input like this thing is doing, and likely same for CD raw data)
                // Rounding to 4 places is skipped when it would make the step zero, so the
                // divisions below stay finite.
                double roundedStepSize = BaseUtilities.Round(4, stepSize);
                stepSize = roundedStepSize > 0.0 ? roundedStepSize : stepSize;     // Let's drop the crazy high number of sig figs for efficiency
                // The number of grid cells is the X span divided by the step, rounded, plus one. A
                // span of 0 to 10 with a step of 0.05 gives 201 cells.
                int numCenterXValues = 1 + (int)(0.5 + (xArray[xArray.Length - 1] - xArray[0]) / stepSize);
                localYarray = new float[numCenterXValues];
                int prevspotInfinite = 0;
                for (int i = 0; i < yArray.Length; i++)
                {
                    // Each point goes to its nearest grid cell. Cells with no point stay 0, and
                    // two points that round to the same cell keep only the later value.
                    int spotInfinite = (int)(0.5 + (xArray[i] - xArray[0]) / stepSize);
                    localYarray[spotInfinite] = yArray[i];
                    if (i == 0)
                    {
                        // prevspotInfinite is written in both branches but never read.
                        prevspotInfinite = spotInfinite; //this statement is not counted by .Net test coverage for some reason
                    }
                    else
                    {
                        prevspotInfinite = spotInfinite;
                    }
                }
            }
            else
            {// skip the above for "evenly spaced" input data
                // Evenly spaced input is used in place and is not copied.
                localYarray = yArray;	//old way
            }


            // Call the peak-finding subroutine and return the list of peaks found.
            bool doAsterixStyle = false;
            // firstX is xArray[0], so the grid index times stepSize maps back to X. A search range
            // would shift this origin; see FindPeaksFull.
            List<PeakInfoStruct> peakStructList = FindPeaksFull(firstX, stepSize, localYarray, doAsterixStyle);
            localYarray = null; //free memory ASAP!
            
            ILwMsPeakList outputList = new LwMsPeakList();
            if (peakStructList != null)
            {
                // The maximum is taken over the original yArray, not over the resampled copy, for
                // the percent threshold. With all values at or below zero it stays 0.
                double yMax = 0.0;
                for (int i = 0; i < yArray.Length; i++)
                {
                    if (yArray[i] > yMax)
                    {
                        yMax = yArray[i];
                    }
                }
                double peakHeightCutoff = PeakHeightCutoff(pkFilters, yMax);
                for (int i = 0; i < peakStructList.Count; i++)
                {
                    double abundance = peakStructList[i].Abundance;
                    // The comparison is >=, so with a cutoff of 0 every found peak is kept,
                    // including zero-height ones.
                    if (abundance >= peakHeightCutoff)
                    {  //only "copy" larger than abundance threshold.
                        ILwMsPeak tempPeak = new LwMsPeak();
                        tempPeak.CenterX = peakStructList[i].MassAMU;
                        tempPeak.Height = abundance;
                        tempPeak.ApexY = abundance;
                        outputList.Add(tempPeak);
                    }
                }
            }//close peak copying if peaklist not a null value
            // If we are filtering by maximum peak count, remove lowest abundance peaks as necessary...
            if (pkFilters.MaxPeakCount > 0 && outputList.Count > pkFilters.MaxPeakCount)
            {
                // Sorting by height first makes Truncate drop the lowest peaks, not whichever
                // peaks come last.
                outputList.Sort(LwPeakAttribute.Height, SortDirection.Descending);
                outputList.Truncate(pkFilters.MaxPeakCount);
                outputList.Sort(LwPeakAttribute.PeakStartMz, SortDirection.Ascending);
            }
            return outputList;
        }//close lw peak finder
        #endregion

        /// <summary>
        ///     Peak-snatching routine.  For a quadrupole-type MS run.
        /// </summary>
        /// <remarks>
        ///    This is a top-level peak-finding routine designed specifically to
        ///    operate on quadrupole MS runs - traditionally this has not been supported.
        ///    However, we intend to take advantage of positively peaked but "evenly spaced"
        ///    mass spectra.
        ///    <para>
        ///    This top-level function checks the data spacing and adds in some 
        ///    intermediate zero-amplitude points where necessary to "make it all work" and be lined
        ///    up. This is a bit hacky but I don't see how else to map to the "invariant"
        ///    underlying "old" Agilent 3-point peak finding algorithm otherwise - until the
        ///    whole thing is funge-ed up and totally re-ritten - which would not come close to 
        ///    yielding the immediate results we need to finish FindFeatures off and such.
        ///    </para>
        /// </remarks>
        /// <param name="fxData">data to peak snatch from</param>
        /// <param name="pkFilter">params for filtering what constitutes a peak</param>
        /// <param name="peakList">output newly found peak list</param>
        public void FindMSPeaks(IFXData fxData, IPSetPeakFilter pkFilter,
                        out IPeakList peakList)
        {

            try
            {
                Trace.WriteLineIf(ts.TraceVerbose, Tm.Start);

                ILwMsPeakList lwMsPeakList = null; //place output here!

                IFXArrayStore arrScan = fxData.XYStore as IFXArrayStore;
                // A store that is not an array store, or whose Limits count is 2 or less, gives an
                // empty but valid peak list, not an error.
                if (fxData.Limits.Count > 2 && arrScan != null)
                {   //WARNING: Always returns first and last data point, 
                    // even if stored "y" value is 0.0d !
                    double[] localYarray = arrScan.GetXArray();
                    float[] xArray = arrScan.GetYArray();
                    //Oddly, this class contains 2 unused members - originally used for CPGDPeakFilters !?
                    Agilent.MassSpectrometry.PeakFilterParamWrapper lwMsPkFilters =
                        new Agilent.MassSpectrometry.PeakFilterParamWrapper();
                    // Every filter starts at zero, which means inactive, so only the flags set on
                    // pkFilter below take effect.
                    lwMsPkFilters.MaxPeakCount = 0;
                    lwMsPkFilters.PkHtThresholdAbs = 0.0d;
                    lwMsPkFilters.PkHtThresholdPct = 0.0d;
                    lwMsPkFilters.PkHtThresholdDisplay = 0.0d;
                    lwMsPkFilters.PkSNRThreshold = 0.0d;
                    lwMsPkFilters.SummedSpectra = 1;
                    // Copy filter parameters from the caller
                    PeakFilterType eFilters = pkFilter.PeakFilter;
                    // Other pkHt filter modes are ignored.
                    if ((eFilters & PeakFilterType.PeakHeightAbsThreshold) > 0)
                    {
                        lwMsPkFilters.PkHtThresholdAbs = pkFilter.PeakHeightAbsThreshold;
                    }
                    if ((eFilters & PeakFilterType.PeakHeightPctThreshold) > 0)
                    {
                        lwMsPkFilters.PkHtThresholdPct = pkFilter.PeakHeightPctThreshold;
                    }
                    if ((eFilters & PeakFilterType.DisplayThreshold) > 0)
                    {
                        lwMsPkFilters.PkHtThresholdDisplay = pkFilter.DisplayThreshold;
                    }
                    if ((eFilters & PeakFilterType.MaximumPeakCount) > 0)
                    {
                        // The cast truncates MaximumPeakCount toward zero.
                        lwMsPkFilters.MaxPeakCount = (int)pkFilter.MaximumPeakCount;
                    }
                    lwMsPeakList = //let the big guys take care of their own FX nightmare mem x xing!
                        FindMsPeaksLw(localYarray, xArray, lwMsPkFilters);
                }
                // Copy everything to the "outputList" - converting LW peaks to FX peaks...
                IDataUnits dataUnits = fxData.DataUnits;
                // The cast gives null for a store that is not an IFXStore. xyStore is not used
                // afterwards.
                IFXStore xyStore = arrScan as IFXStore;

                IUnitsAndPrecision xFormat = new DvTypeAndUnits(dataUnits.XValueType, dataUnits.XUnit);
                List<IUnitsAndPrecision> listUnits = new List<IUnitsAndPrecision>();
                listUnits.Add(xFormat);
                // In this case, abundance is y value.  
                listUnits.Add(new DvTypeAndUnits(DataValueType.YAbundance,
                        DataUnit.Abundance));
                peakList = new MsPeakList<ProfileMsPeak>(listUnits);
                if(lwMsPeakList !=  null )
                {
                    for (int i = 0; i < lwMsPeakList.Count; i++)
                    {
                        ILwMsPeak lwPeak = lwMsPeakList[i];
                        IMsPeak peak = peakList.NewPeak as IMsPeak;
                        peak.CenterX = lwPeak.CenterX;
                        peak.Height = lwPeak.Height;
                        peak.MaxY = lwPeak.ApexY;
                        peakList.Add(peak);
                    }
                }
                //Simple peak filtering based only on IPSetPeakFilter pkFilter
                ((IPeakHiding)peakList).FilterPeaks(pkFilter);
                ((ISortByAttribute)peakList).Sort(ResultAttribute.MzCenter);
                // Populate processing history.  This might throw an exception
                // if the object isn't "new".
                UpdateProcessingHistory(fxData, new IParameterSet[] { pkFilter } );
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceVerbose, Tm.Finish);
            }
        }


        /// <summary>
        /// applies the max of all filters
        /// </summary>
        /// <param name="filters">struct with all peak filters to apply</param>
        /// <param name="yMax">scan max</param>
        /// <returns>yMax * max of all filters</returns>
        private double PeakHeightCutoff(Agilent.MassSpectrometry.PeakFilterParamWrapper filters, double yMax)
        {
        // We return the larger of two values here, even though it's
        // possible that neither value being filtered on is actually active for a 
        // particular filter.
        double threshold = 0.0;
        // NaN or values of zero or below leave a filter inactive, and with no filter active the
        // cutoff is 0, which keeps all peaks.
        double res = 0.0;
        // First check for specific filters to override this strange, convoluted behavior.
        if (!double.IsNaN(filters.PkHtThresholdDisplay) && filters.PkHtThresholdDisplay > 0.0)
        {
            threshold = filters.PkHtThresholdDisplay;
        }
        else
        {
            if (!double.IsNaN(filters.PkHtThresholdAbs) && filters.PkHtThresholdAbs > 0.0)
            {
                res = filters.PkHtThresholdAbs;
                if (res > threshold)
                {
                    threshold = res;
                }
            }
            // Percent of largest peak height filter...
            if (!double.IsNaN(filters.PkHtThresholdPct) && filters.PkHtThresholdPct > 0.0)
            {
                res = filters.PkHtThresholdPct;
                // The percent is taken of the scan maximum. For 5 percent and yMax of 200000 the
                // cutoff is 10000.
                res = res * (yMax / 100);
                if (res > threshold)
                {
                    threshold = res;
                }
            }
        }
        return threshold;
        }


        #region Private Methods

        // We should really do this from base class MsPeakFinder.
        private void UpdateProcessingHistory(IFXData resultObject, params IParameterSet[] psets)
        {

            try
            {
                Trace.WriteLineIf(ts.TraceVerbose, Tm.Start);

                List<IParameterSet> listFilters = new List<IParameterSet>();
                // Null parameter sets are skipped, so the history lists only the filters actually
                // given.
                for (int param = 0; param < psets.Length; param++)
                {
                    if (psets[param] != null)
                        listFilters.Add(psets[param]);
                }
                List<IFXData> listTargets = new List<IFXData>();
                listTargets.Add((IFXData)resultObject);
                IAlgorithmInfo info = new AlgorithmInfo(
                                           m_algorithmName,
                                           m_algorithmVariationName,
                                           m_algorithmVersion,
                                           m_algorithmAuthor,
                                           listFilters
                                       );
                XYProcessingHistory.CreateAndFillProcessingHistory(
                    info, listTargets, resultObject);
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceVerbose, Tm.Finish);
            }
        }//close update processing history

        /// <summary>
        /// Main routine that implements peak-finding algorithm.
        /// </summary>
        /// <param name="firstX"></param>
        /// <param name="stepSize"></param>
        /// <param name="yArray"></param>
        /// <param name="doAsterixStyle"></param>
        /// <returns>peaklist</returns>
        private List<PeakInfoStruct> FindPeaksFull(double firstX, double stepSize, float[] yArray, bool doAsterixStyle)
        {
            int startingSpotinPoints = 0;
            int endingSpotPoints = yArray.Length - 1;
            double updatedfirstX = firstX;
            float[] localYarray = yArray;
            List<PeakInfoStruct> peakStructList = null;
            
            if (m_searchRange.IsEmpty() == false) 
            {
                // A range of exactly 0 to 0 counts as unset even if it is not empty.
                if (m_searchRange.Start != 0.0 || m_searchRange.End != 0.0)
                {
                    // The cast truncates toward zero, so a start just below firstX maps to index
                    // 0, the same as the clamp.
                    startingSpotinPoints = (int)((m_searchRange.Start - firstX) / stepSize);
                    if (startingSpotinPoints < 0)
                    {
                        startingSpotinPoints = 0;
                    }
                    else if (startingSpotinPoints >= yArray.Length)
                    {
                        startingSpotinPoints = yArray.Length - 1;
                    }

                    endingSpotPoints = (int)((m_searchRange.End - firstX) / stepSize);
                    // An end before the start is raised to the start, so the slice always holds at
                    // least one point.
                    if (endingSpotPoints < startingSpotinPoints)
                    {
                        endingSpotPoints = startingSpotinPoints;
                    }
                    else if (endingSpotPoints >= yArray.Length)
                    {
                        endingSpotPoints = yArray.Length - 1;
                    }

                    // This origin leaves out firstX, so the m/z values are right only when firstX
                    // is 0. Start index 10 with step 0.1 gives 1.0, not firstX plus 1.0.
                    updatedfirstX = startingSpotinPoints * stepSize;
                    int localArraySize = endingSpotPoints - startingSpotinPoints + 1;
                    localYarray = new float[localArraySize];
                    Array.Copy(yArray, startingSpotinPoints, localYarray, 0,
                                    localArraySize);
                }
            }
            // Only the five-point finder is supported here; asking for the other style always
            // throws.
            if (doAsterixStyle == true)
            {
                // The PKFNDMS quadrupole algorithm is not implemented.
                throw (new NotImplementedException("MS Tune style quadrupole peak finding not supported"));
            }
            // Do the normal run of peak-finding with the 5-point checks...
            peakStructList = ExtractAbundancePeaks(PeakFindType.FivePont,
                        updatedfirstX, stepSize, localYarray);
            return peakStructList;
        }//close find peaks full


        /// <summary>
        ///    Main routine for peak-finding by indivdual points.
        /// </summary>
        /// <param name="findType">Peak finder to use (1-pt, 3-pt, 5-pt...)</param>
        /// <param name="firstX">Lowest x-value for peak finding data (mass, tofArray, etc.)</param>
        /// <param name="stepSize">xArray step size (assumed linear)</param>
        /// <param name="yArray">The array of y-data on which to perform peak-finding</param>
        /// <returns>All peak found, based on input data and profile/centroid options</returns>
        /// <remarks><b>NOT PART OF THE FARM:</b> this member includes quadrupole specific peak-finding
        /// and conditioning already removed from generic FxFindMSPeaks
        /// </remarks>
        private List<PeakInfoStruct> ExtractAbundancePeaks(PeakFindType findType,
                double firstX, double stepSize, float[] yArray)
        {
            List<PeakInfoStruct> retList = new List<PeakInfoStruct>();
            PeakInfoStruct localPeakInfo;
            localPeakInfo.MassAMU = 0.0;
            localPeakInfo.Abundance = 0.0;

            // The m/z of point i is firstX plus i times the step, so this relies on evenly spaced
            // data.
            double currXvalue = firstX;
            double currStepSize = stepSize;
            // Abundances above 1e9 are clipped to 1e9 in every mode.
            double highAbundanceCutoff = 1.0E+9;
            // The low cutoff is 0, so every point with a value of zero or more passes that test.
            double lowAbundanceRemove = 0.0;
            FindPeaksMsQuad.QuadScanType quadMode_temp = FindPeaksMsQuad.QuadScanType.PROFILE_SCAN_SPECTRA;
            int i = 0; //may want to specify hard start indexes
            int iEnd = yArray.Length - 1; // may want to modify ending index
            int deltaI = 1;//in case we want points 0, 2, 4 just say i+=2


            // Make sure we have enough data to accomodate the requested peak finding scheme...
            if (findType == PeakFindType.FivePont && yArray.Length < 5)
            {
                findType = PeakFindType.ThreePoint;
            }
            if (findType == PeakFindType.ThreePoint && yArray.Length < 3)
            {
                findType = PeakFindType.None;
            }

            switch (findType)
            {
                case PeakFindType.None:
                    {	// Copy all of the input data out to the output
                        // as "EVERY DATA POINT IS A PEAK!!"		

                        if (yArray.Length >= 1)
                        {
                            i = 0;
                            iEnd = yArray.Length - 1;
                            int loopCount = (System.Math.Abs(iEnd - i) + 1);
                            for (int j = 0; j < loopCount; j++)
                            {
                                double validatedAbundance = yArray[i];

                                double computedMZ = currXvalue + ((double)i) * currStepSize;
                                if (validatedAbundance > highAbundanceCutoff)
                                {
                                    validatedAbundance = highAbundanceCutoff;
                                }
                                // If there's a NO DISPLAY THRESHOLD specified, then treat 0 abundance peaks like nonzero.
                                if (validatedAbundance < lowAbundanceRemove) // this escape clause is not covered by .Net code coverage
                                {
                                    validatedAbundance = 0;
                                }
                                // With lowAbundanceRemove at 0 and the mode set to profile, this
                                // condition always holds, so every point is emitted.
                                if (validatedAbundance > 0.0 ||
                                     lowAbundanceRemove == 0.0 ||
                                     quadMode_temp != FindPeaksMsQuad.QuadScanType.NORMAL_SCAN_SPECTRA)
                                {
                                    localPeakInfo.MassAMU = computedMZ;
                                    localPeakInfo.Abundance = validatedAbundance;
                                    retList.Add(localPeakInfo);
                                }
                                i = i + deltaI;
                            }//close for index loop
                        }
                        break;
                    }//close case none
                case PeakFindType.ThreePoint:
                    {	// Uses data point immed. before/after target, compared to potential peak at hand.
                        // Only peak that is "local peak", IOW larger than immed neighbors is declared a peak
                        if (yArray.Length >= 3)
                        {
                            i = 1;
                            iEnd = yArray.Length - 2;
                            int loopCount = (System.Math.Abs(iEnd - i) + 1);
                            for (int j = 0; j < loopCount; j++)
                            {
                                float currPeak = yArray[i];
                                // The left side is strict and the right side is not, so on a flat
                                // top only the first point of the plateau is reported.
                                if ((yArray[i - 1] < currPeak) && (yArray[i + 1] <= currPeak) &&
                                    (currPeak >= lowAbundanceRemove))
                                {
                                    // CenterX calculated here and not before, since testing shows it's
                                    // faster since fewer calculations are required.
                                    double computedMZ = currXvalue + ((double)i) * currStepSize;
                                    if (currPeak > highAbundanceCutoff) // not covered by .Net code coverage
                                    {
                                        currPeak = (float)highAbundanceCutoff;
                                    }
                                    localPeakInfo.MassAMU = computedMZ;
                                    localPeakInfo.Abundance = currPeak;
                                    retList.Add(localPeakInfo);
                                }
                                i = i + deltaI;
                            }
                        }
                        break;
                    }//close case 3-point peak finder
                case PeakFindType.FivePont:
                    {	// Uses data point immed. before/after target, compared to potential peak at hand.
                        if (yArray.Length >= 5)
                        {
                            // This is 5 point peak finding - Uses data point immed. before/after target, 
                            // compared to potential peak at hand.
                            // A legal peak must have been sequentially larger than 2 
                            // points on either side.
                            i = 2;
                            // The loop runs over indexes 2 to Length-3, so the two points at each
                            // end can never be peaks.
                            iEnd = yArray.Length - 3;
                            int loopCount = (System.Math.Abs(iEnd - i) + 1);
                            for (int j = 0; j < loopCount; j++)
                            {
                                double currPeak = yArray[i];
                                // The points must rise strictly into the peak and may stay level
                                // after it, so a run of equal values after the apex still counts.
                                if ((yArray[i - 2] < yArray[i - 1]) &&
                                    (yArray[i - 1] < currPeak) &&
                                    (currPeak >= yArray[i + 1]) &&
                                    (yArray[i + 1] >= yArray[i + 2]) &&
                                    (currPeak >= lowAbundanceRemove))
                                {  // declared a peak!
                                    double computedMZ = currXvalue + ((double)i) * currStepSize;
                                    if (currPeak > highAbundanceCutoff)
                                    {
                                        currPeak = highAbundanceCutoff;
                                    }
                                    localPeakInfo.MassAMU = computedMZ;
                                    localPeakInfo.Abundance = currPeak;
                                    retList.Add(localPeakInfo);
                                }
                                i = i + deltaI;
                            }
                        }
                        break;
                    }//close case 5-point peak finder
            }//close switch
            return retList;
        }//close Extract Abundance peaks


        /// <summary>
        ///    Updates basic stats for data set.
        /// </summary>
        /// <param name="dataStats">Statistics about the data being examined so far</param>
        /// <param name="massAMU">Current Mass of data point being examined.</param>
        /// <param name="abundance">Current abundance of data point being examined.</param>
        private void UpdateDataRecStats(DataStatisticsInfoSet dataStats, double massAMU, double abundance)
        {
            // This helper is not called anywhere in this class. Callers must seed the low fields
            // high and the high fields low for the comparisons to work.
            dataStats.NumPoints++;
            if (massAMU < dataStats.LowMassAMU)
            {
                dataStats.LowMassAMU = massAMU;
            }
            if (massAMU > dataStats.HighMassAMU)
            {
                dataStats.HighMassAMU = massAMU;
            }
            if (abundance < dataStats.LowAbundance)
            {
                dataStats.LowAbundance = abundance;
                dataStats.LowAbundanceMassAMU = massAMU;
            }
            if (abundance > dataStats.HighAbundance)
            {
                dataStats.HighAbundance = abundance;
                dataStats.HighAbundanceMassAMU = massAMU;
            }
            dataStats.AbundanceSum += abundance;
        }//close update


        #endregion

        #region Internal Data Structures and Types
        /// <summary>
        ///    Internal use only, for gathering data facts.
        /// </summary>
        struct DataStatisticsInfoSet
        {
            /// Number of data points in data 
            public int NumPoints;
            public double LowMassAMU;
            public double HighMassAMU;
            public double LowAbundance;
            public double LowAbundanceMassAMU;
            public double HighAbundance;
            public double HighAbundanceMassAMU;
            public double AbundanceSum;
        }

        /// <summary>
        ///    Use to indicate what peaking finding method to use
        /// </summary>
        private enum PeakFindType
        {
            //Don't look for peaks... Just take all input data points as valid peaks.
            None = 0,
            //Compare point to neighbors point before and after, for local max
            ThreePoint = 1,
            //Compare point to two points before and two points after for peakage
            FivePont = 2
        }
        
        /// <summary>
        /// Use to indicate that we are TOLD we have Peaked Data input,
        /// and it MUST be dealt with accordingly
        /// </summary>
        private enum QuadScanType
        {
            NORMAL_SCAN_SPECTRA = 1, //No expected "Evenly Spaced" data array inputs
            PROFILE_SCAN_SPECTRA = 2 //Input xy arrays are presummed to be aligned "invariant" and fulfill certain Linearity assumptions
        }//close enum QuadScanData

        //Used as output array when snatching peak locations and intensities...
        private struct PeakInfoStruct
        {
            public double MassAMU;
            public double Abundance;
        }
        #endregion //
    }// class closure


}
