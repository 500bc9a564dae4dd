/*
 * Declares unit settings for chromatogram and MS x values, abundance and differences, with typed
 * Clone and Equals.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the units parameters.
    /// </summary>
    public interface IPSetUnits : IParameterSet
    {
        DataUnit AcqTimeDifferenceUnitType { get; set; }
        DataUnit ChromXValueUnitType { get; set; }
        new IPSetUnits Clone();
        bool Equals(IPSetUnits other);
        /// <summary>
        /// Looks up a unit by data value type, beside the named unit properties.
        /// </summary>
        DataUnit GetUnits(DataValueType valueType);
        DataUnit IonAbundanceUnitType { get; set; }
        DataUnit MsXValueUnitType { get; set; }
        DataUnit MzDifferenceUnitType { get; set; }
    }
}
