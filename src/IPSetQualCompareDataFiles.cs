namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the data file comparison settings.
    /// </summary>
    public interface IPSetQualCompareDataFiles : IParameterSet
    {
    }
}
