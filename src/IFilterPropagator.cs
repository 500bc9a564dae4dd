namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Builds extraction requests from existing data.
    /// </summary>
    public interface IFilterPropagator
    {
        IPSetExtractSpectrum CreateSpectrumRequest(DesiredMSStorageType desiredStorageType, IChromatogram sourceChromatogram);
    }
}
