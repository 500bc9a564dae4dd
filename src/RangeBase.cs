using System;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What the ranges share: named values, empty while one of them is NaN, written as XML
    /// elements under their names and compared and hashed together.
    /// </summary>
    [Serializable]
    public abstract class RangeBase : UnitsAndPrecision, IRange
    {
        private readonly string[] m_names;
        private readonly double[] m_values;

        /// <summary>
        /// Creates a range holding the values given, one for each XML element name.
        /// </summary>
        protected RangeBase(string[] names, params double[] values)
        {
            m_names = names;
            m_values = values;
        }

        /// <summary>
        /// Lowest value of the range.
        /// </summary>
        public abstract double Start { get; }

        /// <summary>
        /// Highest value of the range.
        /// </summary>
        public abstract double End { get; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        public abstract IRange Clone();

        /// <summary>
        /// Text of the values at the display precision, without units.
        /// </summary>
        protected abstract string FormatValues();

        /// <summary>
        /// The value at the index.
        /// </summary>
        protected double GetValue(int index)
        {
            return m_values[index];
        }

        /// <summary>
        /// Sets the value at the index.
        /// </summary>
        protected void SetValue(int index, double value)
        {
            m_values[index] = value;
            MarkAsChanged();
        }

        /// <summary>
        /// True when a value of the range is not set.
        /// </summary>
        public bool IsEmpty()
        {
            return m_values.Any(double.IsNaN);
        }

        /// <summary>
        /// Empties the range.
        /// </summary>
        public void SetEmpty()
        {
            for (int i = 0; i < m_values.Length; i++)
            {
                m_values[i] = double.NaN;
            }
            MarkAsChanged();
        }

        /// <summary>
        /// True when the value lies between Start and End.
        /// </summary>
        public bool IsValueWithinRange(double value)
        {
            return !IsEmpty() && value >= Start && value <= End;
        }

        /// <summary>
        /// Text of the range at its display precision.
        /// </summary>
        public string ValueString(bool withUnits, out int digits)
        {
            digits = (int)PrecisionDigits;
            if (IsEmpty())
            {
                return string.Empty;
            }
            return FormatValues() + UnitSuffix(withUnits);
        }

        /// <summary>
        /// Writes the values, units and precision as elements.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            for (int i = 0; i < m_values.Length; i++)
            {
                writer.WriteElementString(m_names[i], m_values[i].ToString("R", CultureInfo.InvariantCulture));
            }
            writer.WriteElementString("DataUnit", DataUnit.ToString());
            writer.WriteElementString("DataValueType", DataValueType.ToString());
            writer.WriteElementString("PrecisionType", PrecisionType.ToString());
            writer.WriteElementString("PrecisionDigits", PrecisionDigits.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// True for a range of the same type with the same values and units.
        /// </summary>
        public override bool Equals(object obj)
        {
            RangeBase other = obj as RangeBase;
            return other != null && other.GetType() == GetType() && m_values.SequenceEqual(other.m_values) && UnitsEqual(other);
        }

        /// <summary>
        /// Hash of the values.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;
            foreach (double value in m_values)
            {
                hash ^= value.GetHashCode();
            }
            return hash;
        }
    }
}
