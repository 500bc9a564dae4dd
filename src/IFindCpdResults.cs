namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The results of a compound finder.
    /// </summary>
    public interface IFindCpdResults
    {
        ICoreList<ICpdResult> CpdResultList { get; set; }
        int MaxUsedGroupNumber { get; set; }
        ICoreList<IFXData> GrpRawSpectra { get; set; }
        ICoreList<IChromatogram> OverallChromatograms { get; set; }
    }
}
