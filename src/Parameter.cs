using System;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Base of every typed parameter: usage key, display name, limit types, validity, reporting
    /// flags and the XML frame (a Parameter element whose content the subclass writes).
    /// </summary>
    [Serializable]
    public abstract class Parameter : IParameter, ICompareValues
    {
        /// <summary>Key of the parameter within its set.</summary>
        protected string m_usageKey;
        /// <summary>Name shown to the user.</summary>
        protected string m_displayName;
        /// <summary>Format used to turn the value into text.</summary>
        protected string m_recommendedFormat;
        /// <summary>Message of the last failed validation.</summary>
        protected string m_validationMessage;
        /// <summary>How the value takes part in unit conversion.</summary>
        protected ConversionSupport m_conversionSupport;
        /// <summary>Called whenever a limit type changes.</summary>
        protected LimitTypeChangedEvent LimitTypeChanged;

        private LimitType m_minimumLimitType;
        private LimitType m_maximumLimitType;
        private bool m_isValid;
        private bool m_isReportable;
        private bool m_applicable;
        private long m_featureConfigTag;

        /// <summary>Raised when the value changes.</summary>
        [field: NonSerialized]
        public event ValueChangeEventHandler ValueChangedEvent;

        /// <summary>Raised when the validity is set.</summary>
        [field: NonSerialized]
        public event ValidationSetEventHandler ValidationSetEvent;

        /// <summary>
        /// Creates a parameter with default limit types, as copy constructors do before CopyFrom.
        /// </summary>
        protected Parameter()
            : this(default(LimitType), default(LimitType), "{0}")
        {
        }

        /// <summary>
        /// Creates a parameter with the given limit types.
        /// </summary>
        protected Parameter(LimitType minimumLimitType, LimitType maximumLimitType)
            : this(minimumLimitType, maximumLimitType, "{0}")
        {
        }

        /// <summary>
        /// Creates a parameter with the given limit types and value format.
        /// </summary>
        protected Parameter(LimitType minimumLimitType, LimitType maximumLimitType, string recommendedFormat)
        {
            m_minimumLimitType = minimumLimitType;
            m_maximumLimitType = maximumLimitType;
            m_recommendedFormat = recommendedFormat;
            m_usageKey = string.Empty;
            m_displayName = string.Empty;
            m_validationMessage = string.Empty;
            m_isValid = true;
            m_isReportable = true;
            m_applicable = true;
        }

        /// <summary>Makes a deep copy of the parameter.</summary>
        protected abstract IParameter MakeClone();

        /// <summary>The value, boxed.</summary>
        protected abstract object ValueObject { get; }

        /// <summary>The default value, boxed.</summary>
        protected abstract object DefaultValueObject { get; }

        /// <summary>Writes the subclass content inside the Parameter element.</summary>
        protected abstract void WriteSubClassXml(XmlWriter writer);

        /// <summary>Reads the subclass content of the Parameter element.</summary>
        protected abstract void ReadSubClassXml(XmlReader reader);

        /// <summary>Sets the value to the default value.</summary>
        public abstract void SetToDefault();

        /// <summary>Key of the parameter within its set.</summary>
        public string UsageKey
        {
            get { return m_usageKey; }
            set { m_usageKey = value; }
        }

        /// <summary>Name shown to the user.</summary>
        public string DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }

        /// <summary>Format used to turn the value into text.</summary>
        public string RecommendedFormat
        {
            get { return m_recommendedFormat; }
            set { m_recommendedFormat = value; }
        }

        /// <summary>Whether the last validation passed.</summary>
        public bool IsValid
        {
            get { return m_isValid; }
            set
            {
                m_isValid = value;
                ValidationSetEventHandler handler = ValidationSetEvent;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>Message of the last failed validation.</summary>
        public string ValidationMessage
        {
            get { return m_validationMessage; }
            set { m_validationMessage = value; }
        }

        /// <summary>Whether the parameter appears in reports.</summary>
        public bool IsReportable
        {
            get { return m_isReportable; }
            set { m_isReportable = value; }
        }

        /// <summary>Whether the parameter applies to the current settings.</summary>
        public bool Applicable
        {
            get { return m_applicable; }
            set { m_applicable = value; }
        }

        /// <summary>Feature configuration tag of the parameter.</summary>
        public long FeatureConfigTag
        {
            get { return m_featureConfigTag; }
            set { m_featureConfigTag = value; }
        }

        /// <summary>How the value takes part in unit conversion.</summary>
        public ConversionSupport ConversionSupport
        {
            get { return m_conversionSupport; }
            set { m_conversionSupport = value; }
        }

        /// <summary>Type of the lower limit.</summary>
        public LimitType MinimumLimitType
        {
            get { return m_minimumLimitType; }
            set
            {
                m_minimumLimitType = value;
                if (LimitTypeChanged != null)
                {
                    LimitTypeChanged();
                }
            }
        }

        /// <summary>Type of the upper limit.</summary>
        public LimitType MaximumLimitType
        {
            get { return m_maximumLimitType; }
            set
            {
                m_maximumLimitType = value;
                if (LimitTypeChanged != null)
                {
                    LimitTypeChanged();
                }
            }
        }

        /// <summary>The value as text.</summary>
        public virtual string ValueString
        {
            get { return ToString(); }
        }

        /// <summary>The default value as text.</summary>
        public virtual string DefaultValueString
        {
            get { return string.Format(CultureInfo.CurrentCulture, m_recommendedFormat, DefaultValueObject); }
        }

        /// <summary>The value as text with extra digits.</summary>
        public virtual string ExtendedValueString
        {
            get { return ValueString; }
        }

        /// <summary>The value formatted with the recommended format.</summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, m_recommendedFormat, ValueObject);
        }

        /// <summary>The units of the value as text.</summary>
        public virtual string GetUnitString(bool abbreviate)
        {
            return string.Empty;
        }

        /// <summary>The allowed values as text.</summary>
        public virtual string LimitString(bool withType)
        {
            return string.Empty;
        }

        /// <summary>Checks the value and sets IsValid and ValidationMessage.</summary>
        public virtual bool Validate()
        {
            IsValid = true;
            m_validationMessage = string.Empty;
            return true;
        }

        /// <summary>Whether the parameter is valid as an element of a collection.</summary>
        public virtual bool IsCollectionElementValid()
        {
            return Validate();
        }

        /// <summary>Makes a deep copy of the parameter.</summary>
        public IParameter Clone()
        {
            return MakeClone();
        }

        object ICloneable.Clone()
        {
            return MakeClone();
        }

        /// <summary>
        /// Compares the state held by this base class; the usage key only names the parameter
        /// within its set, so parameters stored under other keys can be equal.
        /// </summary>
        public virtual bool Equals(IParameter other)
        {
            if (other == null)
            {
                return false;
            }
            return m_minimumLimitType == other.MinimumLimitType &&
                m_maximumLimitType == other.MaximumLimitType &&
                m_conversionSupport == other.ConversionSupport;
        }

        /// <summary>True when the other parameter is of the same type and holds an equal value.</summary>
        public virtual bool ValueEquals(IParameter other)
        {
            Parameter otherParameter = other as Parameter;
            return otherParameter != null && GetType() == otherParameter.GetType() &&
                object.Equals(ValueObject, otherParameter.ValueObject);
        }

        /// <summary>Equal to another parameter as Equals(IParameter) decides, so lists of parameters compare by value.</summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as IParameter);
        }

        /// <summary>Hash of the type, which every equal parameter shares.</summary>
        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        /// <summary>Copies the state held by this base class from the source.</summary>
        public virtual void CopyFrom(IParameter source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            m_usageKey = source.UsageKey;
            m_displayName = source.DisplayName;
            m_recommendedFormat = source.RecommendedFormat;
            m_minimumLimitType = source.MinimumLimitType;
            m_maximumLimitType = source.MaximumLimitType;
            m_conversionSupport = source.ConversionSupport;
            m_isValid = source.IsValid;
            m_validationMessage = source.ValidationMessage;
            m_isReportable = source.IsReportable;
            m_applicable = source.Applicable;
            m_featureConfigTag = source.FeatureConfigTag;
        }

        /// <summary>Writes the parameter as a Parameter element keyed by its usage key.</summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Parameter");
            writer.WriteAttributeString("id", m_usageKey);
            WriteSubClassXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>Reads the parameter from a reader scoped to its Parameter element.</summary>
        public virtual void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            string id = reader.GetAttribute("id");
            if (!string.IsNullOrEmpty(id))
            {
                m_usageKey = id;
            }
            ReadSubClassXml(reader);
        }

        /// <summary>Tells the listeners that the value changed.</summary>
        protected void RaiseValueChangeEvent()
        {
            ValueChangeEventHandler handler = ValueChangedEvent;
            if (handler != null)
            {
                handler(this, new ValueChangeEventArgs());
            }
        }
    }
}
