namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Which rows a comparison report includes.
    /// </summary>
    public enum ContentToInclude
    {
        AllRows = 0,
        AllComparisonResult = 1
    }
}
