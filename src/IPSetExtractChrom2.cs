namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Second view of the chromatogram extraction parameters.
    /// </summary>
    public interface IPSetExtractChrom2 : IPSetExtractChrom
    {
    }
}
