namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A peak of an ICP mass spectrum.
    /// </summary>
    public interface IIcpMsPeak : IMsPeak
    {
        double AccumulationTime { get; set; }
        IonDetectorMode IonDetectorMode { get; set; }
        bool RejectionFlag { get; set; }
    }
}
