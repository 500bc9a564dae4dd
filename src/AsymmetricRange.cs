using System;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by its center and separate spans below and above it.
    /// </summary>
    [Serializable]
    public class AsymmetricRange : UnitsAndPrecision, IAsymmetricRange
    {
        private double m_center = double.NaN;
        private double m_lowSpan = double.NaN;
        private double m_highSpan = double.NaN;

        /// <summary>
        /// Creates an empty range.
        /// </summary>
        public AsymmetricRange()
        {
        }

        /// <summary>
        /// Creates a range from its center and spans.
        /// </summary>
        public AsymmetricRange(double center, double lowSpan, double highSpan)
        {
            m_center = center;
            m_lowSpan = lowSpan;
            m_highSpan = highSpan;
        }

        /// <summary>
        /// Copies the source range.
        /// </summary>
        public AsymmetricRange(AsymmetricRange source)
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
        /// Span below the center.
        /// </summary>
        public double LowSpan
        {
            get { return m_lowSpan; }
            set
            {
                m_lowSpan = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Span above the center.
        /// </summary>
        public double HighSpan
        {
            get { return m_highSpan; }
            set
            {
                m_highSpan = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Lowest value of the range.
        /// </summary>
        public double Start
        {
            get { return m_center - m_lowSpan; }
        }

        /// <summary>
        /// Highest value of the range.
        /// </summary>
        public double End
        {
            get { return m_center + m_highSpan; }
        }

        /// <summary>
        /// True when a value of the range is not set.
        /// </summary>
        public bool IsEmpty()
        {
            return double.IsNaN(m_center) || double.IsNaN(m_lowSpan) || double.IsNaN(m_highSpan);
        }

        /// <summary>
        /// Empties the range.
        /// </summary>
        public void SetEmpty()
        {
            m_center = double.NaN;
            m_lowSpan = double.NaN;
            m_highSpan = double.NaN;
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
            return new AsymmetricRange(this);
        }

        /// <summary>
        /// Copies units and precision, and the values when the source is a range of this type.
        /// </summary>
        public override void CopyFrom(IUnitsAndPrecision source)
        {
            base.CopyFrom(source);
            AsymmetricRange other = source as AsymmetricRange;
            if (other != null)
            {
                m_center = other.m_center;
                m_lowSpan = other.m_lowSpan;
                m_highSpan = other.m_highSpan;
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
            return string.Format(CultureInfo.CurrentCulture, "{0} (-{1} +{2})", FormatValue(m_center), FormatValue(m_lowSpan), FormatValue(m_highSpan)) + UnitSuffix(withUnits);
        }

        /// <summary>
        /// Writes the values, units and precision as elements.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("Center", m_center.ToString("R", CultureInfo.InvariantCulture));
            writer.WriteElementString("LowSpan", m_lowSpan.ToString("R", CultureInfo.InvariantCulture));
            writer.WriteElementString("HighSpan", m_highSpan.ToString("R", CultureInfo.InvariantCulture));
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
            AsymmetricRange other = obj as AsymmetricRange;
            return other != null && other.GetType() == GetType() && m_center.Equals(other.m_center) && m_lowSpan.Equals(other.m_lowSpan) && m_highSpan.Equals(other.m_highSpan) && UnitsEqual(other);
        }

        /// <summary>
        /// Hash of the values.
        /// </summary>
        public override int GetHashCode()
        {
            return m_center.GetHashCode() ^ m_lowSpan.GetHashCode() ^ m_highSpan.GetHashCode();
        }
    }
}
