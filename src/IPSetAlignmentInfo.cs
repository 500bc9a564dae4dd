namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the peak alignment tolerances.
    /// </summary>
    public interface IPSetAlignmentInfo : IParameterSet
    {
    }
}
