namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Information about the source of data.
    /// </summary>
    public interface IDataSourceInformation
    {
    }
}
