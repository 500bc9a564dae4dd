namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the reporting type parameters.
    /// </summary>
    public interface IPSetReportingType : IParameterSet
    {
    }
}
