namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The fragment ions found for a compound.
    /// </summary>
    public interface IFragAllIonsResultList : ICoreList<IFragmentIonInfo>
    {
        bool ParentCpdConfirmed { get; set; }
        int NumFragIonEvaluated { get; }
        int NumFragConfirmed { get; }
        double AvgFragCoelutionScore { get; set; }
    }
}
