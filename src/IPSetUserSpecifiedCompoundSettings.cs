namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the user specified compound settings parameters.
    /// </summary>
    public interface IPSetUserSpecifiedCompoundSettings : IParameterSet
    {
    }
}
