namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the label configuration parameters.
    /// </summary>
    public interface IPSetLabelConfiguration : IParameterSet
    {
        new IPSetLabelConfiguration Clone();
    }
}
