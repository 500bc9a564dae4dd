// Stands in for the outside MS/MS formula generator: finds precursor compositions and scores
// each by the share of the product-ion abundance its sub-formulas explain.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis.MassHunter
{
    /// <summary>
    /// Finds precursor formulas supported by product ions.
    /// </summary>
    public static class FormulaGeneratorMS2
    {
        /// <summary>
        /// Precursor candidates for a precursor m/z, best overall score first.
        /// </summary>
        public static IComposition[] FindPrecursorCompositions(double precursorMz, ISpeciesDefinition species,
            FormulaGenerator.UserParameters parameters, IsotopeCharacteristics isotopeFlags, SpectralPeak[] fragments,
            double[] fragmentMassAccuracy, out double observedPrecursorMass)
        {
            return FindPrecursorCompositions(new SpectralPeak[] { new SpectralPeak(precursorMz, 1) }, species, parameters,
                isotopeFlags, fragments, fragmentMassAccuracy, out observedPrecursorMass);
        }

        /// <summary>
        /// Precursor candidates for a precursor isotope cluster (first peak the lowest isotope),
        /// best overall score first. Each product m/z is matched against the sub-formulas of the
        /// candidate's ion within the fragment mass accuracy (a constant in Da and a fraction).
        /// </summary>
        public static IComposition[] FindPrecursorCompositions(SpectralPeak[] isotopicPeaks, ISpeciesDefinition species,
            FormulaGenerator.UserParameters parameters, IsotopeCharacteristics isotopeFlags, SpectralPeak[] fragments,
            double[] fragmentMassAccuracy, out double observedPrecursorMass)
        {
            observedPrecursorMass = species.NeutralMassOfM(isotopicPeaks[0].CentroidMZ);
            List<FormulaGenerator.Composition> candidates = FormulaGenerator.Generate(observedPrecursorMass, isotopicPeaks, species,
                parameters, isotopeFlags != IsotopeCharacteristics.None, isotopeFlags == IsotopeCharacteristics.SpacingAndIntensity, 0);

            int z = species.ElectronCount > 0 ? -1 : 1;
            float total = fragments.Sum(f => f.Height);
            List<FormulaGenerator.Composition> result = new List<FormulaGenerator.Composition>();
            foreach (FormulaGenerator.Composition comp in candidates)
            {
                Molecule ion = MSCalculator.GetIonMolecule(comp.Formula, species);
                List<ElementBounds> bounds = ion.Counts.Select(a => new ElementBounds { Element = a.Key, MinCount = 0, MaxCount = (short)a.Value }).ToList();
                Precursor precursor = new Precursor(comp);
                double explained = 0;
                double fitted = 0;
                foreach (SpectralPeak fragment in fragments)
                {
                    double tolerance = fragmentMassAccuracy[0] + fragmentMassAccuracy[1] * fragment.CentroidMZ;
                    double mass = fragment.CentroidMZ + z * Biochemistry.Constants.ElectronMass;
                    List<Molecule> subs = FormulaGenerator.Enumerate(bounds, mass, tolerance)
                        .Where(m => FormulaGenerator.DoubleBondEquivalent(m) >= -0.5)
                        .OrderBy(m => Math.Abs(m.LowestIsotopeMass - mass)).ToList();
                    precursor.Products.Add(new Product(fragment, z, subs.Select(m => m.Formula).ToList()));
                    if (subs.Count > 0)
                    {
                        explained += fragment.Height;
                        fitted += fragment.Height * FormulaGenerator.Gauss(subs[0].LowestIsotopeMass - mass, tolerance);
                    }
                }
                precursor.TotalProductAbundance = total;
                precursor.ProductFittingScore = total > 0 ? 100 * fitted / total : 0;
                precursor.PercetageProductExplained = total > 0 ? 100 * explained / total : 0;
                precursor.OverallScore = (comp.MatchingScore + parameters.MsMsScoreWeight * precursor.ProductFittingScore) / (1 + parameters.MsMsScoreWeight);
                if (precursor.OverallScore >= parameters.MinMatchingScore)
                {
                    result.Add(precursor);
                }
            }
            return FormulaGenerator.Finish(result, parameters);
        }

        /// <summary>
        /// A precursor candidate with its products.
        /// </summary>
        private sealed class Precursor : FormulaGenerator.Composition, IPrecursor
        {
            public readonly List<IProduct> Products = new List<IProduct>();

            public Precursor(FormulaGenerator.Composition comp)
                : base(comp.Formula, comp.LowestIsotopeMass, comp.LowestIsotopeMassFromData, comp.DoubleBondEquivalent)
            {
                MatchingScore = comp.MatchingScore;
                MassScore = comp.MassScore;
                IsotopeIntensityScore = comp.IsotopeIntensityScore;
                IsotopeSpacingScore = comp.IsotopeSpacingScore;
                IsotopePattern = comp.IsotopePattern;
            }

            internal override double RankScore { get { return OverallScore; } }
            public double OverallScore { get; set; }
            public double ProductFittingScore { get; set; }
            public double PercetageProductExplained { get; set; }
            public IProduct[] FragmentList { get { return Products.ToArray(); } }
            public float TotalProductAbundance { get; set; }
        }

        /// <summary>
        /// A product peak and the sub-formulas matching it.
        /// </summary>
        private sealed class Product : IProduct
        {
            public Product(SpectralPeak peak, int z, IList<string> formulas)
            {
                Abundance = peak.Height;
                ObservedMZ = peak.CentroidMZ;
                Z = z;
                PossibleFormulae = formulas;
            }

            public float Abundance { get; private set; }
            public int Z { get; private set; }
            public double ObservedMZ { get; private set; }
            public IList<string> PossibleFormulae { get; private set; }
        }
    }
}
