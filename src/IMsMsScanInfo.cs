namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An MS/MS scan.
    /// </summary>
    public interface IMsMsScanInfo
    {
        long ScanId { get; }
        double CollisionEnergy { get; }
        double RetentionTime { get; }
    }
}
