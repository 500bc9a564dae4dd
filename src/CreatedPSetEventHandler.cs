namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Event handler which will receive a CreatedPSetEvent.
    /// </summary>
    internal delegate void CreatedPSetEventHandler(object sender, CreatedPSetEventArgs args);
}
