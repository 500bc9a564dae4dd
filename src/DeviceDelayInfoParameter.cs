using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    ///  Summary description of the class DeviceDelayInfoParameter.
    ///  Provides data validation and serialization methods for the parameter object, which
    ///  stores the device delay value of the TFRawDataFile object.
    /// </summary>
    [Serializable]
    public class DeviceDelayInfoParameter : Parameter, IDeviceDelayInfoParameter
    {
        /// <summary>
        /// Parameter type version
        /// </summary>
        [NonSerialized] private int m_version;

        #region Fields for Associted Parameter Types

        /// <summary>
        /// The current value; Value's getter returns a clone, but Delay, RetentionTime and Used
        /// write straight into this instance.
        /// </summary>
        private IDeviceDelayInfo m_value;
        /// <summary>
        /// Stored as given by the DefaultValue setter; SetToDefault copies it into the value by
        /// cloning, so later edits to the value never reach it.
        /// </summary>
        private IDeviceDelayInfo m_defaultValue;
        
        #endregion

        #region Unit and data precision information of the value object
        private DataUnit m_xUnits;
        private DataValueType m_dataValueType;
        private DisplayPrecisionType m_precisionType;
        private int m_precisionDigits;
        #endregion

        #region Constructors

        /// <summary>
        /// Parameter-less constructor. 
        /// </summary>
        public DeviceDelayInfoParameter()
            : base(LimitType.NoLimit, LimitType.NoLimit, "{0}")
        {
            // Both value and default start as plain DeviceDelayInfo instances, so WriteSubClassXml
            // and Equals find non-null fields on a freshly built parameter.
            m_value = new DeviceDelayInfo();
            m_defaultValue = new DeviceDelayInfo();
            m_xUnits = DataUnit.Seconds;
            m_dataValueType = DataValueType.Double;
            m_precisionType = DisplayPrecisionType.Fixed;
            m_precisionDigits = 2;
            // Delay units are not converted here; ConvertUnits always throws.
            m_conversionSupport = ConversionSupport.NoConversion;
            // An empty usage key turns off the device/ordinal match in IsValueValid.
            m_usageKey = string.Empty;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source DeviceDelayInfoParameter object.</param>
        public DeviceDelayInfoParameter(DeviceDelayInfoParameter source)
        {
            if (source == null)
                throw (new System.ArgumentNullException("Source for copy constructor is null."));

            // When the source fields are null, the copy's own fields are never assigned and stay
            // null; the else branches only assign null back to the source.
            if(source.m_value != null)
                m_value = source.m_value.Clone();
            else
                source.m_value = null;

            if (source.m_defaultValue != null)
                m_defaultValue = source.m_defaultValue.Clone();
            else
                source.m_defaultValue = null;

            // The simple fields are copied before CopyFrom, so the base class copy runs last.
            m_conversionSupport = source.m_conversionSupport;
            m_xUnits = source.m_xUnits;
            m_dataValueType = source.m_dataValueType;
            m_precisionDigits = source.m_precisionDigits;
            m_precisionType = source.m_precisionType;
            m_usageKey = source.m_usageKey;
            CopyFrom(source);
        }
        #endregion

        #region Overrides from Parameter class

        /// <summary>
        /// Property of DeviceDelayInfoParameter that returns the DefaultValue in a object type.
        /// </summary>
        protected override object DefaultValueObject
        {
            get { return m_defaultValue; }
        }

        /// <summary>
        /// Returns a copy of the DeviceDelayInfoParameter with a deep copy of its device delay information.
        /// The returned object contains a deep copy of the original's Value, DefaultValue and all of its simple properties. 
        /// </summary>
        /// <returns>Cloned DeviceDelayInfoParameter object.</returns>
        protected override IParameter MakeClone()
        {
            // The copy constructor clones both DeviceDelayInfo objects, so the clone shares no
            // mutable state with this instance.
            DeviceDelayInfoParameter clone = new DeviceDelayInfoParameter(this);
            return clone;
        }

        /// <summary>
        /// Reads the derived class XML serialization of the object from the current position
        /// of the XmlReader: the value, the default value, the units, the data value type,
        /// the display precision and the conversion support.
        /// </summary>
        /// <param name="reader">XmlReader opened to the derived class, positioned at the 
        /// correct XmlElement</param>
        protected override void ReadSubClassXml(XmlReader reader)
        {
            // Reads to the end of the reader, handling any known element at any depth; unknown
            // elements are skipped and fields that are absent keep their constructor values.
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element &&
                    reader.IsStartElement())
                {
                    
                    switch (reader.LocalName)
                    {
                        case "Value":
                            // ReadSubtree limits the nested reader to this element, so its inner
                            // DeviceType, Delay and other tags are not picked up by the outer
                            // switch.
                            m_value = ReadDeviceDelayInfo(reader.ReadSubtree());
                            break;

                        case "DefaultValue":
                            m_defaultValue = ReadDeviceDelayInfo(reader.ReadSubtree());
                            break;

                        case "XUnits":
                            // Enum.Parse throws on a name that is not a member, so an unknown unit
                            // fails the whole load rather than being ignored.
                            m_xUnits = (DataUnit)Enum.Parse(typeof(DataUnit), reader.ReadString());
                            break;

                        case "DataValueType":
                            m_dataValueType = (DataValueType)Enum.Parse(typeof(DataValueType), reader.ReadString());
                            break;

                        case "PrecisionType":
                            m_precisionType = (DisplayPrecisionType)Enum.Parse(typeof(DisplayPrecisionType), reader.ReadString());
                            break;

                        case "PrecisionDigits":
                            // XmlConvert parses invariant text, while the writer uses the current
                            // UI culture for this number; both agree for plain integers such as 2.
                            m_precisionDigits = XmlConvert.ToInt32(reader.ReadString());
                            break;

                        case "ConversionSupport":
                            m_conversionSupport = (ConversionSupport)Enum.Parse(typeof(ConversionSupport), reader.ReadString());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a DeviceDelayInfo from one Value or DefaultValue subtree; missing children fall
        /// back to Unknown device, ordinal 1, zero delay and RT, and not used.
        /// </summary>
        private IDeviceDelayInfo ReadDeviceDelayInfo(XmlReader reader)
        {
            DeviceType deviceType = DeviceType.Unknown;
            int ordinalNumber = 1;
            double delay = 0;
            double rt = 0;
            bool used = false;
            // The first Read moves onto the wrapper element itself so the loop below starts on its
            // children.
            reader.Read();
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element &&
                    reader.IsStartElement())
                {
                    string elementName = reader.LocalName;
                    switch (elementName)
                    {
                        case "DeviceType":
                            string enumStr = reader.ReadString();
                            deviceType = (DeviceType)(Enum.Parse(typeof(DeviceType), enumStr));
                            break;
                        case "OrdinalNumber":
                            // XmlConvert accepts only invariant number formats, matching the
                            // writer, which uses InvariantCulture for these fields.
                            ordinalNumber = XmlConvert.ToInt32(reader.ReadString().ToLower(CultureInfo.CurrentUICulture));
                            break;
                        case "Delay":
                            delay = XmlConvert.ToDouble(reader.ReadString().ToLower(CultureInfo.CurrentUICulture));
                            break;
                        case "RetentionTime":
                            rt = XmlConvert.ToDouble(reader.ReadString().ToLower(CultureInfo.CurrentUICulture));
                            break;
                        case "Used":
                            // XmlConvert.ToBoolean accepts only "true", "false", "1" and "0",
                            // while bool.ToString writes "True"; lowercasing makes the written
                            // text readable.
                            used = XmlConvert.ToBoolean(reader.ReadString().ToLower(CultureInfo.CurrentUICulture));
                            break;
                    }
                }

            }
            // The result is not validated here; a loaded value can fail Validate later.
            IDeviceDelayInfo deviceDelayInfo = new DeviceDelayInfo(deviceType, ordinalNumber, delay, rt , used);
            return deviceDelayInfo;
        }

        /// <summary>
        /// Writes the derived class XML serialization of the object to the
        /// current position of the XmlWriter: the value, the default value, the units,
        /// the data value type, the display precision and the conversion support.
        /// </summary>
        /// <param name="writer">The XmlWriter used to write the output.</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            // Value is dereferenced without a null check, so it must be non-null before saving;
            // a null DefaultValue is not written.
            writer.WriteStartElement("Value");
            writer.WriteElementString("DeviceType", m_value.DeviceType.ToString());
            writer.WriteElementString("OrdinalNumber", m_value.OrdinalNumber.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("Delay", m_value.Delay.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("RetentionTime", m_value.RT.ToString(CultureInfo.InvariantCulture));
            // Writes "True" or "False"; the reader lowercases before XmlConvert.ToBoolean.
            writer.WriteElementString("Used", m_value.Used.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();

            if (m_defaultValue != null)
            {
                writer.WriteStartElement("DefaultValue");
                writer.WriteElementString("DeviceType", m_defaultValue.DeviceType.ToString());
                writer.WriteElementString("OrdinalNumber", m_defaultValue.OrdinalNumber.ToString(CultureInfo.InvariantCulture));
                writer.WriteElementString("Delay", m_defaultValue.Delay.ToString(CultureInfo.InvariantCulture));
                writer.WriteElementString("RetentionTime", m_defaultValue.RT.ToString(CultureInfo.InvariantCulture));
                writer.WriteElementString("Used", m_defaultValue.Used.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }

            writer.WriteElementString("XUnits", m_xUnits.ToString());
            writer.WriteElementString("DataValueType", this.m_dataValueType.ToString());
            writer.WriteElementString("PrecisionType", m_precisionType.ToString());
            writer.WriteElementString("PrecisionDigits", m_precisionDigits.ToString(CultureInfo.CurrentUICulture));
            writer.WriteElementString("ConversionSupport", m_conversionSupport.ToString());




        }

        #region Validation

        /// <summary>
        /// Sets the parameter value to the internally stored default value.
        /// </summary>
        public override void SetToDefault()
        {
            if (m_defaultValue != null)
            {
                // A clone is stored so edits made through Delay, RetentionTime or Used do not
                // change the default.
                m_value = m_defaultValue.Clone();
                // No event is raised when the default is null; the value is then left unchanged.
                RaiseValueChangeEvent();
            }
        }

        /// <summary>
        /// Validates the current parameter object value and determines if it is a valid value, 
        /// based on the validation rules established for the .
        /// This method performs data validation checks on the value.
        /// It updates the IsValue accordingly.
        /// If the parameter is not valid, the entire validation message is retrieved from 
        /// the implementing type by calling DataValidityMessage and this message is set on the IsValidMessage property.
        /// </summary>
        /// <returns>A boolean indicating if the object has specified a valid/invalid value.</returns>
        public override bool Validate()
        {
            string msg;
            // The 'as' cast gives null for any other IDeviceDelayInfo implementation, and that is
            // reported as a null value.
            bool valid = IsValueValid(m_value as DeviceDelayInfo, out msg);
            if (valid)
            {
                IsValid = true;
                m_validationMessage = string.Empty;
            }
            else
            {
                IsValid = false;
                m_validationMessage = msg;
            }
            return valid;
        }

        /// <summary>
        /// Checks if the input value is valid or not.
        /// </summary>
        /// <param name="value">Device delay information value.</param>
        /// <returns>Value indicating if the value is valid or not.</returns>
        public bool IsValueValid(DeviceDelayInfo value)
        {
            string msg;
            return IsValueValid(value, out msg);
        }

        /// <summary>
        /// Checks if the input value is valid or not.
        /// </summary>
        /// <param name="value">Device delay information value.</param>
        /// <param name="err">Error message from the result of the check.</param>
        /// <returns>Value indicating if the value is valid or not.</returns>
        private bool IsValueValid(DeviceDelayInfo value, out string err)
        {
            err = string.Empty;
            StringBuilder sb = new StringBuilder();
            if (value == null)
            {
                err = "The value is null, no validation can be done.";
                return false;
            }
            // The usage key check runs only when a key is set; the key built from the device type
            // and ordinal must match it exactly.
            if (UsageKey != string.Empty)
            {
                string devStr = CreateUsageKey(value.DeviceType, value.OrdinalNumber);

                if (UsageKey != devStr)
                {
                    sb.AppendFormat(
                        "Usage key {0} does not match {1}, the value can not be set.",
                        devStr, UsageKey);
                    err = sb.ToString();
                    return false;
                }

            }
            // Checks run in a fixed order and stop at the first failure, so only one message is
            // reported.
            if (value.RT < 0)
            {
                sb.AppendFormat(
                    "Peak retention time for the device type {0} "
                     + "has invalid negative value {1}.",
                     value.DeviceType.ToString(),
                     value.RT.ToString(CultureInfo.CurrentUICulture));
                err = sb.ToString();
                return false;
            }

            if (value.Delay < 0)
            {
                sb.AppendFormat(
                    "Delay time for the device type {0} "
                     + "has invalid negative value {1}.",
                     value.DeviceType.ToString(),
                     value.Delay.ToString(CultureInfo.CurrentUICulture));
                err = sb.ToString();
                return false;
            }

            // Ordinals start at 1; zero is also rejected.
            if (value.OrdinalNumber < 1 )
            {
                sb.AppendFormat(
                    "Ordinal number for the device type {0} "
                     + "has invalid negative value {1}.",
                     value.DeviceType.ToString(),
                     value.OrdinalNumber.ToString(CultureInfo.CurrentUICulture));
                err = sb.ToString();
                return false;
            }

            // These device types cannot carry a delay time even when the other checks pass.
            if (value.DeviceType == DeviceType.Unknown ||
                value.DeviceType == DeviceType.Debugger ||
                value.DeviceType == DeviceType.Accumulator ||
                value.DeviceType == DeviceType.Deuterium ||
                value.DeviceType == DeviceType.FoodAnalyzer ||
                value.DeviceType == DeviceType.Glucose ||
                value.DeviceType == DeviceType.Infusion ||
                value.DeviceType == DeviceType.Injector ||
                value.DeviceType == DeviceType.Mux8 ||
                value.DeviceType == DeviceType.PAL ||
                value.DeviceType == DeviceType.SIA ||
                value.DeviceType == DeviceType.SMIF ||
                value.DeviceType == DeviceType.Syringe ||
                value.DeviceType == DeviceType.Tuning ||
                value.DeviceType == DeviceType.Comment ||
                value.DeviceType == DeviceType.Remote_Start ||
                value.DeviceType == DeviceType.Remote_Ready ||
                value.DeviceType == DeviceType.Remote_Save ||
                value.DeviceType == DeviceType.Remote_Abort ||
                value.DeviceType == DeviceType.Remote_Time ||
                value.DeviceType == DeviceType.Standby ||
                value.DeviceType == DeviceType.Trigger ||
                value.DeviceType == DeviceType.FC ||
                value.DeviceType == DeviceType.ExternalContact ||
                value.DeviceType == DeviceType.External_1 ||
                value.DeviceType == DeviceType.External_2 ||
                value.DeviceType == DeviceType.InAuto ||
                value.DeviceType == DeviceType.External)
            {
                sb.AppendFormat(
                    "Delay time is not supported for the device type {0}",
                     value.DeviceType );
                err = sb.ToString();
                return false;
            }

            return true;
        }


        /// <summary>
        /// For a mass spectrometry device the key is the MS sign followed by the ordinal; for other
        /// devices it is the device text followed by the ordinal, as PSetDeviceDelayInfo builds it.
        /// </summary>
        private string CreateUsageKey(DeviceType devType, int ordinalNumber)
        {
            bool IsMassSpectrometry;
            bool IsLCDevice;
            BaseUtilities.GetDeviceTypeFlags(devType, out IsMassSpectrometry, out IsLCDevice);

            StringBuilder key = new StringBuilder();

            if (IsMassSpectrometry)
                key.AppendFormat("{0}{1}", Resources.MSSign, ordinalNumber.ToString(CultureInfo.CurrentUICulture));
            else
                key.AppendFormat("{0}{1}", BaseUtilities.GetEnumString(devType, DataValueType.Type, StringType.LongString, StringCasing.AllFirstUpper, false),
                    ordinalNumber.ToString(CultureInfo.CurrentUICulture));

            return key.ToString();
        }

        #endregion
        #endregion

        #region IDeviceDelayInfoParameter Members
        /// <summary>
        /// Returns the value object of the derived type, in the form of an object.
        /// </summary>
        protected override object ValueObject
        {
            get { return m_value; }
        }

        /// <summary>
        /// Determines if this parameter is equal to the values of another parameter,
        /// including the fields of the base class.
        /// </summary>
        /// <param name="other">The other parameter to test for equality.</param>
        /// <returns>A boolean indicating if the parameters are equal.</returns>
        public override bool Equals(IParameter other)
        {
            // Any parameter that is not an IDeviceDelayInfoParameter becomes null and compares as
            // unequal.
            return Equals(other as IDeviceDelayInfoParameter);
        }

        /// <summary>
        /// Creates a copy of the current DeviceDelayInfoParameter with a deep copy of its DeviceDelayInfo value.
        /// The value, the default value, and all other properties are deeply cloned.
        /// </summary>
        /// <returns><see cref="DeviceDelayInfoParameter">DeviceDelayInfoParameter</see> copy of this instance.</returns>
        public new IDeviceDelayInfoParameter Clone()
        {
            return MakeClone() as IDeviceDelayInfoParameter;
        }

        /// <summary>
        /// Gets or sets the default value of the parameter. The parameter value
        /// can be set back to the default value by calling the SetToDefault() method.
        /// </summary>
        public IDeviceDelayInfo DefaultValue
        {
            get { return m_defaultValue; }
            set 
            {
                if (value != null)
                {
                    // The value is validated before it is stored; null is accepted without
                    // validation.
                    if (IsValueValid(value as DeviceDelayInfo))
                       m_defaultValue = value;
                    else
                        throw (new ArgumentException(Resources.Invalid_DefaultValue_For_DeviceDelayInfoParameter)); 
                }
                else
                    m_defaultValue = null;
               
            }
        }

        /// <summary>
        /// Gets a formatted device delay value suitable for the service.
        /// </summary>
        /// <returns><see cref="String">string</see> of formatted device delay value.</returns>
        public string DelayValueString()
        {
            if (m_value != null)
                return BaseUtilities.FormatDouble(m_value.Delay, m_precisionType, m_precisionDigits, false);
            else
                return string.Empty;
        }

        /// <summary>
        /// Gets a formatted device delay value suitable for the UI presentation.
        /// </summary>
        /// <returns><see cref="String">string</see> of formatted device delay value.</returns>
        public string DelayUIString()
        {
            if (m_value != null)
                return BaseUtilities.FormatDouble(m_value.Delay, m_precisionType, m_precisionDigits, true);
            else
                return string.Empty;
        }

        /// <summary>
        /// Determines if this parameter is equal to the values of another parameter,
        /// including the fields of the base class.
        /// </summary>
        /// <param name="other">The other <see cref="IDeviceDelayInfoParameter">parameter</see> to test for equality.</param>
        /// <returns>A boolean indicating if the parameters are equal.</returns>
        public bool Equals(IDeviceDelayInfoParameter other)
        {
            if (other == null)
                return false;

            // Throws if m_value is null, because it is dereferenced before comparison; a null
            // default value equals only another null default value.
            if (!m_value.Equals(other.Value))
                return false;

            if (m_defaultValue == null ? other.DefaultValue != null : !m_defaultValue.Equals(other.DefaultValue))
                return false;

            if (!base.Equals(other as IParameter))
                return false;

            // The unit and precision fields are compared only when the other object is this
            // concrete class; other implementations are judged on values and base fields alone.
            DeviceDelayInfoParameter source = other as DeviceDelayInfoParameter;
            if (source != null)
            {
                if (this.m_xUnits != source.m_xUnits ||
                    this.m_dataValueType != source.m_dataValueType ||
                    this.m_precisionType != source.m_precisionType ||
                    this.m_precisionDigits != source.m_precisionDigits ||
                    this.m_conversionSupport != source.m_conversionSupport)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Gets a formatted peak retention time value suitable for the service.
        /// </summary>
        /// <returns><see cref="String">string</see> of formatted value.</returns>
        public string RTValueString()
        {
            if (m_value != null)
                return BaseUtilities.FormatDouble(m_value.RT, m_precisionType, m_precisionDigits, false);
            else
                return string.Empty;
        }

        /// <summary>
        /// Gets a formatted peak retention time value suitable for the UI presentation.
        /// </summary>
        /// <returns><see cref="String">string</see> of formatted value.</returns>
        public string RTUIString()
        {
            if (m_value != null)
                return BaseUtilities.FormatDouble(m_value.RT, m_precisionType, m_precisionDigits, true);
            else
                return string.Empty;
        }

        /// <summary>
        /// Gets/sets the device delay information value. 
        /// The returned value is a copy of the original so that
        /// calling class cannot directly modify the properties of
        /// the <see cref="IDeviceDelayInfo">IDeviceDelayInfo</see> value.
        /// </summary>
        public IDeviceDelayInfo Value
        {
            get 
            {
                // Throws when the value has been set to null.
                return m_value.Clone();
            }
            set 
            {
                if (value != null)
                {
                    string msg;
                    if (IsValueValid(value as DeviceDelayInfo, out msg))
                    {
                        // The caller's instance is stored, not a copy, so the caller can still
                        // change it afterwards.
                        m_value = value;
                        RaiseValueChangeEvent();
                    }
                    else
                        throw (new ArgumentException(msg));
                }
                else
                    m_value = null;
            }
        }

        /// <summary>
        /// Gets/sets the delay value.
        /// </summary>
        public double Delay
        {
            get { return m_value.Delay; }
            set 
            {
                    // No validation runs here, so a negative delay can be stored and is only
                    // caught by Validate.
                    m_value.Delay = value;
                    RaiseValueChangeEvent();
            }
        }

        /// <summary>
        /// Gets/sets the peak retention time.
        /// </summary>
        public double RetentionTime
        {
            get { return m_value.RT; }
            set 
            {
                // No validation runs here, so a negative retention time is only caught by
                // Validate.
                m_value.RT = value;
                RaiseValueChangeEvent(); 
            }
        }

        /// <summary>
        /// Gets/sets whether the device is used in acquisition.
        /// </summary>
        public bool Used
        {
            get { return m_value.Used; }
            set
            {
                m_value.Used = value;
                RaiseValueChangeEvent();
            }
        }

        /// <summary>
        /// Gets the device type of the device.
        /// </summary>
        public DeviceType DeviceType
        {
            get { return m_value.DeviceType; }
        }

        /// <summary>
        /// Gets the ordinal number of the device.
        /// </summary>
        public int OrdinalNumber
        {
            get { return m_value.OrdinalNumber; }
        }

        /// <summary>
        /// This method determines the display precision of certain double in the corresponding units,
        /// and sets the values of the DisplayPrecisionType and and DisplayPrecisionNum 
        /// properties. If a <see cref="IPrecisionInfo">PrecisionInfo</see> object can not be found in
        /// the PrecisionLibrary for a type of (dataValueType, units) combination,
        /// it will assume a default value of (DisplayPrecisionType.Fixed, 1). If neither of them is changed 
        /// after calling this function, the returned value will be FALSE; 
        /// otherwise TRUE.
        /// </summary>
        /// <returns>True if either of the display precision type or the display significant digits
        /// is changed; False otherwise.</returns>
        public bool UpdatePrecision()
        {
            if (m_dataValueType == DataValueType.Unspecified)
                throw (new ArgumentException(Resources.DataValueType_Is_Unspecified));
            if (m_xUnits == DataUnit.Unspecified)
                throw (new ArgumentException(Resources.DataUnit_Is_Unspecified));

            // A missing library entry falls back to Fixed with 1 digit; for example Fixed with 2
            // digits becomes Fixed with 1 and true is returned.
            IPrecisionInfo info = PrecisionLibrary.GetPrecision(m_dataValueType, m_xUnits);
            DisplayPrecisionType precisionType = DisplayPrecisionType.Fixed;
            long precisionDigit = 1;
            if (info != null)
            {
                precisionType = info.PrecisionType;
                precisionDigit = info.Digits;
            }

            bool parameterChanged = false;

            if (precisionType != m_precisionType)
            {
                m_precisionType = precisionType;
                parameterChanged = true;
            }
               

            if (precisionDigit != m_precisionDigits)
            {
                // The library gives a long; the narrowing cast assumes the digit count fits in an
                // int.
                m_precisionDigits = (int)precisionDigit;
                parameterChanged = true;
            }


            return parameterChanged;
        }

        /// <summary>
        /// This method is not implemented in the value type class, it is handled by the
        /// holder object of this value type. It always throws an exception.
        /// </summary>
        /// <param name="units">The target units.</param>
        /// <param name="converter">The units converter.</param>
        public bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            // Always throws; unit conversion is not done by this type.
            throw (new Exception(Resources.AcquisitionMetada_Method_Not_Impl));
        }

        #endregion
    }
}
