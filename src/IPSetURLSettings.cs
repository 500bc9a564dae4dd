namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the URL settings parameters.
    /// </summary>
    public interface IPSetURLSettings : IParameterSet
    {
    }
}
