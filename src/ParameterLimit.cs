using System;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Lower and upper bound of a value, each with its limit type (inclusive, exclusive
    /// or unlimited).
    /// </summary>
    [Serializable]
    public abstract class ParameterLimit<T> where T : struct, IEquatable<T>, IFormattable
    {
        private T m_minimum;
        private T m_maximum;
        private LimitType m_minimumLimitType;
        private LimitType m_maximumLimitType;

        /// <summary>
        /// Creates limits with the given bounds and limit types.
        /// </summary>
        protected ParameterLimit(T minimum, T maximum, LimitType minimumLimitType, LimitType maximumLimitType)
        {
            m_minimum = minimum;
            m_maximum = maximum;
            m_minimumLimitType = minimumLimitType;
            m_maximumLimitType = maximumLimitType;
        }

        /// <summary>The lower bound.</summary>
        public T Minimum
        {
            get { return m_minimum; }
            set { m_minimum = value; }
        }

        /// <summary>The upper bound.</summary>
        public T Maximum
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

        /// <summary>Format of the bounds written to XML; null for the general format.</summary>
        protected virtual string ValueFormat
        {
            get { return null; }
        }

        /// <summary>True when both bounds and both limit types are the same.</summary>
        public bool Equals(ParameterLimit<T> other)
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
            writer.WriteString(m_minimum.ToString(ValueFormat, CultureInfo.InvariantCulture));
            writer.WriteEndElement();
            writer.WriteStartElement("Maximum");
            writer.WriteAttributeString("type", m_maximumLimitType.ToString());
            writer.WriteString(m_maximum.ToString(ValueFormat, CultureInfo.InvariantCulture));
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the Minimum and Maximum that WriteXml writes, from a reader scoped to the limits
        /// element. A bound without a "type" attribute keeps its limit type.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                string type = reader.GetAttribute("type");
                switch (reader.LocalName)
                {
                    case "Minimum":
                        if (!string.IsNullOrEmpty(type))
                        {
                            m_minimumLimitType = (LimitType)Enum.Parse(typeof(LimitType), type);
                        }
                        m_minimum = (T)Convert.ChangeType(reader.ReadString(), typeof(T), CultureInfo.InvariantCulture);
                        break;
                    case "Maximum":
                        if (!string.IsNullOrEmpty(type))
                        {
                            m_maximumLimitType = (LimitType)Enum.Parse(typeof(LimitType), type);
                        }
                        m_maximum = (T)Convert.ChangeType(reader.ReadString(), typeof(T), CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
    }
}
