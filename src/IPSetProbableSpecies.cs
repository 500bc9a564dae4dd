/*
 * Declares settable charge carriers and neutral losses as lists of species definitions, a charge
 * state range and dimer and trimer switches; IonPolarity has only a getter.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the probable species parameters.
    /// </summary>
    public interface IPSetProbableSpecies : IParameterSet
    {
        ICoreList<ISpeciesDefinition> ChargeCarriers { get; set; }
        IRange ChargeStateRange { get; set; }
        bool IncludeDimers { get; set; }
        bool IncludeTrimers { get; set; }
        IonPolarity IonPolarity { get; }
        ICoreList<ISpeciesDefinition> NeutralLosses { get; set; }
    }
}
