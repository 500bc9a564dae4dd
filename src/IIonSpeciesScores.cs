/*
 * Declares the scores of one ion species, each a settable double, tagged with a species string and
 * copied through Clone.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The scores of one ion species.
    /// </summary>
    public interface IIonSpeciesScores
    {
        double AbundWtdMsScore { get; set; }
        double AbundanceScore { get; set; }
        IIonSpeciesScores Clone();
        double MassScore { get; set; }
        double MsScore { get; set; }
        double SpacingScore { get; set; }
        string Species { get; set; }
    }
}
