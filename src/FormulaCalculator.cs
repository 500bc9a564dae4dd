using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Globalization;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry.DataAnalysis.MassHunter;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Formula Generator class to generate various formulas.
    /// </summary>
    public class FormulaCalculator : IInterruptAlgorithm
    {
        private CancelIndicator m_cancelIndicator = new CancelIndicator();
        private object _lock = new object();
        private IPSetFormulaCalculator m_psetMFG;
        private IPSetIdentityScoring m_psetIdScoring;
        private IPSetTofPeakFinder m_psetTofPeakFinder;
        private IPSetChargeStateAssignment m_psetChargeStateMs;
        private IPSetChargeStateAssignment m_psetChargeStateMsMs;
        private MsUtilities m_msUtilities;
        private bool EnableMFGForEI = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        public FormulaCalculator()
        {

        }

        /// <summary>
        /// Calculate
        /// </summary>
        /// <param name="psetMfg"></param>
        /// <param name="psetIdScoring"></param>
        /// <returns></returns>

        [CLSCompliant(false)]
        public ICalculatorResults Calculate(IPSetFormulaCalculator psetMfg, IPSetIdentityScoring psetIdScoring)
        {
            lock (_lock)
            {
                InitAndValidate(psetMfg, psetIdScoring, null, null, null);

                IFormulaCalculatorResults results = new FormulaCalculatorResults();

                // Get the ion-species data.
                ISpeciesDefinition ionSpecies = IonSpeciesFromPSet();

                // Create the MFG parameters.

                short numHLost = 0;         // Counter for hydrogen ion (non-electron)
                long iCharge = m_psetMFG.ChargeState;
                if (m_psetMFG.ChargeState < 0)
                {
                    string chargeCarrier = m_psetMFG.NegativeAssumedChargeCarrier;
                    if ((chargeCarrier == "H") || (chargeCarrier == "-H"))
                    {
                        numHLost = (short)Math.Abs(iCharge);
                    }
                }
                FormulaGenerator.UserParameters parametersMfg = GetCalcParametersForMsSpectrum(numHLost, (int)iCharge, ionSpecies);
                // Now calculate the mass from m/z considering the number of protons lost.
                double mass = ionSpecies.NeutralMassOfM(m_psetMFG.ObservedMz);

                IComposition[] compositions = FormulaGenerator.FindCompositions(mass, MassIsotopeChoice.SimpleEstimate, parametersMfg);

                IFormulaList formulaList = new FormulaList();
                formulaList.Mz = m_psetMFG.ObservedMz;
                ((FormulaList)formulaList).SpeciesDefinition = ionSpecies;
                ((FormulaList)formulaList).TargetFormulaTracker = FormulaGenerator.LastTargetFormulaTracker;

                if (compositions != null)
                {

                    List<IMsPeak> isotopeCluster = null;
                    bool isMsSpectrum = false; 

                    PopulateFormulaListWithCompositions(numHLost, compositions, ionSpecies, formulaList,
                        isotopeCluster, isMsSpectrum);
                }

                results.Add(formulaList);

                return results;
            }
        }
        /// <summary>
        /// Perform the MFG functions that were historically performed with TofMfe_DataLib.IonCalculator.FindFragmentFormulas()
        /// </summary>
        /// <param name="msSpectrum">Spectrum in which to find fragment formulas.</param>
        /// <param name="psetGeneralMFG">General MFG parameter set; will be stored with the results</param>
        /// <param name="bestIDMolecularFormula">The molecular formula from the best compound identification
        ///     If unknown, this will be an empty string or null reference, and fragment formulas
        ///      will be calculated for all species.</param>
        /// <param name="psetIdScoring"></param>
        /// <param name="psetTofPeakFinder"></param>
        /// <param name="psetChargeState"></param>
        /// <param name="psetPeakFilter"></param>
        /// <param name="bFindFormulasForUnknownIons"></param>
        /// <returns>Calculation Results</returns>
        /// <remarks>
        /// The MFG of product ion spectra is performed in three steps:
        /// 1) MFG for the unclustered (isotopically unresolved) precursor (if bFindFormulasForUnknownIons)
        /// 2) MFG for the clustered precursor that has charge state 1; ions in the spectrum that have this charge state will be used. 
        /// 3) MFG for isotopically unresolved clusters in the product ion spectrum; 
        ///     this step will only be performed it the charge state from step (b) is 2.
        ///     
        /// The results will be combined and returned as a single FragmentFormulaCalculatorResults in MSResults Spectrum Details sub-panel 
        ///     and then combined in PrepareResults output
        ///     </remarks>
        [CLSCompliant(false)]
        public IFragmentFormulaCalculatorResults FindFragmentFormulas(IMassSpectrum msSpectrum, IPSetFormulaCalculator psetGeneralMFG, 
            string bestIDMolecularFormula, IPSetIdentityScoring psetIdScoring, IPSetTofPeakFinder psetTofPeakFinder, 
            IPSetChargeStateAssignment psetChargeState, IPSetPeakFilter psetPeakFilter, bool bFindFormulasForUnknownIons)
        {
            // Without a best-ID formula there is nothing to constrain the search, so no fragment
            // results are produced at all; a formula that cannot be parsed also returns null.
            if (string.IsNullOrEmpty(bestIDMolecularFormula))
                return null;
            Molecule idMolecule = null;
            try
            {
                idMolecule = Molecule.Parse(bestIDMolecularFormula);
                if (null == idMolecule)
                    return null;

                // For 2015B, assure no more than one Cl or one Br
                int iClOffset = bestIDMolecularFormula.IndexOf("Cl");
                int iBrOffset = bestIDMolecularFormula.IndexOf("Br");
                // Only when the formula contains neither Cl nor Br, and no isotope model is set,
                // is the isotope model switched to IsotopeSpacing. Note that this changes the
                // caller's charge-state parameter set in place.
                if (iClOffset < 0 && iBrOffset < 0 && psetChargeState.IsotopeModel == IsotopeModelType.None)
                    psetChargeState.IsotopeModel = IsotopeModelType.IsotopeSpacing;
                // This writes to the caller's general parameter set; psetBestIDMFG below is copied
                // from it afterwards, so the copy inherits ByElementLimits.
                psetGeneralMFG.FormulaGenerationRules = FormulaGenerationRules.ByElementLimits;
            }
            catch (Exception)
            {
                return null;
            }
            
            IMassSpecDescription i_MsOfInterestBD  = msSpectrum.Description;
            string speciesForProductIonSpectra = string.Empty;
            if (i_MsOfInterestBD.MSDetails.MSStage > 1 && i_MsOfInterestBD.MSDetails.MSScanType == MSScanType.FeatureExtraction)
            {
                if (i_MsOfInterestBD.CpdMiningAlgorithm == CpdMiningAlgorithm.CompoundsByIteration
                    || i_MsOfInterestBD.CpdMiningAlgorithm == CpdMiningAlgorithm.CompoundsByIonization)
                {
                    // Check for an Agilent-extracted product ion of a C+BMK spectrum
                    TofSpectrum tofSpec = msSpectrum as TofSpectrum;
                    if (tofSpec != null)
                    {
                        // SpeciesForProductIonSpectra will be specified by CF in the TofSpectrum associated with product ion spectra extracted from PI-2 files.
                        //    When the string is populated, assume it is appropriate to constrain the MFG.
                        if (tofSpec.SpeciesForProductIonSpectra != "M- (M-H)-" || // Ignore a special value assigned for bug
                            i_MsOfInterestBD.CpdMiningAlgorithm != CpdMiningAlgorithm.CompoundsByIteration)
                            speciesForProductIonSpectra = tofSpec.SpeciesForProductIonSpectra;
                    }
                }
            }
            if (!string.IsNullOrEmpty(speciesForProductIonSpectra))
            {
                // Add the constraint to the overall molecular formula... (This could help narrow the choices and make calculations faster.)
                ISpeciesDefinition spec = SpeciesDefinition.Parse(speciesForProductIonSpectra);
                // The species is folded into the best-ID formula, and idMolecule is parsed again,
                // so the element limits built next reflect the ion formula rather than the neutral
                // one.
                bestIDMolecularFormula = spec.MolecularFormula(bestIDMolecularFormula);
                idMolecule = Molecule.Parse(bestIDMolecularFormula);
            }

            IPSetFormulaCalculator psetBestIDMFG = new PSetFormulaCalculator(psetGeneralMFG as PSetFormulaCalculator);

            // Apply the checked element limits from the best-ID formula to the new parameter set.
            ICoreList<IElementLimit> idFormulaElementLimits = new CoreList<IElementLimit>();
            // Each element in the ID formula gets a limit from 0 up to its count in that formula.
            // For example, C6H12O6 allows C 0–6, H 0–12 and O 0–6, so every candidate is a
            // sub-formula of the identification.
            foreach (string elementAbbrev in idMolecule.Elememts)
                idFormulaElementLimits.Add(new ElementLimit(elementAbbrev, 0, idMolecule.GetAtomCountOf(elementAbbrev)));
            psetBestIDMFG.ElementLimits = idFormulaElementLimits;

            if (msSpectrum.Description.MSDetails.IonPolarity == Agilent.MassSpectrometry.IonPolarity.Positive)
            {
                // EI spectra always use the electron as charge carrier; all other spectra keep the
                // carrier from the general parameter set.
                if (msSpectrum.Description.SpecSubType == SpecSubType.EI)
                    psetBestIDMFG.PositiveAssumedChargeCarrier = "electron";
                else
                    psetBestIDMFG.PositiveAssumedChargeCarrier = psetGeneralMFG.PositiveAssumedChargeCarrier;
            }
            else if (msSpectrum.Description.MSDetails.IonPolarity == Agilent.MassSpectrometry.IonPolarity.Negative)
            {
                if (msSpectrum.Description.SpecSubType == SpecSubType.EI)
                    psetBestIDMFG.NegativeAssumedChargeCarrier = "electron";
                else
                    psetBestIDMFG.NegativeAssumedChargeCarrier = psetGeneralMFG.NegativeAssumedChargeCarrier;
            }
            
            IFragmentFormulaCalculatorResults fragFormulaResults = null;

            // These result attribute values will be replaced if this method succeeds
            msSpectrum.PeakList.ClearValues(ResultAttribute.IonSpecies);
            msSpectrum.PeakList.ClearValues(ResultAttribute.Category);
            msSpectrum.PeakList.ClearValues(ResultAttribute.MolecularFormula);
            msSpectrum.PeakList.ClearValues(ResultAttribute.FormulaAnnotation);
            msSpectrum.PeakList.ClearValues(ResultAttribute.IonFormula);

            //copy the the peaklist in msSpectrum, because the filter will set peakflag=2,
            //  note: don't need call this.PostProcessPeakList() after this, because
            //       this function only set the peakflag, don't do peakrecovery
            IPeakList peaks = (IPeakList)msSpectrum.PeakList.Clone();	// We don't really need to copy, since MatchPeaksAndGeneratedFragmentFormulas	
            peaks.FilterPeaks(psetPeakFilter);  // Won't be necessary in 2015 after IdentityScanPattern.PeakRecovery() fully considers the peakflags from sub-patterns
            
            double[] mzOfInterestArray = new double[peaks.Count];
            int index = 0;
            // The m/z array has one slot per filtered peak, in peak-list order; an empty list
            // skips all formula work and the method returns null.
            foreach (IPeak p in peaks)
                mzOfInterestArray[index++] = p.CenterX;

            if (mzOfInterestArray.Length > 0)
            {
                fragFormulaResults = new FragmentFormulaCalculatorResults();
                // This flag allows FindFormulas to permit multiple species (it will set the value false for CBB searches)
                bool allowMultipleSpecies = true;
                fragFormulaResults.BestIDMolecularFormula = bestIDMolecularFormula;

                // Two formula searches run in parallel over the same m/z list: task 0 is
                // unconstrained, task 1 is limited by the element counts of the best-ID formula.
                // Both must finish before results are consolidated.
                Task<IFormulaCalculatorResults>[] factories = new Task<IFormulaCalculatorResults>[2];
                // Task 0 will perform all of the calculations of composition and isotope pattern characteristics without constraints based on an identification.
                if (bFindFormulasForUnknownIons)
                {
                    factories[0] = new Task<IFormulaCalculatorResults>(
                        () =>
                        {
                            return FindFormulas(msSpectrum, mzOfInterestArray,
                                FormulaCalculator.PeaksInterpretation.EachIsACompound, 
                                psetGeneralMFG, psetIdScoring, psetTofPeakFinder, psetChargeState, allowMultipleSpecies);
                        });
                }
                else
                    factories[0] = new Task<IFormulaCalculatorResults>(() => { return null; }); // Return empty results for unresolved prec
                // Task 1 will perform calculations, using the best-ID molecular formula to constrain calculations
                factories[1] = new Task<IFormulaCalculatorResults>(
                    () => 
                    {
                        return FindFormulas(msSpectrum, mzOfInterestArray,
                            FormulaCalculator.PeaksInterpretation.EachIsACompound,
                            psetBestIDMFG, psetIdScoring, psetTofPeakFinder, psetChargeState, allowMultipleSpecies);
                            
                    });
                // Task 2 will consolidate results once both are complete
                Task t = Task.Factory.ContinueWhenAll(factories,
                    (antecedents) =>
                    {
                        fragFormulaResults.ConsolidateResults(antecedents[0].Result, antecedents[1].Result);
                    });

                factories[0].Start();
                factories[1].Start();
                t.Wait(); 
            }

            return fragFormulaResults;
        }
        /// <summary>
        /// Perform the MFG functions that were historically performed with TofMfe_DataLib.IonCalculator.FindFragmentFormulas()
        /// </summary>
        /// <param name="msSpectrum">Spectrum for which the peaks require species determinations.</param>
        /// <param name="psetGeneralMFG">General MFG parameter set; will be stored with the results</param>
        /// <param name="bestIDMolecularFormula">The molecular formula from the best compound identification
        ///     In the future, this will be an empty string or null reference if unknown, and fragment formulas
        ///      will be calculated for all species.</param>
        /// <param name="psetIdScoring"></param>
        /// <param name="psetTofPeakFinder"></param>
        /// <param name="psetChargeState"></param>
        /// <param name="psetPeakFilter"></param>
        [CLSCompliant(false)]
        public void FindAllFragIonsFromMassSpectrum(IMassSpectrum msSpectrum, IPSetFormulaCalculator psetGeneralMFG, string bestIDMolecularFormula, 
            IPSetIdentityScoring psetIdScoring, IPSetTofPeakFinder psetTofPeakFinder, IPSetChargeStateAssignment psetChargeState, IPSetPeakFilter psetPeakFilter)
        {
            List<double> mass = new List<double>();
            // The negative carriers are appended to the list returned by
            // PositiveAssumedChargeCarrierCollection; if that property returns the stored list
            // rather than a copy, the parameter set itself grows.
            ICoreList<string> assumedChargeCarriers = psetGeneralMFG.PositiveAssumedChargeCarrierCollection;
            int positiveCarrierCount = assumedChargeCarriers.Count;
            foreach(string s in psetGeneralMFG.NegativeAssumedChargeCarrierCollection)
                assumedChargeCarriers.Add(s);
            IFragmentFormulaCalculatorResults allFragFormulaResults = new FragmentFormulaCalculatorResults();
            IPSetFormulaCalculator psetTemp = psetGeneralMFG.Clone();

            IonPolarity polarity = msSpectrum.Description.MSDetails.IonPolarity;
            FormulaCalculator formCalc = new FormulaCalculator();
            // Only carriers matching the spectrum polarity are tried; carriers of the other
            // polarity are skipped.
            for (int i = 0; i < assumedChargeCarriers.Count; i++)
            {
                IFragmentFormulaCalculatorResults fragFormulaResults = null;
                if (polarity == IonPolarity.Positive)
                {
                    if (i >= positiveCarrierCount)
                        continue;
                    psetTemp.PositiveAssumedChargeCarrier = assumedChargeCarriers[i];
                }
                else if (polarity == IonPolarity.Negative)
                {
                    if (i < positiveCarrierCount)
                        continue;
                    psetTemp.NegativeAssumedChargeCarrier = assumedChargeCarriers[i];
                }
                fragFormulaResults = formCalc.FindFragmentFormulas(msSpectrum, psetTemp, bestIDMolecularFormula, psetIdScoring, psetTofPeakFinder, psetChargeState, psetPeakFilter, false);
                if (fragFormulaResults != null)
                {
                    for(int j=0;j<fragFormulaResults.Count;j++)
                        allFragFormulaResults.Add(fragFormulaResults[j]);
                    // The best-ID formula is taken from whichever carrier run finished last with a
                    // non-null result.
                    allFragFormulaResults.BestIDMolecularFormula = fragFormulaResults.BestIDMolecularFormula;
                }
            }
            msSpectrum.ResultList.Add(allFragFormulaResults);            
            (msSpectrum as MassSpectrum).MatchPeaksAndGeneratedFragmentFormulas(msSpectrum.PeakList, allFragFormulaResults,false);//filter peakRecovery annotation until MFG gives us additional peaks.
        }

        /// <summary>
        /// Find formulae for precursor ion spectra: The ion species is based on determinations in the peak list.
        /// The external molecular formula filter, IPSetFormulaCalculator.MaximumMass is not applied and is ignored.
        /// </summary>
        /// <remarks>
        /// This method, in the case of singly-charged negative ions, will generate
        /// results with a sum of the atoms in the formula equal the m/z value, and charge carrier set to
        /// electron (since if it isn't, the result would be a cation). However it also tests charge carriers
        /// defined in IPSetFormulaCalculator.PositiveAssumedChargeCarrier or IPSetFormulaCalculator.NegativeAssumedChargeCarrier
        /// as appropriate to the polarity of the signal.
        /// <para>
        /// In addition, note that the charge of measured spectral peaks may be determined by the MassHunter QuickMS
        /// dropdown option and is not subject to guidance from the CF or BioFragment plots.</para></remarks>
        [CLSCompliant(false)]
        public IFormulaCalculatorResults FindFormulas(IMassSpectrum msSpectrum, double[] mzOfInterestArray, 
            FormulaCalculator.PeaksInterpretation mzInterpretation, IPSetFormulaCalculator psetMFG, IPSetIdentityScoring psetIdScoring,
            IPSetTofPeakFinder psetTofPeakFinder, IPSetChargeStateAssignment psetChargeState)
        {
            bool allowMultipleSpecies = true;
            return FindFormulas(msSpectrum, mzOfInterestArray, mzInterpretation, psetMFG, psetIdScoring, 
                psetTofPeakFinder, psetChargeState, allowMultipleSpecies);
        }
        /// <summary>
        /// Find formulae for precursor ion spectra: The ion species is based on determinations in the peak list.
        /// The external molecular formula filter, IPSetFormulaCalculator.MaximumMass is not applied and is ignored.
        /// </summary>
        /// <remarks>
        /// This method, in the case of singly-charged negative ions, will generate
        /// results with a sum of the atoms in the formula equal the m/z value, and charge carrier set to
        /// electron (since if it isn't, the result would be a cation). However it also tests charge carriers
        /// defined in IPSetFormulaCalculator.PositiveAssumedChargeCarrier or IPSetFormulaCalculator.NegativeAssumedChargeCarrier
        /// as appropriate to the polarity of the signal.
        /// <para>
        /// In addition, note that the charge of measured spectral peaks may be determined by the MassHunter QuickMS
        /// dropdown option and is not subject to guidance from the CF or BioFragment plots.</para></remarks>
        [CLSCompliant(false)]
        public IFormulaCalculatorResults FindFormulas(IMassSpectrum msSpectrum, double[] mzOfInterestArray,
            FormulaCalculator.PeaksInterpretation mzInterpretation, IPSetFormulaCalculator psetMFG,
            IPSetIdentityScoring psetIdScoring, IPSetTofPeakFinder psetTofPeakFinder,
            IPSetChargeStateAssignment psetChargeState, bool allowMultipleSpecies)
        {
            // All public entry points lock _lock because InitAndValidate overwrites the shared m_
            // parameter fields used throughout a run. Nested calls from the same thread re-enter
            // the lock without blocking.
            lock (_lock)
            {
                IPSetChargeStateAssignment psetChargeStateMs = null;
                IPSetChargeStateAssignment psetChargeStateMsMs = null;
                // Only the parameter set for the spectrum's own MS stage is passed on; the other
                // stays null in InitAndValidate.
                if (msSpectrum.Description.MSDetails.MSStage == 1)
                    psetChargeStateMs = psetChargeState;
                else
                    psetChargeStateMsMs = psetChargeState;
                InitAndValidate(psetMFG, psetIdScoring, psetTofPeakFinder, psetChargeStateMs, psetChargeStateMsMs);

                if (msSpectrum.Description == null)
                {
                    throw new ArgumentException(BaseUtilities.GetResourceString("MassSpectrum_Not_Constructed"));
                }

                if (!IsMzSpectrum(msSpectrum))
                {
                    throw new ArgumentException(BaseUtilities.GetResourceString("Cannot_GenerateFormulas_For_DeconvolutedSpec"));
                }

                // When the spectrum is an m/z spectrum resulting from compound mining, and peaks have been assigned Ion Species
                // the method can use that information to clip the mzOfInterestArray and search only for peaks of the known ion species
                if (IsCompoundMzSpectrum(msSpectrum) && HasAssignedIonSpecies(msSpectrum))
                {
                    CpdMiningAlgorithm cpdMiningAlg = msSpectrum.Description.CpdMiningAlgorithm;

                    if (CpdMiningAlgorithm.LCMS == cpdMiningAlg
                        || CpdMiningAlgorithm.CompoundsByIteration == cpdMiningAlg
                        || CpdMiningAlgorithm.CompoundsByOutliers == cpdMiningAlg
                        || CpdMiningAlgorithm.CompoundsByIonization == cpdMiningAlg
                        || CpdMiningAlgorithm.GCMS == cpdMiningAlg)
                    {
                        // If a peak has assigned an known ion species, there is sufficient guidance to proceed
                        if (HasKnownAssignedIonSpecies(msSpectrum))
                            return FindFormulasForKnownSpecies(msSpectrum, mzOfInterestArray, msSpectrum.Description.MSDetails.IonPolarity, allowMultipleSpecies);

                        // If the spectrum compound mining algorithm, and the peak has assigned an "unknown" ion species, use the m/z of that peak instead.
                        double mzOfUnknownIonSpecies = MzOfUnknownIonSpecies( msSpectrum );
                        // A NaN result means no unknown-species peak was found, and the caller's
                        // m/z list is kept unchanged.
                        if (!double.IsNaN(mzOfUnknownIonSpecies))
                        {
                            mzOfInterestArray = new double[1];
                            mzOfInterestArray[0] = mzOfUnknownIonSpecies;
                        }
                    }
                }

                // MultiplesRepresentClusterIons is resolved by how many values were given: several
                // are treated as one cluster, a single value as one compound.
                if (mzInterpretation == FormulaCalculator.PeaksInterpretation.MultiplesRepresentClusterIons)
                {
                    if (mzOfInterestArray.Length > 1)
                    {
                        mzInterpretation = FormulaCalculator.PeaksInterpretation.EachAPeakInOneCluster;
                    }
                    else
                    {
                        mzInterpretation = FormulaCalculator.PeaksInterpretation.EachIsACompound;
                    }
                }

                if (mzInterpretation == FormulaCalculator.PeaksInterpretation.EachAPeakInOneCluster)
                {
                    ValidatePeaksForSingleCluster(mzOfInterestArray);
                    return FindSingleClusterFormulas(msSpectrum, mzOfInterestArray);
                }

                return FindMultipleClusterFormulas(msSpectrum, mzOfInterestArray, psetIdScoring);
            }
        }

        /// <summary>
        /// Rejects user-picked peak sets that do not look like one isotope cluster. Values are
        /// rounded to 0.001 before duplicates are checked.
        /// </summary>
        private void ValidatePeaksForSingleCluster(double[] peaks)
        {
            if (peaks != null && peaks.Length > 1)
            {
                List<double> uniquePeaks = new List<double>();
                for (int i = 0; i < peaks.Length; i++)
                {                   
                    double roundPkMz = Math.Round(peaks[i], 3);
                    if (!uniquePeaks.Contains(roundPkMz))
                        uniquePeaks.Add(roundPkMz);
                }

                uniquePeaks.Sort();
                double avgMzDeltaDa = 0;
                // The minimum spacing is computed only when no two values collapsed when rounded.
                // Otherwise it stays 0, which fails the 0.02 check below and reports the peaks as
                // not unique.
                if (uniquePeaks.Count == peaks.Length)
                {
                    avgMzDeltaDa = uniquePeaks[1] - uniquePeaks[0];
                    for (int i = 2; i < uniquePeaks.Count; i++)
                    {
                        double delta = uniquePeaks[i] - uniquePeaks[i - 1];
                        if (delta < avgMzDeltaDa)
                        {
                            avgMzDeltaDa = delta;
                        }
                    }
                }
                // For example, peaks 0.01 apart, or any rounded duplicates, are rejected as not
                // unique.
                if (avgMzDeltaDa < 0.02)
                {
                    UserMessage msg = new UserMessage(0, string.Empty, ProgramModule.CoreTypes, CoreTypesMessages.Msg_ManualMfgPeaksNotUnique);
                    throw new MSDAApplicationException(msg);
                }

                // check the m/z difference of any two adjacent pks is < 1.1
                bool bMoreThan1DaBetweenAdjacentPeaks = (avgMzDeltaDa > 1.1);

                // check if the m/z difference between the first 2 peaks is < 1.05*(largest_peak-smallest_peak)/[(total #peak)-1]
                double largestDeltaPredicted = avgMzDeltaDa * (uniquePeaks.Count - 1);
                double largestDeltaObserved = uniquePeaks[uniquePeaks.Count - 1] - uniquePeaks[0];
                bool bDeltaNot5PctDifferent = (largestDeltaObserved > 1.05 * largestDeltaPredicted);

                if (bMoreThan1DaBetweenAdjacentPeaks || bDeltaNot5PctDifferent)
                {
                    UserMessage msg = new UserMessage(0, string.Empty, ProgramModule.CoreTypes, CoreTypesMessages.Msg_ManualMfgPeaksNotAdjacent);
                    throw new MSDAApplicationException(msg);
                }
            }
        }

        /// <summary>
        /// Find formulae associated with the MS and MSn Spectra.
        /// </summary>
        /// <param name="msSpectrum">The MS spectrum.</param>
        /// <param name="msMsSpectrum">The MS/MS spectrum.</param>
        /// <param name="psetMFG">The MFG's Parameter Set</param>
        /// <param name="psetIdScoring">The MFG's Identity Parameter Set.</param>
        /// <param name="psetTofPeakFinder">The MFG's TOF Peak Finder Parameter Set.</param>
        /// <param name="psetChargeState">The MFG's MSSpecScan (MS) Charge State Parameter Set.</param>
        /// <param name="psetChargeStateMsMs">The MFG's MSSpecMSScan (MS/MS) Charge State Parameter Set.</param>
        /// <returns>Formula Calculator Results</returns>
        [CLSCompliant(false)]
        public IFormulaCalculatorResults FindFormulas( IMassSpectrum msSpectrum, IMassSpectrum msMsSpectrum,
                                                      IPSetFormulaCalculator psetMFG,
                                                      IPSetIdentityScoring psetIdScoring, IPSetTofPeakFinder psetTofPeakFinder, 
                                                      IPSetChargeStateAssignment psetChargeState, IPSetChargeStateAssignment psetChargeStateMsMs )
        {
            lock (_lock)
            {
                InitAndValidate(psetMFG, psetIdScoring, psetTofPeakFinder, psetChargeState, psetChargeStateMsMs);

                if (msSpectrum.Description == null)
                {
                    throw new ArgumentException(BaseUtilities.GetResourceString("MassSpectrum_Not_Constructed"));
                }

                if (msMsSpectrum == null)
                {
                    throw new ArgumentNullException("MsMsSpectrum");
                }

                //
                // Get the precursor used to generate formulas...
                //
                IMSDetails msMsDetails = msMsSpectrum.Description.MSDetails;
                int precursorCharge = msMsDetails.ChargeState;

                // The precursor m/z is the average of the start values of all MZOfInterest ranges.
                // For example, starts of 500.2 and 500.4 give 500.3. An empty list, or a
                // non-positive average, returns null.
                double precursorMz = 0;
                RangeCollection mzList = msMsDetails.MZOfInterest;
                for (int i = 0; i < mzList.Count; ++i)
                {
                    precursorMz += mzList[i].Start;
                }
                if (mzList.Count > 0)
                {
                    precursorMz /= mzList.Count;
                }
                if (precursorMz <= 0)
                {
                    return null;
                }
                return FindFormulas(precursorMz, precursorCharge, msSpectrum, msMsSpectrum, psetMFG, psetIdScoring, 
                                                          psetTofPeakFinder, psetChargeState, psetChargeStateMsMs);
            }
        }

        /// <summary>
        /// Find formulae associated with the MS and MSn Spectra.
        /// </summary>
        /// <param name="precursorMz">Cluster observed m/z of the precursor.</param>
        /// <param name="precursorZ">Precursor charge state.</param>
        /// <param name="msSpectrum">MS Spectrum containing the precursor peak and precursor ion spectrum.</param>
        /// <param name="msMsSpectrum">MSn spectrum containing the product peaks.</param>        
        /// <param name="psetMFG">The MFG's Parameter Set</param>
        /// <param name="psetIdScoring">The MFG's Identity Parameter Set.</param>
        /// <param name="psetTofPeakFinder">The MFG's TOF Peak Finder Parameter Set.</param>
        /// <param name="psetChargeState">The MFG's MSSpecScan (MS) Charge State Parameter Set.</param>
        /// <param name="psetChargeStateMsMs">The MFG's MSSpecMSScan (MS/MS) Charge State Parameter Set.</param>
        /// <returns>Formula Calculator Results</returns>
        [CLSCompliant(false)]
        public IFormulaCalculatorResults FindFormulas( double precursorMz, int precursorZ,
                                                       IMassSpectrum msSpectrum, IMassSpectrum msMsSpectrum,
                                                       IPSetFormulaCalculator psetMFG,
                                                       IPSetIdentityScoring psetIdScoring, IPSetTofPeakFinder psetTofPeakFinder, 
                                                       IPSetChargeStateAssignment psetChargeState, IPSetChargeStateAssignment psetChargeStateMsMs )

        {
            lock (_lock)
            {
                InitAndValidate(psetMFG, psetIdScoring, psetTofPeakFinder, psetChargeState, psetChargeStateMsMs);

                if (msMsSpectrum == null)
                {
                    throw new ArgumentNullException("MsMsSpectrum");
                }
                if (msSpectrum.Description == null)
                {
                    throw new ArgumentException(BaseUtilities.GetResourceString("MassSpectrum_Not_Constructed"));
                }

                IFormulaCalculatorResults results = new FormulaCalculatorResults();

                IMSDetails msDetails = msSpectrum.Description.MSDetails;
                IonPolarity polarity = msDetails.IonPolarity;

                SpectralPeak[] msMsFragments = null;
                // A missing product peak list is replaced by an empty fragment array, so the MS/MS
                // search still runs, just without fragments.
                if (null == msMsSpectrum.PeakList)
                {
                    msMsFragments = new SpectralPeak[0];
                }
                else
                {
                    IPeakList msMsPeakList = msMsSpectrum.PeakList;
                    msMsFragments = new SpectralPeak[msMsPeakList.Count];
                    for ( int ion = 0; ion < msMsPeakList.Count; ++ion )
                    {
                        SpectralPeak peak;
                        peak.CentroidMZ = msMsPeakList[ion].CenterX;
                        peak.Height = (float)msMsPeakList[ion].Height;                        
                        msMsFragments[ion] = peak;
                    }
                }

                // Find formulae using spectrum, precursor and fragment information.
                results = FindFormulas( msSpectrum, precursorMz, precursorZ, polarity, msMsFragments,
                                        psetMFG, psetIdScoring, psetTofPeakFinder, psetChargeState, psetChargeStateMsMs );
                return results;
            }
        }


        /// <summary>
        /// Find formulae for a cluster of MsPeaks
        /// </summary>
        /// <param name="msSpectrum">DataAnalysis MassSpectrum</param>
        /// <param name="precursorMz">MzPeakValue</param>
        /// <param name="precursorZ">Precursor charge state</param>
        /// <param name="ionPolarity">Ion polarity of spectrum</param>
        /// <param name="msMsFragments">DataAnalysis Structure</param>
        /// <param name="psetMFG">The MFG's Parameter Set</param>
        /// <param name="psetIdScoring">The MFG's Identity Parameter Set.</param>
        /// <param name="psetTofPeakFinder">The MFG's TOF Peak Finder Parameter Set.</param>
        /// <param name="psetChargeStateMs">The MFG's MSSpecScan (MS) Charge State Parameter Set.</param>
        /// <param name="psetChargeStateMsMs">The MFG's MSSpecMSScan (MS/MS) Charge State Parameter Set.</param>
        /// <returns>Formula Calculator Results</returns>
        [CLSCompliant(false)]
        public IFormulaCalculatorResults FindFormulas(IMassSpectrum msSpectrum, double precursorMz, int precursorZ, IonPolarity ionPolarity,
                                                      SpectralPeak[] msMsFragments,
                                                      IPSetFormulaCalculator psetMFG,
                                                      IPSetIdentityScoring psetIdScoring, IPSetTofPeakFinder psetTofPeakFinder, 
                                                      IPSetChargeStateAssignment psetChargeStateMs, IPSetChargeStateAssignment psetChargeStateMsMs)
        {
            lock (_lock)
            {
                InitAndValidate(psetMFG, psetIdScoring, psetTofPeakFinder, psetChargeStateMs, psetChargeStateMsMs);

                IFormulaCalculatorResults results = new FormulaCalculatorResults();

                try
                {
                    NotifyAlgorithmProgress(ProgressStage.Start, 0, Resources.Starting);
                    if (msSpectrum.Description == null)
                    {
                        throw new ArgumentException("MassSpectrum is not completely constructed; can't do formula generation");
                    }

                    // Construct precursor peak and ion species information.
                    ClusterInfo precursorPeakInfo = null;
                    ISpeciesDefinition precursorSpecies = null;
                    if (msSpectrum != null)
                    {
                        // If the calulation corresponds to the MS Spectrum, use the precursor peak (cluster) from the spectrum.

                        // Note that the precursor m/z value with be set if this method used in the structure determination flow, but
                        // not if called as from ID Browser context menu.
                        int msLevel = msSpectrum.Description.MSDetails.MSStage;
                        // The tolerance depends on both the precursor m/z and the compound-mining
                        // algorithm that produced the spectrum.
                        double tolDa = m_msUtilities.MzMatchTolerance(precursorMz, msSpectrum.Description.CpdMiningAlgorithm);
                        string maxAtomSpecialElementFormula = m_msUtilities.SpecialElementLimitFormula(m_psetMFG.ElementLimits);

                        IMsPeak ptm = FindPeakZeroThreshold(msSpectrum, precursorMz, tolDa);
                        if (ptm != null)
                        {
                            // FindPeakZeroThreshold will not change the charge state if no match...
                            if (0 != precursorZ)
                                ptm.ChargeState = precursorZ;

                            List<IMsPeak> msClusterPeaks = m_msUtilities.GetClusterPeaks(msSpectrum, ptm.CenterX, ptm.Height,
                                precursorZ, maxAtomSpecialElementFormula);
                            if (msClusterPeaks.Count > 0)
                            {
                                // This is now the monoisotopic peak (vs. most abundant peak)
                                IMsPeak monoisotopicPeak = msClusterPeaks[0];
                                // The cluster's first peak is treated as monoisotopic, and its
                                // charge and m/z replace the caller's values.
                                if (monoisotopicPeak.HasValue(ResultAttribute.ChargeState)) // Future reference, CIS SA-2011 exposure
                                    precursorZ = monoisotopicPeak.ChargeState;
                                if (monoisotopicPeak != null)
                                    precursorMz = monoisotopicPeak.CenterX;
                            }

                            // A charge still unknown at this point defaults to +1 for species
                            // building. This happens even for negative spectra, where the sign
                            // comes from polarity inside IonSpeciesFromSpectrum.
                            if (precursorZ == 0)
                            {
                                precursorZ = 1;
                            }
                            precursorSpecies = IonSpeciesFromSpectrum(msSpectrum,
                                                                      precursorZ,
                                                                      precursorMz);
                            precursorPeakInfo = MakeMsPeakCluster(msClusterPeaks,
                                                                  precursorSpecies, msLevel, this.m_psetMFG.MaximumMass);
                        }
                    }

                    // Fall back if no precursor peak found.  Use the PSet to populate the precursor species.
                    if (msSpectrum == null || precursorPeakInfo == null)
                    {
                        // Note the charge state of this precursor is unknown - the potential error is documented in formulas.xml schema.
                        string chargeCarrier = string.Empty;
                        if (ionPolarity == IonPolarity.Negative)
                        {
                            chargeCarrier = m_psetMFG.NegativeAssumedChargeCarrier;
                            if (precursorZ == 0)
                            {
                                precursorZ = -1;
                            }
                        }
                        else
                        {
                            chargeCarrier = m_psetMFG.PositiveAssumedChargeCarrier;
                            if (precursorZ == 0)
                            {
                                precursorZ = 1;
                            }
                        }

                        precursorSpecies = MakeMsIonSpecies(ionPolarity, precursorZ, chargeCarrier);
                    }

                    // Add new formula list to result

                    IFormulaList formulaList = new FormulaList();
                    formulaList.Mz = precursorMz;
                    ((FormulaList)formulaList).SpeciesDefinition = precursorSpecies;

                    // When the precursor is over MaximumMass, the result is a single list carrying
                    // the exceeded limit and abundance, with no compositions computed.
                    if (precursorPeakInfo != null)
                    {
                        // Check to assure that the MFG's Maximum Mass specification will not prohibit
                        precursorPeakInfo.UpdateMassLimitCheck(precursorMz, m_psetMFG.MaximumMass);
                        if (precursorPeakInfo.ExceedsMassLimit)
                        {
                            ((FormulaList)formulaList).ExceededNeutralMassLimit = m_psetMFG.MaximumMass;
                            if (precursorPeakInfo.SpectralPeakList != null && precursorPeakInfo.SpectralPeakList.Count > 0)
                            {
                                ((FormulaList)formulaList).AssignedAbundance = precursorPeakInfo.SpectralPeakList[0].Height;
                            }
                            results.Add(formulaList);
                            return results;
                        }
                    }

                    if (this.m_cancelIndicator.Cancel)
                    {
                        return results;
                    }

                    int msMs1StartingPercentage = 90;
                    NotifyAlgorithmProgress(ProgressStage.StepStart, msMs1StartingPercentage,
                                            Resources.StartingMFGFor_0, PrecisionLibrary.Format(precursorMz, DataValueType.SinglePrecisionFloat, DataUnit.MassToChargeRatio));

                    //
                    // Run MS/MS formula generation
                    //
                    // Only meaningful to MS/MS, so we'll just turn off the others.
                    short numHLost = 0;         // Counter for hydrogen ion (non-electron)
                    int charge = Math.Abs(precursorZ);
                    string modifierFormula = precursorSpecies.ModifierFormula;

                    // For negative ions the charge becomes negative. An "H" or "-H" carrier is
                    // rewritten as "-(H)", and |z| hydrogens count as lost, so candidates must
                    // keep at least that many H.
                    if (ionPolarity == IonPolarity.Negative)
                    {
                        charge = -charge;
                        if ((modifierFormula == "H") || (modifierFormula == "-H"))
                        {
                            modifierFormula = "-(H)";
                            numHLost = (short)Math.Abs(charge);
                        }
                    }

                    FormulaGenerator.UserParameters parametersMfg = GetCalcParametersForMsSpectrum(numHLost, charge, precursorSpecies);

                    // Parameters for MS/MS.
                    double[] massAccuracyCoeffecients = GetMsMsCalculatorParametersFromPSet();

					Agilent.MassSpectrometry.DataAnalysis.MassHunter.IsotopeCharacteristics
						isotopeFlags;
					List<SpectralPeak> precursorIsotopePeaks = null;
                    List<IMsPeak> precursorIsotopePeakCluster = null;

                    if (precursorPeakInfo != null)
                    {
                        precursorIsotopePeaks = precursorPeakInfo.SpectralPeakList;
                        precursorIsotopePeakCluster = precursorPeakInfo.MsPeakList;
                        // Limit to single, not isotopic peaks if lacking isotopes, or producing too many compositions
                        if ((precursorIsotopePeaks != null) && (precursorIsotopePeaks.Count == 0))
                        {
                            precursorIsotopePeaks = null;
                            precursorIsotopePeakCluster = null;
                        }
                    }

                    // The isotope model is read from the MS/MS parameter set. This throws if that
                    // set is null.
                    switch( psetChargeStateMsMs.IsotopeModel )
                    {
                        case IsotopeModelType.ModifiedSimpleEstimate:
                            // ModifiedSimpleEstimate scores spacing and intensity only when at
                            // least 3 precursor isotope peaks are observed; with 1 or 2 peaks
                            // isotopes are ignored, and with no cluster both are used.
                            if (precursorIsotopePeaks != null && precursorIsotopePeaks.Count < 3) // 3 Match twice isotope_mass
                                isotopeFlags = Agilent.MassSpectrometry.DataAnalysis.MassHunter.IsotopeCharacteristics.None;
                            else
                                isotopeFlags = Agilent.MassSpectrometry.DataAnalysis.MassHunter.IsotopeCharacteristics.SpacingAndIntensity;
                            break;
                        case IsotopeModelType.SimpleEstimate:
                            isotopeFlags = Agilent.MassSpectrometry.DataAnalysis.MassHunter.IsotopeCharacteristics.Intensity;
                            break;
                        case IsotopeModelType.None:
                        default:
                            isotopeFlags = Agilent.MassSpectrometry.DataAnalysis.MassHunter.IsotopeCharacteristics.None;
                            break;
                    }
					
                    double observedPrecursorMass;
                    IComposition[] compositions;
                    // A single observed peak, or none, is searched by m/z alone; two or more peaks
                    // are passed as a whole isotopic cluster.
                    if( precursorIsotopePeaks == null || precursorIsotopePeaks.Count == 1 )
                    {
                        double precurMz;
                        if (precursorIsotopePeaks != null)
                            precurMz = precursorIsotopePeaks[0].CentroidMZ;
                        else
                            precurMz = precursorMz;
						compositions = FormulaGeneratorMS2.FindPrecursorCompositions( precurMz,
												precursorSpecies, parametersMfg, isotopeFlags,
											    msMsFragments, massAccuracyCoeffecients,
						                        out observedPrecursorMass );
					}
					else		// Use isotopic peak cluster
					{
						SpectralPeak[] isotopicPeaks = precursorIsotopePeaks.ToArray();
						compositions = FormulaGeneratorMS2.FindPrecursorCompositions( isotopicPeaks,
											precursorSpecies, parametersMfg, isotopeFlags,
										    msMsFragments, massAccuracyCoeffecients,
											out observedPrecursorMass );
					}
					// An empty composition array returns results without a formula list. A null
					// array, by contrast, still reaches PopulateFormulaListWithCompositions.
					if( (compositions != null) && (compositions.Length == 0) )
					{
						return results;		// No compositions, skip to next spectrum.
					}

                    // Add the species to this set of formulae, also set the assumed precursor charge state,
                    ((FormulaList)formulaList).TargetFormulaTracker = FormulaGenerator.LastTargetFormulaTracker;
                    // Isotope scores are copied into formulas only when more than one precursor
                    // isotope peak was observed.
                    bool isMsSpectrum = (precursorIsotopePeaks != null) && (precursorIsotopePeaks.Count > 1);
                    PopulateFormulaListWithCompositions(numHLost, compositions, precursorSpecies, formulaList,
                        precursorIsotopePeakCluster, isMsSpectrum);

                    results.Add(formulaList);
                    //If the peaklist is from the current spectrum (MSScan Results node) then the best match
                    //  peak list needs to highlight the best match of the MFG list.
                    results.ClearHighlights();

                    //Since the results from MFG for each scan are exclusive from the results of
                    //  other scans, so we can just the first "best" is the "best" among them.
                    //  no need to go through the whole list anymore.
                    foreach (IFormula formula in formulaList)
                    {
                        if (formula.Best)
                        {
                            formula.Highlighted = true;
                            break;
                        }
                    }

                    //
                    // Tell Spectrum that we have matched the peaks
                    //
                    if (precursorIsotopePeakCluster != null)
                    {
                        IPrecursorIdResults precursorIdResults = new PrecursorIdResults(precursorIsotopePeakCluster,
                                                                                        precursorZ);
                        msSpectrum.ResultList.Add(precursorIdResults);
                    }

                    return results; 
                }
                finally
                {
                    NotifyAlgorithmProgress(ProgressStage.Complete, 100, Resources.Completed);
                }
            } // complete lock
        }
        private void InitAndValidate(IPSetFormulaCalculator psetMFG,
                                    IPSetIdentityScoring psetIdScoring,
                                    IPSetTofPeakFinder psetTofPeakFinder,
                                    IPSetChargeStateAssignment psetChargeStateMs,
                                    IPSetChargeStateAssignment psetChargeStateMsMs)
        {
            // m_psetChargeStateMsMs is not cleared here. A call that passes null for it keeps the
            // MS/MS set from an earlier call on this instance.
            m_psetMFG = null;
            m_psetIdScoring = null;
            m_psetTofPeakFinder = null;
            m_psetChargeStateMs = null;

            if( psetMFG == null ) 
                throw new ArgumentNullException( "IPSetFormulaCalculator" );
            m_psetMFG = psetMFG;

            if (psetIdScoring == null)
                m_psetIdScoring = new PSetIdentityScoring();
            else
                m_psetIdScoring = psetIdScoring;

            // Charge-state and peak-finder sets are cloned, because peak-finding code below
            // changes the peak-finder range in place and must not touch the caller's object.
            if (psetChargeStateMs != null)
                m_psetChargeStateMs = psetChargeStateMs.Clone();
            if (psetChargeStateMsMs != null)
                m_psetChargeStateMsMs = psetChargeStateMsMs.Clone();
            if (psetTofPeakFinder != null)
                m_psetTofPeakFinder = psetTofPeakFinder.Clone();

            m_msUtilities = new MsUtilities(m_psetChargeStateMs, m_psetChargeStateMsMs, m_psetTofPeakFinder);
        }

        private bool IsMzSpectrum(IMassSpectrum ms)
        {
            bool retVal = false;

            // A spectrum counts as m/z only when its X values are m/z values; deconvoluted
            // spectra (masses) fail this check.
            if ((ms.XYStore != null) && (ms.XYStore.DataUnits.XValueType == DataValueType.Mz))
            {
                retVal = true;
            }
            return retVal;
        }

        private bool IsCompoundMzSpectrum(IMassSpectrum ms)
        {
            bool retVal = false;
            if (ms.Description == null)
            {
                throw new ArgumentException(BaseUtilities.GetResourceString("IncompleteMassSpectrum_NoDescription"));
            }
            if (IsMzSpectrum(ms))
            {
                switch (ms.Description.CpdMiningAlgorithm)
                {
                    case CpdMiningAlgorithm.CompoundsByBruteForce:
                    case CpdMiningAlgorithm.CompoundsByIonization:
                    case CpdMiningAlgorithm.CompoundsByIteration:
                    case CpdMiningAlgorithm.GCMS:
                    case CpdMiningAlgorithm.LCMS:
                    case CpdMiningAlgorithm.ModelingOfCRF:
                    case CpdMiningAlgorithm.CompoundsByOutliers:
                    case CpdMiningAlgorithm.OtherMFE:
                    case CpdMiningAlgorithm.MolecularFeatures:
                    case CpdMiningAlgorithm.Lipidomics:
                        retVal = true;
                        break;
                    case CpdMiningAlgorithm.Binning:
                    case CpdMiningAlgorithm.GenericPeakFinding:
                        retVal = false;
                        break;
                    case CpdMiningAlgorithm.Undefined:
                    default:
                        retVal = false;
                        break;
                }
            }
            return retVal;
        }

        private bool HasAssignedIonSpecies(IMassSpectrum ms)
        {
            bool retVal = false;
            IPeakList peaks = ms.PeakList;
            if (peaks != null)
            {
                foreach (IPeak p in peaks)
                {
                    if (((IResultAttributes)p).HasValue(ResultAttribute.IonSpecies))
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }
        private bool HasKnownAssignedIonSpecies(IMassSpectrum ms)
        {
            bool retVal = false;
            IPeakList peaks = ms.PeakList;
            if (peaks != null)
            {
                foreach (IPeak p in peaks)
                {
                    if (((IResultAttributes)p).HasValue(ResultAttribute.IonSpecies))
                    {
                        string unknownType = ((IResultAttributes)p).ValueString(ResultAttribute.IonSpecies);
                        // "(M+?)" and "M" mark unknown species; any other IonSpecies value counts
                        // as known.
                        if (unknownType != "(M+?)" && unknownType != "M")
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
            }
            return retVal;
        }

        private double MzOfUnknownIonSpecies(IMassSpectrum ms)
        {
            double retVal = double.NaN;
            IPeakList peaks = ms.PeakList;
            if (peaks != null)
            {
                foreach (IPeak p in peaks)
                {
                    if (((IResultAttributes)p).HasValue(ResultAttribute.IonSpecies))
                    {
                        string unknownType = ((IResultAttributes)p).ValueString(ResultAttribute.IonSpecies);
                        if (unknownType == "(M+?)" || unknownType == "M")
                        {
                            retVal = p.CenterX;
                            break;
                        }
                    }
                }
            }
            return retVal;
        }
#region Private Routines
        
        /// <summary>
        /// Finds peaks with a zero height threshold within ±5 m/z of the target and returns the
        /// nearest one, or null if it lies beyond toleranceDa.
        /// </summary>
        private IMsPeak FindPeakZeroThreshold(IMassSpectrum spectrum, double mzOfInterest, double toleranceDa)
        {
            List<IMsPeak> pks = new List<IMsPeak>();
            IFindPeaks pf = new FindPeaksMS();
            FindPeaksMSParameters parms = new FindPeaksMSParameters();

            // Force Tof peak finder. Work best with TOF data.

            IPSetTofPeakFinder tpf = m_psetTofPeakFinder;
            // This changes the stored TOF peak-finder set, which is the clone made in
            // InitAndValidate, so the range persists into later peak searches on this instance.
            tpf.DoRestrictXRange = true;
            IMinMaxRange rng = (IMinMaxRange)tpf.RestrictedXRange;
            rng.Min = mzOfInterest - 5;
            rng.Max = mzOfInterest + 5;
            tpf.RestrictedXRange = rng;
            parms.TOFParameters = tpf;
            IPSetPeakFilter pbp = new PSetMSPeakFilter();
            pbp.PeakHeightAbsThreshold = 0;
            pbp.PeakFilter = PeakFilterType.HeightAbs_Cutoff;
            parms.PeakFilterParameters = pbp;

            IPeakList peakList;
            pf.FindPeaks(spectrum, parms, out peakList);

            IMsPeak objectPeak = null;


            int peakIndex = peakList.NearestPeak(ResultAttribute.Mz, (object)mzOfInterest, ClosestType.Undefined);

            if (peakIndex >= 0)
            {
                objectPeak = (IMsPeak)peakList[peakIndex];
                double peakMz = objectPeak.CenterX;
                double dist = Math.Abs(peakMz - mzOfInterest);
                // Make sure peak within specified distance of object.
                if (dist > toleranceDa)
                {
                    objectPeak = null;
                }
                else
                {
                    // The charge on the match is cleared so that callers set it from their own
                    // information.
                    objectPeak.ClearValues(ResultAttribute.ChargeState);
                }
            }
            return objectPeak;
        }
        private ISpeciesDefinition IonSpeciesFromPSet()
        {
            string chargeCarrier = string.Empty;
            IonPolarity polarity = IonPolarity.Positive;
            // A charge of 0 leaves the carrier empty and the polarity positive, and
            // MakeMsIonSpecies then returns a species with no charge.
            long iCharge = m_psetMFG.ChargeState;
            if (iCharge > 0)
            {
                chargeCarrier = m_psetMFG.PositiveAssumedChargeCarrier.Trim();
                polarity = IonPolarity.Positive;
            }
            else if (iCharge < 0)
            {
                chargeCarrier = m_psetMFG.NegativeAssumedChargeCarrier.Trim();
                polarity = IonPolarity.Negative;
            }

            return MakeMsIonSpecies(polarity, iCharge, chargeCarrier);
        }

        private ISpeciesDefinition IonSpeciesFromSpectrum(IMassSpectrum spectrum,
                                                          int chargeState,
                                                          double mzOfInterest)
        {
            int msLevel = spectrum.Description.MSDetails.MSStage;
            IonPolarity polarity = spectrum.Description.MSDetails.IonPolarity;
            
            ISpeciesDefinition species = null;
            // MS2 and higher spectra use a bare electron-charged species. For example, positive
            // z=2 gives ElectronCount -2 and no modifier.
            if (msLevel > 1)
            {
                // Use MassHunter standard for MS2 spectra without a species
                species = new SpeciesDefinition();
                species.BaseCount = 1;
                int chargeScale = polarity == IonPolarity.Positive ? 1 : -1;
                species.ElectronCount = -1 * chargeScale * chargeState;
                species.ModifierCount = 0;
                species.ModifierFormula = string.Empty;
            }
            else
            {
                // Try to get the tolerance of the peakList of the spectrum
                IMassSpecDescription spec = spectrum.Description;
                double toleranceDa = 0.0d;
                if (mzOfInterest > 0)
                    toleranceDa = m_msUtilities.MzMatchTolerance(mzOfInterest, spec.CpdMiningAlgorithm);

                // First check for a match in the TOF spectrum peak list, in case peak has one...
                if ((mzOfInterest > 0) && (spec.SpecType == SpecType.BioMolFormula))
                {
                    IPeakList peakList = spectrum.PeakList;
                    if (peakList != null)
                    {
                        int peakIndex = peakList.NearestPeak(ResultAttribute.Mz, (object)mzOfInterest, ClosestType.Undefined);
                        if (peakIndex >= 0)
                        {
                            IMfeMsPeak mfePeak = peakList[peakIndex] as IMfeMsPeak;
                            if (mfePeak != null)
                            {
                                double dist = Math.Abs(mfePeak.CenterX - mzOfInterest);

                                // Now if the peak matches close enough, take mass and charge state from the peak
                                if ((dist <= toleranceDa) && mfePeak.HasValue(ResultAttribute.IonSpecies))
                                {
                                    string ionSpecies = mfePeak.IonSpecies;
                                    species = null;
                                    // Take species from peak if we got one.
                                    if (ionSpecies != "(M+?)" && ionSpecies != "M" && ionSpecies != "")
                                    {
                                        species = SpeciesDefinition.Parse(ionSpecies);
                                        // A species parsed from the peak is dropped when its
                                        // charge magnitude differs from the requested charge.
                                        if (species != null && Math.Abs( species.ElectronCount ) != Math.Abs( chargeState ))
                                        {
                                            // polarity or multiple ensued.
                                            species = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Note: Compositions mined in 2011 (such as BioLCMS) may not populate a TOF spectrum peak list...
                if (species == null && (mzOfInterest > 0) && (null != spectrum.ResultList))
                {
                    // In the case of a DB-matched spectrum, see if the match specifies a species that we
                    // are looking at and use it.  Note that for DB-hinted structure determination, this
                    // may be more than one species...
                    ICpdDbSearchResults cpdHitResults = spectrum.ResultList.ResultOfType(typeof(ICpdDbSearchResults)) as ICpdDbSearchResults;
                    if (cpdHitResults != null)
                    {
                        foreach (ICpdDbSearchHitList hitList in cpdHitResults)
                        {
                            if (hitList.Count > 0)
                            {
                                // Only use species of hits whose mass is close to what we're looking at.
                                double ppmDiff = 1.0E6 * (Math.Abs(hitList.Mz - mzOfInterest) / mzOfInterest);
                                if (ppmDiff > 50)
                                {
                                    continue;
                                }

                                ICpdDbSearchHit hit = hitList.BestHit;
                                if (hit != null)
                                {
                                    string ionSpecies = hit.IonSpecies;
                                    species = SpeciesDefinition.Parse(ionSpecies);
                                    // polarity or multiple ensued or charge state is different
                                    if (species == null || Math.Abs( species.ElectronCount ) == Math.Abs(chargeState))
                                    {
                                        break;
                                    }
                                    species = null;
                                }
                            }
                        }
                    }
                }
                if (species == null)
                {
                    // Not specified in hit or peak, use the pset to figure out the charge state.
                    string chargeCarrier = string.Empty;
                    if (polarity == IonPolarity.Negative)
                    {
                        chargeCarrier = m_psetMFG.NegativeAssumedChargeCarrier;
                    }
                    else
                    {
                        chargeCarrier = m_psetMFG.PositiveAssumedChargeCarrier;
                    }

                    species = MakeMsIonSpecies(polarity, chargeState, chargeCarrier);
                }
            }

            return species;
        }

        /// <summary>
        /// ElectronCount is the negated charge, so positive ions have a negative count. An "H" or
        /// "-H" carrier on a negative ion becomes a modifier count of -z of "H", meaning
        /// deprotonation. A charge of 0 yields a base-only species, with polarity not checked.
        /// </summary>
        private ISpeciesDefinition MakeMsIonSpecies(IonPolarity polarity,
                                                    long chargeState,
                                                    string chargeCarrier)
        {
            ISpeciesDefinition species = new SpeciesDefinition();
            species.BaseCount = 1;
            if (chargeState != 0)
            {
                int charge = (int)Math.Abs(chargeState);
                if (polarity == IonPolarity.Positive)
                {
                    species.ElectronCount = -charge;
                    if (this.ModifierIsElectron(chargeCarrier))
                    {
                        species.ModifierCount = 0;
                        species.ModifierFormula = String.Empty;
                    }
                    else
                    {
                        species.ModifierCount = charge;
                        species.ModifierFormula = chargeCarrier;
                    }
                }
                else if (polarity == IonPolarity.Negative)
                {
                    species.ElectronCount = charge;
                    if (this.ModifierIsElectron(chargeCarrier))
                    {
                        species.ModifierCount = 0;
                        species.ModifierFormula = String.Empty;
                    }
                    else if ((chargeCarrier == "H") || (chargeCarrier == "-H"))
                    {
                        species.ModifierCount = -charge;
                        species.ModifierFormula = "H";
                    }
                    else
                    {
                        species.ModifierCount = charge;
                        species.ModifierFormula = chargeCarrier;
                    }
                }
                else
                {
                    throw new ArgumentException(BaseUtilities.GetResourceString("ChargeState_With_IonPolarity") +
                                                polarity.ToString());
                }
            }
            return species;
        }

        private bool ModifierIsElectron(string modifierFormula)
        {
            // Comparison ignores case and surrounding spaces; "electron" and "radical" both mean
            // no modifier. A null carrier throws.
            string mod = modifierFormula.Trim().ToLower(CultureInfo.InvariantCulture);
            return (mod == "electron") || (mod == "radical");
        }

        private ClusterInfo MakeMsPeakCluster(List<IMsPeak> msPeaks,
                                              ISpeciesDefinition speciesDefinition,
                                              int msLevel,
                                              double maxMassForMFG)
        {
            ClusterInfo info = new ClusterInfo();
            info.Species = speciesDefinition;
            // The cluster charge is taken from the species: for example, ElectronCount -2 gives
            // charge +2.
            info.ChargeState = -1 * speciesDefinition.ElectronCount;

            List<SpectralPeak> peakList = new List<SpectralPeak>();
            List<IMsPeak> msPeakList = new List<IMsPeak>();
            info.SpectralPeakList = peakList;
            info.MsPeakList = msPeaks;

            if (msPeaks != null)
            {
                // The mass-limit check uses the first peak m/z times the charge magnitude.
                // UpdateMassLimitCheck is called again later with the final m/z.
                if (msPeaks.Count > 0)
                    info.UpdateMassLimitCheck(msPeaks[0].CenterX, maxMassForMFG);

                bool allPeaks = false;
                // allPeaks is always true, so every peak is copied whatever the MS level.
                allPeaks = true;
                for (int i = 0; i < msPeaks.Count; i++)
                {
                    if (allPeaks || msLevel == 1 || i == 0) // In a BMK spectrum, we want the entire cluster, in a CA consensus spectrum, we just want the first
                    {
                        IMsPeak msPeak = msPeaks[i];
                        msPeakList.Add(msPeak);
                        SpectralPeak peakInfo = new SpectralPeak(msPeak.CenterX, (float)msPeak.Height);
                        peakList.Add(peakInfo);
                    }
                }
            }

            return info;
        }

        private IFormulaCalculatorResults FindFormulasForKnownSpecies(IMassSpectrum spectrum, double[] mzOfInterest, IonPolarity polarity, bool allowMultipleSpecies)
        {
            IFormulaCalculatorResults results = new FormulaCalculatorResults();
            NotifyAlgorithmProgress(ProgressStage.Start, 0, Resources.Starting);
            try
            {
                //
                // Get an assortment of clusters for each species that have been assigned Ion Species.
                // For those species identified in the mzOfInterestArray, set the compute formula flag.
                //

                List<ClusterInfo> clusters = null;

                CpdMiningAlgorithm cpdMiningAlg = spectrum.Description.CpdMiningAlgorithm;
                // LCMS and CompoundsByIteration group peaks by IonSpecies; other algorithms build
                // clusters from special peaks instead.
                if (cpdMiningAlg == CpdMiningAlgorithm.LCMS || cpdMiningAlg == CpdMiningAlgorithm.CompoundsByIteration)
                {
                    clusters = this.GetSpeciatedPeakClusters(spectrum.PeakList);
                }
                else
                {
                    // Special methodology for CBO, CBIZ, GCMS, (BioLCMS - does not populate PeakList?...)
                    clusters = this.GetSpecialPeakClustersWithSpecies(spectrum);
                }

                if (clusters == null)
                {
                    return results;
                }

                // Figure out which clusters to compute.

                // If m/z of interest was supplied, only compute the species that
                // has the nearest peak to desired m/z.
                if (mzOfInterest.Length > 0)
                {
                    for (int i = 0; i < mzOfInterest.Length; i++)
                    {
                        double mzObject = mzOfInterest[i];
                        int closestSpeciesIndex = -1;
                        double bestmz = double.MaxValue;
                        
                        for (int j = 0; j < clusters.Count; j++)
                        {
                            ClusterInfo species = clusters[j];

                            for (int m = 0; m < species.SpectralPeakList.Count; m++)
                            {
                                double dist = Math.Abs(mzObject - species.SpectralPeakList[m].CentroidMZ);
                                if (dist < bestmz)
                                {
                                    closestSpeciesIndex = j;
                                    bestmz = dist;
                                }
                            }
                        }

                        if (closestSpeciesIndex >= 0)
                        {
                            clusters[closestSpeciesIndex].ComputeFormulas = true;
                        }
                    }
                }
                else if (allowMultipleSpecies)
                {
                    // Compute all species.
                    for (int i = 0; i < clusters.Count; i++)
                    {
                        ClusterInfo species = clusters[i];
                        {
                            clusters[i].ComputeFormulas = true;
                        }
                    }
                }
                else
                {
                    // Compute only the species with the highest peak.
                    ClusterInfo selClust = null;
                    float maxHeight = 0;
                    foreach (ClusterInfo cluster in clusters)
                    {
                        // Set the flag false, for this object or for all...
                        cluster.ComputeFormulas = false;

                        float heightt = 0;
                        foreach (SpectralPeak peak in cluster.SpectralPeakList)
                        {
                            if (peak.Height > heightt)
                                heightt = peak.Height;
                        }
                        if (heightt > maxHeight)
                        {
                            maxHeight = heightt;
                            selClust = cluster;
                        }
                    }
                    // If every cluster has zero height, selClust stays null and this line throws.
                    selClust.ComputeFormulas = true;
                }

                // Remove species we're not going to compute now...
                for (int i = clusters.Count - 1; i >= 0; i--)
                {
                    if (!clusters[i].ComputeFormulas)
                    {
                        clusters.RemoveAt(i);
                    }
                }

                if (this.m_cancelIndicator.Cancel)
                {
                    return results;
                }

                int userPercent = 20;
                int percentPer = 0;
                if (clusters.Count > 0)
                {
                    // Progress gives 20% to setup and splits the remaining 80% evenly across
                    // clusters. For example, 4 clusters get 20% each, of which half is reported at
                    // each step start.
                    percentPer = (100 - userPercent) / clusters.Count;
                }
                int progress = userPercent;

                // Perform MFG on the peaks specified.

                int msLevel = spectrum.Description.MSDetails.MSStage;
                foreach (ClusterInfo cluster in clusters)
                {
                    if (cluster.SpectralPeakList.Count > 0)
                    {
                        double precursorMz = cluster.SpectralPeakList[0].CentroidMZ;
                        if (m_cancelIndicator.Cancel)
                        {
                            return results;
                        }
                        progress += (percentPer / 2);
                        NotifyAlgorithmProgress(ProgressStage.StepStart, progress, Resources.StartingMFGFor_0, precursorMz);
                        cluster.UpdateMassLimitCheck(precursorMz, m_psetMFG.MaximumMass);


                        IFormulaList resultsForACluster = CreateFormulaList(cluster, msLevel);

                        // Delete any existing results for the m/z we are using.  (Sometimes they can get
                        // duplicated if we are iterating and get the same mz...)
                        for (int i = results.Count - 1; i >= 0; --i)
                        {
                            var result = results[i];
                            if (result.Mz == resultsForACluster.Mz)
                            {
                                results.RemoveAt(i);
                            }
                        }

                        results.Add(resultsForACluster);
                    }
                }
                PickBestMfeFormula(results);                  
                return results;
            }
            finally
            {
                NotifyAlgorithmProgress(ProgressStage.Complete, 100 , Resources.Completed);
            }
        }

        private List<ClusterInfo> GetSpeciatedPeakClusters(IPeakList peakList)
        {
            List<ClusterInfo> retVal = new List<ClusterInfo>();
            if (peakList != null)
            {
                // Sorting by m/z makes consecutive peaks with the same species string form one
                // cluster. A change of species starts a new cluster, and the same species
                // reappearing later becomes a separate cluster. Note that this sorts the
                // spectrum's own peak list.
                peakList.Sort(ResultAttribute.Mz);
                ClusterInfo curCluster = null;
                string curSpecies = string.Empty;
                foreach (IMsPeak p in peakList)
                {
                    if (p.HasValue(ResultAttribute.IonSpecies))
                    {
                        string peakSpecies = p.IonSpecies;
                        if (peakSpecies != curSpecies)
                        {
                            curCluster = new ClusterInfo();
                            curCluster.Species = Agilent.MassSpectrometry.DataAnalysis.SpeciesDefinition.Parse(peakSpecies);
                            retVal.Add(curCluster);
                            curSpecies = peakSpecies;
                            // Ion Species is populated, but charge state may not be...
                            if (p.HasValue(ResultAttribute.ChargeState))
                                curCluster.ChargeState = p.ChargeState;
                        }
                        if (curCluster != null)
                        {
                            SpectralPeak spk;
                            spk.CentroidMZ = p.CenterX;
                            spk.Height = (float)p.Height;
                            curCluster.SpectralPeakList.Add(spk);
                            curCluster.MsPeakList.Add(p);
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Compose clusters from "special" peaks only
        /// </summary>
        /// <param name="spectrum">MS spectrum</param>
        /// <returns>List of ClusterInfo, including check for preferred charge state.</returns>
       private List<ClusterInfo> GetSpecialPeakClustersWithSpecies(IMassSpectrum spectrum)
        {
            List<ClusterInfo> retVal = new List<ClusterInfo>();
            // Get the "special" peaks...
            List<ClusterInfo> specialPeakActualCluster = new List<ClusterInfo>();
            List<IMsPeak> specialPeaks = new List<IMsPeak>();
            if (spectrum.PeakList != null)
            {
                foreach (IMsPeak p in spectrum.PeakList)
                {
                    IResultAttributes attrs = p as IResultAttributes;
                    if (p.IsSpecial && attrs.HasValue(ResultAttribute.FeatureLabel))
                    {
                        specialPeaks.Add(p);
                    }
                }
            }

            // The special peaks with the same cpd pathway string, usually only one of these charge states will be used by MFG.
            foreach (IMsPeak p in specialPeaks)
            {
                string targetIonSpecies = p.TargetCpdIonSpecies;
                double intensity = p.Height;
                IMsPeak mostAbundantPeak = p;
                // Find all special peaks of the same ion species (different charge states) to find the most abundant one.
                foreach (IMsPeak q in spectrum.PeakList)
                {
                    IResultAttributes attrs = q as IResultAttributes;
                    if (attrs.HasValue(ResultAttribute.FeatureLabel) && 
                        q.TargetCpdIonSpecies == targetIonSpecies && q.Height>intensity)
                    {
                        mostAbundantPeak = q;
                        intensity = q.Height;
                    }
                }
                ClusterInfo specialCluster = new ClusterInfo();
                SpectralPeak spk;
                spk.CentroidMZ = mostAbundantPeak.CenterX;
                spk.Height = (float)mostAbundantPeak.Height;
                specialCluster.SpectralPeakList.Add(spk);
                specialCluster.MsPeakList.Add(mostAbundantPeak);
                string speciesDef = mostAbundantPeak.TargetCpdIonSpecies;
                ISpeciesDefinition species = SpeciesDefinition.Parse(speciesDef);
                specialCluster.Species = species;
                specialPeakActualCluster.Add(specialCluster);
            }
            foreach (ClusterInfo ic in specialPeakActualCluster)
            {
                IMsPeak peakOfInterest = ic.MsPeakList[0];
                IPeakList peakList = FindAllNearbyPeaks(spectrum, peakOfInterest);
                int peakIndex = peakList.NearestPeak(ResultAttribute.Mz, (object)peakOfInterest.CenterX, ClosestType.Undefined);
                // position of peakOfInterest (apex of cluster) in list
                
                if( peakIndex >= 0 ) // though it should never be -1...
                {
 
                    IMsPeak monoPk = peakList[peakIndex] as IMsPeak;

                    int guidedZ = ChargeStateGuidance(spectrum, monoPk);
                    // We only need to do a redo of the charge states if they differ from znative of the current isotopic peak...
                    int nativeZ = 0;
                    if (monoPk.HasValue(ResultAttribute.ChargeState))
                    {
                        nativeZ = monoPk.ChargeState;
                    }

                    // Charges are reassigned on a clone, limited to exactly the guided charge,
                    // only when the guidance differs from the peak's current charge. A guided
                    // charge of 0 with a native charge of 0 leaves the list as it is.
                    if (nativeZ != guidedZ)
                    {
                        peakList = peakList.Clone();

                        IPSetChargeStateAssignment pset = m_psetChargeStateMs;
                        if (pset.LimitMaxChargeState == false || pset.MaximumChargeState != guidedZ)
                        {
                            pset = m_psetChargeStateMs.Clone();
                            pset.LimitMaxChargeState = true;
                            pset.MaximumChargeState = guidedZ;
                            pset.MinimumChargeState = guidedZ;
                        }

                        ChargeStateAssignment charger = new ChargeStateAssignment();
                        charger.AssignChargeStates(pset, peakList);

                        peakIndex = peakList.NearestPeak(ResultAttribute.Mz, (object)peakOfInterest.CenterX, ClosestType.Undefined);
                        if (peakIndex < 0)
                            continue; // should never happen...
                        monoPk = peakList[peakIndex] as IMsPeak;
                    }

                    // GCEI and MS GCEI MFG now performed in separate instances of MFG. (EI feature was removed in 2015.)

                    ClusterInfo cluster = new ClusterInfo();
                    cluster.Species = ic.Species;
                    if (guidedZ != 0)
                        cluster.ChargeState = guidedZ;
                    // With an isotope-cluster number, all peaks sharing it form the cluster;
                    // without one, the peak stands alone.
                    if (monoPk.HasValue(ResultAttribute.IsotopeCluster))
                    {
                        int isotopeClusterNumber = monoPk.IsotopeCluster;
                        foreach (IMsPeak p in peakList)
                        {
                            IResultAttributes attrs = p as IResultAttributes;
                            if (attrs.HasValue(ResultAttribute.IsotopeCluster) &&
                                p.IsotopeCluster == isotopeClusterNumber)
                            {
                                SpectralPeak spk;
                                spk.CentroidMZ = p.CenterX;
                                spk.Height = (float)p.Height;
                                cluster.SpectralPeakList.Add(spk);
                                cluster.MsPeakList.Add(p);
                            }
                        }
                    }
                    else
                    {
                        SpectralPeak spk;
                        spk.CentroidMZ = monoPk.CenterX;
                        spk.Height = (float)monoPk.Height;
                        cluster.SpectralPeakList.Add(spk);
                        cluster.MsPeakList.Add(monoPk);
                    }
                    if (cluster.MsPeakList.Count > 0)
                        retVal.Add(cluster);
                }

            }
            return retVal;
        }

        /// <summary>
        /// Charge guidance comes from FBF hits first, then precursor-ID results, matched on m/z to
        /// within 1e-7. Only positive charges are accepted. If none match, the peak's own charge is
        /// used, and 0 means unknown.
        /// </summary>
        private int ChargeStateGuidance(IMassSpectrum spectrum, IMsPeak peak)
        {
            int retVal = 0;

            // If we have a list of peaks flagged as guidance for charge state, use it.
            if (spectrum.ResultList != null)
            {
                IList<IMsPeakInfo> chargeInfo = null;
                IFbfResultList fbfResults = spectrum.ResultList.ResultOfType(typeof( IFbfResultList )) as IFbfResultList;
                if (fbfResults != null && fbfResults.Count > 0)
                    chargeInfo = fbfResults.BestOrFirstHit;
                else
                {
                    ISpecialMsPeakResults exodusResults = spectrum.ResultList.ResultOfType( typeof( IPrecursorIdResults ) ) as IPrecursorIdResults;
                    if (exodusResults != null)
                        chargeInfo = exodusResults.PeakInfo;
                }

                // Scan the list of information associated with the FBF hits for matches, and take the
                // first one that matches as a guideline.  FBF results should be ordered by match (best first)
                // in normal usage, although the UI allows other sorts of order.
                if (chargeInfo != null)
                {
                    double peakMz = peak.CenterX;
                    foreach (var cp in chargeInfo)
                    {
                        double cpMz = cp.Mz;
                        if ((Math.Abs(peakMz - cpMz) < 0.0000001) &&
                            cp.ChargeState > 0)
                        {
                            retVal = cp.ChargeState;
                            break;
                        }
                    }
                }
            }

            // If no specific information found, try to set charge state on the peak already was not overridden.
            if (retVal == 0 && peak.HasValue(ResultAttribute.ChargeState))
            {
                retVal = peak.ChargeState;
            }

            return retVal;
        }

        /// <summary>
        /// Defaults are xLow 1.1, xHigh 20 and yMin 0.01; an empty formula returns these unchanged.
        /// </summary>
        private void GetClusterSearchLimits(string formula, out double xLow, out double xHigh, out double yMin)
        {
            // Default the results. (Tofs16628)
            double ppmLimit = 1.1; // at least this valley around monoisotopic peak on the low side.
            double highCutoff = 20d; // at least this much m/z to consider...
            double minIntensityFractionOfMonoisotopic = 0.01; // above this intensity, search for higher m/z.
            xLow = ppmLimit;
            xHigh = highCutoff;
            yMin = minIntensityFractionOfMonoisotopic;
            if (formula == null || formula.Trim() == string.Empty)
            {
                return;
            }

            Molecule molecule = Molecule.Parse(formula);

            double monoMass = molecule.MonoisotopicMass;
            double lowestMass = molecule.LowestIsotopeMass;
            IIonSpeciesDetails species = new SpeciesDefinition();
            IFunction peakShapeModel = new MfgSimplePkWidthModel();

            // UI only performs this operation for MS and MS/MS (TofDataAn FsrElemLimits), and set
            // FilterOnMassError = False, resulting in bogus formulas.  Avoid by making the damn call.

            IsotopePattern peaks = MSCalculator.CalculateIsotopePattern(formula, species, peakShapeModel);
            SpectralPeak[] spectralPeaks = peaks.Peaks;
            double highestMz = 0;
			double maxHeight = 0;
			double lowMzMaxHeight = 0;
	        yMin = 1;
            for (int i = 0; i < spectralPeaks.Length; i++)
            {
                // A cheap hack to test for possible falling edge of exponential drop off of abundance for high mass read as low...
                SpectralPeak pk = spectralPeaks[i];
                if (pk.Height > maxHeight)
                {
                    maxHeight = pk.Height;
                    lowMzMaxHeight = pk.CentroidMZ;
                }
                if (pk.CentroidMZ > highestMz)
                {
                    highestMz = pk.CentroidMZ;
                }

                if (pk.Height < yMin)
                {
                    yMin = pk.Height;
                }
            }
            // When the tallest theoretical peak is not the first one, the low-side window is
            // widened to reach from the lowest isotope mass up to that peak, with a minimum of
            // 0.5.
            bool isotopeMassLow = lowMzMaxHeight == spectralPeaks[0].CentroidMZ; 
            if (!isotopeMassLow)
            {
                // Use the larger of mono and lowest to avoid narrow peaks around lowest (but a bit lower)
                xLow = Math.Abs(Math.Max(monoMass, lowMzMaxHeight) - lowestMass);
                // Don't make it too tiny...
                if (xLow < 0.5) // 0.5 Da, specifies peak width (FWHM) to avoid leading edge detection...
                    xLow = 0.5;
            }
            // The high-side window spans from the lighter of the monoisotopic mass and the tallest
            // peak up to the highest isotope, with a minimum of 10.
            xHigh = Math.Abs(highestMz - Math.Min(monoMass, lowMzMaxHeight));
            // Don't make it too small (Tofs16586)
            if (xHigh < 10) // 10 Da will specify peak trough of 0.01% of overall.(?)
                xHigh = 10;
            // The relative height floor is at most 0.01 and at least 0.0005.
            if (yMin == 1 || yMin > minIntensityFractionOfMonoisotopic)
                yMin = minIntensityFractionOfMonoisotopic;
            else 
            {
                // Increase low threshold in general (Tofs16687)
                if( yMin < 0.0005 )
                  yMin = 0.0005;
            }
        }

        /*
         * BEGIN manual MFG section
         */

        private void PickBestMfeFormula(IFormulaCalculatorResults results)
        {
                 // Despite the names, geoMeanDenominator holds the sum of positive abundances, and
                 // absIntensityTotal holds their log sum, which is not used afterwards.
                 double absIntensityTotal = 0;
                 double geoMeanDenominator = 0;
                 // Generate AbsInt Total
                 foreach (IFormulaList fList in results)
                 {
                     if (fList.HasValue(ResultAttribute.AbsoluteIntensity))
                     {
                         double rawValue = fList.Abundance;
                         if (rawValue > 0)
                         {
                            geoMeanDenominator += rawValue;
                            absIntensityTotal += Math.Log(rawValue);
                         }
                     }
                 }

                 // Used for geometric mean of cross species score.
                 // Also generate the weighted mean incident over formulas.
                 foreach (IFormulaList fList in results)
                 {
                     foreach (IFormula fEvaluate in fList)
                     {
                         string formulaEval = fEvaluate.MolecularFormula;
                         // A formula gets a cross-species score only if it appears under more than
                         // one species; see CalcCrossSpeciesScore.
                         double csScr = this.CalcCrossSpeciesScore(results, formulaEval, geoMeanDenominator);
                         if (csScr > 0)
                             fEvaluate.CrossSpeciesScore = csScr;
                     }
                 }

                 // final step: weight incidents found by the magnitude of the abs int.
                 double maxGeoMean = 0;
                 string bestFormula = string.Empty;
                 foreach (IFormulaList fList in results)
                 {
                     foreach (IFormula fEvaluate in fList)
                     {
                         if (fEvaluate.HasValue(ResultAttribute.CrossSpeciesScore))
                         {
                             double scr = fEvaluate.CrossSpeciesScore;
                             if (scr > maxGeoMean)
                             {
                                 maxGeoMean = scr;
                                 bestFormula = fEvaluate.MolecularFormula;
                             }
                         }
                     }
                 }

                // If there isn't a cross species score at this point, we are computing magnitude to
                // intensity ratio AND score.
                if (bestFormula == string.Empty)
                {
                    double tallestPeakOvrerAll = 0;
                    foreach (IFormulaList fList in results)
                    {
                        foreach (IFormula fEvaluate in fList)
                        {
                            double score = fEvaluate.OverallMatchScore;
                            foreach (IFormulaMsDetail detail in fEvaluate)
                            {
                                if (detail.Height >= tallestPeakOvrerAll)
                                {
                                    tallestPeakOvrerAll = detail.Height;
                                    // Weight by score only, not by absolute intensity if no cross species score available.
                                    // Only non-electron ions get this far should they be formed under EI...
                                    if (score > maxGeoMean)
                                    {
                                        bestFormula = fEvaluate.MolecularFormula;
                                        maxGeoMean = score;
                                    }
                                }
                            }

                        }
                    }
                }

                if (bestFormula != string.Empty)
                    results.SetAsSelected(bestFormula);
        }

        /// <summary>
        /// Compute cross species using the 11-17-2011 sprint 1 algorithm
        /// </summary>
        /// <param name="results"></param>
        /// <param name="empiricalFormula"></param>
        /// <param name="scoreDenominator"></param>
        private double CalcCrossSpeciesScore(IFormulaCalculatorResults results, string empiricalFormula, double scoreDenominator)
        {
            // The score is the abundance-weighted sum of a formula's match scores divided by the
            // total abundance. For example, scores 80 and 60 at abundances 3000 and 1000 over a
            // total of 4000 give (240000+60000)/4000 = 75.
            if (empiricalFormula == FormulaList.MassTooLargeMessage || empiricalFormula == FormulaList.NoFormulaFoundMessage 
                || empiricalFormula == string.Empty || empiricalFormula == "" || scoreDenominator == 0)
            {
                return 0;
            }
            double weightedScore = 0;
            int candidateCount = 0;
            foreach (IFormulaList fmlist in results)
            {
                double intensity = 0.0;
                if (fmlist.HasValue(ResultAttribute.AbsoluteIntensity))
                {
                    intensity = fmlist.Abundance;
                }
                foreach (IFormula formulae in fmlist)
                {
                    if (formulae.MolecularFormula == empiricalFormula) // Tofs16402
                    {
                        weightedScore += formulae.OverallMatchScore * intensity;
                        candidateCount++;
                    }
                }
            }

            // A formula seen under only one species scores 0.
            if (candidateCount > 1)
            {
                return ( weightedScore / scoreDenominator );
            }
            return 0;
        }

        private IFormulaList CreateFormulaList(ClusterInfo cluster, int msLevel)
        {
            IFormulaList formulaList = new FormulaList();
            ISpeciesDefinition species = cluster.Species;
            List<SpectralPeak> peaksPl = cluster.SpectralPeakList; // all peaks are L-shape, without valleys
            SpectralPeak[] peaks = peaksPl.ToArray();

            // The first spectral peak is taken as the precursor, so the cluster must be non-empty.
            // An empty cluster throws an index exception here.
            double precursorsMz = peaks[0].CentroidMZ;
            double precursorHeight = peaks[0].Height;

            formulaList.Mz = precursorsMz;
            ((FormulaList)formulaList).SpeciesDefinition = species;
            if (cluster.ExceedsMassLimit)
            {
                ((FormulaList)formulaList).ExceededNeutralMassLimit = this.m_psetMFG.MaximumMass;
                ((FormulaList)formulaList).AssignedAbundance = precursorHeight;
                return formulaList;
            }

            double mass = species.NeutralMassOfM(precursorsMz);

            short numHLost = 0;         // Counter for hydrogen ion (non-electron)
            if ((species.SpeciesType == SpeciesType.Cation || species.SpeciesType == SpeciesType.Anion) &&
                species.ModifierFormula == "H")
            {
                numHLost = (short)Math.Abs(species.ElectronCount);
            }

            FormulaGenerator.UserParameters parametersMfg = null;
            if (msLevel == 1)
            {
                parametersMfg = GetCalcParametersForMsSpectrum(numHLost, cluster.ChargeState, species);
            }
            else
            {
                parametersMfg = GetCalcParametersForMsMsSpectrum(numHLost, -species.ElectronCount);
            }

            IComposition[] compositions = null;
            bool isMsSpectrum = (msLevel == 1);
            // isMsSpectrum is forced true, so the isotopic-cluster search is always used and the
            // MS-level branches below are never reached.
            isMsSpectrum = true;
            if (!this.EnableMFGForEI && isMsSpectrum)
            {
                compositions = FormulaGenerator.FindCompositions(0, peaks, species, parametersMfg);
            }
            else if (msLevel == 1)
            {
                compositions = FormulaGenerator.FindCompositions(0, peaks, species, parametersMfg);
            }
            else
            {
                compositions = FormulaGenerator.FindCompositions(mass, MassIsotopeChoice.SimpleEstimate, parametersMfg);
            }

            ((FormulaList)formulaList).TargetFormulaTracker = FormulaGenerator.LastTargetFormulaTracker;
            if (compositions != null)
            {

                PopulateFormulaListWithCompositions(numHLost, compositions, species, formulaList,
                    cluster.MsPeakList, isMsSpectrum);
            }
            return formulaList;
        }

        private IPeakList FindAllPeaksInRange(IMassSpectrum spectrum,
                                              double minMz,
                                              double maxMz,
                                              double absHeightThreshold)
        {
            IFindPeaks pf = new FindPeaksMS();
            FindPeaksMSParameters parms = new FindPeaksMSParameters();

            // Force Tof peak finder. Work best with TOF data.

            IPSetTofPeakFinder tpf = m_psetTofPeakFinder;
            tpf.DoRestrictXRange = true;
            IMinMaxRange rng = tpf.RestrictedXRange as IMinMaxRange;
            rng.Min = minMz;
            rng.Max = maxMz;
            tpf.RestrictedXRange = rng;
            parms.TOFParameters = tpf;
			IPSetPeakFilter pbp = new PSetMSPeakFilter();
            pbp.PeakHeightAbsThreshold = absHeightThreshold;
            pbp.PeakFilter = PeakFilterType.HeightAbs_Cutoff;
            parms.PeakFilterParameters = pbp;

            IPeakList peakList;
            pf.FindPeaks(spectrum, parms, out peakList);

            return peakList;
        }

        private  IPeakList FindAllNearbyPeaks(IMassSpectrum spectrum, IMsPeak peakOfInterest)
        {
            double peakMz = peakOfInterest.CenterX;
            string maxATomAtomicFormula = m_msUtilities.SpecialElementLimitFormula(m_psetMFG.ElementLimits);
            
            double xLowInterval;
            double xHighInterval;
            double peakHeight;
            GetClusterSearchLimits(maxATomAtomicFormula, out xLowInterval, out xHighInterval, out peakHeight);
            double yMin = peakHeight * peakOfInterest.MaxY;
            // The absolute height threshold never drops below 20 counts.
            if (yMin < 20)
            {
                yMin = 20;
            }
            // The search window adds 0.5 m/z on each side of the cluster limits. For example, a
            // peak at 500 with limits 1.1 and 20 searches 498.4 to 520.5.
            IPeakList peakList = FindAllPeaksInRange(spectrum, peakMz - xLowInterval - 0.5, peakMz + xHighInterval + 0.5, yMin);
            int charge = 0;
            if (peakOfInterest.HasValue(ResultAttribute.ChargeState))
            {
                charge = peakOfInterest.ChargeState;
            }
            ChargeStateAssignment charger = new ChargeStateAssignment();
            IPSetChargeStateAssignment pset = m_psetChargeStateMs;
            // A known positive charge pins charge assignment to exactly that charge.
            if (charge > 0)
            {
                pset = m_psetChargeStateMs.Clone();
                pset.LimitMaxChargeState = true;
                pset.MaximumChargeState = charge;
                pset.MinimumChargeState = charge;
            }
            charger.AssignChargeStates(pset, peakList);

            return peakList;
        }

        private void PopulateFormulaListWithCompositions(short numHLost,
            IComposition[] compositions, ISpeciesDefinition speciesDefinition,
            IFormulaList formulaList, List<IMsPeak> isotopeCluster, bool includeIsotopeScores)
        {
            IFormula largest = null;
            IComposition largestComposition = null;
            double largestScore = 0;
            double largestOverallScore = 0;
            double fRagHi = 0; // track high fragment s/n, attach to the whole result set...
            double dblow = m_psetMFG.MinimumDBE;
            double dbhigh = m_psetMFG.MaximumDBE;
            double scrlow = m_psetMFG.MinimumScore;
            
            //Guard against FormulaList without expected attributes set -- this has been seen when the underlying spectrum doesn't have information
            //See IDSA CIS SA-00017281.  If the absolute intensity value is either empty or zero, then just don't use the value
            bool formulaListHasAbsoluteIntans = formulaList.HasValue(ResultAttribute.Abundance);
            double absoluteIntensity = 0;
            if (formulaListHasAbsoluteIntans)
            {
                absoluteIntensity = formulaList.Mz;
            }

            bool filterOnMFGMassDifference = this.m_psetMFG.FilterOnMassError; 
            int massRound = 2; // typically mmu is three digits, ppm (relative) is two...
            
            // Mass errors are rounded to the display precision of their units, ppm or mDa, before
            // being compared with the rounded MaximumMzError.
            if( m_psetMFG.MzErrorUnits == DataUnit.PartsPerUnit )
            {
                massRound = PrecisionLibrary.GetPrecisionDigits( DataValueType.PartsPer, DataUnit.PartsPerUnit );
            }
            else
            {
                // Decimal Del Mass does not mean "similar" digit count as non-decimal...
                massRound = PrecisionLibrary.GetPrecisionDigits( DataValueType.DecimalNumber, DataUnit.Millimass );
            }
            double maxMFGMassDif = Math.Round( m_psetMFG.MaximumMzError, massRound );

            for (int i = 0; i < compositions.Length; i++)
            {
                // SAVE search time! Don't make the IFormula class if filtered by score...
                IComposition comp = compositions[i];

                // Store score (Tofs15983) only on the first match.
                double formulaScore = 0;
                {
                    IPrecursor precurComp = comp as IPrecursor;
                    if( precurComp != null )
                        formulaScore = precurComp.OverallScore;
                    else
                        formulaScore = comp.MatchingScore;
                }
                if (m_psetMFG.FilterOnScore)
                {
                    // Scores are rounded to 2 decimals before the minimum check. For example,
                    // 79.996 rounds to 80.00 and passes a minimum of 80.
                    double rounded = Math.Round(formulaScore, 2);
                    if (rounded < scrlow)
                    {
                        continue;
                    }
                }
                if (m_psetMFG.FilterOnDBE)
                {
                    bool checkDBE = !Double.IsNaN(comp.DoubleBondEquivalent);
                    if (checkDBE)
                    {
                        double dbc = comp.DoubleBondEquivalent;
                        if (dbc < dblow || dbc > dbhigh)
                            continue;
                    }
                }
                // Candidates with fewer H atoms than the hydrogens lost through charging cannot
                // form the ion, so they are dropped.
                if (numHLost > 0)
                {
                    Molecule comphl = Molecule.Parse(comp.Formula);
                    int countH = comphl.GetAtomCountOf("H");
                    if (countH < numHLost)
                    {
                        continue; // e.g. H1- from a choldydryl XX( OH ) YY peptide...
                    }
                }
                IFormula formula = new Formula();
                formula.CalculatedMass = comp.LowestIsotopeMass;
                formula.MolecularFormula = comp.Formula;
                formula.MatchScore = comp.MatchingScore;
                string ionFormula = speciesDefinition.MolecularFormula(comp.Formula);
                int ionCharge = -speciesDefinition.ElectronCount;
                formula.IonFormula = ionFormula;
                formula.CalculatedMz = this.IonLowestMz(ionFormula, ionCharge);
                formula.Mass = comp.LowestIsotopeMassFromData;
                if (formulaListHasAbsoluteIntans)
                {
                    formula.Mz = absoluteIntensity;
                }
                if (!Double.IsNaN(comp.DoubleBondEquivalent))
                {
                    formula.DoubleBondEquivalent = comp.DoubleBondEquivalent;
                }
                if (includeIsotopeScores)
                {
                    formula.IsotopeAbundanceMatch = 100 * comp.IsotopeIntensityScore;
                    formula.IsotopeSpacingMatch = 100 * comp.IsotopeSpacingScore;
                    formula.MassMatch = 100 * comp.MassScore;
                }

                if (formula.MatchScore > largestScore)
                {
                    largestScore = formula.MatchScore;
                }
                formula.Best = false;

                //
                // Set overall match score and apply match type-specific filter.
                //
                formula.OverallMatchScore = formulaScore;

                IPrecursor iPrecursor = comp as IPrecursor;
                if( iPrecursor != null )
                {
                    formula.FragmentMatchScore = iPrecursor.ProductFittingScore;
                    if (formula.FragmentMatchScore > fRagHi)
                        fRagHi = formula.FragmentMatchScore;
                    formula.Coverage = iPrecursor.PercetageProductExplained;
                }

                int clusterCount = 0;
                if (isotopeCluster != null && isotopeCluster.Count > 0)
                {
                    clusterCount = isotopeCluster.Count;
                }

                int calculatedPeaksCount = 0;
                SpectralPeak[] calculatedIsotopes = null;
                if (comp.IsotopePattern != null)
                {
                    calculatedIsotopes = comp.IsotopePattern.Peaks;
                    // Now get the counts.
                    if (calculatedIsotopes != null)
                    {
                        calculatedPeaksCount = calculatedIsotopes.Length;
                    }
                }
                
                // Populate observed to calculated m/z values for observed isotopic properties v. completely calc'd.
                int isotopesToCheck = clusterCount;

                // The calculated isotope heights are rescaled so that their sum over the shared
                // peaks equals the observed sum. For example, observed 1000 and 500 against
                // calculated 100 and 50 gives a factor of 10.
                double ratioToPublished = 1.0;
                int patternWithInt = clusterCount;
                if (calculatedPeaksCount < clusterCount)
                    patternWithInt = calculatedPeaksCount;
                double absIntPred = 0;
                double absIntObs = 0;
                for (int i_isoPk = 0; i_isoPk < patternWithInt; i_isoPk++)
                {
                    absIntPred += isotopeCluster[i_isoPk].Height;
                    absIntObs += calculatedIsotopes[i_isoPk].Height;
                }
                if (absIntObs > 0)
                    ratioToPublished = absIntPred / absIntObs;

                double calculatedMassDifference = 0;
                if (m_psetMFG.MzErrorUnits == DataUnit.PartsPerUnit)
                {
                    calculatedMassDifference = Math.Round( formula.RelativeDifference, massRound );
                }
                else
                {
                    calculatedMassDifference = Math.Round( formula.Difference, massRound );
                }
                // A formula is kept unless the mass-error filter is on and the rounded error
                // exceeds the limit; filtered formulas get no details and cannot become Best.
                if (!filterOnMFGMassDifference || !(Math.Abs( calculatedMassDifference ) > maxMFGMassDif))
                {
                    for (int m = 0; m < isotopesToCheck; m++)
                    {
                        IFormulaMsDetail detailOf = new FormulaMsDetail();
                        if (m < clusterCount)
                        {
                            detailOf.Mz = isotopeCluster[m].CenterX;
                            detailOf.Height = isotopeCluster[m].Height;
                        }

                        double calcdHt = 0;
                        if (m < calculatedPeaksCount)
                        {
                            detailOf.CalculatedMz = calculatedIsotopes[m].CentroidMZ;
                            calcdHt = ratioToPublished * calculatedIsotopes[m].Height;
                        }
                        else if (calculatedPeaksCount == 0 && clusterCount == 1)
                        {
                            // Formula itself is only a monoisotopc peak...
                            detailOf.CalculatedMz = detailOf.Mz + (formula.CalculatedMass - formula.Mass);
                            calcdHt = detailOf.Height;
                        }
                        if (calcdHt > 0)
                        {
                            detailOf.CalculatedHeight = calcdHt;
                        }
                        formula.Add(detailOf);
                    } // detail of calculated formulae to cluster in the spectrum

                    //
                    // TRACK MAX SCORING FORMULA
                    //
                    if (largest == null)
                    {
                        largest = formula;
                        largestComposition = comp;
                        if (formula.HasValue(ResultAttribute.FragmentMatchScore))
                        {
                            largestOverallScore = formula.OverallMatchScore;
                        }
                        else
                        {
                            largestOverallScore = formula.MatchScore;
                        }
                    }
                    else
                    {
                        double testScore = 0.0;
                        if (formula.HasValue(ResultAttribute.FragmentMatchScore))
                        {
                            testScore = formula.OverallMatchScore;
                        }
                        else
                        {
                            testScore = formula.MatchScore;
                        }

                        // Ties keep the earlier formula, so the first of equally scored candidates
                        // wins Best.
                        if (testScore >= largestOverallScore)
                        {
                            if (testScore > largestOverallScore)
                            {
                                largest = formula;
                                largestOverallScore = testScore;
                                largestComposition = comp;
                            }
                        }
                    }

                    // Let's add the MS/MS Peak Results if we have some.
                    if (iPrecursor != null)
                    {
                        if (iPrecursor.FragmentList.Length > 0)
                        {
                            List<IFormulaMsMsDetail> fragments = new List<IFormulaMsMsDetail>();
                            IProduct[] products = iPrecursor.FragmentList;
                            int groupId = 0;
                            // Store cross-product matches in the FormulaMsMsDetail...
                            for (int ix = 0; ix < products.Length; ix++)
                            {
                                IProduct pd = products[ix];
                                IFormulaMsMsDetail details = null;
                                if (pd.PossibleFormulae == null || pd.PossibleFormulae.Count == 0)
                                {
                                    details = this.MakeMsMsDetail(pd, iPrecursor, speciesDefinition, string.Empty, formula.IonFormula);
                                    details.GroupID = 0;
                                    fragments.Add(details);
                                }
                                else 
                                {
                                    int gid = 0;
                                    // Products with several possible formulas share a new group ID
                                    // starting at 1. Unambiguous products use group 0.
                                    if (pd.PossibleFormulae.Count > 1)
                                        gid = ++groupId;
                                    foreach (string formulae in pd.PossibleFormulae)
                                    {
                                        details = this.MakeMsMsDetail(pd, iPrecursor, speciesDefinition, formulae, formula.IonFormula);
                                        details.GroupID = gid;
                                        fragments.Add(details);
                                    }
                                }
                            }
                            formula.MsMsDetails = fragments;
                        }
                    }
                    // Subject formula to external filter.
                    formulaList.Add(formula);
                }
            } // formula from composition enumeration by FormulaGenerator.FindCompositions()

            int hitLimit = (int) this.m_psetMFG.MaxHits;
            if( m_psetMFG.LimitNumberOfHits && hitLimit < formulaList.Count )
            {
                List<double> scoreHold = new List<double>();
                foreach (IFormula formula in formulaList)
                {
                    scoreHold.Add( formula.OverallMatchScore );
                }
                scoreHold.Sort();
                scoreHold.Reverse();
                // Every formula scoring at least the N-th highest score survives, so ties can
                // leave more than MaxHits entries. For example, scores 90, 80, 80, 70 with MaxHits
                // 2 keep three.
                double cutOff = scoreHold[hitLimit-1] - Double.Epsilon;
                for (int i = formulaList.Count - 1; i >= 0; --i)
                {
                    if( formulaList[i].OverallMatchScore < cutOff )
                        formulaList.RemoveAt(i);
                }
            }

            if (largest != null)
            {
                // Best is set after the hit limit, but the best formula always has the top score,
                // so trimming never removes it.
                largest.Best = true;
                largest.Highlighted = true;
                // Isotope peaks of the best formula are matched to observed peaks within ppm+mDa
                // tolerance; each isotope flags at most one unflagged peak. Any exception here is
                // swallowed, for example a null cluster.
                try
                {
                    int clusterCount = isotopeCluster.Count;

                    int calcCount = 0;
                    SpectralPeak[] calcdIsos = null;
                    if (largestComposition.IsotopePattern != null)
                    {
                        calcCount = largestComposition.IsotopePattern.Peaks.Length;
                        calcdIsos = largestComposition.IsotopePattern.Peaks;
                    }
                    else if (EnableMFGForEI)
                    {
                        calcdIsos = FindIsoPatternForIonFormula(largestComposition.Formula, - speciesDefinition.ElectronCount);
                        calcCount = calcdIsos.Length;
                    }

                    double mzTolerance = 0;
                    int flaggedCt = 0;
                    for (int i_isoPk = 0; i_isoPk < calcCount; i_isoPk++)
                    {
                        if (flaggedCt >= clusterCount)
                            break;
                        SpectralPeak isoPatPk = calcdIsos[i_isoPk];
                        mzTolerance = (double)this.m_psetIdScoring.MsMassErrorCoeffPpm * isoPatPk.CentroidMZ / (double)1E+6
                               + (double)this.m_psetIdScoring.MsMassErrorCoeffMDa / (double)1000.0;
                        var narrowByTol =
                            from x in isotopeCluster.Select((value, indx) => new { value, indx })
                            where Math.Abs(isoPatPk.CentroidMZ - x.value.CenterX) <= mzTolerance
                            select x.indx;

                        foreach (int matchIndx in narrowByTol.ToList<int>())
                        {
                            IResultAttributes attributes = isotopeCluster[matchIndx] as IResultAttributes;
                            if (!attributes.HasValue(ResultAttribute.SubcompoundId))
                            {
                                isotopeCluster[matchIndx].CalculatedMz = isoPatPk.CentroidMZ;
                                ++flaggedCt;
                                break;
                            }
                        }
                    }
                    if (flaggedCt < clusterCount)
                    {
                        string addYourself = string.Empty;
                        for (int i = 0; i < isotopeCluster.Count; i++)
                            if (!(isotopeCluster[i] as IResultAttributes).HasValue(ResultAttribute.SubcompoundId))
                            {
                                if (Math.Abs(isotopeCluster[i].CenterX - 107.93581) < 0.0001)
                                    addYourself = addYourself + "**" + isotopeCluster[i].CenterX.ToString();
                            }
                    }
                }
                catch (Exception)
                { }
            }
        }

        private double IonLowestMz(string ionFormula, int ionCharge)
        {
            Molecule ion = Molecule.Parse(ionFormula);
            double ionMass = ion.LowestIsotopeMass;

            // Electron mass is subtracted per positive charge before dividing by |z|. A neutral
            // ion returns the plain mass.
            double ionMz = ionMass - ionCharge * Biochemistry.Constants.ElectronMass;
            if (ionCharge != 0)
            {
                return ionMz / Math.Abs(ionCharge);
            }
            return ionMz;
        }

        private IFormulaMsMsDetail MakeMsMsDetail(IProduct iProduct,
                                                  IPrecursor iPrecursor,
                                                  ISpeciesDefinition speciesDefinition,
                                                  string fragmentIonFormula,
                                                  string precursorIonFormula)
        {
            IFormulaMsMsDetail details = new FormulaMsMsDetail();
            details.Height = iProduct.Abundance;
            // Height percent is relative to the total abundance of all product ions of the
            // precursor.
            details.HeightPercent = 100f * iProduct.Abundance / iPrecursor.TotalProductAbundance;
            details.ChargeState = (int)iProduct.Z;
            details.Mz = iProduct.ObservedMZ;

            if (fragmentIonFormula != string.Empty)
            {
                details.IonFormula = fragmentIonFormula;
                details.CalculatedMz = IonLowestMz(fragmentIonFormula, iProduct.Z);

                // Get the neutral loss mass
                Molecule precursorMolecule = Molecule.Parse(precursorIonFormula);
                try
                {
                    Molecule fragmentMolecule = Molecule.Parse(fragmentIonFormula);
                    // The neutral loss is the precursor ion formula minus the fragment formula; if
                    // subtraction fails, details are returned without the loss.
                    precursorMolecule.Add(fragmentMolecule, -1);
                }
                catch (MSDAApplicationException)
                {
                    // Fragment formula fall-through...
                    return details;
                }
                details.FormulaDifference = precursorMolecule.Formula;
                details.NeutralLossMass = precursorMolecule.LowestIsotopeMass;
            }

            return details;
        }

        private double[] GetMsMsCalculatorParametersFromPSet()
        {
            double massErrorCoeffA;
            double massErrorCoeffB;

            massErrorCoeffB = (double)this.m_psetIdScoring.MsMsMassErrorCoeffMDa / (double)1000.0;
            massErrorCoeffA = (double)this.m_psetIdScoring.MsMsMassErrorCoeffPpm / (double)1.0E+06;

            // The order is mDa term (in Da) first, then ppm term (as a fraction), matching
            // MassAccuracyCoeffients below.
            double[] parameters = new double[2] { massErrorCoeffB, massErrorCoeffA };
            return parameters;
        }

        private FormulaGenerator.UserParameters GetCalcParametersForMsMsSpectrum(short numHLost, int chargeState)
        {
            FormulaGenerator.UserParameters parametersMfg = GetCalcParametersForMsSpectrum(numHLost, chargeState, null);

            double ppmTol = 2.6;
            double mDaTol = 5.0;

            ppmTol = this.m_psetIdScoring.MsMsMassErrorCoeffPpm;
            mDaTol = this.m_psetIdScoring.MsMsMassErrorCoeffMDa;
            
            
            parametersMfg.MassAccuracyCoeffients = new double[2] { mDaTol / (double)1000.0, ppmTol / (double)1E+06 };

            // Assumed charge state may be set by user and may not being observed. So we use guidance in PSetFormulaCalculator
            int mod2 = Math.Abs( chargeState ) % 2;
            if (mod2 > 0)
            {
                switch (this.m_psetMFG.NitrogenRule)
                {
                    case NitrogenRule.None: // Require "odd-electron                        
                        parametersMfg.RequiredElectronState = CompoundElectronState.Odd;
                        break;
                    case NitrogenRule.Even: // Require odd electron with no N, IntegralOnly used instead of actual count
                        parametersMfg.RequiredElectronState = CompoundElectronState.Even;
                        break;
                    case NitrogenRule.Favoring: // When favoring N, either processing state chosen by fg.
                        parametersMfg.RequiredElectronState = CompoundElectronState.Both;
                        break;
                    default: // FormulaGenerator should detect this
                        break;
                }
            }
            else
            {
                // Even electrons
                switch (this.m_psetMFG.NitrogenRule)
                {
                    case NitrogenRule.None: // Require "odd-electron                        
                        parametersMfg.RequiredElectronState = CompoundElectronState.Even;
                        break;
                    case NitrogenRule.Even: // Require odd electron with no N, IntegralOnly used instead of actual count
                        parametersMfg.RequiredElectronState = CompoundElectronState.Odd;
                        break;
                    case NitrogenRule.Favoring: // When favoring N, either processing state chosen by fg.
                        parametersMfg.RequiredElectronState = CompoundElectronState.Both;
                        break;
                    default: // FormulaGenerator should detect this
                        break;
                }
            }
            return parametersMfg;
        }

        private FormulaGenerator.UserParameters GetCalcParametersForMsSpectrum(short numHLost, int z,
                                                                              ISpeciesDefinition species)
        {
            // Organize elements based on atoms.
            Dictionary<string, IElementLimit> elemLimits = new Dictionary<string, IElementLimit>();
            foreach (IElementLimit limit in m_psetMFG.ElementLimits)
            {
                // Duplicate element rows are merged into the widest range. The first row is stored
                // in place and widened, which changes that limit object itself. Keys are trimmed
                // only on lookup, not on insert.
                if (false == elemLimits.ContainsKey(limit.Element.Trim()))
                {
                    elemLimits.Add(limit.Element, limit);
                }
                else
                {
                    // Verify that the entry is consistent and create the supplemental bounds for this element
                    IElementLimit l = elemLimits[limit.Element.Trim()];
                    if (limit.MinimumNumber < l.MinimumNumber)
                        l.MinimumNumber = limit.MinimumNumber;
                    if (limit.MaximumNumber > l.MaximumNumber)
                        l.MaximumNumber = limit.MaximumNumber;
                }
            }

            // [2H] and D name the same isotope, so listing both is rejected.
            if (elemLimits.ContainsKey("[2H]") && elemLimits.ContainsKey("D"))
            {
                UserMessage errorNotice = new UserMessage(0, string.Empty, ProgramModule.CoreTypes, CoreTypesMessages.Msg_DuplicateHydrogenIsotopes);
                throw new MSDAApplicationException( errorNotice );
            }

            // 1. Don't want to run MFG if it only has one element.  Restored/Aug-2011.
            int atomCount = 0;
            foreach (KeyValuePair<string, IElementLimit> elem in elemLimits)
            {
                if (elem.Value.MaximumNumber > 0)
                    atomCount++;
            }
            // At least two elements with a positive maximum are needed; otherwise the search
            // throws.
            if (atomCount < 2)
            {
                UserMessage errorNotice = new UserMessage(0, string.Empty, ProgramModule.CoreTypes, CoreTypesMessages.Msg_MfgNotPossibleNotEnoughElements);
                throw new MSDAApplicationException( errorNotice );
            }

            FormulaGenerator.UserParameters parametersMfg = new FormulaGenerator.UserParameters();
            parametersMfg.AverageMzAbundancePower = 1;
            parametersMfg.DoAbsoluteScoring = true;

            // Set up the rules for this formula generation.  
            try
            {
                parametersMfg.FormulaGenerationRules = ((PSetFormulaCalculator)this.m_psetMFG).FormulaGenerationRules;
                parametersMfg.TargetFormula = ((PSetFormulaCalculator)this.m_psetMFG).TargetFormula;
                
            }
            catch { } // Ignore...

            parametersMfg.MassScoreWeight = (float)(this.m_psetIdScoring.MassScoreWeight / 100.0);
            parametersMfg.IntensityScoreWeight = (float)(this.m_psetIdScoring.AbundanceScoreWeight / 100.0);
            parametersMfg.SpacingScoreWeight = (float)(this.m_psetIdScoring.SpacingScoreWeight / 100.0);
            parametersMfg.MsMsScoreWeight = (float)(this.m_psetIdScoring.MsMsScoreWeight / 100.0);

            List<ElementBounds> elementBounds = new List<ElementBounds>();

            // Process user parameters to class params
            int foundElementPairs = 0;
            bool foundHydrogen = false;

            foreach (KeyValuePair<string, IElementLimit> entry in elemLimits)
            {
                IElementLimit element = entry.Value;
                if (element.MaximumNumber > 0)
                {
                    ElementBounds bounds = new ElementBounds();
                    bounds.Element = element.Element;
                    bounds.MaxCount = (short)element.MaximumNumber;
                    bounds.MinCount = (short)element.MinimumNumber;
                    elementBounds.Add(bounds);

                    // Update hydrogen after computing numHLost (charge state) and make
                    // sure it doesn't have a value too small for charge state.
                    // Add new bounds as necessary if H was not in the list...
                    if (element.Element == "H")
                    {
                        if (numHLost > 0)
                        {
                            foundHydrogen = true;
                            // Hydrogen bounds are raised so that both min and max are at least the
                            // number of hydrogens lost. Without an H entry, a fixed H range of
                            // exactly numHLost is added.
                            if (bounds.MaxCount < numHLost)
                            {
                                bounds.MaxCount = numHLost;
                            }
                            if (bounds.MinCount < numHLost)
                            {
                                bounds.MinCount = numHLost;
                            }
                        }
                    }

                    foundElementPairs++;
                }
            }
            if (numHLost > 0 && !foundHydrogen)
            {
                ElementBounds bounds = new ElementBounds();
                bounds.Element = "H";
                bounds.MinCount = numHLost;
                bounds.MaxCount = numHLost;
                elementBounds.Add(bounds);
            }

            // Puts elements into algorithm.
            ElementBounds[] bounds1 = elementBounds.ToArray();
            parametersMfg.ElementBounds = bounds1;
            parametersMfg.ElementCategory = FormulaGenerator.ElementCategory.APCI;

            // Generated formulae that have a score lower than this may be returned.
            if (m_psetMFG.FilterOnScore)
            {
                double score = Math.Round(m_psetMFG.MinimumScore, 2);
                // The generator gets a threshold 0.01 below the rounded minimum, not below 0, so
                // borderline scores survive until the rounded filter applies.
                parametersMfg.MinMatchingScore = (float)(score - 0.01);
                if (parametersMfg.MinMatchingScore < 0.00F)
                {
                    parametersMfg.MinMatchingScore = 0.00F;
                }
            }
            else
            {
                parametersMfg.MinMatchingScore = 0.00F;
            }

            // Set up mass accuracy parameters.
            double ppmTol;
            double mDaTol;

            ppmTol = m_psetIdScoring.MsMassErrorCoeffPpm;
            mDaTol = m_psetIdScoring.MsMassErrorCoeffMDa;
            // The tolerances are converted to Da and to a fraction. For example, 5 mDa and 2 ppm
            // become 0.005 and 2e-6.
            parametersMfg.MassAccuracyCoeffients = new double[2] { mDaTol / (double)1000, ppmTol / (double)1E+06 };

            // Set up abundance parameters.

            double absErrPct = m_psetIdScoring.MsAbundanceErrorPct;
            parametersMfg.RelativeIntensityAccuracy = (float)(absErrPct / 100);

            // Use supplied charge state to figure an appropriate nitrogen filter, if the species is identified.
            if (species != null && (species.SpeciesType == SpeciesType.Cation || species.SpeciesType == SpeciesType.Anion))
            {
                int mod2 = 0;
                if (z != 0)
                {
                    Math.DivRem(Math.Abs(z), 2, out mod2);                    
                }
                bool oddElectrons = mod2 != 0;
                switch (this.m_psetMFG.NitrogenRule)
                {
                    case NitrogenRule.None: // Require "odd-electron                        
                        if (oddElectrons) parametersMfg.RequiredElectronState = CompoundElectronState.Odd;
                        else parametersMfg.RequiredElectronState = CompoundElectronState.Even;
                        break;
                    case NitrogenRule.Even: // Require odd electron with no N, IntegralOnly used instead of actual count
                        if( oddElectrons ) parametersMfg.RequiredElectronState = CompoundElectronState.Even;
                        else parametersMfg.RequiredElectronState = CompoundElectronState.Odd;
                        break;
                    case NitrogenRule.Favoring: // As an option, type of odd-/even-electron result is ignored, N is favored.                        
                        parametersMfg.RequiredElectronState = CompoundElectronState.Both;
                        break;
                }
            }
            else
            {
                switch (this.m_psetMFG.NitrogenRule)
                {
                    case NitrogenRule.None:
                        parametersMfg.RequiredElectronState = CompoundElectronState.Even;
                        break;
                    case NitrogenRule.Even:
                        parametersMfg.RequiredElectronState = CompoundElectronState.Odd;
                        break;
                    case NitrogenRule.Favoring: // As an option, type of odd-/even-electron result is ignored, N is favored.                        
                        parametersMfg.RequiredElectronState = CompoundElectronState.Both;
                        break;
                }
            }

            return parametersMfg;
        }

        private IFormulaCalculatorResults FindSingleClusterFormulas(IMassSpectrum msSpectrum, double[] mzOfInterestArray)
        {
            IFormulaCalculatorResults results = new FormulaCalculatorResults();
            if (mzOfInterestArray.Length == 0)
            {
                throw new ArgumentException("At least one m/z value must be specified");
            }
            NotifyAlgorithmProgress(ProgressStage.Start, 0, Resources.Starting);
            try
            {
                List<double> sortedMzs = new List<double>(mzOfInterestArray);
                sortedMzs.Sort();

                if (m_cancelIndicator.Cancel)
                {
                    return results;
                }

                NotifyAlgorithmProgress(ProgressStage.StepStart, 20, Resources.StartingMFGFor_0,
                                        PrecisionLibrary.Format(sortedMzs[0], DataValueType.SinglePrecisionFloat, DataUnit.MassToChargeRatio));

                ClusterInfo cluster = null;
                List<int> matchedPeakIndexes = null;
                List<IMsPeak> clusterPeaks = GetMatchingPeaks(msSpectrum.PeakList, sortedMzs, out matchedPeakIndexes);
                // Peaks missing from the peak list are searched in the raw spectrum from 1 m/z
                // below the lowest to 1 above the highest, at 20 counts or more. Two values
                // matching the same peak give a shorter list and throw.
                if (clusterPeaks == null || clusterPeaks.Count != sortedMzs.Count)
                {
                    // Not all peaks are in the spectrum peak list; look for them in the raw spectrum.
                    double minMz = sortedMzs[0] - 1;
                    double maxMz = sortedMzs[sortedMzs.Count - 1] + 1;
                    double absHeightThreshold = 20;
                    IPeakList rangePeaks = FindAllPeaksInRange(msSpectrum, minMz, maxMz, absHeightThreshold);
                    clusterPeaks = GetMatchingPeaks(rangePeaks, sortedMzs, out matchedPeakIndexes);
                    if (clusterPeaks == null || clusterPeaks.Count != sortedMzs.Count)
                    {
                        UserMessage errorNotice = new UserMessage(0, string.Empty, ProgramModule.CoreTypes, CoreTypesMessages.Msg_CantFindAllSpecifiedPeaks);
                        throw new MSDAApplicationException(errorNotice);
                    }
                }

                // Infer the charge state from the smallest spacing between the peaks.
                int chargeState = 1;
                double minSpacing = double.MaxValue;
                for (int i = 1; i < sortedMzs.Count; i++)
                {
                    if (sortedMzs[i] - sortedMzs[i - 1] < minSpacing)
                    {
                        minSpacing = sortedMzs[i] - sortedMzs[i - 1];
                    }
                }
                // The charge is the first z from 1 to 9 for which z times the smallest gap is
                // within 0.05 of the 13C–12C spacing. For example, a gap of 0.5017 gives z=2; no
                // match leaves z=1.
                double c13Spacing = MSCalculator.CalculateMonoisotopicMass("[13C]") - MSCalculator.CalculateMonoisotopicMass("C");
                for (int z = 1; z < 10; z++)
                {
                    double spacing = z * minSpacing;
                    if (Math.Abs(c13Spacing - spacing) < 0.05)
                    {
                        chargeState = z;
                        break;
                    }
                }

                int msLevel = msSpectrum.Description.MSDetails.MSStage;
                ISpeciesDefinition species = IonSpeciesFromSpectrum(msSpectrum, chargeState, sortedMzs[0]);
                cluster = MakeMsPeakCluster(clusterPeaks, species, msLevel, m_psetMFG.MaximumMass);
                cluster.UpdateMassLimitCheck(sortedMzs[0], m_psetMFG.MaximumMass);

                IFormulaList formulaList = CreateFormulaList(cluster, msLevel);
                if (formulaList != null)
                {
                    results.Add(formulaList);
                    results.ClearHighlights();
                    foreach (IFormula formula in formulaList)
                    {
                        if (formula.Best)
                        {
                            formula.Highlighted = true;
                            break;
                        }
                    }
                }
                return results;
            }
            finally
            {
                NotifyAlgorithmProgress(ProgressStage.Complete, 100, Resources.Completed);
            }
        }

        private List<IMsPeak> GetMatchingPeaks(IPeakList specPeakList, List<double> mzList, out List<int> mzPkIdxs)
        {
            List<IMsPeak> matchedPeaks = new List<IMsPeak>();
            mzPkIdxs = new List<int>();
            foreach (double mz in mzList)
            {
                int peakIndex = specPeakList.NearestPeak(ResultAttribute.Mz, (object)mz, ClosestType.Undefined);
                if (peakIndex < 0)
                {
                    return null;
                }
                if (!mzPkIdxs.Contains(peakIndex))
                {
                    mzPkIdxs.Add(peakIndex);
                    matchedPeaks.Add(specPeakList[peakIndex] as IMsPeak);
                }
            }
            return matchedPeaks;
        }

        private IFormulaCalculatorResults FindMultipleClusterFormulas(IMassSpectrum msSpectrum,
                                                                              double[] mzOfInterestArray, IPSetIdentityScoring psetIdScoring)
        {
            IFormulaCalculatorResults results = new FormulaCalculatorResults();
            try
            {
                int userPercent = 20;
                int percentPer = 0;

                if (m_cancelIndicator.Cancel)
                {
                    return results;
                }

                if (mzOfInterestArray.Length > 0)
                {
                    percentPer = (100 - userPercent) / mzOfInterestArray.Length;
                }
                int progress = userPercent;

                #region 2.FIND MONOISOTOPIC PEAK?TO APEX
                //
                // Find monoisotopic peak corresponding to peaks of interest.
                //

                IMassSpecDescription spec = msSpectrum.Description;
                IPeakList peakList = msSpectrum.PeakList;
                // New isotope-cluster numbers continue from the largest number already used in the
                // peak list.
                int lastCluster = FindLargestClusterNumUsed(peakList);
                IFormulaList resultsOfMax = null;
                double maxAbs = 0;
                List<double> mzTested = new List<double>();

                // Find out if there should be a TOF-specific check on the need for EI
                EnableMFGForEI = MsUtilities.GCEI_MFGOptions(msSpectrum);

                for (int i = 0; i < mzOfInterestArray.Length; i++)
                {
                    double mzObject = mzOfInterestArray[i];
                    // m/z values already covered by an earlier cluster are skipped, so one cluster
                    // is not reported twice.
                    if (mzTested.Contains(mzObject))
                    {
                        continue;
                    }

                    double toleranceDa = m_msUtilities.MzMatchTolerance(mzObject, spec.CpdMiningAlgorithm);

                    if (m_cancelIndicator.Cancel)
                    {
                        return results;
                    }

                    progress += (percentPer / 2);
                    NotifyAlgorithmProgress(ProgressStage.StepStart, progress, Resources.StartingMFGFor_0,
                                            PrecisionLibrary.Format(mzObject, DataValueType.SinglePrecisionFloat, DataUnit.MassToChargeRatio));

                    // Adjust peaks of interest to best position
                    IMsPeak monoisotopicPeak = m_msUtilities.ClosestExistingOrNewPeak(mzObject, msSpectrum, toleranceDa);
                    /*
                     * Warning: An exception to the clusters must be made in cases where the maximum mass is greater that the element-limited
                     * cluster...
                     */
                    List<IMsPeak> clusterPeaks = null;

                    IFormulaList resultsForCluster = this.FindClusterAndCalculateFormula(msSpectrum, mzTested, mzObject, monoisotopicPeak, out clusterPeaks);

                    if (resultsForCluster == null || clusterPeaks == null)
                    {
                        if (clusterPeaks != null)
                        {
                            foreach (IMsPeak p in clusterPeaks)
                                mzTested.Add(p.CenterX);
                        }
                        continue;
                    }

                    // Special check to make sure that we don't start off with chaff for a non-(2,-3) charge state, e.g
                    if (!monoisotopicPeak.HasValue(ResultAttribute.ChargeStateMatch) &&
                        resultsForCluster.BestFormula == null && monoisotopicPeak.HasValue(ResultAttribute.ChargeState) &&
                        monoisotopicPeak.ChargeState == 2)
                    {
                        monoisotopicPeak.ChargeState = 1;
                        resultsForCluster = this.FindClusterAndCalculateFormula(msSpectrum, mzTested, mzObject, monoisotopicPeak, out clusterPeaks);
                        if (resultsForCluster == null || clusterPeaks == null)
                        {
                            if (clusterPeaks != null)
                            {
                                foreach (IMsPeak p in clusterPeaks)
                                    mzTested.Add(p.CenterX);
                            }
                            continue;
                        }
                    }

                    if (monoisotopicPeak != null && monoisotopicPeak.MaxY >= maxAbs)
                    {
                        maxAbs = monoisotopicPeak.MaxY;
                        resultsOfMax = resultsForCluster;
                    }

                    //
                    // Delete any existing results for the m/z we are using.  (We were getting duplicates.)
                    //
                    for (int j = results.Count - 1; j >= 0; --j)
                    {
                        var result = results[j];
                        double resultMz = result.Mz;
                        if (resultMz == resultsForCluster.Mz)
                        {
                            results.RemoveAt(j);
                        }
                    }
                    // Add results to the list, unless already processed.
                    if (!mzTested.Contains(resultsForCluster.Mz))
                        results.Add(resultsForCluster);

                    /* Cluster of same atoms found, but perhaps differing isotopic pattern distributions.
                     * This is expressly a (7,12) CWLSZ case on Mercury TOF, although such patterns will
                     * typically be unidentified by the algorithm.*/

                    List<IMsPeak> peaksInExtraCluster = new List<IMsPeak>();
                    if (resultsForCluster.Count > 0)
                    {
                        // A single-peak cluster whose best ion formula contains Cl or Br is
                        // checked against its full calculated pattern, and the matched peaks are
                        // marked as tested.
                        if (clusterPeaks.Count == 1 && resultsForCluster.BestFormula != null && resultsForCluster.BestFormula.IonFormula != null)
                        {
                            int clIndex = resultsForCluster.BestFormula.IonFormula.IndexOf("Cl");
                            int brIndex = resultsForCluster.BestFormula.IonFormula.IndexOf("Br");
                            if (clIndex >= 0 || brIndex >= 0)
                            {
                                monoisotopicPeak.IsotopeCluster = ++lastCluster;

                                // EI patterns may need charge state inferenced (if unidentified)...

                                // (assume single charge state anyway)
                                IResultAttributes attributes = monoisotopicPeak as IResultAttributes;
                                if (this.EnableMFGForEI && !attributes.HasValue(ResultAttribute.ChargeState))
                                {
                                    if (resultsForCluster.IonSpecies == "M+")
                                    {
                                        monoisotopicPeak.ChargeState = 1;
                                    }
                                    if (resultsForCluster.IonSpecies == "M+2")
                                    {
                                        monoisotopicPeak.ChargeState = 2;
                                    }
                                }

                                // The following checks the SINGLE match to see if the isotopic pattern of the single reference
                                // peak selected by the user is actually a completely separate cluster with a distribution
                                // which is a match.   It is checked for consistency, which would let it
                                // dodge more than one exception-check.  As far as NetCDF header changes here
                                // For earlier data, this will have to do as we can't efficiently check all pks
                                // Like we can for LC/MS

                                // There is an exception made for (2,-3) charge state below, but otherwise the ions should be "chaff", in the pattern
                                // of M+CN-, M+H-3, M+CCN-...
                                peaksInExtraCluster = this.CheckClusterAssignment(msSpectrum,
                                    resultsForCluster.BestFormula.MolecularFormula, monoisotopicPeak,
                                    lastCluster, psetIdScoring);
                                foreach (IMsPeak p in peaksInExtraCluster)
                                    mzTested.Add(p.CenterX);
                                // test VS the entire isotope pattern and record any such cluster assignments for this particular peak.
                                // 
                                continue;
                            }
                        }

                        // Not a special (2,-3) or (7,12)...
                        foreach (IMsPeak p in clusterPeaks)
                            mzTested.Add(p.CenterX);
                        monoisotopicPeak.IsotopeCluster = ++lastCluster;
                        for (int j = 0; j < clusterPeaks.Count; ++j)
                        {
                            int indexIn = peakList.NearestPeak(ResultAttribute.Mz, clusterPeaks[j].CenterX, ClosestType.Undefined);
                            if (indexIn >= 0)
                            {
                                IMsPeak pk = peakList[indexIn] as IMsPeak;
                                // Match found in spectrum;  set values as needed...
                                if (pk.CenterX == clusterPeaks[j].CenterX)
                                {
                                    IResultAttributes attributesx = clusterPeaks[j] as PeakBase;
                                    IResultAttributes attributesxy = pk as IResultAttributes;
                                    // For Results that we matched...
                                    if (attributesx.HasValue(ResultAttribute.SubcompoundId))
                                    {
	                                    if( !attributesxy.HasValue( ResultAttribute.ProtonMatch ) )
                                        	pk.CalculatedMz = clusterPeaks[j].CalculatedMz;
                                        if (attributesx.HasValue(ResultAttribute.ChargeState))
                                        {
                                            pk.ChargeState = clusterPeaks[j].ChargeState;
                                        }
                                        if (attributesx.HasValue(ResultAttribute.IsotopeCluster))
                                        {
                                            pk.IsotopeCluster = lastCluster;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (resultsOfMax != null)
                {
                    results.ClearHighlights();
                    foreach (IFormula formula in resultsOfMax)
                    {
                        if (formula.Best)
                        {
                            formula.Highlighted = true;
                            break;
                        }
                    }
                }

                return results;
                #endregion 2.FIND MONOISOTOPIC PEAK?TO APEX
            }
            finally
            {
                NotifyAlgorithmProgress(ProgressStage.Complete, 100, Resources.Completed);
            }
        }
        private IFormulaList FindClusterAndCalculateFormula(IMassSpectrum msSpectrum, List<double> processedMzs, double mzOfInterest, IMsPeak closestPeak, out List<IMsPeak> msPeaklist)
        {
            msPeaklist = null;
            List<PeakClusterMFGResults> completeResultList = new List<PeakClusterMFGResults>();
            PeakClusterMFGResults singleResult = new PeakClusterMFGResults();

            if (closestPeak != null)
            {
                // Find peak cluster.
                int maxChargeState = 0;
                if (closestPeak.HasValue(ResultAttribute.ChargeState))
                {
                    maxChargeState = closestPeak.ChargeState;
                }
                string maxAtomAtomicFormula = m_msUtilities.SpecialElementLimitFormula(m_psetMFG.ElementLimits);

                /*
                 * Warning: An exception to the clusters must be made in cases where the maximum mass is greater that the element-limited
                 * cluster...
                 */
                singleResult = new PeakClusterMFGResults();
                List<IMsPeak> peaksInCluster = m_msUtilities.GetClusterPeaks(msSpectrum, closestPeak.CenterX, closestPeak.Height, maxChargeState, maxAtomAtomicFormula);
                singleResult.clusPkList = new List<IMsPeak>();
                foreach (IMsPeak p in peaksInCluster)
                {
                    // Peaks already tested are left out of the new cluster; with null
                    // processedMzs, no peaks are added at all.
                    if (processedMzs != null && !processedMzs.Contains(p.CenterX))
                        singleResult.clusPkList.Add(p);
                }
                singleResult.maxChargeState = maxChargeState;
                completeResultList.Add(singleResult);
            }

            List<IMsPeak> chosenPeaks = singleResult.clusPkList;

            int chargeState = 1;

            if (chosenPeaks != null && chosenPeaks.Count > 0)
            {
                IMsPeak pk = chosenPeaks[0];
                if (pk.HasValue(ResultAttribute.ChargeState))
                {
                    chargeState = pk.ChargeState;
                }
            }

            int msLevel = msSpectrum.Description.MSDetails.MSStage;
            ISpeciesDefinition speciesDef = IonSpeciesFromSpectrum(msSpectrum,
                                                                   chargeState,
                                                                   mzOfInterest);

            ClusterInfo ci = MakeMsPeakCluster(chosenPeaks, speciesDef, msLevel, this.m_psetMFG.MaximumMass);

            if (ci == null || ci.SpectralPeakList == null || ci.SpectralPeakList.Count == 0)
            {
                IFormulaList temp = NoResultFormulaList(mzOfInterest, speciesDef);
                singleResult.formulaResultList = temp;
                
            }
            else
            {
                ci.UpdateMassLimitCheck(mzOfInterest, this.m_psetMFG.MaximumMass);

                IFormulaList prec1 = null;
                IFormulaList prec2 = null;
                try
                {
                    prec1 = CreateFormulaList(ci, msLevel);
                }
                catch
                {
                    msPeaklist = singleResult.clusPkList;
                    return null;
                }
                // When no best formula is found, a second try treats the cluster as MS level 2,
                // but only if GC-EI options apply; otherwise the list stays null.
                if (prec1.BestFormula == null)
                { // Try EI as a fallback - 11-17 sprint 1
                    if (MsUtilities.GCEI_MFGOptions(msSpectrum))
                    {
                        try
                        {
                            prec2 = CreateFormulaList(ci, 2);
                        }
                        catch
                        {
                            msPeaklist = singleResult.clusPkList;
                            return null;
                        }
                        singleResult.formulaResultList = prec2;
                    }
                }
                else
                {
                    singleResult.formulaResultList = prec1;
                    singleResult.matchType = MFGMatchingRul.Isotope;
                    if (prec1.BestFormula != null)
                    {
                        singleResult.score = prec1.BestFormula.OverallMatchScore;
                    }

                }
            }
            msPeaklist = singleResult.clusPkList;
            return singleResult.formulaResultList;
        }

        private IFormulaList FindBestOverallFormulaResult(List<PeakClusterMFGResults> completeResultList, out List<IMsPeak> msPeakList)
        {
            IFormulaList formulaResult = null;
            msPeakList = null;
            // Picks the highest score, throws on an empty list, and prefers the second entry, an
            // isotope match, when it is within 5% of a top mass match.
            PeakClusterMFGResults bestSingleResult = completeResultList.OrderByDescending( singleResult => singleResult.score ).First();

            if (bestSingleResult.matchType == MFGMatchingRul.None)
                return null;

            // VERY slick sort/search and ONE common exception criterion (Cl2 vs. Tetra deuttrY)
            if (bestSingleResult.matchType == MFGMatchingRul.Mass && completeResultList.Count == 2 && 
                completeResultList[1].matchType == MFGMatchingRul.Isotope)
            {
                if (bestSingleResult.score != 0 && Math.Abs(
                    bestSingleResult.score - completeResultList[1].score)
                    / bestSingleResult.score < 0.05)
                {
                    formulaResult = completeResultList[1].formulaResultList;
                    completeResultList[1].bestResults = true;
                    msPeakList = completeResultList[1].clusPkList;
                    return formulaResult;
                }
            }

            // Default return, bestSingleResult is best.
            formulaResult = bestSingleResult.formulaResultList;
            bestSingleResult.bestResults = true;
            msPeakList = bestSingleResult.clusPkList;
            return formulaResult;
        }

        private int FindLargestClusterNumUsed(IPeakList msPeakList)
        {
            int retVal = 0;

            List<int> peakIndexes = msPeakList.PeaksWithLargestValue(ResultAttribute.IsotopeCluster,1);
            if (peakIndexes.Count > 0)
            {
                IMsPeak pk = msPeakList.PeakWithID(peakIndexes[0]) as IMsPeak;
                if (pk != null && pk.HasValue(ResultAttribute.IsotopeCluster))
                {
                    retVal = pk.IsotopeCluster;
                }
            }
            return retVal;
        }

        private List<IMsPeak> CheckClusterAssignment(IMassSpectrum msSpectrum, string neutralFormula, IMsPeak referencePeak,
            int clusterNumber, IPSetIdentityScoring psetIdScoring)
        {
            List<IMsPeak> msPeaks = new List<IMsPeak>();
            msPeaks.Add(referencePeak);
            
            // Do calculation.
            SpectralPeak[] calculatedPks = FindIsoPatternForIonFormula(neutralFormula, referencePeak);

            double mzTolerance = 0;
            bool found = false;
            double heightRatio = Double.NaN;
            for (int i = 0; i < calculatedPks.Length; i++)
            {
                SpectralPeak calcPk = calculatedPks[i];
                mzTolerance = (double)this.m_psetIdScoring.MsMassErrorCoeffPpm * calcPk.CentroidMZ / (double)1E+06
                    + (double)this.m_psetIdScoring.MsMassErrorCoeffMDa / (double)1000.0; 

                IMsPeak monoPk = m_msUtilities.ClosestExistingOrNewPeak(calcPk.CentroidMZ, msSpectrum, mzTolerance );
                if (monoPk != null && monoPk.CenterX == referencePeak.CenterX)
                {
                    // Calc'd 2*m/z is found in spectrum, figure out ratio.
                    if (calculatedPks[i].Height != 0)
                    {
                        // The ratio scales observed heights to calculated heights given as
                        // fractions; calculated heights are multiplied by 100 for comparison.
                        heightRatio = monoPk.Height / ((double)calculatedPks[i].Height * 100);
                    }
                    found = true;
                    break;
                }
            }

            // analyze!!!
            if (found)
            {
                double difMz = 0;
                double absoluteDelta = 0;
                
                for (int i = 0; i < calculatedPks.Length; i++)
                {
                    SpectralPeak calcPk = calculatedPks[i];
                    mzTolerance = (double)this.m_psetIdScoring.MsMassErrorCoeffPpm * calcPk.CentroidMZ / (double)1E+06
                        + (double)this.m_psetIdScoring.MsMassErrorCoeffMDa / (double)1000.0;

                    IMsPeak expPk = m_msUtilities.ClosestExistingOrNewPeak(calcPk.CentroidMZ, msSpectrum, mzTolerance);
                    if( expPk != null )
                    {
                        IResultAttributes attributes = expPk as IResultAttributes;
                        if (expPk.CenterX == referencePeak.CenterX &&
                            !attributes.HasValue(ResultAttribute.ProtonMatch))
                        {
                            expPk.CalculatedMz = calcPk.CentroidMZ;
                            expPk.IsotopeCluster = clusterNumber;
                        }
                        else
                        {
                            // The tolerance is the calculated height times the abundance error
                            // percent. For example, 0.5 × 10 gives 5 on the ×100 scale.
                            difMz = (double)calculatedPks[i].Height * this.m_psetIdScoring.MsAbundanceErrorPct;
                            absoluteDelta = expPk.Height / heightRatio;
                            
                            if (Math.Abs((double)absoluteDelta - (double)calculatedPks[i].Height * 100) <= difMz &&
                                !attributes.HasValue(ResultAttribute.ProtonMatch))
                            {
                                expPk.CalculatedMz = calcPk.CentroidMZ;
                                expPk.IsotopeCluster = clusterNumber;
                                msPeaks.Add(expPk);
                            }
                        }
                    }
                }
            }
            
            return msPeaks;
        }

        private static SpectralPeak[] FindIsoPatternForIonFormula(string neutralFormula, IMsPeak referencePeak)
        {
            // Calculate isotopic pattern.
            IIonSpeciesDetails species = new SpeciesDefinition();
            IFunction peakShapeModel = new MfgSimplePkWidthModel();
            IsotopePattern isoPattern = MSCalculator.CalculateIsotopePattern(neutralFormula,
                                                                    species,
                                                                    peakShapeModel);
            SpectralPeak[] calculatedPks = isoPattern.Peaks;

            // Hack if there is no charge state, IM2 assumes protonation. Adjust ppm tolerance.
            double electronMass = 0.000548;
            if (referencePeak.HasValue(ResultAttribute.ChargeState))
            {
                for (int i = 0; i < calculatedPks.Count<SpectralPeak>(); i++)
                {
                    // The m/z is adjusted per charge: electron mass is removed per charge, then
                    // the result is divided by z. Without a charge, the neutral masses are kept.
                    calculatedPks[i].CentroidMZ = (calculatedPks[i].CentroidMZ - (referencePeak.ChargeState * electronMass)) / referencePeak.ChargeState;
                }
            }
            return calculatedPks;
        }

        private static SpectralPeak[] FindIsoPatternForIonFormula(string neutralFormula, int chargeZ)
        {
            // Zero or negative charges return null, and the caller then throws on Length, which
            // the surrounding catch absorbs.
            if (chargeZ <= 0) // IM2 assumes singly charged for 0.
            {
                return null;
            }

            // Calculate isotopic pattern.
            IIonSpeciesDetails species = new SpeciesDefinition();
            IFunction peakShapeModel = new MfgSimplePkWidthModel();
            IsotopePattern isoPattern = MSCalculator.CalculateIsotopePattern(neutralFormula,
                                                                    species,
                                                                    peakShapeModel);
            SpectralPeak[] calculatedPks = isoPattern.Peaks;

            // Hack if there is no charge state, IM2 assumes protonation. Adjust ppm tolerance.
            double electronMass = 0.000548;
            for (int i = 0; i < calculatedPks.Count<SpectralPeak>(); i++)
            {
                calculatedPks[i].CentroidMZ = (calculatedPks[i].CentroidMZ - (chargeZ * electronMass)) / chargeZ;
            }
            return calculatedPks;
        }

        #endregion

        /*
         * END MODIFICATION SECTION FOR MANUAL MFG
         */

#region IInterruptAlgorithm implementation
        CancelIndicator IInterruptAlgorithm.CancelIndicator
        {
            get { return this.m_cancelIndicator; }
            set
            {
                // A null indicator is ignored, so the field is never null.
                if (value != null)
                {
                    this.m_cancelIndicator = value;
                }
            }
        }
#endregion
#region IAlgorithm implementation
        /// <summary>
        /// Progress Event Request
        /// </summary>
        public event ProgressEventHandler ProgressEvent;
#endregion
#region Notify Progress
        internal void NotifyAlgorithmProgress(ProgressStage stage, int pctComplete, string messageFormat, params object[] messageParameters)
        {
            StringBuilder message = new StringBuilder();
            message.AppendFormat(messageFormat, messageParameters);
            ProgressEventArgs args = new ProgressEventArgs(stage, message.ToString(),
                                                           pctComplete);
            EventHelper.FireEventSynchronously(ProgressEvent, this, args);
        }
#endregion
        private IFormulaList NoResultFormulaList(double mzOfInterest, ISpeciesDefinition speciesDefinition)
        {
            IFormulaList noResults = new FormulaList();
            noResults.Mz = mzOfInterest;
            if (speciesDefinition != null)
            {
                ((FormulaList)noResults).SpeciesDefinition = speciesDefinition;
            }
            return noResults;
        }
#region Public Nested Types
        /// <summary>
        /// Describe how to interpret M/Z values and species data
        /// </summary>
        public enum PeaksInterpretation
        {
            /// <summary>
            /// Each specified peak is a separate compound, find its formulas.
            /// </summary>
            EachIsACompound,

            /// <summary>
            /// Each specified peak is part of a single cluster, find the best
            /// formula for that cluster.  Peaks are not checked for validity.
            /// </summary>
            EachAPeakInOneCluster,

            /// <summary>
            /// Each peak in the mzOfInterestArray is from a different cluster.
            /// If there is only one peak, then find formulas for that peak only.
            /// If there is more than one peak, then find formulas for that peak
            /// at all possible charge states.  Return all found.
            /// </summary>
            MultiplesRepresentClusterIons,
        }
#endregion
#region Private Nested Classes

        private class ClusterInfo
        {
            /// <summary>
            /// If true, formulas need to be computed for this object.
            /// </summary>
            public bool ComputeFormulas;

            /// <summary>
            /// Peak list (for manipulation)
            /// </summary>
            public List<SpectralPeak> SpectralPeakList;

            /// <summary>
            /// Mass Spectrum PeakList
            /// </summary>
            public List<IMsPeak> MsPeakList;

            /// <summary>
            /// SpeciesDefinition for the ClusterInfo
            /// </summary>
            public ISpeciesDefinition Species;
            /// <summary>
            /// ChargeState for the ClusterInfo
            /// </summary>
            public int ChargeState;
            /// <summary>
            /// true if Exceeds Mass Limit
            /// </summary>
            public bool ExceedsMassLimit;
            /// <summary>
            /// ClusterInfo constructor.
            /// </summary>
            public ClusterInfo()
            {
                this.ComputeFormulas = false;
                this.SpectralPeakList = new List<SpectralPeak>();
                this.MsPeakList = new List<IMsPeak>();
                this.Species = null;
                this.ChargeState = 0;
                this.ExceedsMassLimit = false;
            }

            /// <summary>
            /// Checks if Exceeds Mass Limit
            /// </summary>
            /// <param name="estimatedMz">Estimated MzPeakValue</param>
            /// <param name="maxMass">Maximum Mass</param>
            public void UpdateMassLimitCheck(double estimatedMz, double maxMass)
            {
                // Use nominal mass to do it.
                double mass = estimatedMz;
                // The first cluster peak overrides the estimated m/z. A charge of 0 is treated as
                // 1. For example, 600 at z=2 gives 1200, compared with the maximum mass.
                if (this.MsPeakList.Count > 0)
                {
                    mass = this.MsPeakList[0].CenterX;
                }
                int charge = 0;
                if (this.Species != null)
                {
                    charge = Math.Abs(this.Species.ElectronCount);
                }
                if (charge == 0)
                {
                    charge = 1;
                }
                this.ExceedsMassLimit = (mass * charge) > maxMass;
            }
        }
#endregion
    }
}
