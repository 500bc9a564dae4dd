/*
 * Declares an ion species that can be marked active, validated, copied, compared, and applied to a
 * base formula or an ion m/z.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An ion species such as M+H+.
    /// </summary>
    public interface ISpeciesDefinition : IIonSpeciesDetails
    {
        bool Active { get; set; }
        ISpeciesDefinition Clone();
        bool Equals(ISpeciesDefinition other);
        bool IsValid();
        string MolecularFormula(string baseFormula);
        SpeciesType SpeciesType { get; }
        double NeutralMassOfM(double ionMz);
    }
}
