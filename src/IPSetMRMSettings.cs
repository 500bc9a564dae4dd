namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the MRM settings parameters.
    /// </summary>
    public interface IPSetMRMSettings : IParameterSet
    {
    }
}
