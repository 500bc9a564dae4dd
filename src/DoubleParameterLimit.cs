using System;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Lower and upper bound of a double value, each with its limit type (inclusive, exclusive
    /// or unlimited).
    /// </summary>
    [Serializable]
    public class DoubleParameterLimit
    {
        private double m_minimum;
        private double m_maximum;
        private LimitType m_minimumLimitType;
        private LimitType m_maximumLimitType;

        /// <summary>
        /// Creates limits that allow every value.
        /// </summary>
        public DoubleParameterLimit()
            : this(double.MinValue, double.MaxValue, LimitType.UnLimited, LimitType.UnLimited)
        {
        }

        /// <summary>
        /// Creates limits that include both bounds.
        /// </summary>
        public DoubleParameterLimit(double minimum, double maximum)
            : this(minimum, maximum, LimitType.Inclusive, LimitType.Inclusive)
        {
        }

        /// <summary>
        /// Creates limits with the given bounds and limit types.
        /// </summary>
        public DoubleParameterLimit(double minimum, double maximum, LimitType minimumLimitType, LimitType maximumLimitType)
        {
            m_minimum = minimum;
            m_maximum = maximum;
            m_minimumLimitType = minimumLimitType;
            m_maximumLimitType = maximumLimitType;
        }

        /// <summary>The lower bound.</summary>
        public double Minimum
        {
            get { return m_minimum; }
            set { m_minimum = value; }
        }

        /// <summary>The upper bound.</summary>
        public double Maximum
        {
            get { return m_maximum; }
            set { m_maximum = value; }
        }

        /// <summary>How the lower bound applies.</summary>
        public LimitType MinimumLimitType
        {
            get { return m_minimumLimitType; }
            set { m_minimumLimitType = value; }
        }

        /// <summary>How the upper bound applies.</summary>
        public LimitType MaximumLimitType
        {
            get { return m_maximumLimitType; }
            set { m_maximumLimitType = value; }
        }

        /// <summary>Returns a copy of the limits.</summary>
        public DoubleParameterLimit Clone()
        {
            return new DoubleParameterLimit(m_minimum, m_maximum, m_minimumLimitType, m_maximumLimitType);
        }

        /// <summary>True when both bounds and both limit types are the same.</summary>
        public bool Equals(DoubleParameterLimit other)
        {
            return other != null &&
                m_minimum.Equals(other.m_minimum) && m_maximum.Equals(other.m_maximum) &&
                m_minimumLimitType == other.m_minimumLimitType && m_maximumLimitType == other.m_maximumLimitType;
        }

        /// <summary>
        /// Writes a prefix + "Limits" element holding the Minimum and Maximum, each with its
        /// limit type in the "type" attribute.
        /// </summary>
        public void WriteXml(string prefix, XmlWriter writer)
        {
            writer.WriteStartElement(prefix + "Limits");
            writer.WriteStartElement("Minimum");
            writer.WriteAttributeString("type", m_minimumLimitType.ToString());
            writer.WriteString(m_minimum.ToString("R", CultureInfo.InvariantCulture));
            writer.WriteEndElement();
            writer.WriteStartElement("Maximum");
            writer.WriteAttributeString("type", m_maximumLimitType.ToString());
            writer.WriteString(m_maximum.ToString("R", CultureInfo.InvariantCulture));
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
