// Stands in for a setting of the outside formula generator.

namespace Agilent.MassSpectrometry.DataAnalysis.MassHunter
{
    /// <summary>
    /// Which isotope mass the formula generator takes.
    /// </summary>
    public enum MassIsotopeChoice
    {
        SimpleEstimate = 0
    }
}
