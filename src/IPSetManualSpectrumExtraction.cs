namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the manual spectrum extraction parameters.
    /// </summary>
    public interface IPSetManualSpectrumExtraction : IParameterSet
    {
    }
}
