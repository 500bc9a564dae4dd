namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the spectrum annotation parameters.
    /// </summary>
    public interface IPSetMSAnnotation : IParameterSet
    {
    }
}
