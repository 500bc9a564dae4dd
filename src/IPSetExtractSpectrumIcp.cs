namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the ICP spectrum extraction parameters.
    /// </summary>
    public interface IPSetExtractSpectrumIcp : IParameterSet
    {
    }
}
