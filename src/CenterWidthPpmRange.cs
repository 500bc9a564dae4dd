using System;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by its center and a full width in ppm of the center.
    /// </summary>
    [Serializable]
    public class CenterWidthPpmRange : UnitsAndPrecision, ICenterWidthPpmRange
    {
        private double m_center = double.NaN;
        private double m_widthPpm = double.NaN;

        /// <summary>
        /// Creates an empty range.
        /// </summary>
        public CenterWidthPpmRange()
        {
        }

        /// <summary>
        /// Creates a range from its center and full width in ppm.
        /// </summary>
        public CenterWidthPpmRange(double center, double widthPpm)
        {
            m_center = center;
            m_widthPpm = widthPpm;
        }

        /// <summary>
        /// Copies the source range.
        /// </summary>
        public CenterWidthPpmRange(CenterWidthPpmRange source)
        {
            CopyFrom(source);
        }

        /// <summary>
        /// Center value.
        /// </summary>
        public double Center
        {
            get { return m_center; }
            set
            {
                m_center = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Full width in ppm of the center.
        /// </summary>
        public double WidthPpm
        {
            get { return m_widthPpm; }
            set
            {
                m_widthPpm = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Lowest value of the range.
        /// </summary>
        public double Start
        {
            get { return m_center - Math.Abs(m_center) * m_widthPpm / 2.0e6; }
        }

        /// <summary>
        /// Highest value of the range.
        /// </summary>
        public double End
        {
            get { return m_center + Math.Abs(m_center) * m_widthPpm / 2.0e6; }
        }

        /// <summary>
        /// True when a value of the range is not set.
        /// </summary>
        public bool IsEmpty()
        {
            return double.IsNaN(m_center) || double.IsNaN(m_widthPpm);
        }

        /// <summary>
        /// Empties the range.
        /// </summary>
        public void SetEmpty()
        {
            m_center = double.NaN;
            m_widthPpm = double.NaN;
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
            return new CenterWidthPpmRange(this);
        }

        /// <summary>
        /// Copies units and precision, and the values when the source is a range of this type.
        /// </summary>
        public override void CopyFrom(IUnitsAndPrecision source)
        {
            base.CopyFrom(source);
            CenterWidthPpmRange other = source as CenterWidthPpmRange;
            if (other != null)
            {
                m_center = other.m_center;
                m_widthPpm = other.m_widthPpm;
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
            return string.Format(CultureInfo.CurrentCulture, "{0} (+/-{1} ppm)", FormatValue(m_center), FormatValue(m_widthPpm / 2.0)) + UnitSuffix(withUnits);
        }

        /// <summary>
        /// Writes the values, units and precision as elements.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("Center", m_center.ToString("R", CultureInfo.InvariantCulture));
            writer.WriteElementString("WidthPpm", m_widthPpm.ToString("R", CultureInfo.InvariantCulture));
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
            CenterWidthPpmRange other = obj as CenterWidthPpmRange;
            return other != null && other.GetType() == GetType() && m_center.Equals(other.m_center) && m_widthPpm.Equals(other.m_widthPpm) && UnitsEqual(other);
        }

        /// <summary>
        /// Hash of the values.
        /// </summary>
        public override int GetHashCode()
        {
            return m_center.GetHashCode() ^ m_widthPpm.GetHashCode();
        }
    }
}
