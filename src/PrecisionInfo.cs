using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a value is displayed: the precision type and number of digits.
    /// </summary>
    [Serializable]
    public class PrecisionInfo : IPrecisionInfo
    {
        private DisplayPrecisionType m_precisionType;
        private long m_digits;

        /// <summary>
        /// Creates an instance with default settings.
        /// </summary>
        public PrecisionInfo()
        {
        }

        /// <summary>
        /// Creates an instance with the settings given.
        /// </summary>
        public PrecisionInfo(DisplayPrecisionType precisionType, long digits)
        {
            m_precisionType = precisionType;
            m_digits = digits;
        }

        /// <summary>
        /// Copies the source.
        /// </summary>
        public PrecisionInfo(IPrecisionInfo source)
        {
            m_precisionType = source.PrecisionType;
            m_digits = source.Digits;
        }

        /// <summary>
        /// Gets or sets how the value is displayed.
        /// </summary>
        public DisplayPrecisionType PrecisionType
        {
            get { return m_precisionType; }
            set { m_precisionType = value; }
        }

        /// <summary>
        /// Gets or sets the number of digits displayed.
        /// </summary>
        public long Digits
        {
            get { return m_digits; }
            set { m_digits = value; }
        }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        public IPrecisionInfo Clone()
        {
            return new PrecisionInfo(this);
        }

        /// <summary>
        /// True for precision info with the same type and digits.
        /// </summary>
        public override bool Equals(object obj)
        {
            IPrecisionInfo other = obj as IPrecisionInfo;
            return other != null && m_precisionType.Equals(other.PrecisionType) && m_digits == other.Digits;
        }

        /// <summary>
        /// Hash of the type and digits.
        /// </summary>
        public override int GetHashCode()
        {
            return m_precisionType.GetHashCode() ^ m_digits.GetHashCode();
        }
    }
}
