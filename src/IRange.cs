using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range of values with its units and display precision.
    /// </summary>
    public interface IRange : IUnitsAndPrecision, IConsistency
    {
        /// <summary>
        /// Lowest value of the range.
        /// </summary>
        double Start { get; }

        /// <summary>
        /// Highest value of the range.
        /// </summary>
        double End { get; }

        /// <summary>
        /// True when the range holds no values.
        /// </summary>
        bool IsEmpty();

        /// <summary>
        /// Empties the range.
        /// </summary>
        void SetEmpty();

        /// <summary>
        /// True when the value lies between Start and End.
        /// </summary>
        bool IsValueWithinRange(double value);

        /// <summary>
        /// Returns a copy.
        /// </summary>
        IRange Clone();

        /// <summary>
        /// Text of the range at its display precision; digits is the number of digits used.
        /// </summary>
        string ValueString(bool withUnits, out int digits);

        /// <summary>
        /// Writes the range as elements of the current XML element.
        /// </summary>
        void WriteXml(XmlWriter writer);
    }
}
