// Stands in for the peak judgements of the outside MS/MS integrator.

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// The integrator's judgement of a peak.
    /// </summary>
    public enum MsMsIntJudgement
    {
        good = 0,
        fair = 1,
        poor = 2,
        dropped = 3
    }
}
