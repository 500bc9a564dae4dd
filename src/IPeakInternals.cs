namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Peak members set only by the peak list that holds the peak.
    /// </summary>
    public interface IPeakInternals
    {
        IUnitDictionary UnitDictionary { get; set; }
        int ID { set; }
        IPeakList PeakList { set; }
        bool Visible { set; }
    }
}
