// Stands in for the peak record of the outside MS/MS integrator.
namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// One peak found by the MS/MS integrator: times in seconds, 1-based point indices, heights
    /// relative to signal_offset, areas summed over data points, baseline coefficients in 0-based
    /// point index.
    /// </summary>
    public struct MsMsIntPeak
    {
        public double retentiontime;
        public double startingtime;
        public double endingtime;
        public int earliestloc;
        public int latestloc;
        public int maxloc;
        public double signal_offset;
        public double maxht;
        public double correctedht;
        public double earliestht;
        public double latestht;
        public double posarea;
        public double negarea;
        public double frontarea;
        public double backarea;
        public double interpolated_width_at_half_height;
        public int base1start;
        public int base1end;
        public int base2start;
        public int base2end;
        public double fitintercept;
        public double fitslope;
        public double fitxsquared;
        public int merged;
        public double mergehtpct;
        public MsMsIntJudgement judgement;
        public int qualitybits;
    }
}
