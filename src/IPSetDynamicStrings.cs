namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to strings stored under keys.
    /// </summary>
    public interface IPSetDynamicStrings : IParameterSet
    {
    }
}
