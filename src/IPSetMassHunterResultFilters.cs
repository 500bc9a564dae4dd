namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the result filter parameters.
    /// </summary>
    public interface IPSetMassHunterResultFilters : IParameterSet
    {
    }
}
