/*
 * Declares one fragment ion of a candidate formula: its observed Mz and height, the ion formula
 * with its calculated m/z and charge, the formula difference, the neutral loss mass and a group
 * id.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// One fragment ion of a candidate formula.
    /// </summary>
    public interface IFormulaMsMsDetail
    {
        double Height { get; set; }
        double HeightPercent { get; set; }
        int ChargeState { get; set; }
        IFormulaMsMsDetail Clone();
        int GroupID { get; set; }
        string IonFormula { get; set; }
        double CalculatedMz { get; set; }
        IResultAttributeDefinitions ItemAttributeDefinitions { get; }
        /// <summary>
        /// Unlike HeightPercent, which is settable here, both differences have getters only.
        /// </summary>
        double Difference { get; }
        double RelativeDifference { get; }
        string FormulaDifference { get; set; }
        double NeutralLossMass { get; set; }
        double Mz { get; set; }
    }
}
