/*
 * Declares a read-only view of the find-by-formula settings. Every member has only a getter, so
 * code holding this interface can read mass and retention time tolerances, m/z expansion choices,
 * search fields and the formulas to confirm, but cannot change them.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the parameters for finding compounds by formula.
    /// </summary>
    public interface IPSetFindCpdsFormula : IParameterSet
    {
        double AbsoluteMassTolerance { get; }
        double AsymmetricMzWidthHigh { get; }
        double AsymmetricMzWidthLow { get; }
        FormulaSource FormulaSourceToConfirm { get; }
        double RelativeMassTolerance { get; }
        double RetentionTimeExpansionWidth { get; }
        double RetentionTimeTolerance { get; }
        CpdDbSearchFields SearchFields { get; }
        SingleMzExpansionMode SingleMzExpansionMode { get; }
        double SingleMzWidth { get; }
        double SinglePpmWidth { get; }
        ICoreList<string> SpecifiedFormulas { get; }
        bool UseAbsoluteMassTolerance { get; }
    }
}
