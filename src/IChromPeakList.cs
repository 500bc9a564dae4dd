namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A list of chromatographic peaks.
    /// </summary>
    public interface IChromPeakList : IPeakList
    {
    }
}
