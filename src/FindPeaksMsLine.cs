using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// The line peak finder
  /// </summary>
  internal class FindPeaksMsLine
  {
    /// <summary>
    /// Logging trace switch.
    /// </summary>
    protected static TraceSwitch ts = new TraceSwitch("FindPeaksMs", string.Empty);

    /// <summary>
    /// Reused between calls and cleared at the start of each search, so one instance must not run
    /// two searches at once.
    /// </summary>
    List<Int32> m_s_fxStoreIndexes = new List<Int32>();

    string m_algorithmName = "Find Peak";
    string m_algorithmVariationName = "Line";
    string m_algorithmVersion = "1.0.0.0";
    string m_algorithmAuthor = "Agilent Technologies, Inc.";

    /// <summary>
    /// Constructor
    /// </summary>
    public FindPeaksMsLine()
    {
      Trace.WriteLineIf(ts.TraceVerbose, Tm.Start);
      Trace.WriteLineIf(ts.TraceVerbose, Tm.Finish);
    }

    /// <summary>
    /// Finds peaks of selected type in the spectrum.
    /// </summary>
    /// <param name="fxData">(IN) Spectrum to find peaks on.</param>
    /// <param name="pkFilter">(IN) Parameters to control peak filtering.</param>
    /// <param name="peakList">(OUT) Peak list of peaks found.</param>
    public void FindMSPeaks(
        IFXData fxData,
        IPSetPeakFilter pkFilter,
        out IPeakList peakList)
    {
      double minMz = 0.0;
      double maxMz = 0.0;
      FindMSPeaks(fxData, pkFilter, minMz, maxMz, out peakList);
    }

    /// <summary>
    /// Finds peaks of selected type in the spectrum.
    /// </summary>
    /// <param name="fxData">(IN) Spectrum to find peaks on.</param>
    /// <param name="pkFilter">(IN) Parameters to control peak filtering.</param>
    /// <param name="minMz">(IN) Minimum M/z to search</param>
    /// <param name="maxMz">(IN) Maximum M/z to search</param>
    /// <param name="peakList">(OUT) Peak list of peaks found.</param>
    public void FindMSPeaks(
        IFXData fxData,
        IPSetPeakFilter pkFilter,
        double minMz,
        double maxMz,
        out IPeakList peakList)
    {
      Trace.WriteLineIf(FindPeaksMsLine.ts.TraceVerbose, Tm.Start);
      try
      {
        // A range counts only when both bounds are non-zero and differ; the overload without
        // bounds passes 0,0 and so searches everything.
        bool restricted = ((minMz != 0.0) && (maxMz != 0.0) && (minMz != maxMz));

        // Filter on frag limit simple threshold if Tof is acq'd
        IFXStore fxStore = fxData.XYStore;
        IFXLimits limits = fxStore.Limits;

        // Create a PeakList
        IDataUnits d = fxData.DataUnits;
        List<IUnitsAndPrecision> tuplets = new List<IUnitsAndPrecision>();
        tuplets.Add(new DvTypeAndUnits(d.XValueType, d.XUnit));
        tuplets.Add(new DvTypeAndUnits(DataValueType.PeakHeight, DataUnit.Counts));

        double fragLimit = 0.0;
        if (fxData is ITofSpectrum)
        {
          // Get the absorption limit
          IMassSpecDescription desc = fxData.Description as IMassSpecDescription;
          // Uses 0.4 of the abundance limit, the same fraction the TOF finder treats as
          // saturation; this assumes MSDetails is present on TOF spectra.
          fragLimit = 0.4 * desc.MSDetails.AbundanceLimit;
        }

        // A missing or implausible limit (non-positive or over 1e8) turns the saturation flag off
        // by making it unreachable.
        if (fragLimit <= 0.0 || fragLimit > 100e6)
        {
          fragLimit = double.MaxValue;
        }

        // collect and sort non nproc points
        // region for range restriction
        m_s_fxStoreIndexes.Clear();
        long napoints = limits.Count;
        Int32 TArrayLast = (Int32)(napoints - 1L);

        if (restricted)
        {
          if (fxStore is IFXArrayStore)
          {
            IFXArrayStore fxArrStore = fxStore as IFXArrayStore;
            double[] massArray = fxArrStore.GetXArray();
            // Stops at the first X above maxMz, so this assumes ascending X.
            for (int ii = 0; ii < napoints; ii++)
            {
              double tm = massArray[ii];
              if (tm < minMz)
                continue;
              else if (tm > maxMz)
                break;
              m_s_fxStoreIndexes.Add(ii);
            }
          }
          else
          {
            for (int ii = 0; ii < napoints; ii++)
            {
              double tm = fxStore.GetX(ii);
              if (tm < minMz)
                continue;
              else if (tm > maxMz)
                break;
              m_s_fxStoreIndexes.Add(ii);
            }
          }
        }
        else
        {
          // N.B. this list does not need to be further sorted
          if (m_s_fxStoreIndexes.Capacity < napoints)
            m_s_fxStoreIndexes.Capacity = (int)napoints;
          for (int ii = 0; ii < napoints; ii++)
          {
            m_s_fxStoreIndexes.Add(ii);
          }
        }

        FxStoreComparer sortComparer = new FxStoreComparer(fxStore);
        // Indices are sorted by descending Y, so the loop below can stop at the first point under
        // the cutoff.
        m_s_fxStoreIndexes.Sort(sortComparer);

        IPeakList peakListX;
        double ycut = PeakHeightCutoff(pkFilter, fxStore);

        long maxpks = pkFilter.MaximumPeakCount;
        // A maximum count of zero, or a disabled count filter, means no limit.
        if (maxpks==0 || pkFilter.FilterTypeIsEnabled(PeakFilterType.MaximumPeakCount)==false)
        {
          maxpks = long.MaxValue;
        }

        peakList = peakListX = new MsPeakList<MsPeak>(tuplets);
        long peakCnt = 0;
        for (int ii = 0; ii < m_s_fxStoreIndexes.Count; ii++)
        {
          double xLocal;
          double yLocal;
          fxStore.GetPoint(m_s_fxStoreIndexes[ii], out xLocal, out yLocal);

          // Because indices are ordered by height, every remaining point is also below the cutoff.
          if (yLocal < ycut)
            break;

          // The counter is incremented before the test, so exactly maxpks peaks are kept.
          if (++peakCnt > maxpks)
            break;

          IMsPeak peak = peakListX.NewPeak as IMsPeak;
          peak.CenterX = xLocal;
          peak.Height = yLocal;
          peak.MaxY = yLocal;

          if (peak.Height > fragLimit)
          {
            peak.SaturationWarning = true;
          }

          peakList.Add(peak);
        }

        // Add cross peak attributes
        peakList.ComputeCrossPeakAttributes();

        // Filter peaks based on other criteria
        ((IPeakHiding)peakList).FilterPeaks(pkFilter);
        ((ISortByAttribute)peakList).Sort(ResultAttribute.PeakHeight);

        // Update processing history
        UpdateProcessingHistory(fxData, pkFilter);
      }
      finally
      {
        Trace.WriteLineIf(FindPeaksMsLine.ts.TraceVerbose, Tm.Finish);
      }
    }

    /// <summary>
    /// Used to sort a list of indices based on Y value of FX Store
    /// </summary>
    private class FxStoreComparer : IComparer<int>
    {
      IFXStore m_fxStore;
      public FxStoreComparer(IFXStore fxStore)
      {
        m_fxStore = fxStore;
      }
      public int Compare(int i1, int i2)
      {
        // Compare y2 and y1 because we want higher values first
        double y2 = m_fxStore.GetY(i2);
        double y1 = m_fxStore.GetY(i1);
        // Arguments are reversed so larger Y values sort first.
        return y2.CompareTo(y1); // result with be +1,0,or -1
      }
    }


    /// <summary>
    /// A helper function to build the peak list.
    /// </summary>
    /// <param name="filters">Filter parameters for peaks</param>
    /// <param name="fxStore">Spectrum for looking up max Y</param>
    private double PeakHeightCutoff(IPSetPeakFilter filters, IFXStore fxStore)
    {
      try
      {
        Trace.WriteLineIf(ts.TraceVerbose, Tm.Start);

        // Determine the cutoff
        double ycut = -1.0;
        double ytemp = -1.0;
        bool DoPeakFilter = false;

        if (filters.FilterTypeIsEnabled(PeakFilterType.LabelPeaks))
        {
          ycut = filters.DisplayThreshold;
          DoPeakFilter = true;
        }
        else
        {
          if (filters.FilterTypeIsEnabled(PeakFilterType.PeakHeightAbs))
          {
            DoPeakFilter = true;
            ytemp = filters.PeakHeightAbsThreshold;
            if (ytemp > ycut)
            {
              ycut = ytemp;
            }
          }
          if (filters.FilterTypeIsEnabled(PeakFilterType.PeakHeightPct))
          {
            IXYLimits xylims = (IXYLimits)fxStore.Limits;
            double yMax = xylims.YMax;
            DoPeakFilter = true;
            ytemp = filters.PeakHeightPctThreshold;
            // Percent of the spectrum's largest Y. Example: 5% of 20000 gives a cutoff of 1000
            // counts.
            ytemp *= yMax / 100.0;
            if (ytemp > ycut)
            {
              ycut = ytemp;
            }
          }
        }
        // No height criterai.  Set to enable all
        if (DoPeakFilter)
          return ycut;
        // 0.0 keeps every point with non-negative height when no height filter is enabled.
        return 0.0;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceVerbose, Tm.Finish);
      }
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
