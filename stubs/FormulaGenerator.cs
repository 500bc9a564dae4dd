// Stands in for the outside molecular formula generator: enumerates the elemental compositions
// within element bounds whose mass matches a target, keeps those of the required electron state,
// and scores mass, isotope abundances and isotope spacings against a measured pattern.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis.MassHunter
{
    /// <summary>
    /// Finds candidate formulas for a neutral mass or a measured isotope cluster.
    /// </summary>
    public static class FormulaGenerator
    {
        [ThreadStatic]
        private static ITargetFormulaTracker t_lastTargetFormulaTracker;

        /// <summary>
        /// The element set the search is tuned for.
        /// </summary>
        public enum ElementCategory
        {
            APCI = 0
        }

        /// <summary>
        /// The settings of a formula search.
        /// </summary>
        public class UserParameters
        {
            /// <summary>Creates settings that allow either electron state.</summary>
            public UserParameters()
            {
                RequiredElectronState = CompoundElectronState.Both;
            }

            /// <summary>The power of the abundances in averaged m/z values.</summary>
            public int AverageMzAbundancePower { get; set; }

            /// <summary>Whether scores are absolute rather than relative to the best candidate.</summary>
            public bool DoAbsoluteScoring { get; set; }

            /// <summary>How candidates are generated.</summary>
            public FormulaGenerationRules FormulaGenerationRules { get; set; }

            /// <summary>A formula whose rank among the candidates is recorded.</summary>
            public string TargetFormula { get; set; }

            /// <summary>Weight of the mass match, 0 to 1.</summary>
            public float MassScoreWeight { get; set; }

            /// <summary>Weight of the isotope abundance match, 0 to 1.</summary>
            public float IntensityScoreWeight { get; set; }

            /// <summary>Weight of the isotope spacing match, 0 to 1.</summary>
            public float SpacingScoreWeight { get; set; }

            /// <summary>Weight of the fragment match, 0 to 1.</summary>
            public float MsMsScoreWeight { get; set; }

            /// <summary>The allowed atom counts.</summary>
            public ElementBounds[] ElementBounds { get; set; }

            /// <summary>The element set the search is tuned for.</summary>
            public ElementCategory ElementCategory { get; set; }

            /// <summary>Candidates scoring below this (0 to 100) are dropped.</summary>
            public float MinMatchingScore { get; set; }

            /// <summary>Mass accuracy: a constant in Da and a fraction of the mass.</summary>
            public double[] MassAccuracyCoeffients { get; set; }

            /// <summary>Expected abundance error as a fraction of the tallest peak.</summary>
            public float RelativeIntensityAccuracy { get; set; }

            /// <summary>Electron state the neutral formula must have.</summary>
            public CompoundElectronState RequiredElectronState { get; set; }
        }

        /// <summary>
        /// What became of the target formula in the last search on this thread; null without one.
        /// </summary>
        public static ITargetFormulaTracker LastTargetFormulaTracker
        {
            get { return t_lastTargetFormulaTracker; }
        }

        /// <summary>
        /// Candidates for a neutral lowest-isotope mass, scored by mass alone, best first.
        /// </summary>
        public static IComposition[] FindCompositions(double mass, MassIsotopeChoice isotopeChoice, UserParameters parameters)
        {
            return Finish(Generate(mass, null, null, parameters, false, false, parameters.MinMatchingScore), parameters);
        }

        /// <summary>
        /// Candidates for a measured isotope cluster (first peak the lowest isotope) of an ion
        /// species, scored by mass, isotope abundances and spacings, best first.
        /// </summary>
        public static IComposition[] FindCompositions(double mass, SpectralPeak[] peaks, ISpeciesDefinition species, UserParameters parameters)
        {
            return Finish(Generate(species.NeutralMassOfM(peaks[0].CentroidMZ), peaks, species, parameters, true, true, parameters.MinMatchingScore), parameters);
        }

        /// <summary>
        /// Sorts best first, records the target formula and returns the candidates.
        /// </summary>
        internal static IComposition[] Finish(List<Composition> candidates, UserParameters parameters)
        {
            candidates.Sort((a, b) => b.RankScore.CompareTo(a.RankScore));
            t_lastTargetFormulaTracker = null;
            if (!string.IsNullOrEmpty(parameters.TargetFormula))
            {
                Molecule target = Molecule.Parse(parameters.TargetFormula);
                string formula = target == null ? parameters.TargetFormula : target.Formula;
                t_lastTargetFormulaTracker = new TargetFormulaTracker(formula, candidates.FindIndex(c => c.Formula == formula));
            }
            return candidates.ToArray();
        }

        /// <summary>
        /// Enumerates and scores the candidates for a neutral mass, dropping those under the
        /// minimum score. With peaks, the isotope pattern of each candidate's ion is compared.
        /// </summary>
        internal static List<Composition> Generate(double mass, SpectralPeak[] peaks, ISpeciesDefinition species,
            UserParameters parameters, bool useIntensity, bool useSpacing, double minScore)
        {
            int charge = species == null ? 0 : Math.Abs(species.ElectronCount);
            double[] coeffs = parameters.MassAccuracyCoeffients;
            double tolerance = coeffs[0] + coeffs[1] * mass;
            if (peaks != null)
            {
                tolerance = (coeffs[0] + coeffs[1] * peaks[0].CentroidMZ) * Math.Max(charge, 1) / Math.Max(species.BaseCount, 1);
            }

            List<Composition> result = new List<Composition>();
            foreach (Molecule molecule in Enumerate(parameters.ElementBounds, mass, tolerance))
            {
                double dbe = DoubleBondEquivalent(molecule);
                bool even = Math.Abs(dbe - Math.Round(dbe)) < 0.01;
                if (dbe < 0
                    || (parameters.RequiredElectronState == CompoundElectronState.Even && !even)
                    || (parameters.RequiredElectronState == CompoundElectronState.Odd && even))
                {
                    continue;
                }

                Composition comp = new Composition(molecule.Formula, molecule.LowestIsotopeMass, mass, dbe);
                comp.MassScore = Gauss(comp.LowestIsotopeMass - mass, tolerance);
                double weighted = parameters.MassScoreWeight * comp.MassScore;
                double weights = parameters.MassScoreWeight;
                if (peaks != null)
                {
                    if (MSCalculator.IonSpeciesIsCompatible(comp.Formula, species))
                    {
                        comp.IsotopePattern = MSCalculator.CalculateIsotopePattern(comp.Formula, species, new WidePeaks());
                    }
                    if (comp.IsotopePattern == null)
                    {
                        continue;
                    }
                    if (peaks.Length > 1)
                    {
                        ScoreIsotopes(comp, peaks, parameters, Math.Max(charge, 1));
                        if (useIntensity)
                        {
                            weighted += parameters.IntensityScoreWeight * comp.IsotopeIntensityScore;
                            weights += parameters.IntensityScoreWeight;
                        }
                        if (useSpacing)
                        {
                            weighted += parameters.SpacingScoreWeight * comp.IsotopeSpacingScore;
                            weights += parameters.SpacingScoreWeight;
                        }
                    }
                }
                comp.MatchingScore = weights > 0 ? 100 * weighted / weights : 100 * comp.MassScore;
                if (comp.MatchingScore >= minScore)
                {
                    result.Add(comp);
                }
            }
            return result;
        }

        /// <summary>
        /// All compositions within the bounds whose lowest-isotope mass is within the tolerance
        /// of the target.
        /// </summary>
        internal static List<Molecule> Enumerate(IList<ElementBounds> bounds, double mass, double tolerance)
        {
            List<ElementBounds> elements = bounds.Where(b => b.MaxCount > 0).ToList();
            foreach (ElementBounds b in elements)
            {
                if (ElementTable.Find(b.Element) == null) { throw new ArgumentException("Unknown element " + b.Element); }
            }
            elements.Sort((a, b) => ElementTable.Find(b.Element).LowestMass.CompareTo(ElementTable.Find(a.Element).LowestMass));
            double[] masses = elements.Select(b => ElementTable.Find(b.Element).LowestMass).ToArray();
            int[] counts = new int[elements.Count];
            List<Molecule> found = new List<Molecule>();
            if (elements.Count > 0)
            {
                Enumerate(elements, masses, counts, 0, 0.0, mass - tolerance, mass + tolerance, found);
            }
            return found;
        }

        private static void Enumerate(List<ElementBounds> elements, double[] masses, int[] counts, int index,
            double partial, double low, double high, List<Molecule> found)
        {
            double restMin = 0;
            double restMax = 0;
            for (int j = index + 1; j < elements.Count; j++)
            {
                restMin += elements[j].MinCount * masses[j];
                restMax += elements[j].MaxCount * masses[j];
            }
            int first = Math.Max(elements[index].MinCount, (int)Math.Ceiling((low - partial - restMax) / masses[index]));
            int last = Math.Min(elements[index].MaxCount, (int)Math.Floor((high - partial - restMin) / masses[index]));
            for (int n = first; n <= last; n++)
            {
                counts[index] = n;
                double sum = partial + n * masses[index];
                if (index < elements.Count - 1)
                {
                    Enumerate(elements, masses, counts, index + 1, sum, low, high, found);
                }
                else if (sum >= low && sum <= high)
                {
                    Molecule molecule = new Molecule();
                    for (int j = 0; j < elements.Count; j++)
                    {
                        if (counts[j] > 0) { molecule.Add(Molecule.Parse(elements[j].Element), counts[j]); }
                    }
                    found.Add(molecule);
                }
            }
        }

        /// <summary>
        /// 1 + half the sum over atoms of (valence - 2).
        /// </summary>
        internal static double DoubleBondEquivalent(Molecule molecule)
        {
            double sum = 0;
            foreach (KeyValuePair<string, int> atom in molecule.Counts)
            {
                sum += atom.Value * (ElementTable.Find(atom.Key).Valence - 2);
            }
            return 1 + sum / 2;
        }

        /// <summary>
        /// exp(-error²/2σ²): 1 for no error, 0.61 at one σ.
        /// </summary>
        internal static double Gauss(double error, double sigma)
        {
            return sigma > 0 ? Math.Exp(-0.5 * (error / sigma) * (error / sigma)) : (error == 0 ? 1 : 0);
        }

        /// <summary>
        /// Compares the calculated pattern with the measured one: each calculated peak of at least
        /// 1 % is matched to the nearest measured peak; abundances (scaled to the same sum over the
        /// matched peaks) are compared relative to the tallest, spacings to the first peak in m/z.
        /// A calculated peak without a measured one counts as a measured abundance of 0.
        /// </summary>
        private static void ScoreIsotopes(Composition comp, SpectralPeak[] peaks, UserParameters parameters, int charge)
        {
            SpectralPeak[] calc = comp.IsotopePattern.Peaks;
            double[] coeffs = parameters.MassAccuracyCoeffients;
            int[] match = new int[calc.Length];
            double calcSum = 0;
            double obsSum = 0;
            double obsMax = peaks.Max(p => p.Height);
            for (int i = 0; i < calc.Length; i++)
            {
                match[i] = -1;
                double window = Math.Max(3 * (coeffs[0] + coeffs[1] * calc[i].CentroidMZ), 0.1 / charge);
                for (int k = 0; k < peaks.Length; k++)
                {
                    double distance = Math.Abs(peaks[k].CentroidMZ - calc[i].CentroidMZ);
                    if (distance <= window && (match[i] < 0 || distance < Math.Abs(peaks[match[i]].CentroidMZ - calc[i].CentroidMZ)))
                    {
                        match[i] = k;
                    }
                }
                if (match[i] >= 0)
                {
                    calcSum += calc[i].Height;
                    obsSum += peaks[match[i]].Height;
                }
            }
            double scale = calcSum > 0 ? obsSum / calcSum : 0;
            double sigma = Math.Max(parameters.RelativeIntensityAccuracy, 0.001);
            double intensity = 0;
            double intensityWeights = 0;
            double spacing = 0;
            int spacings = 0;
            for (int i = 0; i < calc.Length; i++)
            {
                double expected = scale * calc[i].Height / obsMax;
                if (match[i] < 0 && expected < 0.01)
                {
                    continue;
                }
                double observed = match[i] >= 0 ? peaks[match[i]].Height / obsMax : 0;
                double weight = Math.Max(expected, observed);
                intensity += weight * Gauss(observed - expected, sigma);
                intensityWeights += weight;
                if (i > 0 && match[i] >= 0 && match[0] >= 0)
                {
                    double error = (peaks[match[i]].CentroidMZ - peaks[match[0]].CentroidMZ) - (calc[i].CentroidMZ - calc[0].CentroidMZ);
                    spacing += Gauss(error, coeffs[0] + coeffs[1] * calc[i].CentroidMZ);
                    spacings++;
                }
            }
            comp.IsotopeIntensityScore = intensityWeights > 0 ? intensity / intensityWeights : 0;
            comp.IsotopeSpacingScore = spacings > 0 ? spacing / spacings : 0;
        }

        /// <summary>
        /// A peak width wider than an isotope cluster, so each nominal mass gives one centroid.
        /// </summary>
        private sealed class WidePeaks : IFunction
        {
            bool IFunction.IsConstant { get { return true; } }

            double IFunction.Y(double x) { return 0.5; }
        }

        /// <summary>
        /// The target formula and its rank among the candidates (-1 when not found).
        /// </summary>
        private sealed class TargetFormulaTracker : ITargetFormulaTracker
        {
            private readonly string m_formula;
            private readonly int m_rank;

            public TargetFormulaTracker(string formula, int rank)
            {
                m_formula = formula;
                m_rank = rank;
            }
        }

        /// <summary>
        /// A scored candidate.
        /// </summary>
        internal class Composition : IComposition
        {
            public Composition(string formula, double lowestIsotopeMass, double massFromData, double dbe)
            {
                Formula = formula;
                LowestIsotopeMass = lowestIsotopeMass;
                LowestIsotopeMassFromData = massFromData;
                DoubleBondEquivalent = dbe;
            }

            public string Formula { get; private set; }
            public double MatchingScore { get; set; }
            internal virtual double RankScore { get { return MatchingScore; } }
            public double DoubleBondEquivalent { get; private set; }
            public double LowestIsotopeMass { get; private set; }
            public double LowestIsotopeMassFromData { get; private set; }
            public double MassScore { get; set; }
            public double IsotopeIntensityScore { get; set; }
            public double IsotopeSpacingScore { get; set; }
            public IsotopePattern IsotopePattern { get; set; }
        }
    }
}
