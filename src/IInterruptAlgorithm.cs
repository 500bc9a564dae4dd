namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An algorithm that can be cancelled.
    /// </summary>
    public interface IInterruptAlgorithm
    {
        CancelIndicator CancelIndicator { get; set; }
        event ProgressEventHandler ProgressEvent;
    }
}
