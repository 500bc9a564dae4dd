// Stands in for the ICP chromatogram request of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What to read as an ICP chromatogram from a data file.
    /// </summary>
    public interface IBDAChromFilterIcp : IBDAChromFilter
    {
        /// <summary>Kind of Y value to read.</summary>
        DataValueType YDataValueType { get; }
    }
}
