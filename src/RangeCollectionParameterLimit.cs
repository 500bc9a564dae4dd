using System;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Limits of the ranges of a range collection: Overall applies to their ends or centers,
    /// Width to their widths.
    /// </summary>
    [Serializable]
    public class RangeCollectionParameterLimit
    {
        private DoubleParameterLimit m_overall;
        private DoubleParameterLimit m_width;

        /// <summary>
        /// Creates limits that allow every range.
        /// </summary>
        public RangeCollectionParameterLimit()
            : this(new DoubleParameterLimit(), new DoubleParameterLimit())
        {
        }

        /// <summary>
        /// Creates limits from the overall and the width limits.
        /// </summary>
        public RangeCollectionParameterLimit(DoubleParameterLimit overall, DoubleParameterLimit width)
        {
            m_overall = overall;
            m_width = width;
        }

        /// <summary>Limits of the ends or centers.</summary>
        public DoubleParameterLimit Overall
        {
            get { return m_overall; }
            set { m_overall = value; }
        }

        /// <summary>Limits of the widths.</summary>
        public DoubleParameterLimit Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        /// <summary>Returns a deep copy of the limits.</summary>
        public RangeCollectionParameterLimit Clone()
        {
            return new RangeCollectionParameterLimit(m_overall.Clone(), m_width.Clone());
        }

        /// <summary>True when both limits are equal.</summary>
        public bool Equals(RangeCollectionParameterLimit other)
        {
            return other != null && m_overall.Equals(other.m_overall) && m_width.Equals(other.m_width);
        }

        /// <summary>Writes the Overall and Width limits.</summary>
        public void WriteXml(string prefix, XmlWriter writer)
        {
            m_overall.WriteXml(prefix + "Overall", writer);
            m_width.WriteXml(prefix + "Width", writer);
        }
    }
}
