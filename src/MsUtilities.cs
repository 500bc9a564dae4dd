using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  // Class to perform various miscellaneous MS analysis tasks
  //
  public class MsUtilities
  {
    private object m_lock = new object();

    // Constructor with objects for peak finding parameter sets
    //
    public MsUtilities(IPSetChargeStateAssignment psetChargeStateMs, IPSetTofPeakFinder psetTofPeakFinder)
    {
      m_psetChargeStateMs = psetChargeStateMs;
      m_psetTofPeakFinder = psetTofPeakFinder;
      // Because only one pset is provided, use the MS pset for the MS/MS too.
      //
      m_psetChargeStateMsMs = psetChargeStateMs;
    }

    // Constructor with objects for peak finding parameter sets
    // Allows for separate charge state parameter sets for the MS and MS/MS spectra.
    //
    public MsUtilities(IPSetChargeStateAssignment psetChargeStateMs, 
      IPSetChargeStateAssignment psetChargeStateMsMs, IPSetTofPeakFinder psetTofPeakFinder)
    {
      m_psetChargeStateMs = psetChargeStateMs;
      m_psetTofPeakFinder = psetTofPeakFinder;
      m_psetChargeStateMsMs = psetChargeStateMsMs;
    }

    // Calculate a probability of a match between a measured mass and a reference (theoretical) mass.
    //  Limits are applied based on the metric of parts-per-million (Mda) tolerance.
    //  ms-values use values that are more typical for ms measurements
    //  ms/ms-values use values that are more typical for ms/ms measurements
    //
    public static double MassMatchProbability(double measured, double reference,
      MSLevel msLevel, IPSetIdentityScoring psetIdScoring)
    {
      double massErrorDa;
      double massErrorPercentDa;
      if (msLevel == MSLevel.MSMS)
      {
        massErrorDa = psetIdScoring.MsMsMassErrorCoeffMDa / 1000.0;
        // The ppm part scales with the reference mass. For example, 5 ppm at m/z 1000 adds 0.005
        // Da to the fixed mDa part.
        massErrorPercentDa = psetIdScoring.MsMsMassErrorCoeffPpm * reference / 1000000.0;
      }
      else
      {
        massErrorDa = psetIdScoring.MsMassErrorCoeffMDa / 1000.0;
        massErrorPercentDa = psetIdScoring.MsMassErrorCoeffPpm * reference / 1000000.0;
      }
      // Sum both parts-per-million values in Da units.
      // The error coeffs come from refining training in a step prior to this.
      //
      double errorDa = massErrorDa + massErrorPercentDa;
      // The sign of the difference has no effect because it is squared. If both error coefficients
      // are zero, errorDa is zero and the division yields NaN or zero instead of a probability.
      double diffDa = measured - reference;
      // Distribution is Gaussian.  There are no systematic errors expected and threshold is far out the tails.
      // Use the exponential form for simplicity.  Probability at +/- 1 sigma would be 0.6065. At +/-2 sigma, 0.1353.
      return Math.Exp(-1.0 * (diffDa * diffDa) / (errorDa * errorDa));
    }

    /// <summary>
    /// True if the data was acquired in GCMS Electron Ionization mode.
    /// </summary> 
    /// <param name="msSpectrum">The spectrum to check.</param>
    /// <returns>True if the spectrum was acquired in a GC-EI mode; 
    /// false otherwise.</returns>
    public static bool GCEI_MFGOptions(IMassSpectrum msSpectrum)
    {
      if (msSpectrum == null || msSpectrum.Description == null)
      {
        return false;
      }
      IMassSpecDescription description = msSpectrum.Description;
      // MSDetails is not null-checked here, unlike in AdjustPeakFindParameters.
      if (description.MSDetails.IonizationMode == IonizationMode.EI)
      {
        return true;
      }
      return false;
    }

    // Function to create a set of parameters specific to the data being analyzed.
    //
    public static bool AdjustPeakFindParameters(ref SpectrumParamWrapper specParms,
      ref AdvancedParamWrapper advParms, IFXData fxData)
    {
      if (fxData == null)
      {
        return false;
      }

      int nominalMassResolution = -1;
      IMassSpecDescription description = fxData.Description as IMassSpecDescription;
      if (description != null)
      {
        IMSDetails msDetails = description.MSDetails;
        if (msDetails != null)
        {
          nominalMassResolution = msDetails.NominalMassResolution;
        }
      }
      double samplingPeriod = fxData.SamplingPeriod;
      // A zero sampling period is replaced by 1 so the adjusters below never receive zero, which
      // they may divide by.
      if (samplingPeriod == 0)
      {
        samplingPeriod = 1;
      }
      ITofCal trad = null;
      ITofSpectrum tof = fxData as ITofSpectrum;
      IPSetTofCalibration pset = (tof == null) ? null : tof.Calibration;
      if (pset != null)
      {
        // Only the step stored under key "0" is examined. A calibration is built only when that
        // step is traditional with exactly two coefficients, taken as A and To; otherwise trad
        // stays null.
        IPSetTofCalStep step = ((IParameterSet)pset)["0"] as IPSetTofCalStep;
        if (step != null && step is PSetTraditionalTofCalStep)
        {
          PSetTraditionalTofCalStep pstep = step as PSetTraditionalTofCalStep;
          if (step.CoefficientCount == 2)
          {
            ITofCalStepTrad primaryStep = new WtcCalStepTraditional();
            primaryStep.A = step.GetCoefficient(0);
            primaryStep.To = step.GetCoefficient(1);
            trad = new WtcCalibration();
            trad.AppendStep(primaryStep as ITofCalStep);
          }
        }
      }
      bool adjusted = BdaPeakFindUtilities.AdjustSpectrumParameters(ref specParms, samplingPeriod, trad);
      // Uses |= rather than ||, so the advanced parameters are always adjusted even when the
      // spectrum parameters already were.
      adjusted |= BdaPeakFindUtilities.AdjustAdvancedParameters(ref advParms, nominalMassResolution, samplingPeriod);

      return adjusted;
    }

    public IPSetChargeStateAssignment PsetChargeStateMs
    {
      set { m_psetChargeStateMs = value; }
      get { return m_psetChargeStateMs; }
    }

    public IPSetChargeStateAssignment PsetChargeStateMsMs
    {
      set { m_psetChargeStateMsMs = value; }
      get { return m_psetChargeStateMsMs; }
    }

    // Static array of names of simple elements for bda
    //
    private static string[] s_simpleElementArray = { "H", "He", "Be", "C", "N", "O", "F", "Na", "Al", "P", "Ar", "Sc", "V", "Mn", 
                                                     "Co", "As", "Y", "Nb", "Rh", "I", "Cs", "La", "Pr", "Tb", "Ho", "Tm", "Ta", "Au", "Bi", "Th"};
    // Static generic list of simple element names.  Format for the constructor is not very pretty, but it works.
    //
    private static List<string> s_simpleElementList
      = new List<string>(s_simpleElementArray);

    // Make a compact formula with "bda-simple" elements where limits are positive.
    //
    public string SpecialElementLimitFormula(IList<IElementLimit> elementLimits)
    {
      string formula = String.Empty;
      StringBuilder specialElementsFormula = new StringBuilder();
      foreach (IElementLimit limit in elementLimits)
      {
        // Only elements outside the simple list with a positive maximum are kept. Each is written
        // as element followed by its maximum, for example Cl and 2 give "Cl2".
        if (!s_simpleElementList.Contains(limit.Element) && (limit.MaximumNumber > 0))
        {
          specialElementsFormula.AppendFormat("{0}{1}", limit.Element, limit.MaximumNumber);
        }
      }
      // Spaced formulae may provide helpful spacing (like for HSQC masses),
      //  but also ensure that parsing is not ambiguous.
      //
      return Molecule.SpacedFormula (specialElementsFormula.ToString());
    }

    // Check whether the formula has special elements - not simple "bda" ones
    //
    public static bool FormulaHasSpecialElements(string formula)
    {
      // Don't worry if the formula can't parse - it's not our job
      // If there is a problem with the formula, we will assert in further
      // downstream logic, anyway
      //
      bool hasSpecialElements = false;
      try
      {
        // Any parse failure is swallowed and reported as false, so an unparseable formula counts
        // as having no special elements.
        Molecule molecule = Molecule.Parse(formula);
        string[] elements = molecule.Elememts;
        foreach (string element in elements)
        {
          if (!s_simpleElementList.Contains(element))
          {
            hasSpecialElements = true;
            break;
          }
        }
      }
      catch (Exception)
      {
        // Perhaps issue diagnostic? Most normal case to not have parse
        // after an extraction; so for now just swallow problem.
      }
      return hasSpecialElements;
    }

    // Check whether you've been given a reasonable peak for the given peak list to avoid
    //  array out of bounds exceptions.
    //
    public IMsPeak ClosestExistingPeak(IPeakList peakList, double mzOfInterest)
    {
      IMsPeak peakOfInterest = null;
      int indexPeakOfInterest = peakList.NearestPeak(ResultAttribute.CenterX,
        mzOfInterest, ClosestType.Plumb);
      // NearestPeak returns a negative index when nothing is found, and null is then returned.
      if (indexPeakOfInterest >= 0)
      {
        peakOfInterest = peakList[indexPeakOfInterest] as IMsPeak;
      }
      return peakOfInterest;
    }

    // Check whether you've been given a reasonable peak for the given peak list to avoid
    //  array out of bounds exceptions. If a peak is not in cached peak list,
    //  threshold is opened up to try to find  a peak within toleranceDa.
    //
    public IMsPeak ClosestExistingOrNewPeak(double mzOfInterest, IMassSpectrum ms, double toleranceDa)
    {
      IMsPeak peakOfInterest = null;
      // IPSetTofPeakFinder is required to find peaks with a ZERO threshold.
      // Spirit does not have a class to support TOF spectra, but FT does.
      // This is an unusual situation where Spirit requests MS Utilities and
      // needs the PSet ABSTRACT BASE CLASS to be passed in. :(
      //
      if (ms is ITofSpectrum && m_psetTofPeakFinder == null)
      {
        throw new InvalidOperationException("Call to MsUtilities without setting PSetTofPeakFinder");
      }
      IPeakList peakListInitialThreshold = ms.PeakList;
      if (peakListInitialThreshold != null)
      {
        int indexPeakOfInterest = peakListInitialThreshold.NearestPeak (
          ResultAttribute.CenterX, mzOfInterest, ClosestType.Plumb);
        if (indexPeakOfInterest >= 0)
        {
          double closeMz = peakListInitialThreshold[indexPeakOfInterest].CenterX;
          double diffDa = Math.Abs (mzOfInterest - closeMz);
          // A cached peak is accepted only within toleranceDa. Otherwise the search falls through
          // to a fresh peak find with zero threshold.
          if (diffDa <= toleranceDa)
          {
            peakOfInterest = peakListInitialThreshold[indexPeakOfInterest] as IMsPeak;
          }
        }
      }
      // No peak nearby in cached peak list.  Open up search with new peak finding.
      //  Peaks only have to be close to m', so open up threshold.
      //
      if (peakOfInterest == null)
      {
        peakOfInterest = FindPeakZeroThreshold(mzOfInterest, ms, toleranceDa);
      }
      return peakOfInterest;
    }

    // Given an m/z and a spectrum (may be a sub-list of peaks),
    //  extract out the peaks in the cluster of a molecular ion or mass tag
    //  with charge states and isotopes grouped in.  The spectrum is assumed to be (MS) or
    //  is produced from a (MSMS).  No history dependent trimming is done, since the cluster
    //  will be further processed for assignments.
    //
    public List<IMsPeak> GetClusterPeaks(IMassSpectrum spectrum,
      double peakMz, double peakHeight,
      int peakChargeState, string specialElementFormula)
    {
      List<IMsPeak> isotopeCluster = new List<IMsPeak>();
      // Use cleaned list for everything
      //
      try
      {
        // Find MS level in the description
        //
        int msLevel = spectrum.Description.MSDetails.MSStage;
        string formulaCompact = null;
        if (specialElementFormula != null)
        {
          formulaCompact = Molecule.CompactFormula(specialElementFormula);
        }
        // MS/MS is just a low mass range of this.
        // Guess charge state from 1 to 6 if charge state too low.
        // Guess formula if not formula not specific enough.
        //
        IPeakList cleanPeakList = FindNearbyPeaksUnknownFormula(spectrum, peakMz, peakHeight,
          peakChargeState, msLevel, formulaCompact);
        IMsPeak peakOfInterest = this.ClosestExistingPeak(cleanPeakList, peakMz);
        // Order matters: the cluster is grouped first, then strings are removed, then the ends are
        // trimmed. Each step works on the output of the previous one.
        isotopeCluster = GetIsotopeGroup(cleanPeakList, peakOfInterest);
        // If we can be certain of charge state, strings like "MNa" will be removed.
        //
        isotopeCluster = RemoveUnlikelyPeakStrings(isotopeCluster, peakOfInterest, msLevel);
        // Grab a few extra peaks, no longer sure of distribution constraints.
        //
        isotopeCluster = TrimClusterEnds(isotopeCluster, peakOfInterest, msLevel);
      }
      catch
      {
        throw;
      }
      return isotopeCluster;
    }

    // Given an m/z and a spectrum (may be a sub-list of peaks),
    //  extract out the peaks in the cluster of a molecular ion or mass tag
    //  with charge states and isotopes grouped in.  The spectrum is assumed to be (MS) or
    //  is produced from a (MSMS).  No history dependent trimming is done, since the cluster
    //  will be further processed for assignments.  This routine assumes a bda formula
    //  only with no special elements and creates a symmetric cluster window for 2 less and 10
    //  more than the constructed part.
    //
    public List<IMsPeak> GetClusterForFormula(IMassSpectrum spectrum,
      double peakMz, double peakHeight, string speciesString, string assumedCpdFormula)
    {
      List<IMsPeak> isotopeCluster = new List<IMsPeak>();
      // Use cleaned list for everything
      //
      try
      {
        // Find MS level in the description
        //
        int msLevel = spectrum.Description.MSDetails.MSStage;
        string formulaCompact = null;
        if (assumedCpdFormula != null)
        {
          formulaCompact = Molecule.CompactFormula(assumedCpdFormula);
        }
        ISpeciesDefinition speciesDefinition = SpeciesDefinition.Parse(speciesString);
        // MS/MS is just a low mass range of this.
        // Make sure supers have reasonable charge states - multiply by (n+ 1/2).
        // Same for subs.
        //
        IPeakList cleanPeakList = FindNearbyPeaksKnownFormula(spectrum, peakHeight,
          speciesDefinition, formulaCompact, msLevel);
        IMsPeak peakOfInterest = this.ClosestExistingPeak(cleanPeakList, peakMz);
        isotopeCluster = GetIsotopeGroup(cleanPeakList, peakOfInterest);
        isotopeCluster = RemoveUnlikelyPeakStrings(isotopeCluster, peakOfInterest, msLevel);
        // This trim uses the computed isotope pattern of the assumed formula rather than peak
        // heights alone.
        isotopeCluster = TrimClusterToFitFormula(isotopeCluster, formulaCompact,
          speciesDefinition, peakMz, peakHeight);
      }
      catch
      {
        throw;
      }
      return isotopeCluster;
    }

    // Given an m/z and a spectrum (may be a sub-list of peaks),
    //  extract out the peaks in the cluster of a molecular ion or mass tag
    //  with charge states and isotopes grouped in.  The spectrum is assumed to be (MS) or
    //  is produced from a (MSMS).  No history dependent trimming is done, since the cluster
    //  will be further processed for assignments.  This routine assumes a bda formula
    //  only with no special elements and creates a symmetric cluster window for 2 less and 10
    //  more than the constructed part.
    //
    public List<IMsPeak> GetClusterForMass(IMassSpectrum spectrum,
      double peakMz, double peakHeight,
      string speciesString, double assumedCpdMass)
    {
      List<IMsPeak> isotopeCluster = new List<IMsPeak>();
      // Use cleaned list for everything
      //
      try
      {
        // Find MS level in the description
        //
        int msLevel = spectrum.Description.MSDetails.MSStage;
        ISpeciesDefinition speciesDefinition = SpeciesDefinition.Parse(speciesString);
        // MS/MS is just a low mass range of this.
        // Make sure supers have reasonable charge states - multiply by (n+ 1/2).
        // Same for subs.
        //
        IPeakList cleanPeakList = FindNearbyPeaksKnownMass(spectrum, peakHeight, speciesDefinition,
          assumedCpdMass, msLevel);
        IMsPeak peakOfInterest = ClosestExistingPeak(cleanPeakList, peakMz);
        isotopeCluster = GetIsotopeGroup(cleanPeakList, peakOfInterest);
        isotopeCluster = RemoveUnlikelyPeakStrings(isotopeCluster, peakOfInterest, msLevel);
      }
      catch
      {
        throw;
      }
      return isotopeCluster;
    }

    // Temporary method to convert peak list to SpectralPeak array to enable call into MFG.
    //  Should support IMsPeak in MFG.
    //
    public IList<SpectralPeak> PeakListToSpectralPeakList(List<IMsPeak> pkList)
    {
      IList<SpectralPeak> peakList = new List<SpectralPeak>();
      if (pkList != null)
      {
        foreach (IMsPeak peak in pkList)
        {
          // readonly struct required for ScsWps.
          // struct SpectralPeak can't be partially read only.
          //
          SpectralPeak newPeak;
          newPeak = new SpectralPeak();
          // m/z and height are narrowed from double to float, losing precision beyond about 7
          // significant digits.
          newPeak.CentroidMZ = (float)peak.CenterX;
          newPeak.Height = (float)peak.Height;
          peakList.Add(newPeak);
        }
      }
      return peakList;
    }

    // Gets an Ionization mode supported by the MolEditor Scsp.
    //
    public static IonizationMode GetSupportedIonizationMode(IonizationMode ionMode)
    {
      // JetStream, MsChip and NanoEsi all map to Esi; every other mode passes through unchanged.
      if (ionMode == IonizationMode.JetStream ||
          ionMode == IonizationMode.MsChip ||
          ionMode == IonizationMode.NanoEsi)
        return IonizationMode.Esi;
      else
        return ionMode;
    }

    // Internal method to find and parse nearby peaks when the neutral formula is not known.
    //  No ion species definition is present.
    //  Allows for preservation of a precise charge state measurement.
    //
    private IPeakList FindNearbyPeaksUnknownFormula(IMassSpectrum spectrum,
      double pkMz, double pkHeight, int pkChargeState, int msLevel,
      string specialElementFormula)
    {
      double mzLo;
      double mzHi;
      double yThreshold;
      // Establish limits and threshold location.
      //
      GetPfLimitsForUnknownFormula(pkMz, pkHeight, specialElementFormula,
        out mzLo, out mzHi, out yThreshold);
      return FindAndGroupPeaksInRange(spectrum, mzLo, mzHi, yThreshold, pkChargeState, msLevel);
    }

    // Internal method to find and parse nearby peaks when the neutral formula is not known.
    // Only an ion species definition is present.
    //
    private IPeakList FindNearbyPeaksKnownFormula(IMassSpectrum spectrum,
      double pKHeight, ISpeciesDefinition speciesDefinition, string neutralFormula, int msLevel)
    {
      double mzLo;
      double mzHi;
      double yThreshold;
      // Use absolute value because negative electron counts are used to designate negative ions
      //
      int chargeState = Math.Abs(speciesDefinition.ElectronCount);
      // Establish limits and threshold location.
      //
      GetPfLimitsForFormula(pKHeight, neutralFormula, speciesDefinition, out mzLo, out mzHi, out yThreshold);
      return FindAndGroupPeaksInRange(spectrum, mzLo, mzHi, yThreshold, chargeState, msLevel);
    }

    // Internal method to find and parse nearby peaks when the neutral formula is not known.
    // Only an ion species definition is present.
    //
    private IPeakList FindNearbyPeaksKnownMass(IMassSpectrum spectrum,
      double pkHeight, ISpeciesDefinition speciesDefinition, double mass, int msLevel)
    {
      double mzLo;
      double mzHi;
      double yThreshold;
      int nBase = speciesDefinition.BaseCount;
      int nModifiers = speciesDefinition.ModifierCount;
      int chargeState = Math.Abs(speciesDefinition.ElectronCount);
      // A neutral species (ElectronCount 0) is treated as charge 1 to avoid dividing by zero
      // below.
      if (chargeState == 0)
      {
        chargeState = 1;
      }
      double modifierMass = Math.Abs(Molecule.ParseComplex(speciesDefinition.ModifierFormula).LowestIsotopeMass);
      // Expected ion m/z is (nBase*mass + nModifiers*modifierMass)/charge. For example, 1*300 +
      // 1*23 at charge 1 gives 323, and the window is then 321.9 to 333.
      double peakMz = ((double)nBase * mass + (double)nModifiers * modifierMass) / (double)chargeState;
      mzLo = peakMz - 1.1;
      mzHi = peakMz + 10.0;
      // Establish limits and threshold location.
      //
      yThreshold = 0.0005 * pkHeight;
      if (yThreshold < 20.0)
      {
        yThreshold = 20.0;
      }
      if (yThreshold > pkHeight)
      {
        yThreshold = 0.95 * pkHeight;
      }
      return FindAndGroupPeaksInRange(spectrum, mzLo, mzHi, yThreshold, chargeState, msLevel);
    }

    // Internal method to support the FindNearbyPeakXXXXX methods.
    //
    private void GetPfLimitsForUnknownFormula(double pkMz, double pkHeight,
      string specialElementFormula, out double mzLo, out double mzHi, out double yThreshold)
    {
      double yMin;
      GetClusterSearchLimitsUnknownFormula(specialElementFormula, pkMz, out mzLo, out mzHi, out yMin);
      yThreshold = yMin * pkHeight;
      // Make sure there are at least two peaks part of the cluster.  
      //  No less than 20.  No more than are in peak.
      //  A cluster isn't a cluster until it has two peaks.
      //
      if (yThreshold < 20.0)
      {
        yThreshold = 20.0;
      }
      if (yThreshold > pkHeight)
      {
        yThreshold = 0.95 * pkHeight;
      }
    }

    // Internal method to support the FindNearbyPeakXXXXX methods.
    //
    private void GetPfLimitsForFormula(double pkHeight, string neutralFormula,
      ISpeciesDefinition speciesDefinition,
      out double mzLo, out double mzHi, out double yThreshold)
    {
      double yMin;
      GetClusterSearchLimitsKnownFormula(neutralFormula, speciesDefinition, out mzLo, out mzHi,
        out yMin);
      yThreshold = yMin * pkHeight;
      // Make sure there are at least two peaks part of the cluster.  
      //  No less than 20.  No more than are in peak.
      //  A cluster isn't a cluster until it has two peaks.
      //
      if (yThreshold < 20.0)
      {
        yThreshold = 20.0;
      }
      if (yThreshold > pkHeight)
      {
        yThreshold = 0.95 * pkHeight;
      }
    }

    // Internal method to support FindNearbyPeaksXXXXXXXX methods.
    //
    private IPSetChargeStateAssignment CorrectPsetChargeForMsLevel(int msLevel)
    {
      // MS level 1 uses the MS set; any other level, including 0, uses the MS/MS set.
      IPSetChargeStateAssignment psetChargeState = null;
      if (msLevel == 1)
      {
        psetChargeState = m_psetChargeStateMs;
      }
      else
      {
        // Spirit treats MS/MS data as MS
        psetChargeState = m_psetChargeStateMsMs;
      }
      if (psetChargeState == null)
      {
        throw new InvalidOperationException("Call to MsUtilities without setting PSetChargeState for MS level " +
          msLevel.ToString());
      }
      return psetChargeState;
    }

    // Internal method to support FindNearbyPeaksXXXXX methods
    //
    private IPeakList FindAndGroupPeaksInRange(IMassSpectrum spectrum,
      double mzLo, double mzHi, double yThreshold, int pkChargeState, int msLevel)
    {
      IPSetChargeStateAssignment psetChargeState = CorrectPsetChargeForMsLevel(msLevel);
      IPeakList pkList = FindAllPeaksInRange(spectrum, mzLo, mzHi, yThreshold);
      ChargeStateAssignment chargeStateAssigner = new ChargeStateAssignment();
      // Just in case the calling function wants to enforce consistent charge state.
      // This comes into play when a run is provided with one charge state in the parameter
      // set.  However, the MS Reader properties are wrong - this charge state mismatch also
      // proves that it's the Reader that needs to be changed (as MS Residues suggestion).
      //
      if (pkChargeState != 0)
      {
        // The set is cloned before min and max charge are pinned, so the shared instance held by
        // this object is not modified.
        psetChargeState = psetChargeState.Clone() as IPSetChargeStateAssignment;
        psetChargeState.LimitMaxChargeState = true;
        psetChargeState.MaximumChargeState = (long)Math.Abs(pkChargeState);
        psetChargeState.MinimumChargeState = (long)Math.Abs(pkChargeState);
      }
      chargeStateAssigner.AssignChargeStates(psetChargeState, pkList);
      // The cluster steps walk the peaks in m/z order; the peak finders leave them in height
      // order.
      ((ISortByAttribute)pkList).Sort(ResultAttribute.MZ);
      return pkList;
    }

    // Internal method to find all peaks in a range.
    //
    private IPeakList FindAllPeaksInRange(IMassSpectrum spectrum, double minMz, double maxMz,
      double absHeightThreshold)
    {
      // IPSetTofPeakFinder is required to find peaks with a ZERO threshold.
      // Spirit does not have a class to support TOF spectra, but FT does.
      // This is an unusual situation where Spirit requests MS Utilities and
      // needs the PSet ABSTRACT BASE CLASS to be passed in. :(
      //
      if (spectrum is ITofSpectrum && m_psetTofPeakFinder == null)
      {
        throw new InvalidOperationException("Call to MsUtilities without setting PSetTofPeakFinder");
      }
      IFindPeaks findPeaks = new FindPeaksMS();
      FindPeaksMSParameters findPeaksParms = new FindPeaksMSParameters();
      IPSetTofPeakFinder tofParms = m_psetTofPeakFinder;
      // This modifies the shared TOF peak-finder set in place, including its x range, so the
      // restriction persists for later callers until it is overwritten.
      tofParms.DoRestrictXRange = true;
      IMinMaxRange xLimits = tofParms.RestrictedXRange as IMinMaxRange;
      xLimits.Min = minMz;
      xLimits.Max = maxMz;
      tofParms.RestrictedXRange = xLimits;
      findPeaksParms.TOFParameters = tofParms;
      IPSetPeakFilter peakFilterParms = new PSetMSPeakFilter();
      peakFilterParms.PeakHeightAbsThreshold = absHeightThreshold;
      peakFilterParms.PeakFilter = PeakFilterType.Height;
      findPeaksParms.PeakFilterParameters = peakFilterParms;
      IPeakList cleanPeakList;
      findPeaks.FindPeaks(spectrum, findPeaksParms, out cleanPeakList);
      return cleanPeakList;
    }

    // Internal method to find a peak nearby the one given in m/z,
    //  where it's important not to have false positives.
    //
    private IMsPeak FindPeakZeroThreshold(double mzOfInterest, IMassSpectrum spectrum,
      double toleranceDa)
    {
      if (spectrum is ITofSpectrum && m_psetTofPeakFinder == null)
      {
        throw new InvalidOperationException("Call to MsUtilities without setting PSetTofPeakFinder");
      }
      List<IMsPeak> isotopeCluster = new List<IMsPeak>();
      IFindPeaks findPeaks = new FindPeaksMS();
      FindPeaksMSParameters findPeaksParms = new FindPeaksMSParameters();
      IPSetTofPeakFinder tofParms = m_psetTofPeakFinder;
      tofParms.DoRestrictXRange = true;
      IMinMaxRange xLimits = tofParms.RestrictedXRange as IMinMaxRange;
      // The search window is fixed at ±5 around the target, independent of toleranceDa. Tolerance
      // is applied afterwards to the nearest peak.
      xLimits.Min = mzOfInterest - 5.0;
      xLimits.Max = mzOfInterest + 5.0;
      tofParms.RestrictedXRange = xLimits;
      findPeaksParms.TOFParameters = tofParms;
      IPSetPeakFilter peakFilterParms = new PSetMSPeakFilter();
      peakFilterParms.PeakHeightAbsThreshold = 0.0;
      peakFilterParms.PeakFilter = PeakFilterType.Height;
      findPeaksParms.PeakFilterParameters = peakFilterParms;
      IPeakList peakList;
      findPeaks.FindPeaks(spectrum, findPeaksParms, out peakList);
      // Because a 0 threshold is accepted, there should always be a peak found unless the mass is not in chromatogram.
      //
      IMsPeak peakOfInterest = null;
      int indexPeakOfInterest = peakList.NearestPeak(ResultAttribute.CenterX,
        mzOfInterest, ClosestType.Plumb);
      if (indexPeakOfInterest >= 0)
      {
        peakOfInterest = peakList[indexPeakOfInterest] as IMsPeak;
        double mz = peakOfInterest.CenterX;
        double diffDa = Math.Abs(mz - mzOfInterest);
        if (diffDa > toleranceDa)
        {
          peakOfInterest = null;
        }
      }
      if (peakOfInterest != null)
      {
        // The peak-type flag is cleared on the returned peak only.
        peakOfInterest.ClearValues(ResultAttribute.PeakTypeFlag);
      }
      return peakOfInterest;
    }

    // Internal method to support FindAllPeaksInRange.
    //  This function is not for the high accuracy start result.
    //  It's much more about a high speed moderate accuracy cluster search.
    //
    private void GetClusterSearchLimitsUnknownFormula(string formula, double pkMz,
      out double xLow, out double xHigh, out double yMin)
    {
      if (formula == null)
      {
        // With no formula, a wide default window of -6.2 to +20.2 is used. An empty or blank
        // formula gets -1.3 to +15.2. Both use yMin 0.01.
        xLow = pkMz - 6.2;
        xHigh = pkMz + 20.2;
        yMin = 0.01;
      }
      else if (formula.Trim() == String.Empty)
      {
        xLow = pkMz - 1.3;
        xHigh = pkMz + 15.2;
        yMin = 0.01;
      }
      else
      {
        Molecule mol = Molecule.Parse(formula);
        double mono = mol.MonoisotopicMass;
        double lowest = mol.LowestIsotopeMass;

        // If you can't think of a dummy ion species definition, make one.
        IIonSpeciesDetails isd = new SpeciesDefinition();
        IFunction pwm = new MfgSimplePkWidthModel();
        // Pass isd for isotope modelling
        IsotopePattern pattern = MSCalculator.CalculateIsotopePattern(formula, isd, pwm);
        SpectralPeak[] peaks = pattern.Peaks;
        double mzLastPeak = 0;
        double yMax = 0;
        double mzMax = 0;
        yMin = 1;
        for (int i = 0; i < peaks.Length; i++)
        {
          // Spectrum is already guaranteed to be sorted by mass
          //
          SpectralPeak peak = peaks[i];
          if (peak.Height > yMax)
          {
            yMax = peak.Height;
            mzMax = peak.CentroidMZ;
          }
          if (peak.CentroidMZ > mzLastPeak)
          {
            mzLastPeak = peak.CentroidMZ;
          }
          if (peak.Height < yMin)
          {
            yMin = peak.Height;
          }
        }
        // The low margin is the distance from the lowest-isotope mass up to the larger of the
        // monoisotopic mass and the tallest simulated peak, with a minimum of 0.5; a further 0.2
        // is then added.
        xLow = Math.Abs(Math.Max(mono, mzMax) - lowest);
        if (xLow < 0.5)
        {
          xLow = 0.5;
        }
        // Set wide margins.
        //
        xLow = pkMz - xLow - 0.2;
        // The high margin is the span from the smaller of the mono mass and the tallest-peak mass
        // out to the last simulated peak, with a minimum of 10, plus 0.2.
        xHigh = Math.Abs(mzLastPeak - Math.Min(mono, mzMax));
        if (xHigh < 10.0)
        {
          xHigh = 10.0;
        }
        xHigh = pkMz + xHigh + 0.2;
        // Almost always use yMin = 0.01, but occasionally intervene
        //  in truly bizarre cases - like for sulfur.
        //
        if (yMin == 1 || yMin > 0.01)
        {
          yMin = 0.01;
        }
        else if (yMin < 0.0005)
        {
          yMin = 0.0005;
        }
      }
    }

    // Internal method to support FindAllPeaksInRange.
    //  This function is not for the high accuracy start result.
    //  It's much more about a high speed moderate accuracy cluster search.
    //
    private void GetClusterSearchLimitsKnownFormula(string neutralFormula,
      ISpeciesDefinition speciesDefinition,
      out double xLow, out double xHigh, out double yMin)
    {
      if (neutralFormula == null || neutralFormula.Trim() == String.Empty)
      {
        throw new System.ArgumentNullException("neutralFormula");
      }
      if (speciesDefinition == null)
      {
        throw new System.ArgumentNullException("speciesDefinition");
      }

      Molecule mol = Molecule.Parse(neutralFormula);
      double mono = mol.MonoisotopicMass;
      double lowest = mol.LowestIsotopeMass;

      IFunction pwm = new MfgSimplePkWidthModel();
      IsotopePattern pattern = MSCalculator.CalculateIsotopePattern(neutralFormula, speciesDefinition, pwm);
      SpectralPeak[] peaks = pattern.Peaks;
      yMin = 1;
      for (int i = 0; i < peaks.Length; i++)
      {
        SpectralPeak peak = peaks[i];
        if (peak.Height < yMin)
        {
          yMin = peak.Height;
        }
      }
      double marginLow = 1.1;
      double marginHigh = 0.2;
      // Set wide margins.
      //
      xLow = peaks[0].CentroidMZ - marginLow;
      xHigh = peaks[peaks.Length - 1].CentroidMZ + marginHigh;
      // Almost always use yMin = 0.01, but occasionally intervene
      //  in truly bizarre cases - like for sulfur.
      //
      if (yMin == 1 || yMin > 0.01)
      {
        yMin = 0.01;
      }
      else if (yMin < 0.0005)
      {
        yMin = 0.0005;
      }
    }

    private List<IMsPeak> GetIsotopeGroup(IPeakList peakList, IMsPeak peakOfInterest)
    {
      List<IMsPeak> isotopeCluster = new List<IMsPeak>();
      if (peakOfInterest != null)
      {
        IResultAttributes rAtts = peakOfInterest as IResultAttributes;
        // If the target peak has no cluster index, the cluster is that peak alone and all cluster
        // indices in the list are cleared.
        if (!rAtts.HasValue(ResultAttribute.IsotopeCluster))
        {
          isotopeCluster.Add(peakOfInterest);
          peakList.ClearValues(ResultAttribute.IsotopeCluster);
        }
        else
        {
          int indexCluster = peakOfInterest.IsotopeCluster;
          foreach (IMsPeak peak in peakList)
          {
            if (peak.HasValue(ResultAttribute.IsotopeCluster)
              && (peak.IsotopeCluster == indexCluster))
            {
              isotopeCluster.Add(peak);
            }
            else
            {
              IResultAttributes rAts = peak as IResultAttributes;
              // Peaks outside the target cluster have their cluster index cleared, which mutates
              // the shared peak list.
              rAts.ClearValues(ResultAttribute.IsotopeCluster);
            }
          }
        }
      }
      return isotopeCluster;
    }

    public double MzMatchTolerance(double mzOfInterest, CpdMiningAlgorithm algorithm)
    {
      double matchTolppm = 25.0;
      if (algorithm == CpdMiningAlgorithm.CIC)
      {
        // CIC mining - for low mass
        //  MDa tolerance is 100 MDa.  ppm tolerance is 50 ppm.
        //  As mass goes up - increase ppm to maintain same speed search.
        //  As mass goes down - 100 MDa ensures worry-free search.
        //
        matchTolppm = 1000000.0 * (0.100 / mzOfInterest);
        if (matchTolppm < 50.0)
        {
          matchTolppm = 50.0;
        }
      }
      else if (algorithm == CpdMiningAlgorithm.FT)
      {
        matchTolppm = 50.0;
      }
      return (matchTolppm * mzOfInterest) / 1000000.0;
    }

    // Erase peak candidates that have peak strings that don't match
    //  based on the charge state limits.  Make use of symmetry.
    //
    private List<IMsPeak> RemoveUnlikelyPeakStrings(List<IMsPeak> isotopeCluster,
      IMsPeak peakOfInterest, int msLevel)
    {
      IPSetChargeStateAssignment psetChargeState = CorrectPsetChargeForMsLevel(msLevel);
      List<IMsPeak> finalIsotopeCluster = isotopeCluster;
      // Only the carbon-based XFR isotope model triggers this pruning; otherwise the input list is
      // returned unchanged.
      if ((isotopeCluster.Count > 0) && psetChargeState.IsotopeModel == IsotopeModelType.XFR_BasedOnCarbon)
      {
        // Go through list and remove isotope clusters with strange peaks.
        // e.g. (M + (Na ... K)n).  High symmetry districts in FTMS spectra play a role
        //
        List<int> indicesSteps = new List<int>();
        double prevStepHeight = 0;
        int indexPrevStepHeight = -1;
        int nCountDecreasingHeights = 0;
        prevStepHeight = isotopeCluster[0].Height;
        nCountDecreasingHeights = 0;
        for (int i = 0; i < isotopeCluster.Count; i++)
        {
          // A peak below 1.75× the previous step height counts as non-rising and becomes the new
          // reference.
          double minHeightForStayingTallerThanStepHeight = prevStepHeight * 1.75;
          IMsPeak peak = isotopeCluster[i];
          double thisStepHeight = peak.Height;
          // A decreasing step height is fine - but treat it differently.
          //  Set the prevStepHeight a little lower.
          //  Record that 3 steps of this kind are a candidate for removal
          //  if a tallish step comes.
          //
          if (thisStepHeight < minHeightForStayingTallerThanStepHeight)
          {
            nCountDecreasingHeights = nCountDecreasingHeights + 1;
            prevStepHeight = thisStepHeight;
            indexPrevStepHeight = i;
          }
            // What's left are these - generally consistent clusters of high peaks.
            //  Likely to be one way or the other (alternating spikes are suspect).
            //
            // Or sharp rises or consistent rises.
            //  Large jump, but not-strange large jump must not be too large.
            //
          else
          {
            // If we found at least 3 decreasing peaks that ended up at a rather top down
            //  suspect place, then it's probably one of those rather weird sodiated atoms
            //  that don't seem to provide useful information.
            //  Get rid of the first section.
            //  Don't get rid of the section that includes peakOfInterest.
            // It's possible that we've detected the decreasing condition to soon - if so,
            //  add that peak to the smaller group so that both halves start at an increasing peak.
            //
            if ((nCountDecreasingHeights >= 3) && (thisStepHeight > (10.0 * prevStepHeight))
              && (indexPrevStepHeight >= 0))
            {
              indicesSteps.Add(indexPrevStepHeight);
            }
            // The run count restarts at 1 rather than 0 after a rise.
            nCountDecreasingHeights = 1;
            prevStepHeight = thisStepHeight;
          }
        }
        // There's always a split index (because a peak list can't start at 0).
        // The first group is "everything before split" index,
        // Next subsequent groups are the remaining not included in the earlier groups.
        //  Actually - if there is more than one split index, we just want to remove 
        //  the first block with split indices, so the rest is completely boring.
        //  The only part of the spectrum that matters is the middle part.
        int prevNGroups = 0;
        for (int i = 0; i < indicesSteps.Count; i++)
        {
          // GetRange takes a count, not an end index, so indicesSteps[i]+1 peaks starting at
          // prevNGroups are selected. prevNGroups stays 0, so every group begins at the list
          // start.
          List<IMsPeak> groupToTest = isotopeCluster.GetRange(prevNGroups, (indicesSteps[i]+1));
          if (groupToTest.Contains(peakOfInterest))
          {
            finalIsotopeCluster = groupToTest;
            break;
          }
          else if (i == indicesSteps.Count -1)
          {
            // If no group contains the peak of interest, everything after the last split is kept.
            finalIsotopeCluster = finalIsotopeCluster.GetRange(indicesSteps[i]+1,
              (finalIsotopeCluster.Count-(indicesSteps[i]+1)));
            break;
          }
        }
      }
      return finalIsotopeCluster;
    }

    // Make sure there aren't unnecessary peaks in the list that are at the beginning
    //  or end of the strings of isotope peaks.
    // Allow by exception for the case that the peak has special importance (like being the
    //  peakOfInterest).
    //
    private List<IMsPeak> TrimClusterEnds(List<IMsPeak> isotopeCluster, IMsPeak peakOfInterest,
      int msLevel)
    {
      List<IMsPeak> finalCluster = isotopeCluster;
      // Lists with zero or one peak are returned untouched.
      if (finalCluster.Count <= 1)
      {
        return finalCluster;
      }
      double maxPeakHeight = 0;
      int indexHeightMax = 0;
      for (int i = 0; i < finalCluster.Count; i++)
      {
        IMsPeak peak = finalCluster[i];
        if (peak.Height > maxPeakHeight)
        {
          maxPeakHeight = peak.Height;
          indexHeightMax = i;
        }
      }
      double scaleParmLo = 0.01;
      double scaleParmHi = 0.001;
      // FT may approach the rolloff of the instrument, where the precise rolloff
      //  doesn't factor into the algorithms.  However, a sharp rolloff also means a lower
      //  threshold probably needs to be reached before something else can happen.
      //  This is different from highly symmetric TOF instruments.
      //
      IPSetChargeStateAssignment psetChargeState = CorrectPsetChargeForMsLevel(msLevel);
      if (psetChargeState.IsotopeModel == IsotopeModelType.XFR_BasedOnCarbon)
      {
        scaleParmHi = 0.01;
      }
      // Weaker Parent Peaks on a Ion Trap instrument can be a problem - if precision
      //  measurement of m/z or intensity is necessary.  Since this is more of an observer level
      //  thing than an algorithm thing, scaling instead of technology is ok when it works.
      //
      if (maxPeakHeight <= 100000)
      {
        // For max heights of 100000 or less, both ratios are scaled by e^(5 - log10 max), so
        // weaker clusters trim with larger relative thresholds. For example, a max of 1000 gives a
        // factor of e^2 ≈ 7.39, and the low ratio becomes about 0.074.
        double scaleFactor = Math.Exp(5-Math.Log10(maxPeakHeight));
        scaleParmLo = scaleParmLo * scaleFactor;
        scaleParmHi = scaleParmHi * scaleFactor;
      }
      // Clean up only points at the end - use same relative parameter as before the adding
      //  with peaks being decreasing and increasing.  Return from routine at first occurrence
      //  of index.
      //
      int indexLoRightTrim = 0;
      double absThreshold = scaleParmLo * maxPeakHeight;
      if (absThreshold < 20)
      {
        absThreshold = 20;
      }
      // The first peak before the maximum that reaches the threshold, or is the peak of interest,
      // sets the left edge. If none qualifies, the edge stays at index 0 and nothing is trimmed on
      // the left.
      for (int i = 0; i < indexHeightMax; i++)
      {
        double peakHeight = finalCluster[i].Height;
        if (peakHeight >= absThreshold || peakOfInterest == finalCluster[i])
        {
          indexLoRightTrim = i;
          break;
        }
      }
      int indexHrRightTrim = finalCluster.Count - 1;
      absThreshold = scaleParmHi * maxPeakHeight;
      if (absThreshold < 20)
      {
        absThreshold = 20;
      }
      for (int i = finalCluster.Count - 1; i > indexHeightMax; i--)
      {
        double peakHeight = finalCluster[i].Height;
        if (peakHeight >= absThreshold || peakOfInterest == finalCluster[i])
        {
          indexHrRightTrim = i;
          break;
        }
      }
        // Finally - do actual removal.
        //
      for (int i = finalCluster.Count - 1; i >= 0; i--)
      {
        if (i > indexHrRightTrim || i < indexLoRightTrim)
        {
          finalCluster.RemoveAt(i);
        }
      }
      return finalCluster;
    }

    // Make sure there aren't unnecessary peaks in the list that are at the beginning
    //  or end of the strings of isotope peaks.
    // Allow by exception for the case that the peak has special importance (like being the
    //  peakOfInterest).
    //
    private List<IMsPeak> TrimClusterToFitFormula(List<IMsPeak> isotopeCluster,
      string neutralFormula, ISpeciesDefinition speciesDefinition, double pkMz, double pkHeight)
    {
      List<IMsPeak> finalCluster = isotopeCluster;
      Molecule mol = Molecule.Parse(neutralFormula);
      IFunction pwm = new MfgSimplePkWidthModel();
      IsotopePattern pattern = MSCalculator.CalculateIsotopePattern(neutralFormula,
        speciesDefinition, pwm);
      // Find x and const y - index of closest peak upwards in mz
      //
      int indexPeakOfInterest = -1;
      double mzDiffClosest = Double.MaxValue;
      SpectralPeak[] simPeaks = pattern.Peaks;
      for (int i = 0; i < simPeaks.Length; i++)
      {
        double mzDiff = Math.Abs(simPeaks[i].CentroidMZ - pkMz);
        if (mzDiff < mzDiffClosest)
        {
          mzDiffClosest = mzDiff;
          indexPeakOfInterest = i;
        }
      }
      // Cut off should only remove X% of maximum charge state.
      // Put search of max intensity and determination of index of peaks one less and one up
      // for poor m/z assignment case.
      //
      if (indexPeakOfInterest >= 0)
      {
        double cutOffRatio = 20.0;
        // The cutoff compares normalized simulated heights against 20 × (simulated height at the
        // target / measured height).
        double cutOffPercentMax = cutOffRatio * (simPeaks[indexPeakOfInterest].Height / pkHeight);
        double leftMzOffset = simPeaks[0].CentroidMZ;
        double rightMzOffset = leftMzOffset;
        for (int i = 1; i < simPeaks.Length; i++)
        {
          // Every peak up to the target is always kept in the range; beyond it, only peaks above
          // the cutoff extend the right edge.
          if (simPeaks[i].Height > cutOffPercentMax || i <= indexPeakOfInterest)
          {
            rightMzOffset = simPeaks[i].CentroidMZ;
          }
        }
        double electrons = Math.Abs(speciesDefinition.ElectronCount);
        // A margin of half an isotope spacing, 0.5/z, is added on both sides. For example, z = 2
        // gives ±0.25. An ElectronCount of 0 gives an infinite margin.
        double mzDelta = 0.5 / electrons;
        leftMzOffset = leftMzOffset - mzDelta;
        rightMzOffset = rightMzOffset + mzDelta;
        // Rebuild list
        //
        finalCluster = new List<IMsPeak>();
        foreach (IMsPeak peak in isotopeCluster)
        {
          double xPos = peak.CenterX;
          if (xPos >= leftMzOffset && xPos <= rightMzOffset)
          {
            finalCluster.Add(peak);
          }
        }
      }
      return finalCluster;
    }

    // Internal properties.
    //
    IPSetChargeStateAssignment m_psetChargeStateMs;
    IPSetChargeStateAssignment m_psetChargeStateMsMs;
    IPSetTofPeakFinder m_psetTofPeakFinder;
  }

  // Class designed to encapsulate MFG results on a per cluster basis.
  //
  public class PeakClusterMFGResults
  {
    public List<IMsPeak> clusPkList;
    public Int64 maxChargeState;
    public IFormulaList formulaResultList;
    public bool bestResults;
    public MFGMatchingRul matchType;
    public double score;

    public PeakClusterMFGResults()
    {
      clusPkList = null;
      maxChargeState = 1;
      formulaResultList = null;
      bestResults = false;
      matchType = MFGMatchingRul.unspecified;
    }
  }

  public class ProgressMonitor
  {
    // Fields
    //
    int m_percentComplete;
    System.DateTime m_lastProgressReportTime;
    NotifyProgressDelegate m_notifyProcessDelegate;

    public System.DateTime LastProgressReportTime
    {
      get { return m_lastProgressReportTime; }
      set { m_lastProgressReportTime = value; }
    }

    public int PercentComplete
    {
      get { return m_percentComplete; }
      set { m_percentComplete = value; }
    }

    public ProgressMonitor (NotifyProgressDelegate notifyProgressDel)
    {
      m_percentComplete = 0;
      m_notifyProcessDelegate = notifyProgressDel;
    }

    public virtual void ReportProgress(ProgressStage stage,
      int percentComplete, IUserMessage message)
    {
      m_percentComplete = percentComplete;
      // message must not be null.
      NotifyProgress(stage, percentComplete, message.Message);
      m_lastProgressReportTime = System.DateTime.Now;
    }

    protected void NotifyProgress(ProgressStage stage, int percentComplete, string message)
    {
      // Throws NullReferenceException if the monitor was built with a null delegate.
      m_notifyProcessDelegate(stage, percentComplete, message);
    }
  }

  public class LimitProgressMonitor : ProgressMonitor
  {
    public LimitProgressMonitor(NotifyProgressDelegate notifyProcessDel, 
      LimitProgressMonitor upperLevelLimit, int startLimitPercent, int endLimitPercent) : 
      base( notifyProcessDel )
    {
      m_startLimitPercent = startLimitPercent;
      m_endLimitPercent = endLimitPercent;
      m_upperLevelLimit = upperLevelLimit;
    }

    public int GetStartPercentWithinLimits()
    {
      int localStartPercent = m_startLimitPercent;
      LimitProgressMonitor lpm = this;
      // The percentage is mapped into each enclosing limit in turn, walking outwards to the root.
      while (lpm.m_upperLevelLimit != null)
      {
        localStartPercent = GetPercentWithinLimits(lpm.m_upperLevelLimit.m_startLimitPercent,
          lpm.m_upperLevelLimit.m_endLimitPercent, localStartPercent);
        lpm = lpm.m_upperLevelLimit;
      }
      return localStartPercent;
    }

    public int GetEndPercentWithinLimits()
    {
      int localEndPercent = m_endLimitPercent;
      LimitProgressMonitor lpm = this;
      while (lpm.m_upperLevelLimit != null)
      {
        localEndPercent = GetPercentWithinLimits(lpm.m_upperLevelLimit.m_startLimitPercent,
          lpm.m_upperLevelLimit.m_endLimitPercent, localEndPercent);
        lpm = lpm.m_upperLevelLimit;
      }
      return localEndPercent;
    }

    public override void ReportProgress(ProgressStage stage,
      int percentComplete, IUserMessage message)
    {
      int localPercentComplete =
        GetPercentWithinLimits(m_startLimitPercent, m_endLimitPercent, percentComplete);
      ProgressStage localStage =
        GetStageWithinLimits(m_startLimitPercent, m_endLimitPercent, stage);
      LimitProgressMonitor lpm = this;
      while (lpm.m_upperLevelLimit != null)
      {
        localStage = GetStageWithinLimits(lpm.m_upperLevelLimit.m_startLimitPercent,
          lpm.m_upperLevelLimit.m_endLimitPercent, localStage);
        localPercentComplete = GetPercentWithinLimits(lpm.m_upperLevelLimit.m_startLimitPercent,
          lpm.m_upperLevelLimit.m_endLimitPercent, localPercentComplete);
        lpm = lpm.m_upperLevelLimit;
      }
      base.ReportProgress(localStage, localPercentComplete, message);
    }

    public static ProgressStage GetStageWithinLimits(int startLimit, int endLimit, ProgressStage stageToLimit)
    {
      // Started passes through only when the range begins at 0, and Completed only when it ends at
      // 100; everything else reports as Ongoing.
      if (startLimit == 0 && stageToLimit == ProgressStage.Started)
      {
        return ProgressStage.Started;
      }
      else if (endLimit == 100 && stageToLimit == ProgressStage.Completed)
      {
        return ProgressStage.Completed;
      }
      else
      {
        return ProgressStage.Ongoing;
      }
    }

    public static int GetPercentWithinLimits(int startLimitPercent, int endLimitPercent, int percentToLimit)
    {
      int diff = endLimitPercent - startLimitPercent;
      // Integer arithmetic truncates. For example, 50% within 20..60 gives 50*40/100 + 20 = 40.
      int percentWithinLimits = ((percentToLimit * diff) / 100) + startLimitPercent;
      return percentWithinLimits;
    }

    LimitProgressMonitor m_upperLevelLimit;
    int m_startLimitPercent;
    int m_endLimitPercent;
  }


}
