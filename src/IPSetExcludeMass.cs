namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the exclude mass parameters.
    /// </summary>
    public interface IPSetExcludeMass : IParameterSet
    {
        RangeCollection ExcludeMassRanges { get; set; }
        bool ExcludeMasses { get; set; }
    }
}
