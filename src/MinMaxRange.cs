using System;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by its minimum and maximum.
    /// </summary>
    [Serializable]
    public class MinMaxRange : UnitsAndPrecision, IMinMaxRange
    {
        private double m_min = double.NaN;
        private double m_max = double.NaN;

        /// <summary>
        /// Creates an empty range.
        /// </summary>
        public MinMaxRange()
        {
        }

        /// <summary>
        /// Creates a range from its minimum and maximum.
        /// </summary>
        public MinMaxRange(double min, double max)
        {
            m_min = min;
            m_max = max;
        }

        /// <summary>
        /// Copies the source range.
        /// </summary>
        public MinMaxRange(MinMaxRange source)
        {
            CopyFrom(source);
        }

        /// <summary>
        /// Minimum value.
        /// </summary>
        public double Min
        {
            get { return m_min; }
            set
            {
                m_min = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Maximum value.
        /// </summary>
        public double Max
        {
            get { return m_max; }
            set
            {
                m_max = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Lowest value of the range.
        /// </summary>
        public double Start
        {
            get { return m_min; }
        }

        /// <summary>
        /// Highest value of the range.
        /// </summary>
        public double End
        {
            get { return m_max; }
        }

        /// <summary>
        /// True when a value of the range is not set.
        /// </summary>
        public bool IsEmpty()
        {
            return double.IsNaN(m_min) || double.IsNaN(m_max);
        }

        /// <summary>
        /// Empties the range.
        /// </summary>
        public void SetEmpty()
        {
            m_min = double.NaN;
            m_max = double.NaN;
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
        /// Returns a copy.
        /// </summary>
        public IRange Clone()
        {
            return new MinMaxRange(this);
        }

        /// <summary>
        /// Copies units and precision, and the values when the source is a range of this type.
        /// </summary>
        public override void CopyFrom(IUnitsAndPrecision source)
        {
            base.CopyFrom(source);
            MinMaxRange other = source as MinMaxRange;
            if (other != null)
            {
                m_min = other.m_min;
                m_max = other.m_max;
            }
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
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", FormatValue(m_min), FormatValue(m_max)) + UnitSuffix(withUnits);
        }

        /// <summary>
        /// Writes the values, units and precision as elements.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("Minimum", m_min.ToString("R", CultureInfo.InvariantCulture));
            writer.WriteElementString("Maximum", m_max.ToString("R", CultureInfo.InvariantCulture));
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
            MinMaxRange other = obj as MinMaxRange;
            return other != null && other.GetType() == GetType() && m_min.Equals(other.m_min) && m_max.Equals(other.m_max) && UnitsEqual(other);
        }

        /// <summary>
        /// Hash of the values.
        /// </summary>
        public override int GetHashCode()
        {
            return m_min.GetHashCode() ^ m_max.GetHashCode();
        }
    }
}
