namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A peak of an MS chromatogram.
    /// </summary>
    public interface IMsChromPeak : IChromPeak
    {
        double AccumulationTime { get; set; }
    }
}
