using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Units and value types of X and Y.
    /// </summary>
    public interface IDataUnits : IConsistency, ICloneable
    {
        /// <summary>
        /// Gets or sets the x unit.
        /// </summary>
        DataUnit XUnit { get; set; }

        /// <summary>
        /// Gets or sets the x value type.
        /// </summary>
        DataValueType XValueType { get; set; }

        /// <summary>
        /// Gets or sets the y unit.
        /// </summary>
        DataUnit YUnit { get; set; }

        /// <summary>
        /// Gets or sets the y value type.
        /// </summary>
        DataValueType YValueType { get; set; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        IDataUnits Clone();
    }
}
