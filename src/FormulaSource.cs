namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Where the formulas to confirm come from.
    /// </summary>
    public enum FormulaSource
    {
        SpecifiedFormulas = 0,
        SampleListFile = 1,
        Database = 2
    }
}
