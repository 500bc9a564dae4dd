namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the peak spectrum extraction parameters.
    /// </summary>
    public interface IPSetPeakSpectrumExtraction : IParameterSet
    {
        new IPSetPeakSpectrumExtraction Clone();
    }
}
