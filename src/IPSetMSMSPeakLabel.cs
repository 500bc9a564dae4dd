namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the MS/MS peak label parameters.
    /// </summary>
    public interface IPSetMSMSPeakLabel : IParameterSet
    {
    }
}
