namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This is the delegate declaration for sending notifications about the current
    /// progress of an algorithm.
    /// </summary>
    public delegate void NotifyProgressDelegate(ProgressStage stage, int percentComplete, string message);
}
