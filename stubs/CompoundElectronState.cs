// Stands in for a setting of the outside formula generator.

namespace Agilent.MassSpectrometry.DataAnalysis.MassHunter
{
    /// <summary>
    /// The electron state the formula generator requires.
    /// </summary>
    public enum CompoundElectronState
    {
        Even = 0,
        Odd = 1,
        Both = 2
    }
}
