namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An object holding values whose units and display precision can be changed.
    /// </summary>
    public interface IConvertibleValueContainer
    {
        /// <summary>
        /// Converts the values to the units given; true if anything changed.
        /// </summary>
        bool ConvertUnits(IPSetUnits units, IUnitsConverter converter);

        /// <summary>
        /// Takes the display precision from the precision library; true if anything changed.
        /// </summary>
        bool UpdatePrecision();
    }
}
