using System;
using System.Collections.Generic;
using System.Linq;

using Agilent.MassSpectrometry.DataAnalysis;

using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// IonSearchSpecies is a helper class for transforming molecules into lists of probable peaks in spectra.
	/// </summary>
	/// <remarks>
	/// IonSearchSpecies describes a probable peak in a spectrum for molecular identification use.
	/// This class has setter methods so it may be filled with a list of species predicted from a molecular Molecule.
	/// These are derived from an instance of IPSetProbableSpecies. This class has a method for making a list of predicted
	/// peaks from an IMsPeakList.
	/// The peaks are sorted by mass.
	/// </remarks>
	public class IonSearchSpecies
	{
		/// <summary>
		/// Holds one ion species and its expected peaks; instances are built by the static
		/// FormSearchSpeciesList overloads.
		/// </summary>
		private string m_speciesString;
		private double m_lowestMz;
		private double m_baseMz;
		private int m_z;
		private double m_absMzToleranceMultiplier;
		private List<SpectralPeak> m_specPeaks;

        /// <summary>
        /// Formulate a list of probably ion species from a molecular formula, based on the IPSetProbableSpecies instance.
        /// </summary>
        /// <param name="formula">The molecular formula.</param>
        /// <param name="psetSpecies">Controls generation of the ion species list.</param>
        public static List<IonSearchSpecies> FormSearchSpeciesList(string formula, IPSetProbableSpecies psetSpecies)
        {
            // Uses the lowest-isotope mass of the formula as the neutral mass; the formula is also
            // kept to screen neutral losses.
            Molecule mol = Molecule.Parse(formula);
            double neutralMass = mol.LowestIsotopeMass;
            return FormSearchSpeciesList(psetSpecies.IonPolarity, neutralMass, formula, psetSpecies);
        }

        /// <summary>
        /// Formulate a list of probable ion species from a neutral mass, based on the IPSetProbableSpecies instance.
        /// </summary>
        public static List<IonSearchSpecies> FormSearchSpeciesList(double neutralMass, IPSetProbableSpecies psetSpecies)
        {
            // With no formula every active neutral loss is applied to every species, since nothing
            // can be checked against it.
            string formula = String.Empty;
            return FormSearchSpeciesList(psetSpecies.IonPolarity, neutralMass, formula, psetSpecies);
        }

		/// <summary>
		/// Formulate a list of ion species from an annotated spectrum in Mass Hunter. 
		/// </summary>
		/// <returns>Empty if no peaks are annotated.</returns>
		public static List<IonSearchSpecies> FormSearchSpeciesList(IMsPeakList msPeaks)
		{
			List<IonSearchSpecies> ionSearchList;
			double totalIntensity = 0;
			// Heights are normalized to their sum, so predicted peak heights in the result add up
			// to 1. If the sum is zero or negative, 1 is used to avoid dividing by zero.
			foreach (IMsPeak pk in msPeaks) { totalIntensity += pk.Height; }

			if (totalIntensity <= 0) { totalIntensity = 1; }
			Dictionary<KeyValuePair<string, int>, IonSearchSpecies> ionDictList = new Dictionary<KeyValuePair<string,int>, IonSearchSpecies>();
			foreach (IMsPeak pk in msPeaks)
			{
				IonSearchSpecies ds;
				// Peaks are grouped by species text and charge together, so the same species at 1+
				// and 2+ become separate entries.
				KeyValuePair<string, int> ppKey = new KeyValuePair<string, int>(pk.IonSpecies, pk.ChargeState);
				if (ionDictList.ContainsKey(ppKey))
				{
					ds = ionDictList[ppKey];
				}
				else
				{
					ds = new IonSearchSpecies();
					ionDictList.Add(ppKey, ds);
					ds.PredictedPeaks = new List<SpectralPeak>();
				}
				// Example: heights 300 and 100 give relative heights 0.75 and 0.25.
				SpectralPeak spkPeak = new SpectralPeak(pk.CenterX, (float)(pk.Height / totalIntensity));
				ds.PredictedPeaks.Add(spkPeak);
			}
			ionSearchList = new List<IonSearchSpecies>();
			// LowestMz and BaseMz are left at 0 for annotated species, and the list is not sorted,
			// unlike the formula-based lists.
			foreach (KeyValuePair<string, int> kvp in ionDictList.Keys)
			{
				IonSearchSpecies ise = ionDictList[kvp];
				ise.SpeciesString = kvp.Key;
				ise.Z = kvp.Value;
				ionSearchList.Add(ise);
			}
			return ionSearchList;
		}

		/// <summary>
		/// Data structure to holds a list of patterns for matching against an MS peak list.
		/// </summary>
		public IonSearchSpecies()
		{
			SpeciesString = String.Empty;
			LowestMz = 0;
			BaseMz = 0;
			Z = 0;
			AbsMzToleranceMultiplier = 1;
			PredictedPeaks = null;
		}

        #region properties
        //------------------------------------------------------------
		public List<SpectralPeak> PredictedPeaks
		{
			get { return m_specPeaks; }
			set { m_specPeaks = value; }
		}

        public int Z
        {
            get { return m_z; }
            set { m_z = value; }
        }

        public string SpeciesString
        {
            get { return m_speciesString; }
            set { m_speciesString = value; }
        }

        public double BaseMz
        {
            get { return m_baseMz; }
            set { m_baseMz = value; }
        }

        public double LowestMz
        {
            get { return m_lowestMz; }
            set { m_lowestMz = value; }
        }

        /// <summary>
        /// Multiplier to use when matching peaks. If consistently in error, for 2+ or 3+, need to account for mass scale.
        /// </summary>
        public double AbsMzToleranceMultiplier
        {
            get { return m_absMzToleranceMultiplier; }
            set { m_absMzToleranceMultiplier = value; }
        }

        #endregion

        #region functions
        //---------------------------------------------------------
        private static List<IonSearchSpecies> FormSearchSpeciesList(IonPolarity polarity, double neutralMass, string neutralFormula,
            IPSetProbableSpecies pset)
        {
            // Anything other than Negative, including NotSpecified and Mixed, is treated as
            // positive.
            int polarSign = polarity == IonPolarity.Negative ? -1 : 1;
            List<IonSearchSpecies> speciesList = null;

            IRange chargeRange = pset.ChargeStateRange;
            ICoreList<ISpeciesDefinition> chargeCarriers = pset.ChargeCarriers;
            ICoreList<ISpeciesDefinition> neutralLosses = pset.NeutralLosses;
            bool includeDimers = pset.IncludeDimers;
            bool includeTrimers = pset.IncludeTrimers;

            //------------------------------------
            // Clone the special Species collection, filtering for just active ones.
            List<SpeciesDefinition> activeList = new List<SpeciesDefinition>();
            foreach (ISpeciesDefinition isd in chargeCarriers)
            {
                if (isd.Active)
                {
                    SpeciesDefinition sdAct = new SpeciesDefinition(isd);
                    activeList.Add(sdAct);
                }
            }

            //------------------------------------
            // Create the simple list of species, with different numbers of the carrier but only 1 of each
            List<ISpeciesDefinition> carrierList = new List<ISpeciesDefinition>();
            foreach (ISpeciesDefinition isd in activeList)
            {
                // The charge range bounds are truncated to integers and inclusive; Start greater
                // than End yields no charged species for that carrier.
                for (int charge = (int)chargeRange.Start; charge <= (int)chargeRange.End; charge++)
                {
                    // Only a few fields of the copy are set: ModifierCount by carrier type,
                    // BaseCount to 1, and ElectronCount from the charge and the polarity.
                    ISpeciesDefinition isdCharge = new SpeciesDefinition(isd);
					SpeciesType speciesType = isdCharge.SpeciesType;
					switch (speciesType)
					{
						case SpeciesType.CationCarrier: isdCharge.ModifierCount = charge; break;
						case SpeciesType.AnionCarrier: isdCharge.ModifierCount = -charge; break;
						case SpeciesType.NeutralCarrier: isdCharge.ModifierCount = 0; break;
						default:
							throw new Exception("Unexpected SpeciesType = " + isdCharge.SpeciesType.ToString());
					}					
                    isdCharge.BaseCount = 1;
                    // With positive polarity and charge 2 this gives ElectronCount -2, so Z below
                    // becomes +2; in negative mode Z is negative.
                    isdCharge.ElectronCount = -charge * polarSign;
                    carrierList.Add(isdCharge);
                }
            }

            List<uint> multimers = new List<uint>();
            if (includeDimers) { multimers.Add(2); }
            if (includeTrimers) { multimers.Add(3); }

            // Create the same list, but with different degrees of multimers
            List<ISpeciesDefinition> nmerList = CreateNmerSpecies(multimers.ToArray(), activeList);

            List<ISpeciesDefinition> fullCarrierList = new List<ISpeciesDefinition>();
            fullCarrierList.AddRange(carrierList);
            fullCarrierList.AddRange(nmerList);

            // Now convert this to a ready to use form
            List<IonSearchSpecies> ssList = new List<IonSearchSpecies>();
            foreach (ISpeciesDefinition isd in fullCarrierList)
            {
                IonSearchSpecies ss = new IonSearchSpecies();
                ss.SpeciesString = isd.ShorthandSpeciesFormula;
                ss.LowestMz = MSCalculator.CalculateLowestIsotopeMZ(neutralMass, isd);
                ss.BaseMz = ss.LowestMz;
                ss.Z = -isd.ElectronCount;

				// Greater care needs to be taken with the M/Z differences when we have multiple charges or multiple charge-carriers
				if (Math.Abs(isd.ElectronCount) > 1)
				{
					ss.AbsMzToleranceMultiplier /= Math.Abs(isd.ElectronCount);
				}

				if (isd.BaseCount > 1)
				{
					ss.AbsMzToleranceMultiplier *= isd.BaseCount;
				}

                ssList.Add(ss);
            }

            // Neutral-loss species are computed only from the base list, never from each other, so
            // each appears with at most one loss.
            speciesList = AppendNeutralLossSpecies(neutralFormula, neutralLosses, ssList);
            speciesList.Sort(SortByMass);
            return speciesList;
        }

        private static List<ISpeciesDefinition> CreateNmerSpecies(uint[] multimers, List<SpeciesDefinition> simpleList)
        {
			List<ISpeciesDefinition> nmerList = new List<ISpeciesDefinition>();
			foreach (uint mer in multimers)
			{
				foreach (ISpeciesDefinition isd in simpleList)
				{
					ISpeciesDefinition nmer = new SpeciesDefinition(isd);
					nmer.BaseCount = (int)mer;               
					nmerList.Add(nmer);
				}
			}
            return nmerList;
        }

        /// <summary>
        /// True only if the species formula built from the molecule still has enough atoms to lose
        /// the fragment; Molecule.Add throws when it cannot.
        /// </summary>
        private static bool SpeciesIncludesNeutral(string moleculeFormula, string ionSpecies, Molecule neutralLossFragment)
        {
            ISpeciesDefinition sd = SpeciesDefinition.Parse(ionSpecies);
            string revisedFormula = sd.MolecularFormula(moleculeFormula);
            Molecule mol = Molecule.Parse(revisedFormula);
            try
            {
                // If the neutral fragment can be removed from that formula, then we've found a valid combination
                mol.Add(neutralLossFragment, -1);
                return true;
            }
            catch { } // Handle the Add problem rather than intermediate parsing problems, which would be an internal error.
            return false;
        }

        private static List<IonSearchSpecies> AppendNeutralLossSpecies(string formula, 
            ICoreList<ISpeciesDefinition> neutrals, List<IonSearchSpecies> ssList)
        {
            List<IonSearchSpecies> plus = new List<IonSearchSpecies>();
            plus.AddRange(ssList);

            foreach (ISpeciesDefinition sd in neutrals)
            {
                if (sd.Active)
                {
                    string nlFormula = sd.NeutralLoss;
                    if (!MSCalculator.FormulaIsValid(nlFormula) )
                    {
                        // One invalid active loss formula aborts the whole list instead of being
                        // skipped.
                        throw new ArgumentException("'" + nlFormula + "' is not a valid neutral formula.");
                    }

                    Molecule mol = Molecule.Parse(nlFormula);
                    foreach(IonSearchSpecies ss in ssList)
                    {
                        if (formula == null || formula == String.Empty || SpeciesIncludesNeutral(formula, ss.SpeciesString, mol))
                        {
                            IonSearchSpecies newss = new IonSearchSpecies();
                            newss.SpeciesString = String.Format(CultureInfo.InvariantCulture, "{0}[-{1}]", ss.SpeciesString, nlFormula);
                            // A loss of mass L moves an ion of charge Z by L/|Z| in m/z.
                            newss.LowestMz = ss.LowestMz - mol.MonoisotopicMass / Math.Abs(ss.Z);
                            newss.BaseMz = newss.LowestMz;
                            newss.AbsMzToleranceMultiplier = ss.AbsMzToleranceMultiplier;
                            newss.Z = ss.Z;
                            plus.Add(newss);
                        }
                    }
                }

            }
            return plus;
        }

        /// <summary>
        /// Nulls order before non-null entries, then by ascending LowestMz; equal masses compare as
        /// 0, so their order after List.Sort is not defined.
        /// </summary>
        private static int SortByMass(IonSearchSpecies x, IonSearchSpecies y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
            }

            int retval = x.LowestMz.CompareTo(y.LowestMz);
            if (retval != 0)
            {
                return retval;
            }
            return x.LowestMz.CompareTo(y.LowestMz);
        }

        #endregion
	}
}
