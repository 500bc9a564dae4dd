namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the peak label parameters.
    /// </summary>
    public interface IPSetPeakLabel : IParameterSet
    {
    }
}
