/*
 * Holds one data point's index together with its original y-value and the y-value meant to replace
 * it, with a default constructor that zeroes all three and a copy constructor.
 */
using System;
using System.Xml.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class Spike
    {
        public Spike()
        {
            m_pointNumber = 0;
            m_originalYValue = 0.0d;
            m_replaceYValue = 0.0d;
        }

        /// <summary>
        /// Copies the point number and both y-values from source, which must not be null because
        /// its fields are read directly.
        /// </summary>
        public Spike( Spike source )
        {
            m_pointNumber = source.m_pointNumber;
            m_originalYValue = source.m_originalYValue;
            m_replaceYValue = source.m_replaceYValue;
        }

        public int PointNumber
        {
            get { return m_pointNumber; }
            set { m_pointNumber = value; }
        }

        public double OriginalYValue
        {
            get { return m_originalYValue; }
            set { m_originalYValue = value; }
        }

        public double ReplaceYValue
        {
            get { return m_replaceYValue; }
            set { m_replaceYValue = value; }
        }

        private readonly int m_version;
        int m_pointNumber;
        double m_originalYValue;
        double m_replaceYValue;
    }
}
