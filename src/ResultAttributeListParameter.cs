namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Text;
    using System.Globalization;

    /// <summary>
    /// ResultAttributeListParameter Class
    /// </summary>
    [Serializable]
    public class ResultAttributeListParameter : Parameter, IResultAttributeListParameter
    {
        private readonly int m_version;

        private ICoreList<ResultAttribute> m_Value;
        private ICoreList<ResultAttribute> m_DefaultValue;

        #region Construction
        /// <summary>
        /// Default constructor for ResultAttributeListParameter class
        /// </summary>
        public ResultAttributeListParameter()
            : base(LimitType.None, LimitType.None, "{0}")
        {
            // The parameterless constructor starts with empty, non-null lists for both the value
            // and the default.
            m_DefaultValue = new CoreList<ResultAttribute>();
            m_Value = new CoreList<ResultAttribute>();
        }

        /// <summary>
        /// Parameterized Constructor.
        /// </summary>
        /// <param name="initialValue">initial value</param>
        /// <param name="defaultValue">default value</param>
        public ResultAttributeListParameter( ICoreList<ResultAttribute> initialValue, ICoreList<ResultAttribute> defaultValue )
            : base(LimitType.None, LimitType.None, "{0}")
        {
            // deep copy
            this.m_Value = initialValue.Clone();
            // Both lists are cloned, so later changes to the caller's lists do not reach this
            // parameter; a null argument throws here.
            this.m_DefaultValue = defaultValue.Clone();
        }

        /// <summary>
        /// Initializes a new instance of the ResultAttributeListParameter class.
        /// </summary>
        /// <param name="source">source object</param>
        public ResultAttributeListParameter(ResultAttributeListParameter source)
        {
            if (source == null)
            {
                // Null entries are copied as null rather than replaced with empty lists, so a copy
                // matches its source exactly.
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            // copy the DefaultValue properties.
            if (source.m_DefaultValue != null)
            {
                this.m_DefaultValue = source.m_DefaultValue.Clone();
            }
            else
            {
                this.m_DefaultValue = null;
            }

            // copy the Value properties
            if (source.m_Value != null)
            {
                this.m_Value = source.m_Value.Clone();
            }
            else
            {
                this.m_Value = null;
            }

            // copy the rest of the parameter properties
            base.CopyFrom(source);
        }

        /// <summary>
        /// Copies this object and creates a new instance.
        /// </summary>
        /// <returns>IParameter object</returns>
        protected override IParameter MakeClone()
        {
            return new ResultAttributeListParameter(this);
        }
        #endregion // Construction

        #region Write to Xml

        /// <summary>
        /// Actual value object.
        /// </summary>
        protected override object ValueObject
        {
            get
            {
                return this.m_Value;
            }
        }

        /// <summary>
        /// Actual Default value object.
        /// </summary>
        protected override object DefaultValueObject
        {
            get
            {
                return this.m_DefaultValue;
            }
        }

        /// <summary>
        /// Writes the Subclass members values to xml.
        /// </summary>
        /// <param name="writer">Xml writer object.</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("XmlWriter is null.");
            }

            // Write DefaultValue
            if (this.m_DefaultValue != null)
            {
                // DefaultValue is written before Value, and a null list writes no element at all,
                // so reading back leaves that field unchanged.
                this.WriteResultAttributeList(writer, this.m_DefaultValue, "DefaultValue");
            }

            // Write Value 
            if (this.m_Value != null)
            {
                this.WriteResultAttributeList(writer, this.m_Value, "Value");
            }
        }

        /// <summary>
        /// Writes Result Attribute List to Xml
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        /// <param name="resultAttributeList">Result Attribute List</param>
        /// <param name="elementTag">Element Tag</param>
        private void WriteResultAttributeList(XmlWriter writer, ICoreList<ResultAttribute> resultAttributeList, string elementTag)
        {
            writer.WriteStartElement(elementTag);

            for (int i = 0; i < resultAttributeList.Count; i++)
            {
                // Each entry stores the enum's integer value and its name; only the integer
                // element is used when reading back.
                writer.WriteStartElement("ResultAttribute");
                ResultAttribute resAttribute = resultAttributeList[i];
                writer.WriteElementString(
                    "ResultAttributeEnumValue",
                    XmlConvert.ToString(Convert.ToInt32(resAttribute, CultureInfo.InvariantCulture)));
                writer.WriteElementString("ResultAttributeEnumName", resAttribute.ToString());
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        #endregion // WriteToXml

        #region Read from Xml
        /// <summary>
        /// Reads the subclass properties.
        /// </summary>
        /// <param name="reader">XmlReader object.</param>
        protected override void ReadSubClassXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("XmlReader is null.");
            }

            // The reader scans every following node, so DefaultValue and Value may appear in
            // either order; other element names are ignored.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        case "DefaultValue":
                            // ReadSubtree limits the nested reader to this element, so the inner
                            // loop cannot run past its end.
                            this.m_DefaultValue = this.ReadXmlResultAttributeList(reader.ReadSubtree());
                            break;
                        case "Value":
                            this.m_Value = this.ReadXmlResultAttributeList(reader.ReadSubtree());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the Result Attribute List from Xml
        /// </summary>
        /// <param name="reader">XmlReader to read from</param>
        /// <returns>Result Attribute List</returns>
        private ICoreList<ResultAttribute> ReadXmlResultAttributeList(XmlReader reader)
        {
            ICoreList<ResultAttribute> resultAttributeList = new CoreList<ResultAttribute>();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement() && reader.LocalName == "ResultAttribute")
                {
                    ResultAttribute resultAttributeElement = this.ReadResultAttribute(reader.ReadSubtree());
                    resultAttributeList.Add(resultAttributeElement);
                }
            }

            return resultAttributeList;
        }

        /// <summary>
        /// Reads the Result Attribute information from Xml
        /// </summary>
        /// <param name="reader">XmlReader to read from</param>
        /// <returns>Result Attribute</returns>
        private ResultAttribute ReadResultAttribute(XmlReader reader)
        {
            // An entry without a ResultAttributeEnumValue element reads back as RobustScore.
            ResultAttribute resultAttributeEnumValue = ResultAttribute.RobustScore;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
                {
                    string s = reader.LocalName;
                    if (s == "ResultAttributeEnumValue")
                    {
                        // Enum.Parse accepts the stored integer text and throws on text it cannot
                        // parse; an integer with no named member still parses.
                        resultAttributeEnumValue = (ResultAttribute)Enum.Parse(typeof(ResultAttribute), reader.ReadString());
                    }
                }
            }

            return resultAttributeEnumValue;
        }
        #endregion // ReadXml

        /// <summary>
        /// Sets the parameter to its default value. 
        /// </summary>
        public override void SetToDefault()
        {
            // The current list is cleared in place and refilled one entry at a time, so any holder
            // of the same list object sees the change. A null value gets a new list; the default
            // must be non-null here. The defaults are read from a copy, since the value may be the
            // default list itself.
            if (this.m_Value == null)
                this.m_Value = new CoreList<ResultAttribute>();
            ICoreList<ResultAttribute> defaultValueResultAttributeList = this.m_DefaultValue.Clone();
            ICoreList<ResultAttribute> valueResultAttributeList = this.m_Value;
            valueResultAttributeList.Clear();
           
            for (int i = 0; i < defaultValueResultAttributeList.Count; i++)
            {
                this.m_Value.Add(defaultValueResultAttributeList[i]);
            }
        }

        #region ICopyableCloneable members

        /// <summary>
        /// Determines whether all the Parameters stored in the ParameterSet have valid values.
        /// </summary>
        /// <returns>True if all the Parameters stored in the ParameterSet have valid values, false otherwise.</returns>
        public override bool Validate()
        {
            lock (this)
            {
                bool isValid;
                string errorMessage;
                // The validation message is set on both branches, so a valid result clears any
                // earlier error text.
                isValid = this.IsValueValid(this.m_Value, out errorMessage);

                if (isValid)
                {
                    this.IsValid = true;
                    this.m_validationMessage = string.Empty;
                }
                else
                {
                    this.IsValid = false;
                    this.m_validationMessage = errorMessage;
                }

                return isValid;
            }
        }

        /// <summary>
        /// Copies the values and other properties of the source parameter to the targetparameter.  The
        /// source and target parameters must be of the same concrete type.
        /// </summary>
        /// <param name="source">The source parameter.</param>
        public override void CopyFrom(IParameter source)
        {
            lock (this)
            {
                ResultAttributeListParameter resultAttributeParam = source as ResultAttributeListParameter;
                if (resultAttributeParam == null)
                {
                    throw new ArgumentException("Source parameter was not of type ResultAttributeListParameter");
                }

                if (resultAttributeParam.m_Value != null)
                {
                    // Lists are cloned rather than shared, so editing the copy leaves the source
                    // untouched.
                    this.m_Value = resultAttributeParam.m_Value.Clone();
                }
                else
                {
                    this.m_Value = null;
                }

                if (resultAttributeParam.m_DefaultValue != null)
                {
                    this.m_DefaultValue = resultAttributeParam.m_DefaultValue.Clone();
                }
                else
                {
                    this.m_DefaultValue = null;
                }

                base.CopyFrom(source);
            }
        }

        #endregion // ICopyableCloneable members

        #region IResultAttributeListParameter members

        /// <summary>
        /// Gets or sets the default value of the IResultAttributeListParameter.
        /// </summary>
        public ICoreList<ResultAttribute> DefaultValue
        {
            get
            {
                return this.m_DefaultValue;
            }
            set
            {
                // Null is accepted for either list without validation; non-null lists are stored
                // without copying, so the caller's list stays shared.
                if (value == null)
                {
                    this.m_DefaultValue = null;
                    return;
                }

                if (this.IsValueValid(value))
                {
                    this.m_DefaultValue = value;
                    return;
                }

                throw new ArgumentException("Invalid value for setting DefaultValue property of ResultAttributeListParameter.");
            }
        }

        /// <summary>
        /// Gets or sets the current value of the IResultAttributeListParameter.
        /// </summary>
        public ICoreList<ResultAttribute> Value
        {
            get
            {
                return this.m_Value;
            }
            set
            {
                if (value == null)
                {
                    this.m_Value = null;
                    return;
                }

                if (this.IsValueValid(value))
                {
                    this.m_Value = value;
                    // Only a non-null, valid assignment raises the value change event; setting
                    // null raises none.
                    this.RaiseValueChangeEvent();
                    return;
                }

                throw new ArgumentException("Invalid value for setting Value property of ResultAttributeListParameter.");
            }
        }

        #endregion // IResultAttributeListParameter members

        /// <summary>
        /// Compares itself with the other parameter.  Returns true if that parameter is of
        /// the same type and otherwise the same as this parameter.
        /// </summary>
        /// <param name="other">The other parameter.</param>
        /// <returns>True/False depending on whether the other parameter is
        /// same as this parameter.</returns>
        public bool Equals(IResultAttributeListParameter other)
        {
            // This compares list objects through their own Equals, and throws if this instance
            // holds a null value or other is null; a null default equals only a null default.
            if (base.Equals(other) && this.m_Value.Equals(other.Value) && object.Equals(this.m_DefaultValue, other.DefaultValue))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares itself with the other parameter.  Returns true if that parameter is of
        /// the same type and otherwise the same as this parameter.
        /// </summary>
        /// <param name="other">The other parameter.</param>
        /// <returns>True/False depending on whether the other parameter is
        /// same as this parameter.</returns>
        public override bool Equals(IParameter other)
        {
            lock (this)
            {
                return this.Equals(other as IResultAttributeListParameter);
            }
        }

        /// <summary>
        /// Returns an identical copy of this instance of the parameter.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public IResultAttributeListParameter Clone()
        {
            return this.MakeClone() as IResultAttributeListParameter;
        }

        #region Validation

        /// <summary>
        /// Determines whether the supplied who value is valid or not.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>True, if the value is valid.</returns>
        public bool IsValueValid(ICoreList<ResultAttribute> value)
        {
            string errorMessage;
            return this.IsValueValid(value, out errorMessage);
        }

        /// <summary>
        /// Determines whether the supplied who value is valid with error message.
        /// </summary>
        /// <param name="value">Current value</param>
        /// <param name="errorMessage">Error message returned</param>
        /// <returns>True, if the value is valid</returns>
        private bool IsValueValid(ICoreList<ResultAttribute> value, out string errorMessage)
        {
            errorMessage = string.Empty;
            StringBuilder sb = new StringBuilder();
            bool isResultAttributeValueValid = true;

            // Each entry is checked by parsing its ToString() back into the enum; the first
            // failure stops the check and records that entry's index in the message.
            for (int index = 0; value != null && index < value.Count; index++)
            {
                try
                {
                    ResultAttribute resultAttribute = (ResultAttribute)Enum.Parse(typeof(ResultAttribute), value[index].ToString());
                }
                catch (Exception)
                {
                    sb.AppendFormat(
                        Resources.ResultAttributeList_InvalidMessage,
                        index.ToString(CultureInfo.CurrentUICulture));
                    errorMessage = sb.ToString();
                    this.m_validationMessage = errorMessage;
                    return false;
                }
            }

            this.m_validationMessage = string.Empty;
            return isResultAttributeValueValid;
        }
        #endregion // Validaion
    }
}
