// Stands in for the precursor candidate of the outside MS/MS formula generator.

namespace Agilent.MassSpectrometry.DataAnalysis.MassHunter
{
    /// <summary>
    /// A precursor composition scored also by the fragments it explains.
    /// </summary>
    public interface IPrecursor : IComposition
    {
        /// <summary>The score combining the precursor and fragment matches, 0 to 100.</summary>
        double OverallScore { get; }

        /// <summary>Share of the fragment abundance explained, weighted by mass match, 0 to 100.</summary>
        double ProductFittingScore { get; }

        /// <summary>Share of the fragment abundance explained, 0 to 100.</summary>
        double PercetageProductExplained { get; }

        /// <summary>The fragments, one per product peak.</summary>
        IProduct[] FragmentList { get; }

        /// <summary>Sum of the product peak abundances.</summary>
        float TotalProductAbundance { get; }
    }
}
