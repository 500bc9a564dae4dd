// Stands in for the product ion of the outside MS/MS formula generator.
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis.MassHunter
{
    /// <summary>
    /// A product peak with the sub-formulas of the precursor ion that explain it.
    /// </summary>
    public interface IProduct
    {
        /// <summary>The peak abundance.</summary>
        float Abundance { get; }

        /// <summary>The signed charge.</summary>
        int Z { get; }

        /// <summary>The observed m/z.</summary>
        double ObservedMZ { get; }

        /// <summary>The fragment ion formulas matching the m/z, best first; empty if none.</summary>
        IList<string> PossibleFormulae { get; }
    }
}
