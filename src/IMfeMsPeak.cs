namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A mass spectral peak found by molecular feature extraction.
    /// </summary>
    public interface IMfeMsPeak : IMsPeak
    {
        double Center2D { get; set; }
        double Width2D { get; set; }
        double LowestIsotopeMz { get; set; }
        double Volume { get; set; }
    }
}
