// Stands in for a compound database hit of the outside compound database library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// One compound found in the database.
    /// </summary>
    public interface ICpdDbSearchHit
    {
        /// <summary>Name of the compound.</summary>
        string CompoundName { get; }

        /// <summary>Molecular formula of the neutral compound M.</summary>
        string FormulaOfM { get; }

        /// <summary>Ion species that matched.</summary>
        string IonSpecies { get; }
    }
}
