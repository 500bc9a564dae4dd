namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the message preferences parameters.
    /// </summary>
    public interface IPSetMessagePreferences : IParameterSet
    {
    }
}
