// Stands in for the lightweight integrator interface of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Finds peaks in lightweight chromatograms.
    /// </summary>
    public interface ILwIntegrator
    {
        /// <summary>Finds the peaks of a chromatogram.</summary>
        ILwChromPeakList FindChromPeaks(IFindPeaksParameters parameters, ILwXyData chromatogram);

        /// <summary>True when ManualPeak can be called.</summary>
        bool SupportsManualIntegration { get; }

        /// <summary>Integrates a peak between two given baseline points.</summary>
        ILwChromPeak ManualPeak(ILwXyData chromatogram, IFindPeaksParameters parameters, double base1X, double base2X,
            double base1Y, double base2Y, ref ILwChromPeakList peakList);
    }
}
