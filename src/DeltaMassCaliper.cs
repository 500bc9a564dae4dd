using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A caliper on a plot marking the X distance between two data positions.
    /// </summary>
    [Serializable]
    public class DeltaMassCaliper : ICloneable
    {
        private double m_startDataX;
        private double m_endDataX;
        private DisplayPrecisionType m_caliperPrecisionType;
        private long m_caliperPrecisionDigits;

        /// <summary>
        /// Gets or sets the start X, in data units.
        /// </summary>
        public double StartDataX
        {
            get { return m_startDataX; }
            set { m_startDataX = value; }
        }

        /// <summary>
        /// Gets or sets the end X, in data units.
        /// </summary>
        public double EndDataX
        {
            get { return m_endDataX; }
            set { m_endDataX = value; }
        }

        /// <summary>
        /// Gets or sets the precision type of the caliper label.
        /// </summary>
        public DisplayPrecisionType CaliperPrecisionType
        {
            get { return m_caliperPrecisionType; }
            set { m_caliperPrecisionType = value; }
        }

        /// <summary>
        /// Gets or sets the precision digits of the caliper label.
        /// </summary>
        public long CaliperPrecisionDigits
        {
            get { return m_caliperPrecisionDigits; }
            set { m_caliperPrecisionDigits = value; }
        }

        /// <summary>
        /// Copies the caliper.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
