namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Handles the change of parameters in a parameter set.
    /// </summary>
    public delegate void ParameterChangedEventHandler(object sender, ParameterChangedEventArgs args);
}
