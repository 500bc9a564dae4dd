namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The parts of an ion species.
    /// </summary>
    public interface IIonSpeciesDetails
    {
        int BaseCount { get; set; }
        int ElectronCount { get; set; }
        int ModifierCount { get; set; }
        string ModifierFormula { get; set; }
        string ShorthandSpeciesFormula { get; }
        string NeutralLoss { get; set; }
    }
}
