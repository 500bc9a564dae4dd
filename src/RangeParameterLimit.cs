using System;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Limits of a range: First applies to the min or center, Second to the max, the width or
    /// the spans.
    /// </summary>
    [Serializable]
    public class RangeParameterLimit
    {
        private DoubleParameterLimit m_first;
        private DoubleParameterLimit m_second;

        /// <summary>
        /// Creates limits that allow every range.
        /// </summary>
        public RangeParameterLimit()
            : this(new DoubleParameterLimit(), new DoubleParameterLimit())
        {
        }

        /// <summary>
        /// Creates limits from the limits of the first and the second value.
        /// </summary>
        public RangeParameterLimit(DoubleParameterLimit first, DoubleParameterLimit second)
        {
            m_first = first;
            m_second = second;
        }

        /// <summary>
        /// Creates limits that hold both values within the bounds, both bounds included.
        /// </summary>
        public RangeParameterLimit(double minimum, double maximum)
            : this(minimum, maximum, LimitType.Inclusive, LimitType.Inclusive)
        {
        }

        /// <summary>
        /// Creates limits that hold both values within the bounds, with the given limit types.
        /// </summary>
        public RangeParameterLimit(double minimum, double maximum, LimitType minimumLimitType, LimitType maximumLimitType)
            : this(new DoubleParameterLimit(minimum, maximum, minimumLimitType, maximumLimitType),
                   new DoubleParameterLimit(minimum, maximum, minimumLimitType, maximumLimitType))
        {
        }

        /// <summary>Limits of the min or center.</summary>
        public DoubleParameterLimit First
        {
            get { return m_first; }
            set { m_first = value; }
        }

        /// <summary>Limits of the max, the width or the spans.</summary>
        public DoubleParameterLimit Second
        {
            get { return m_second; }
            set { m_second = value; }
        }

        /// <summary>Returns a deep copy of the limits.</summary>
        public RangeParameterLimit Clone()
        {
            return new RangeParameterLimit(m_first.Clone(), m_second.Clone());
        }

        /// <summary>True when both limits are equal.</summary>
        public bool Equals(RangeParameterLimit other)
        {
            return other != null && m_first.Equals(other.m_first) && m_second.Equals(other.m_second);
        }

        /// <summary>Writes the First and Second limits.</summary>
        public void WriteXml(string prefix, XmlWriter writer)
        {
            m_first.WriteXml(prefix + "First", writer);
            m_second.WriteXml(prefix + "Second", writer);
        }
    }
}
