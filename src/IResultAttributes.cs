using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The result attribute values an object holds.
    /// </summary>
    public interface IResultAttributes
    {
        /// <summary>
        /// Clears every value.
        /// </summary>
        void ClearAllValues();

        /// <summary>
        /// Clears the value of the attribute.
        /// </summary>
        void ClearValues(ResultAttribute attribute);

        /// <summary>
        /// True when the attribute has a value.
        /// </summary>
        bool HasValue(ResultAttribute attribute);

        /// <summary>
        /// The value rounded to its display precision.
        /// </summary>
        object RoundedValue(ResultAttribute attribute);

        /// <summary>
        /// Units and precision of the kind of value.
        /// </summary>
        IUnitsAndPrecision UnitsAndPrecision(DataValueType dvType);

        /// <summary>
        /// The value of the attribute.
        /// </summary>
        object Value(ResultAttribute attribute);

        /// <summary>
        /// The value formatted for display.
        /// </summary>
        string ValueString(ResultAttribute attribute);

        /// <summary>
        /// The attributes that have a value.
        /// </summary>
        List<ResultAttribute> ValuedAttributes { get; }
    }
}
