// Stands in for the target-formula record of the outside formula generator.

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What became of the target formula in a formula search.
    /// </summary>
    public interface ITargetFormulaTracker
    {
    }
}
