namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the find by isotopologue parameters.
    /// </summary>
    public interface IPSetFindByIsotopologue : IParameterSet
    {
    }
}
