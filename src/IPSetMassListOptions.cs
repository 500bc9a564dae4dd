namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the mass list options parameters.
    /// </summary>
    public interface IPSetMassListOptions : IParameterSet
    {
    }
}
