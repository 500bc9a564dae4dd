namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the smoothing parameters.
    /// </summary>
    public interface IPSetSmoothing : IParameterSet
    {
    }
}
