namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Called when an object has changed.
    /// </summary>
    public delegate void ChangeNotifyDelegate();
}
