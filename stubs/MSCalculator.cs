// Stands in for the mass calculator of the outside chemistry calculator: masses, m/z values and
// isotope patterns of formulas and ion species, computed from the element table.
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Masses, m/z values and isotope patterns of formulas and ion species.
    /// </summary>
    public static class MSCalculator
    {
        /// <summary>
        /// Isotope peaks below this fraction of the tallest one are left out of a pattern.
        /// </summary>
        private const double MinRelativeHeight = 1e-4;

        /// <summary>
        /// Sum of the lightest isotope masses of a formula (signed groups allowed).
        /// </summary>
        public static double CalculateLowestIsotopeMass(string formula)
        {
            return ParseOrThrow(formula).LowestIsotopeMass;
        }

        /// <summary>
        /// Sum of the most abundant isotope masses of a formula.
        /// </summary>
        public static double CalculateMonoisotopicMass(string formula)
        {
            return ParseOrThrow(formula).MonoisotopicMass;
        }

        /// <summary>
        /// Sum of the mass numbers of the lightest isotopes of a formula.
        /// </summary>
        public static double CalculateLowestIsotopeNominalMass(string formula)
        {
            double mass = 0;
            foreach (KeyValuePair<string, int> atom in ParseOrThrow(formula).Counts)
            {
                mass += atom.Value * ElementTable.Find(atom.Key).MassNumbers[0];
            }
            return mass;
        }

        /// <summary>
        /// The lowest-isotope m/z of the ion the species makes of the base formula.
        /// </summary>
        public static double CalculateLowestIsotopeMZ(string baseFormula, ISpeciesDefinition species)
        {
            return ToMz(GetIonMolecule(baseFormula, species).LowestIsotopeMass, species.ElectronCount);
        }

        /// <summary>
        /// The lowest-isotope m/z of the ion the species makes of a neutral of the given mass.
        /// </summary>
        public static double CalculateLowestIsotopeMZ(double neutralMass, IIonSpeciesDetails species)
        {
            double mass = species.BaseCount * neutralMass;
            mass += species.ModifierCount * ParseOrThrow(species.ModifierFormula).LowestIsotopeMass;
            if (!string.IsNullOrEmpty(species.NeutralLoss))
            {
                mass -= ParseOrThrow(species.NeutralLoss).LowestIsotopeMass;
            }
            return ToMz(mass, species.ElectronCount);
        }

        /// <summary>
        /// The monoisotopic m/z of the ion the species makes of the base formula.
        /// </summary>
        public static double CalculateMonoisotopicMZ(string baseFormula, ISpeciesDefinition species)
        {
            return ToMz(GetIonMolecule(baseFormula, species).MonoisotopicMass, species.ElectronCount);
        }

        /// <summary>
        /// Whether the text is a formula of known elements.
        /// </summary>
        public static bool FormulaIsValid(string formula)
        {
            return Molecule.Parse(formula) != null;
        }

        /// <summary>
        /// Whether the symbol names a known element or isotope ("C", "D", "[13C]").
        /// </summary>
        public static bool SymbolIsElement(string symbol)
        {
            return ElementTable.Find(symbol) != null;
        }

        /// <summary>
        /// Whether the species can be formed from the base formula (no atom count goes negative).
        /// </summary>
        public static bool IonSpeciesIsCompatible(string baseFormula, ISpeciesDefinition species)
        {
            try
            {
                return GetIonMolecule(baseFormula, species) != null;
            }
            catch (MSDAApplicationException)
            {
                return false;
            }
        }

        /// <summary>
        /// The ion the species makes of the base formula.
        /// </summary>
        public static Molecule GetIonMolecule(string baseFormula, ISpeciesDefinition species)
        {
            return Molecule.Parse(species.MolecularFormula(baseFormula));
        }

        /// <summary>
        /// The isotope pattern of the ion the species makes of the formula, heights relative to
        /// the tallest peak. Isotopologues of one nominal mass closer than the peak width the
        /// width model gives at their m/z make one centroid.
        /// </summary>
        public static IsotopePattern CalculateIsotopePattern(string formula, IIonSpeciesDetails species, IFunction peakWidthModel)
        {
            Molecule ion = Molecule.Parse(formula);
            if (ion == null) { throw new ArgumentException("Invalid formula " + formula); }
            ion.Add(ion.Clone(), species.BaseCount - 1);
            if (species.ModifierCount != 0)
            {
                ion.Add(ParseOrThrow(species.ModifierFormula), species.ModifierCount);
            }
            if (!string.IsNullOrEmpty(species.NeutralLoss))
            {
                ion.Add(ParseOrThrow(species.NeutralLoss), -1);
            }
            return CalculateIsotopePattern(ion, species.ElectronCount, peakWidthModel);
        }

        /// <summary>
        /// The isotope pattern of an ion with the given electron count (the negated charge).
        /// </summary>
        internal static IsotopePattern CalculateIsotopePattern(Molecule ion, int electronCount, IFunction peakWidthModel)
        {
            // Isotopologues as (nominal offset, mass, abundance), built element by element.
            List<double[]> distribution = new List<double[]> { new double[] { 0, 0, 1 } };
            foreach (KeyValuePair<string, int> atom in ion.Counts)
            {
                ElementTable.Entry entry = ElementTable.Find(atom.Key);
                List<double[]> single = new List<double[]>();
                for (int i = 0; i < entry.Masses.Length; i++)
                {
                    single.Add(new double[] { entry.MassNumbers[i] - entry.MassNumbers[0], entry.Masses[i], entry.Abundances[i] });
                }
                List<double[]> power = single;
                for (int n = atom.Value; n > 0; n >>= 1)
                {
                    if ((n & 1) != 0) { distribution = Convolve(distribution, power); }
                    if (n > 1) { power = Convolve(power, power); }
                }
            }

            distribution.Sort((a, b) => a[1].CompareTo(b[1]));
            List<SpectralPeak> peaks = new List<SpectralPeak>();
            double maxHeight = 0;
            double sumMass = 0;
            double sumAbundance = 0;
            for (int i = 0; i < distribution.Count; i++)
            {
                double[] iso = distribution[i];
                sumMass += iso[1] * iso[2];
                sumAbundance += iso[2];
                bool last = i == distribution.Count - 1 || distribution[i + 1][0] != iso[0]
                    || Math.Abs(ToMz(distribution[i + 1][1], electronCount) - ToMz(iso[1], electronCount)) >= peakWidthModel.Y(ToMz(iso[1], electronCount));
                if (last)
                {
                    peaks.Add(new SpectralPeak(ToMz(sumMass / sumAbundance, electronCount), (float)sumAbundance));
                    maxHeight = Math.Max(maxHeight, sumAbundance);
                    sumMass = 0;
                    sumAbundance = 0;
                }
            }

            List<SpectralPeak> kept = new List<SpectralPeak>();
            foreach (SpectralPeak peak in peaks)
            {
                if (peak.Height >= MinRelativeHeight * maxHeight)
                {
                    kept.Add(new SpectralPeak(peak.CentroidMZ, (float)(peak.Height / maxHeight)));
                }
            }
            return new IsotopePattern(kept.ToArray());
        }

        /// <summary>
        /// Combines two isotopologue lists, merging those of one offset in the same 0.1 mDa bin and
        /// dropping abundances below 1e-10.
        /// </summary>
        private static List<double[]> Convolve(List<double[]> a, List<double[]> b)
        {
            List<double[]> result = new List<double[]>();
            Dictionary<long, double[]> byKey = new Dictionary<long, double[]>();
            foreach (double[] x in a)
            {
                foreach (double[] y in b)
                {
                    double abundance = x[2] * y[2];
                    if (abundance < 1e-10) { continue; }
                    double mass = x[1] + y[1];
                    long key = ((long)(x[0] + y[0]) << 40) + (long)Math.Round(mass * 1e4);
                    double[] same;
                    if (!byKey.TryGetValue(key, out same))
                    {
                        same = new double[] { x[0] + y[0], mass, abundance };
                        byKey[key] = same;
                        result.Add(same);
                    }
                    else
                    {
                        same[1] = (same[1] * same[2] + mass * abundance) / (same[2] + abundance);
                        same[2] += abundance;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// m/z of an ion mass: each charge is an electron removed (positive) or added (negative).
        /// </summary>
        internal static double ToMz(double ionMass, int electronCount)
        {
            double mz = ionMass + electronCount * Biochemistry.Constants.ElectronMass;
            return electronCount == 0 ? mz : mz / Math.Abs(electronCount);
        }

        private static Molecule ParseOrThrow(string formula)
        {
            Molecule molecule = Molecule.ParseComplex(formula);
            if (molecule == null) { throw new ArgumentException("Invalid formula " + formula); }
            return molecule;
        }
    }
}
