namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the peptide deconvolution parameters.
    /// </summary>
    public interface IPSetPeptideDeconvolution : IParameterSet
    {
    }
}
