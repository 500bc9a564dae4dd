namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the peak ID parameters.
    /// </summary>
    public interface IPSetPeakID : IParameterSet
    {
    }
}
