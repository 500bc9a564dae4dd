/*
 * Adds the extent, width, area, volume, fit score, significance and uncertainty of a deconvoluted
 * peak to an MS peak, with separate heights for maximum entropy and peak modeling.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A peak of a deconvoluted spectrum.
    /// </summary>
    public interface IDeconvolutedMsPeak : IMsPeak
    {
        double Width { get; set; }
        int FitScore { get; set; }
        double EndX { get; set; }
        double StartX { get; set; }
        double Area { get; set; }
        double Significance { get; set; }
        double Uncertainty { get; set; }
        double MaximumEntropyPeakHeight { get; set; }
        double PeakModelingPeakHeight { get; set; }
        double Volume { get; set; }
    }
}
