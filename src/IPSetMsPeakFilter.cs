namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the MS peak filter parameters.
    /// </summary>
    public interface IPSetMsPeakFilter : IPSetPeakFilter
    {
        bool EnableAdvancedFilters { get; set; }
        bool EnableHtCorrections { get; set; }
    }
}
