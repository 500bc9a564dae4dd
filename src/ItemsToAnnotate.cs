namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Which formulas are annotated.
    /// </summary>
    public enum ItemsToAnnotate
    {
        None = 0,
        All = 1,
        BestFormula = 2,
        Highlighted = 3,
        HighlightedOverBestFormula = 4
    }
}
