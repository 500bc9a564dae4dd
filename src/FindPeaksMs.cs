/*
 * FindPeaksMSParameters bundles up to three parameter sets (peak filter, TOF peak finder,
 * charge-state assignment) and hands them out by exact type or as a list. FindPeaksMS checks that
 * the input is a mass spectrum backed by an array store. It takes those sets from the parameters,
 * or builds default TOF and filter sets when none are passed. It then routes the spectrum:
 * peak-type spectra reuse their existing peak list, centroid (non-profile) spectra go to the line
 * finder, profile TOF spectra to the TOF finder, and other profile spectra to the quad finder.
 * Charge states are assigned next when charge-state parameters exist, and cross-peak attributes
 * are computed last. SetToAlgorithmDefaults resets a filter or TOF set according to MS level and
 * application configuration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis
{
#pragma warning disable 1591
  [Serializable]
  public class FindPeaksMSParameters : IFindPeaksParameters
  {
    /// <summary>
    /// Uses the same switch name as the other peak finder classes, so one trace setting controls
    /// all of them.
    /// </summary>
    protected static TraceSwitch ts = new TraceSwitch("FindPeaksMs", string.Empty);

    int m_version = 1;

    IPSetTofPeakFinder m_tofPFParms;
    IPSetPeakFilter m_filterParams;
    IPSetChargeStateAssignment m_chargeStateParams;

    public FindPeaksMSParameters()
    { }

    private int Version
    {
      get { return m_version; }
    }

    /// <summary>
    /// Matches on the exact runtime type via GetType(), so asking for a base class or interface
    /// type returns null. Checks filter, then TOF, then charge-state, and returns null when nothing
    /// matches.
    /// </summary>
    IParameterSet IFindPeaksParameters.ParameterSetByType(System.Type desiredType)
    {
      try
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

        if (m_filterParams != null && m_filterParams.GetType() == desiredType)
        {
          return m_filterParams;
        }
        if (m_tofPFParms != null && m_tofPFParms.GetType() == desiredType)
        {
          return m_tofPFParms;
        }
        if (m_chargeStateParams != null && m_chargeStateParams.GetType() == desiredType)
        {
          return m_chargeStateParams;
        }
        return null;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    List<IParameterSet> IFindPeaksParameters.ParameterSets
    {
      get
      {
        try
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
          // Always returns three entries in this fixed order, and any of them may be null.
          List<IParameterSet> psets = new List<IParameterSet>();
          psets.Add(m_filterParams);
          psets.Add(m_tofPFParms);
          psets.Add(m_chargeStateParams);
          return psets;
        }
        finally
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
        }
      }
      set
      {
        try
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
          IPSetPeakFilter filterParams = null;
          IPSetTofPeakFinder tofPFParms = null;
          IPSetChargeStateAssignment chargeStateParams = null;
          // Filter and TOF sets must be the concrete PSetMSPeakFilter and PSetTofPeakFinder
          // classes, while charge-state sets are matched by interface. Null entries are skipped. A
          // second set of a kind already taken falls through to the final branch and throws,
          // unless it also matches a later branch.
          for (int i = 0; i < value.Count; i++)
          {
            if ((value[i] is PSetMSPeakFilter) && (filterParams == null))
            {
              filterParams = value[i] as IPSetPeakFilter;
            }
            else if ((value[i] is PSetTofPeakFinder) && (tofPFParms == null))
            {
              tofPFParms = value[i] as IPSetTofPeakFinder;
            }
            else if ((value[i] is IPSetChargeStateAssignment) && (chargeStateParams == null))
            {
              chargeStateParams = value[i] as IPSetChargeStateAssignment;
            }
            else if (value[i] != null)
            {
              throw new ArgumentException("Unexpected type of ParameterSet: " + value[i].GetType().ToString());
            }
          }

          // Only the filter set is mandatory. Fields are assigned only after every entry is
          // checked, so a throw leaves the previous sets in place.
          if (filterParams == null)
          {
            throw new ArgumentException("Missing a required ParameterSet");
          }
          m_filterParams = filterParams;
          m_tofPFParms = tofPFParms;
          m_chargeStateParams = chargeStateParams;
        }
        finally
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
        }
      }
    }

    /// <summary>
    /// Unlike the ParameterSets setter, these property setters do no validation and accept null.
    /// </summary>
    public IPSetTofPeakFinder TOFParameters
    {
      get
      {
        try
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
          return m_tofPFParms;
        }
        finally
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
        }
      }
      set
      {
        try
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
          m_tofPFParms = value;
        }
        finally
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
        }
      }
    }

    public IPSetPeakFilter PeakFilterParameters
    {
      get
      {
        try
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
          return m_filterParams;
        }
        finally
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
        }
      }
      set
      {
        try
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
          m_filterParams = value;
        }
        finally
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
        }
      }
    }

    public IPSetChargeStateAssignment ChargeStateParameters
    {
      get
      {
        try
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
          return m_chargeStateParams;
        }
        finally
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
        }
      }
      set
      {
        try
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
          m_chargeStateParams = value;
        }
        finally
        {
          Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
        }
      }
    }
  }

  /// <summary>
  /// This class provides IFindPeaks access to the peak finding functionality of the DataAnalysisDLL.
  /// </summary>
  public class FindPeaksMS : IFindPeaks
  {
    protected static TraceSwitch ts = new TraceSwitch("FindPeaksMs", string.Empty);

    /// <summary>
    /// Finders are created lazily on first use and then reused for every later call on this
    /// instance.
    /// </summary>
    FindPeaksMsLine m_pfLine;
    FindPeaksMsTof m_pfTof;
    FindPeaksMsQuad m_pfQuad;
    ChargeStateAssignment m_csAssign;


    /// <summary>
    /// This function returns the provided ParameterSet back to it's default state.
    /// </summary>
    /// <param name="pset">ParameterSet to set to defaults.</param>
    /// <param name="msLevel">Powers a filter table for some parameter values: IPSetMsPeakFilter.PeakHeightAbsThreshold/PeakHeightPctThreshold</param>
    public static void SetToAlgorithmDefaults(
        IParameterSet pset, MSLevel msLevel)
    {
      // filters and msFilters refer to the same object; msFilters is non-null only for the
      // concrete PSetMSPeakFilter class.
      IPSetPeakFilter filters = pset as IPSetPeakFilter;
      PSetMSPeakFilter msFilters = filters as PSetMSPeakFilter;
      IPSetTofPeakFinder tofPFParms = pset as IPSetTofPeakFinder;

      if (msFilters != null)
      {
        filters.PeakFilter = (PeakFilterType.PeakHeightAbs | PeakFilterType.PeakHeightPct);

        msFilters.EnableAdvancedFilters = true;
        msFilters.EnableHtCorrections = true;
        // Because this is the same object as filters, this assignment replaces the previous one.
        // Unless a Qual branch below sets PeakFilter again, only MaximumPeakCount stays enabled.
        msFilters.PeakFilter = PeakFilterType.MaximumPeakCount;

        // MS1 Qual sets count 100, absolute 10 and percent 1 with all three filters enabled. MS1
        // otherwise sets absolute 100 and percent 5. Other levels besides MS2 keep whatever
        // thresholds the set already had.
        if (msLevel == MSLevel.MS1)
        {
          if (AppFeatureConfig.IsQual())
          {
            filters.PeakFilter = (PeakFilterType.MaximumPeakCount | PeakFilterType.PeakHeightAbs | PeakFilterType.PeakHeightPct);
            filters.PeakHeightAbsThreshold = 10.0;
            filters.PeakHeightPctThreshold = 1.0;
            filters.MaximumPeakCount = 100;
          }
          else
          {
            filters.PeakHeightAbsThreshold = 100;
            filters.PeakHeightPctThreshold = 5;
          }
        }

        // MS2 always sets an absolute threshold of 10. The percent threshold is 1 with all three
        // filters enabled for Qual, otherwise 5.
        if (msLevel == MSLevel.MS2)
        {
          filters.PeakHeightAbsThreshold = 10.0;
          if (AppFeatureConfig.IsQual())
          {
            filters.PeakFilter = (PeakFilterType.MaximumPeakCount | PeakFilterType.PeakHeightAbs | PeakFilterType.PeakHeightPct);
            filters.PeakHeightPctThreshold = 1.0;
            filters.MaximumPeakCount = 100;
          }
          else
          {
            filters.PeakHeightPctThreshold = 5;
          }
        }
      }

      else if (tofPFParms != null)
      {
        // Reached only when pset is not a PSetMSPeakFilter, and only FastBaseline is reset here.
        tofPFParms.FastBaseline = true;
      }
    }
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
    /// Perform peak integation.
    /// </summary>
    /// <param name="fxData">Object that has data to be handled. </param>
    /// <param name="parameters">Parameters for the peak finding algorithms.</param>
    /// <param name="peakList">List of peak(s) found</param>
    void IFindPeaks.FindPeaks(
        IFXData fxData,
        IFindPeaksParameters parameters,
        out IPeakList peakList)
    {
      try
      {
        Trace.WriteLineIf(ts.TraceVerbose, Tm.Start);

        // Validate the input data
        IMassSpectrum spectrum = null;
        IPSetTofPeakFinder tofParams = null;
        IPSetPeakFilter filterParams = null;
        IPSetChargeStateAssignment csParams = null;
        // Both checks apply to every path, including line and quad spectra, before any parameter
        // handling.
        if (!(fxData is IMassSpectrum))
        {
          throw new ArgumentException("FindPeaksMS: Input data is not a mass spectrum");
        }
        if (!(fxData.XYStore is IFXArrayStore))
        {
          throw new ArgumentException("FindPeaksMS: Spectrum does not have FXArrayStore data");
        }
        spectrum = fxData as IMassSpectrum;
        bool isProfile = spectrum.IsProfile;
        bool isTofSpectrum = spectrum is ITofSpectrum;

        // With no parameters, a fresh TOF set and filter set are used and no charge-state
        // assignment happens.
        if (parameters == null)
        {
          tofParams = new PSetTofPeakFinder();
          filterParams = new PSetMSPeakFilter() as IPSetPeakFilter;
        }
        else
        {
          if (parameters == null)
          {
            throw new ArgumentNullException("parameters");
          }
          FindPeaksMSParameters param = parameters as FindPeaksMSParameters;
          if (param == null)
          {
            throw new ArgumentException("FindPeaksMS 'parameters' argument is not of type FindPeaksMSParameters");
          }
          filterParams = param.PeakFilterParameters;
          if (filterParams == null)
          {
            throw new ArgumentException("FindPeaksMS: Missing required input parameter set of type PSetMSPeakFilter");
          }
          tofParams = param.TOFParameters;
          // The TOF set is required only for profile TOF spectra; the line and quad paths run with
          // a null TOF set.
          if (tofParams == null && (isTofSpectrum && isProfile))
          {
            throw new ArgumentException("FindPeaksMS: Missing required input parameter set of type PSetTofPeakFinder");
          }
          csParams = param.ChargeStateParameters;
        }

        peakList = null;

        // Peak-type spectra bypass every finder, and the later charge-state step is skipped for
        // them.
        bool spec_peaks = spectrum.Description.SpecType == SpecType.Peaks;

        if (spec_peaks)
        {
          peakList = fxData.PeakList;
        }
        else if (!isProfile)
        {
          if (m_pfLine == null)
          {
            m_pfLine = new FindPeaksMsLine();
          }

          // The range is passed only when restriction is on. The line finder treats it as
          // restricted only when both ends are non-zero and differ, so a range starting at 0
          // searches the whole spectrum.
          if (tofParams != null && tofParams.DoRestrictXRange)
          {
            double xMin = tofParams.RestrictedXRange.Start;
            double xMax = tofParams.RestrictedXRange.End;

            // argument for range restriction
            m_pfLine.FindMSPeaks(fxData, filterParams, xMin, xMax, out peakList);
          }
          else
          {
            m_pfLine.FindMSPeaks(fxData, filterParams, out peakList);
          }
        }
        else if (isTofSpectrum)
        {
          if (m_pfTof == null)
          {
            m_pfTof = new FindPeaksMsTof();
          }
          // initialize TOF algorithm variables
          m_pfTof.DoArea = DoArea;
          m_pfTof.DoWidth = DoWidth;
          m_pfTof.FindMsPeaks(fxData, tofParams, filterParams, out peakList);
        }
        else // Quad case
        {
          if (m_pfQuad == null)
            m_pfQuad = new FindPeaksMsQuad();
          m_pfQuad.FindMSPeaks(fxData, filterParams, out peakList);
        }

        // Charge state assignment
        if (csParams != null && spec_peaks == false)
        {
          if (m_csAssign == null)
            m_csAssign = new ChargeStateAssignment();
          m_csAssign.AssignChargeStates(csParams, peakList);
        }

        // Add cross peak attributes
        peakList.ComputeCrossPeakAttributes();
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceVerbose, Tm.Finish);
      }
    }

    /// <summary>
    /// Indicates whether the peak finder supports manual peak finding.
    /// </summary>
    bool IFindPeaks.SupportsManualPeakFinding
    {
      get
      {
        // ManualPeak always throws, so callers should check this flag first.
        return false;
      }
    }

    /// <summary>
    /// Creates a peak based on manual integration parameters.
    /// </summary>
    /// <param name="fxData">Object that has data to be handled. </param>
    /// <param name="parameters">Parameters for the peak finding algorithms.</param>
    /// <param name="peakList">List of peak(s) found.</param>
    /// <returns>The new peak.</returns>
    /// <exception cref="NotSupportedException">Peak finder doesn't support manual integration.</exception>
    IPeak IFindPeaks.ManualPeak(IFXData fxData, IFindPeaksParameters parameters, ref IPeakList peakList)
    {
      throw new NotSupportedException(Resources.TOF_PeakFinder_Does_Not_Support_ManualIntegration);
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
  }
#pragma warning restore 1591
}
