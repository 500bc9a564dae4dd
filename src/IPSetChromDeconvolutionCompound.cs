namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the chromatogram deconvolution compound parameters.
    /// </summary>
    public interface IPSetChromDeconvolutionCompound : IParameterSet
    {
    }
}
