namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the chromatogram annotation parameters.
    /// </summary>
    public interface IPSetChromAnnotation : IParameterSet
    {
    }
}
