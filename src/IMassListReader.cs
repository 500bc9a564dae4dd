namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Reads calibration mass lists.
    /// </summary>
    public interface IMassListReader
    {
    }
}
