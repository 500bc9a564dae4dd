using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// TOF peak finder. This class provides the implementation of the FindPeaksMsTof.
  /// </summary>
  internal class FindPeaksMsTof
  {
    /// <summary>
    /// Logging trace switch.
    /// </summary>
    protected static TraceSwitch ts = new TraceSwitch("FindPeaksMs", string.Empty);

    string m_algorithmName = "Find Peak";
    string m_algorithmVariationName = "TOF";
    string m_algorithmVersion = "1.0.0.0";
    string m_algorithmAuthor = "Agilent Technologies, Inc.";

    /// <summary>
    /// From IPeakFinder06r04MsTof; rt TOF algorithm FindPeaksMsTof 
    /// Was ISupport06r04x07.DoWidth
    /// </summary>
    bool m_DoWidth = true;

    /// <summary>
    /// From IPeakFinder06r04MsTof; rt TOF algorithm FindPeaksMsTof 
    /// Was ISupport06r04x07.DoArea
    /// </summary>
    bool m_DoArea = true;

    /// <summary>
    /// Constructor.
    /// </summary>
    public FindPeaksMsTof()
    {
    }

    /// <summary>
    /// FindMSPeaks function returned both peak list and resulting spectrum.
    /// </summary>
    /// <param name="fxData">(IN) Spectrum to find peaks on.</param>
    /// <param name="tofPfParms">(IN) Parameter to use when find peaks in tof spectrum.</param>
    /// <param name="filterParms">(IN) Parameter to use when filter peaks.</param>
    /// <param name="peakList">(OUT) Peak list of peaks found.</param>
    public void FindMsPeaks(
        IFXData fxData,
        IPSetTofPeakFinder tofPfParms,
        IPSetPeakFilter filterParms,
        out IPeakList peakList)
    {
      // Mass-scale detection is the default; it is switched to the time scale below when the X
      // axis is not flagged non-uniform.
      bool doMassOutput = true;
      bool doNsOutput = false;
      IPeakList peakListMassScale = null;
      try
      {
        Trace.WriteLineIf(ts.TraceVerbose, Tm.Start);
        peakList = null;

        // Get the absorption limit
        double saturationByAbundanceLimit = 0.0;
        // The flag passed to the locator is the inverse of the instrument's CalibratedOnApex
        // setting, so a spectrum calibrated on apex yields false here.
        bool isCalibratedOnApex = true;
        IMassSpecDescription desc = fxData.Description as IMassSpecDescription;
        if (desc != null)
        {
          IMSDetails detailsData = desc.MSDetails;
          if (detailsData != null)
          {
            saturationByAbundanceLimit = detailsData.AbundanceLimit;
            isCalibratedOnApex = !detailsData.CalibratedOnApex;
          }
        }

        // SamplingPeriod is used as ns per point; zero means the X values are uniform indices, so
        // 1.0 keeps widths and areas in points instead of zeroing them.
        double collectionRate = fxData.SamplingPeriod;

        // Spectrum from file is uniformly sampled
        if (collectionRate == 0.0)
          collectionRate = 1.0;

        // Get the parameters
        PSetTofPeakFinder tofParams = tofPfParms as PSetTofPeakFinder;

        // Get the restricted X range
        bool doRestrictXRange = tofPfParms.DoRestrictXRange;
        IRange xParamRange = tofParams.RestrictedXRange;
        double xMinMass = xParamRange.Start;
        double xMaxMass = xParamRange.End;

        // Extracts X and Y and X canonical
        IFXArrayStore arrStore = fxData.XYStore as IFXArrayStore;
        double[] xArray = arrStore.GetXArray(); // Time or mz
        float[] yArray = arrStore.GetYArray();
        bool isXNonuniform = false;

        // Ensure X values are nonuniform (i.e. not canonical values)
        IFXStore fxStore = arrStore as IFXStore;
        if (fxStore != null)
        {
          // Bitwise test on the flags enum: any spectrum with the NonUniform bit set takes the
          // mass path, whatever other bits are also set.
          isXNonuniform = ((fxStore.XSamplingType & XSamplingType.NonUniform) > 0);
        }
        if (!isXNonuniform)
        {
          // Canonical (uniformly sampled) X cannot be searched in mass directly, so detection runs
          // on the time scale and peaks are converted back to mass afterwards.
          doMassOutput = false;
          doNsOutput = true;
        }

        // get raw data value unit object
        IDataUnits dataUnits = fxData.DataUnits;

        // convert type to bool
        // no need to convert to mass if isTimeScale is true
        bool isTimeScale = (dataUnits.XValueType == DataValueType.Time);

        ITofSpectrum spectrum = fxData as ITofSpectrum;
        IPSetTofCalibration calParms = spectrum.Calibration;
        ITofCalibration tofCalibrator = new TofCalibration();  // rt_calibration

        // An empty spectrum still yields an empty but typed peak list, so callers never get null;
        // filtering, sorting and history are skipped on this path.
        if (xArray == null || yArray == null || xArray.Length == 0)
        {
          peakList = PreparePeakList(null, dataUnits, arrStore, 1.0, calParms, isTimeScale, tofCalibrator);
          return;
        }

        // convert canonical time array to mass array
        double[] massArray = null;
        if (doNsOutput)
        {
          if (isTimeScale)
          {
            // The X values are already times, so no conversion is needed before time-scale
            // detection.
            massArray = xArray;
          }
          else
          {
            // MassToTime converts each m/z value into flight time so the locator works on the time
            // axis.
            massArray = tofCalibrator.MassToTime(calParms, xArray); // this is not really matching from name
          }
          // The restricted range is given in mass, so it is converted to time to match the array
          // being searched; if no restriction is active it is overwritten below.
          xMinMass = tofCalibrator.MassToTime(calParms, xMinMass);
          xMaxMass = tofCalibrator.MassToTime(calParms, xMaxMass);
        }

        BaselineParamWrapper baselineParams = new BaselineParamWrapper();
        baselineParams.ChunkSize = (int)tofPfParms.BaselineChunkSize;
        baselineParams.FracSkip = tofPfParms.BaselineFractionSkip;
        baselineParams.FracUse = tofPfParms.BaselineFractionUse;
        baselineParams.MinChunks = (int)tofPfParms.BaselineMinimumChunks;
        baselineParams.FastBaseline = tofPfParms.FastBaseline;

        PeakLocateParamWrapper detectionParams = new PeakLocateParamWrapper();
        detectionParams.MaxSpikeWidth = (int)tofPfParms.DetectMaximumSpikeWidth;
        detectionParams.RequiredValley = tofPfParms.DetectRequiredValley;

        // The interface cast below shouldn't fail:
        // DA.PeakListEditor::ApplyFilterParameterToSelectedSpectra ensures the
        // correct algorithm type.
        IPSetMsPeakFilter filters = filterParms as IPSetMsPeakFilter;

        // Use PSetMSPeakFilter to control sensitivity and filtering.

        bool doCorrections = true;
        bool doLbFilter = true;
        bool doPsFilter = true;
        if (filters != null)
        {
          doCorrections = filters.EnableHtCorrections;
          doPsFilter = doLbFilter = filters.EnableAdvancedFilters;
        }
        PeakFilterParamWrapper peakFilterParams = new PeakFilterParamWrapper();
        // Zero for a count or threshold means no limit; a value is set below only for filter types
        // that are enabled.
        peakFilterParams.MaxPeakCount = 0;
        peakFilterParams.PkHtThresholdAbs = 0.0;
        peakFilterParams.PkHtThresholdPct = 0.0;
        peakFilterParams.PkHtThresholdDisplay = 0.0;
        peakFilterParams.PkSNRThreshold = 0.0;
        peakFilterParams.SummedSpectra = 1; // no longer used by algorithms
        // Thresholds
        if (filterParms.FilterTypeIsEnabled(PeakFilterType.LabelPeaks))
        {
          peakFilterParams.PkHtThresholdDisplay = filterParms.DisplayThreshold;
          // With LabelPeaks on, only the display threshold applies, and the label-based prefilter
          // is turned off regardless of EnableAdvancedFilters.
          doLbFilter = false;
        }
        else
        {
          // Held at 1.0, so the height thresholds pass through unscaled.
          double scaleFactor = 1.0;

          // Peak filter "MaximumPeakCount" now only filter that prefilters peaks
          if (filterParms.FilterTypeIsEnabled(PeakFilterType.MaximumPeakCount))
          {
            peakFilterParams.MaxPeakCount = (int)filterParms.MaximumPeakCount;
          }
          if (filterParms.FilterTypeIsEnabled(PeakFilterType.PeakHeightAbs))
          {
            peakFilterParams.PkHtThresholdAbs = scaleFactor * filterParms.PeakHeightAbsThreshold;
          }
          if (filterParms.FilterTypeIsEnabled(PeakFilterType.PeakHeightPct))
          {
            peakFilterParams.PkHtThresholdPct = scaleFactor * filterParms.PeakHeightPctThreshold;
          }
          if (filterParms.FilterTypeIsEnabled(PeakFilterType.SignalToNoise))
          {
            // Trying to use as filter while try to prefilter peaks
            peakFilterParams.PkSNRThreshold = filterParms.SignalToNoiseThreshold;
          }
        }

        SpectrumParamWrapper spectrumParams = new SpectrumParamWrapper();
        spectrumParams.XIsTime = isTimeScale;
        // 0.4 of the absolute abundance limit marks a peak as saturated; the line finder applies
        // the same 0.4 factor to its fragment limit.
        spectrumParams.SaturationThreshold = 0.4; // saturation threshold in abs. abundance

        // Get the advanced parameter
        AdvancedParamWrapper advParams = new AdvancedParamWrapper();
        // May rewrite the spectrum and advanced parameters from the data itself, so it must run
        // before SetParameters hands them to the locator.
        MsUtilities.AdjustPeakFindParameters(ref spectrumParams, ref advParams, fxData);

        // Set up the algorithm
        TofPfWrap tofLocator = new TofPfWrap();
        // Parameters go in before the enable switches; the enable calls then act on an already
        // configured locator.
        tofLocator.SetParameters(spectrumParams, baselineParams, detectionParams, peakFilterParams);
        tofLocator.SetAdvancedParameters(advParams);
        tofLocator.EnableHtCorrection(doCorrections);
        tofLocator.EnableLbFilters(doLbFilter);
        tofLocator.EnablePsFilters(doPsFilter);
        PeakInfoWrapper[] peakArrayTime = null;
        PeakInfoWrapper[] peakArrayMass = null;
        try
        {
          // Without a restricted range the whole array is searched, from first to last X value;
          // this assumes X is ascending.
          if (doNsOutput)
          {
            // limit x-range
            if (!doRestrictXRange)
            {
              xMinMass = massArray[0];
              xMaxMass = massArray[massArray.Length - 1];
            }

            // Find the peaks
            peakArrayTime = tofLocator.FindPeaks(
                massArray,
                yArray,
                saturationByAbundanceLimit,
                collectionRate,
                xMinMass,
                xMaxMass,
                isCalibratedOnApex,
                DoWidth,
                DoArea);
          }

          if (doMassOutput)
          {
            if (!doRestrictXRange)
            {
              xMinMass = xArray[0];
              xMaxMass = xArray[xArray.Length - 1];
            }
            if (isXNonuniform)
            {
              // This overload takes no collection rate because X carries its own non-uniform
              // spacing.
              peakArrayMass = tofLocator.FindPeaks(xArray, yArray, saturationByAbundanceLimit, xMinMass, xMaxMass, isCalibratedOnApex, DoWidth, DoArea, isXNonuniform);
            }
          }
        }
        catch
        {
          throw;
        }

        if (doNsOutput)
        {
          // time to mass
          peakList = PreparePeakList(peakArrayTime, dataUnits, arrStore, collectionRate, calParms, !isTimeScale, tofCalibrator);
        }
        if (doMassOutput)
        {
          // just fill in peak list w/ mass units
          peakListMassScale = PreparePeakList(peakArrayMass, dataUnits, arrStore, collectionRate, calParms, false, tofCalibrator);
        }

        // Keeping around uniform scale and mass scale detection until testing for regression is complete
        if (doMassOutput && doNsOutput)
        {
          // Comparison of the two scales, pairing peaks by list position. Example: centers 500.000
          // and 500.0005 give 0.5 mDa and 1 ppm.
          double residExamp = 0.0;
          double etmpxi = 0.0;
          double maxresid = 0.0;
          double maxresidx = 0.0;
          double maxHtResid = 0.0;
          double maxHtResidx = 0.0;
          for (int ii = 0; (ii < peakList.Count) && (ii < peakListMassScale.Count); ii++)
          {
            IPeak p1 = peakList[ii];
            IPeak p2 = peakListMassScale[ii];
            double center_t = p1.CenterX;
            double center_s = p2.CenterX;

            // These values are actually the ratio multiplied by large constants (labeled appropriately)
            double stmp = (center_s - center_t) * 1.0e3;  // mass error in mDa
            // Relative error in parts per million: the difference divided by the time-scale
            // center, times 1e6.
            double xtmp = (center_s - center_t) / center_t * 1.0e6; // mass error in ppm

            if (xtmp > 0.05)
            {
              double ht = p1.Height;
            }
            if (xtmp > residExamp)
            {
              residExamp = xtmp;
              etmpxi = center_t;
            }
            if (center_t > 200.0)
            {
              if (xtmp > maxresid)
              {
                maxresid = xtmp;
                maxresidx = center_t;
              }
            }
            if (p1.Height > 500.0)
            {
              if (xtmp > maxHtResid)
              {
                maxHtResid = xtmp;
                maxHtResidx = center_t;
              }
            }
          }
        }

        // When only mass output was produced it becomes the result; otherwise the time-derived
        // list is kept.
        if (doMassOutput && !doNsOutput)
        {
          peakList = peakListMassScale;
        }

        // Add cross peak attributes
        peakList.ComputeCrossPeakAttributes();

        // Filter peaks based on other criteria
        ((IPeakHiding)peakList).FilterPeaks(filterParms);
        ((ISortByAttribute)peakList).Sort(ResultAttribute.PeakHeight);

        // Update processing history
        UpdateProcessingHistory(fxData, tofPfParms, filterParms);
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceVerbose, Tm.Finish);
      }
    }

    /// <summary>
    /// From IPeakFinder06r04MsTof; rt TOF algorithm FindPeaksMsTof 
    /// Was ISupport06r04x07.DoArea
    /// </summary>
    public bool DoArea { get => m_DoArea; set => m_DoArea = value; }


    /// <summary>
    /// From IPeakFinder06r04MsTof; rt TOF algorithm FindPeaksMsTof 
    /// Was ISupport06r04x07.DoWidth
    /// </summary>
    public bool DoWidth { get => m_DoWidth; set => m_DoWidth = value; }

    /// <summary>
    /// Prepare peak list.
    /// </summary>
    /// <param name="peakArray">(IN) Peak from the algorithm.</param>
    /// <param name="dataUnits">(IN) Data unit.</param>
    /// <param name="xyArrayStore">(IN) ArrayStore containing spectrum.</param>
    /// <param name="nsPerPoint">(IN)</param> Sample rate, ns per point.
    /// <param name="calParms">(IN)</param> Time to mass calibration
    /// <param name="calibrator">(IN)</param> Time to mass algorithm
    /// <param name="doTimeToMass">(IN)</param> time to mass, true else peakList already in mass
    /// <returns>Prepared peak list</returns>
    private IPeakList PreparePeakList(PeakInfoWrapper[] peakArray,
        IDataUnits dataUnits, IFXArrayStore xyArrayStore, double nsPerPoint,
        IPSetTofCalibration calParms, bool doTimeToMass,
        ITofCalibration calibrator)
    {
      IPeakList peakList = null;

      try
      {
        Trace.WriteLineIf(ts.TraceVerbose, Tm.Start);

        // Default of two digits unless the store supplies its own display precision.
        long xPrecision = 2;
        DisplayPrecisionType xModeType = DisplayPrecisionType.NotSet;

        IFXStore fxStore = xyArrayStore as IFXStore;
        if (fxStore != null)
        {
          xPrecision = fxStore.PrecisionDigits;
          xModeType = fxStore.PrecisionType;
        }

        List<IUnitsAndPrecision> tuplets = new List<IUnitsAndPrecision>();
        tuplets.Add(new DvTypeAndUnits(dataUnits.XValueType, dataUnits.XUnit));
        tuplets.Add(new DvTypeAndUnits(DataValueType.PeakHeight, DataUnit.Counts));
        peakList = new MsPeakList<ProfileMsPeak>(tuplets);
        if (peakArray != null)
        {
          // min tracks the lowest apex but is never read after the loop.
          double min = 0.0;
          if (peakArray.Length > 0)
          {
            min = peakArray[0].ApexY;
          }
          IXYStore xyStore = xyArrayStore as IXYStore;
          for (int i = 0; i < peakArray.Length; i++)
          {
            IProfileMsPeak peak = peakList.NewPeak as IProfileMsPeak;
            PeakInfoWrapper apfPeak = peakArray[i];

            double y = apfPeak.ApexY;
            if (y < min)
              min = y;

            peak.EndIndex = apfPeak.EndIdx;
            peak.EndX = xyStore.GetX(apfPeak.EndIdx);

            peak.Height = apfPeak.Height;
            peak.MaxY = y;
            peak.StartIndex = apfPeak.StartIdx;
            // Start and end X come from the stored axis at the peak indices, so they are in the
            // data's own units whether or not the center is converted.
            peak.StartX = xyStore.GetX(apfPeak.StartIdx);

            peak.SaturationWarning = (apfPeak.Suspect != 0);
            peak.ValidIndices = true;

            // If time to mass, convert
            if (doTimeToMass)
            {
              // mass [Da], area [arb]=[ns]*[arb], width [ns]
              peak.CenterX = calibrator.TimeToMass(calParms, apfPeak.Center);

              // to get peak width convert to mass
              double massCtrPlus = apfPeak.Center + 0.5 * apfPeak.Width;
              double massCtrMinus = apfPeak.Center - 0.5 * apfPeak.Width;
              double massPls = calibrator.TimeToMass(calParms, massCtrPlus);
              double massMns = calibrator.TimeToMass(calParms, massCtrMinus);
              double massWidth = massPls - massMns;

              // Width and resolution are scaled by ns per point. Example: center 500 Da, massWidth
              // 0.01, rate 1 → resolution 50000.
              peak.Width = nsPerPoint * massWidth;
              peak.Resolution = peak.CenterX / (nsPerPoint * massWidth);
              // Mass per unit of time width, so area in height·time becomes area in height·mass.
              double deltaMass = massWidth / apfPeak.Width; // A/w to get ht/ns width
              peak.Area = apfPeak.Area * nsPerPoint * deltaMass;
            }
            else
            {
              peak.CenterX = apfPeak.Center;
              peak.Width = apfPeak.Width;
              peak.Resolution = (peak.CenterX / apfPeak.Width);
              double x_start = xyStore.GetX(apfPeak.StartIdx);
              double x_end = xyStore.GetX(apfPeak.EndIdx);
              // Average X step across the peak; a peak with StartIdx equal to EndIdx divides by
              // zero here.
              double deltaX = (x_end - x_start) / (apfPeak.EndIdx - apfPeak.StartIdx);
              peak.Area = apfPeak.Area * deltaX;
            }

            peakList.Add(peak);
          }
        }
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceVerbose, Tm.Finish);
      }
      return peakList;
    }

    /// <summary>
    /// Update procesisng history to add information about this algorithm.
    /// </summary>
    /// <param name="resultObject">Updated source object.</param>
    /// <param name="psets">Parameter sets used for processing.</param>
    private void UpdateProcessingHistory(
        IFXData resultObject,
        params IParameterSet[] psets)
    {
      try
      {
        Trace.WriteLineIf(ts.TraceVerbose, Tm.Start);
        List<IParameterSet> actualParams = new List<IParameterSet>();
        // Null parameter sets are dropped so the history records only those actually supplied.
        for (int i = 0; i < psets.Length; i++)
        {
          if (psets[i] != null)
          {
            actualParams.Add(psets[i]);
          }
        }
        List<IFXData> sourceDataObjects = new List<IFXData>();
        sourceDataObjects.Add(resultObject);
        IAlgorithmInfo algInfo = new AlgorithmInfo(m_algorithmName,
            m_algorithmVariationName, m_algorithmVersion,
            m_algorithmAuthor, actualParams);
        XYProcessingHistory.CreateAndFillProcessingHistory(
            algInfo, sourceDataObjects, resultObject);
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceVerbose, Tm.Finish);
      }
    }

  }
}
