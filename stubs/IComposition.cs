// Stands in for the candidate composition of the outside formula generator.

namespace Agilent.MassSpectrometry.DataAnalysis.MassHunter
{
    /// <summary>
    /// A candidate elemental composition with its scores.
    /// </summary>
    public interface IComposition
    {
        /// <summary>The neutral formula in Hill order.</summary>
        string Formula { get; }

        /// <summary>The overall match score, 0 to 100.</summary>
        double MatchingScore { get; }

        /// <summary>Double bond equivalent of the neutral formula.</summary>
        double DoubleBondEquivalent { get; }

        /// <summary>Lowest-isotope mass of the formula.</summary>
        double LowestIsotopeMass { get; }

        /// <summary>Lowest-isotope neutral mass found from the data.</summary>
        double LowestIsotopeMassFromData { get; }

        /// <summary>Mass match, 0 to 1.</summary>
        double MassScore { get; }

        /// <summary>Isotope abundance match, 0 to 1.</summary>
        double IsotopeIntensityScore { get; }

        /// <summary>Isotope spacing match, 0 to 1.</summary>
        double IsotopeSpacingScore { get; }

        /// <summary>The calculated isotope pattern of the ion, or null for a search by mass.</summary>
        IsotopePattern IsotopePattern { get; }
    }
}
