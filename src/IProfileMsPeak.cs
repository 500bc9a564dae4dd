namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A mass spectral peak found in profile data.
    /// </summary>
    public interface IProfileMsPeak : IMsPeak
    {
        double Area { get; set; }
        double EndX { get; set; }
        double Resolution { get; set; }
        double StartX { get; set; }
        double Width { get; set; }
    }
}
