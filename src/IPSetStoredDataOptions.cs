namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the stored data options parameters.
    /// </summary>
    public interface IPSetStoredDataOptions : IParameterSet
    {
    }
}
