/*
 * Declares the result of confirming a formula: a special MS peak result with the target formula
 * and mass, a match score, and database fields for the matched compound.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The result of confirming a formula.
    /// </summary>
    public interface IFormulaConfirmResults : ISpecialMsPeakResults
    {
        /// <summary>
        /// Takes a decorated string and returns its bare form; the contract does not name the
        /// decoration.
        /// </summary>
        string BareString(string decoratedString);
        new IFormulaConfirmResults Clone();
        double MatchScore { get; set; }
        string TargetFormula { get; set; }
        double TargetMass { get; set; }
        bool HasDbValues { get; }
        double DbRT { get; set; }
        double DbMass { get; set; }
        string DbCompoundName { get; set; }
        string DbNotes { get; set; }
        string DbCasId { get; set; }
        string DbHmpId { get; set; }
        string DbKeggId { get; set; }
        string DbLipidId { get; set; }
        string DbMetlinId { get; set; }
        double AverageObservedMass { get; }
    }
}
