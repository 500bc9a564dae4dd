namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The data objects of a found compound.
    /// </summary>
    public interface ICpdResult
    {
        ICompound Compound { get; set; }
        ICoreList<IFXData> FxDataList { get; set; }
        IChromatogram KeyChromatogram { get; set; }
        int PeakKey { get; set; }
    }
}
