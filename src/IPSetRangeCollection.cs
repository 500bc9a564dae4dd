namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to a collection of ranges that limit processing.
    /// </summary>
    public interface IPSetRangeCollection : IParameterSet
    {
        new IPSetRangeCollection Clone();
        bool Equals(IPSetRangeCollection other);
        RangeCollection Ranges { get; set; }
        bool UseRanges { get; set; }
    }
}
