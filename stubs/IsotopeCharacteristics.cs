// Stands in for a setting of the outside formula generator.

namespace Agilent.MassSpectrometry.DataAnalysis.MassHunter
{
    /// <summary>
    /// Which isotope characteristics the formula generator scores.
    /// </summary>
    public enum IsotopeCharacteristics
    {
        None = 0,
        Intensity = 1,
        SpacingAndIntensity = 2
    }
}
