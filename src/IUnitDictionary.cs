using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The unit used for each kind of value.
    /// </summary>
    public interface IUnitDictionary : IEnumerable<KeyValuePair<DataValueType, DataUnit>>
    {
        /// <summary>
        /// Number of entries.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets or sets the unit of a kind of value already present.
        /// </summary>
        DataUnit this[DataValueType dataValueType] { get; set; }

        /// <summary>
        /// Adds or replaces the unit of a kind of value.
        /// </summary>
        void Add(DataValueType dataValueType, DataUnit dataUnit);

        /// <summary>
        /// True when a unit is held for the kind of value.
        /// </summary>
        bool ContainsKey(DataValueType dataValueType);
    }
}
