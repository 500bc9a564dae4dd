namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How candidate formulas are generated.
    /// </summary>
    public enum FormulaGenerationRules
    {
        GeneralFormula = 0,
        ByElementLimits = 1,
        TopN = 2
    }
}
