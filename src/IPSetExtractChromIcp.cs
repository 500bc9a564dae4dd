namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the ICP chromatogram extraction parameters.
    /// </summary>
    public interface IPSetExtractChromIcp : IParameterSet
    {
        DataValueType YDataValueType { get; set; }
    }
}
