namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The results of a fragment formula calculation.
    /// </summary>
    public interface IFragmentFormulaCalculatorResults : ICoreList<IFormulaList>, IResult
    {
        string BestIDMolecularFormula { get; set; }
        new IFragmentFormulaCalculatorResults Clone();
        void ConsolidateResults(IFormulaCalculatorResults standardResult, IFormulaCalculatorResults bestIDResult);
    }
}
