using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Units and precision of a kind of value, the precision taken from the precision library.
    /// </summary>
    [Serializable]
    public class DvTypeAndUnits : UnitsAndPrecision
    {
        /// <summary>
        /// Creates an instance for the kind of value and unit, with the library's precision.
        /// </summary>
        public DvTypeAndUnits(DataValueType dataValueType, DataUnit dataUnit)
            : base(dataValueType, dataUnit)
        {
        }

        /// <summary>
        /// Copies the settings of the source.
        /// </summary>
        public DvTypeAndUnits(IUnitsAndPrecision source)
            : base(source)
        {
        }
    }
}
