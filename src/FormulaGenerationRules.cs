namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How candidate formulas are generated.
    /// </summary>
    public enum FormulaGenerationRules
    {
        GeneralFormula = 0,
        ByElementLimits = GeneralFormula, // the general rules are the element limits
        TopN = 2
    }
}
