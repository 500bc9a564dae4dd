namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A bounded stack of parameter sets together with the most recent result.
    /// </summary>
    public interface IPsetStackAndResults : IParameterSet
    {
    }
}
