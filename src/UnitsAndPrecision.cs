using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of a value, its unit and how it is displayed.
    /// </summary>
    [Serializable]
    public class UnitsAndPrecision : ConsistencyBase, IUnitsAndPrecision
    {
        private DataValueType m_dataValueType;
        private DataUnit m_dataUnit;
        private DisplayPrecisionType m_precisionType;
        private long m_precisionDigits;

        /// <summary>
        /// Creates an instance with all settings at their defaults.
        /// </summary>
        public UnitsAndPrecision()
        {
        }

        /// <summary>
        /// Creates an instance with the precision the precision library gives for the pair.
        /// </summary>
        public UnitsAndPrecision(DataValueType dataValueType, DataUnit dataUnit)
        {
            m_dataValueType = dataValueType;
            m_dataUnit = dataUnit;
            IPrecisionInfo info = PrecisionLibrary.GetPrecision(dataValueType, dataUnit);
            if (info != null)
            {
                m_precisionType = info.PrecisionType;
                m_precisionDigits = info.Digits;
            }
        }

        /// <summary>
        /// Creates an instance with the settings given.
        /// </summary>
        public UnitsAndPrecision(DataValueType dataValueType, DataUnit dataUnit,
            DisplayPrecisionType precisionType, long precisionDigits)
        {
            m_dataValueType = dataValueType;
            m_dataUnit = dataUnit;
            m_precisionType = precisionType;
            m_precisionDigits = precisionDigits;
        }

        /// <summary>
        /// Copies the settings of the source.
        /// </summary>
        public UnitsAndPrecision(IUnitsAndPrecision source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            CopyFrom(source);
        }

        /// <summary>
        /// Gets or sets the kind of value.
        /// </summary>
        public DataValueType DataValueType
        {
            get { return m_dataValueType; }
            set
            {
                m_dataValueType = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        public DataUnit DataUnit
        {
            get { return m_dataUnit; }
            set
            {
                m_dataUnit = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Gets or sets how the value is displayed.
        /// </summary>
        public DisplayPrecisionType PrecisionType
        {
            get { return m_precisionType; }
            set
            {
                m_precisionType = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Gets or sets the number of digits displayed.
        /// </summary>
        public long PrecisionDigits
        {
            get { return m_precisionDigits; }
            set
            {
                m_precisionDigits = value;
                MarkAsChanged();
            }
        }

        /// <summary>
        /// Copies the unit and precision settings of the source.
        /// </summary>
        public virtual void CopyFrom(IUnitsAndPrecision source)
        {
            m_dataValueType = source.DataValueType;
            m_dataUnit = source.DataUnit;
            m_precisionType = source.PrecisionType;
            m_precisionDigits = source.PrecisionDigits;
            MarkAsChanged();
        }

        /// <summary>
        /// True when the other object holds the same kind of value and unit.
        /// </summary>
        protected bool UnitsEqual(IUnitsAndPrecision other)
        {
            return other != null && m_dataValueType.Equals(other.DataValueType) && m_dataUnit.Equals(other.DataUnit);
        }

        /// <summary>
        /// Formats a value at this object's display precision.
        /// </summary>
        protected string FormatValue(double value)
        {
            return BaseUtilities.FormatDouble(value, m_precisionType, m_precisionDigits, false);
        }

        /// <summary>
        /// The unit text to append to a formatted value, empty without units.
        /// </summary>
        protected string UnitSuffix(bool withUnits)
        {
            if (!withUnits)
            {
                return string.Empty;
            }
            return " " + BaseUtilities.GetEnumString(m_dataUnit, m_dataValueType, StringType.Abbreviated);
        }
    }
}
