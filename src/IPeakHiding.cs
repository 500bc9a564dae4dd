namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A peak list that hides the peaks a filter rejects.
    /// </summary>
    public interface IPeakHiding
    {
        void FilterPeaks(IPSetPeakFilter filter);
        void HideByIdx(int startIndex, int endIndex);
    }
}
