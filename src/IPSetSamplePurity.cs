namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the sample purity parameters.
    /// </summary>
    public interface IPSetSamplePurity : IParameterSet
    {
    }
}
