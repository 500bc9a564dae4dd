namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The peaks that are evidence of a molecular feature.
    /// </summary>
    public interface IMfeEvidenceResults : ISpecialMsPeakResults
    {
        IMsPeakInfo BasePeak { get; }
        new IMfeEvidenceResults Clone();
    }
}
