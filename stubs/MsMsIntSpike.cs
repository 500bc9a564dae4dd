// Stands in for the spike record of the outside MS/MS integrator.
namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// A one-point spike the MS/MS integrator replaced: its 1-based point index, its height and
    /// the height put in its place.
    /// </summary>
    public struct MsMsIntSpike
    {
        public int maxloc;
        public double maxht;
        public double corrht;
    }
}
