// Stands in for the time segment of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The retention time range of one time segment of a data file.
    /// </summary>
    public interface ISerializedTimeSegmentRange : IRange
    {
    }
}
