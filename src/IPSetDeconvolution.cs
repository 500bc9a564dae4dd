namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the deconvolution parameters.
    /// </summary>
    public interface IPSetDeconvolution : IParameterSet
    {
    }
}
