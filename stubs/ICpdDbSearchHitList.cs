// Stands in for a compound database hit list of the outside compound database library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The database hits for one searched m/z.
    /// </summary>
    public interface ICpdDbSearchHitList
    {
        /// <summary>Number of hits.</summary>
        int Count { get; }

        /// <summary>The searched m/z.</summary>
        double Mz { get; }

        /// <summary>The best hit, or null.</summary>
        ICpdDbSearchHit BestHit { get; }
    }
}
