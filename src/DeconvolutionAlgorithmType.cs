namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The deconvolution algorithm.
    /// </summary>
    public enum DeconvolutionAlgorithmType
    {
        None = 0
    }
}
