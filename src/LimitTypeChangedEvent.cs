namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Called when the limit type of a parameter has changed.
    /// </summary>
    public delegate void LimitTypeChangedEvent();
}
