namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the compound group filters.
    /// </summary>
    public interface IPSetCpdGroupFilters : IParameterSet
    {
    }
}
