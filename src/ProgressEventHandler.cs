namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Handles the progress report of an algorithm.
    /// </summary>
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs args);
}
