namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A list of mass spectral peaks.
    /// </summary>
    public interface IMsPeakList : IPeakList
    {
        double MaxHeight { get; }
    }
}
