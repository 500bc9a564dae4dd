namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Handles the change of a value.
    /// </summary>
    public delegate void ValueChangeEventHandler(object sender, ValueChangeEventArgs args);
}
