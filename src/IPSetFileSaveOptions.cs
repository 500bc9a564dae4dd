namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the file save options parameters.
    /// </summary>
    public interface IPSetFileSaveOptions : IParameterSet
    {
    }
}
