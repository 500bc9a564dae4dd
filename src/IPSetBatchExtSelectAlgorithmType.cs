namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the batch extractor algorithm selection.
    /// </summary>
    public interface IPSetBatchExtSelectAlgorithmType : IParameterSet
    {
    }
}
