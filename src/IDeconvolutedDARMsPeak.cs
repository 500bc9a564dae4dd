namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A drug-to-antibody ratio peak of a deconvoluted spectrum.
    /// </summary>
    public interface IDeconvolutedDARMsPeak : IDeconvolutedMsPeak
    {
        bool UseInCal { get; set; }
        int DARPeakNumber { get; set; }
        string DARPeakLabel { get; set; }
        double DARAreaPercentage { get; set; }
        double BaseLineOffset { get; set; }
        double BaseLineSlope { get; set; }
    }
}
