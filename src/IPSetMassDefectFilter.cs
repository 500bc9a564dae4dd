namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the mass defect filter parameters.
    /// </summary>
    public interface IPSetMassDefectFilter : IParameterSet
    {
    }
}
