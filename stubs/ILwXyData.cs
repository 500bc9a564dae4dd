// Stands in for the lightweight XY data of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Lightweight XY data read from a data file.
    /// </summary>
    public interface ILwXyData
    {
        /// <summary>True for a chromatogram.</summary>
        bool IsChromatogram { get; }

        /// <summary>True for a mass spectrum.</summary>
        bool IsMassSpectrum { get; }
    }
}
