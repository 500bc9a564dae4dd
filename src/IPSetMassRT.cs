namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the mass and retention time parameters.
    /// </summary>
    public interface IPSetMassRT : IParameterSet
    {
    }
}
