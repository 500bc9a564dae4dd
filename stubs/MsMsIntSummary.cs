// Stands in for the run summary of the outside MS/MS integrator.
namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// What the MS/MS integrator reports about a run: baseline level and noise, the number of
    /// baseline points, the smoothing width, the passes made and its messages.
    /// </summary>
    public class MsMsIntSummary
    {
        public double bl;
        public double sd;
        public int seglength;
        public int filterwidth;
        public int passes;
        public string[] messages = new string[0];
    }
}
