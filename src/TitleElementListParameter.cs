using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    ///  Contains the title elements used to display the spectrum identification information.
    ///  It forces the class to follow the predefined interface.
    /// </summary>
    [Serializable]
    public class TitleElementListParameter : Parameter, ITitleElementListParameter
    {
        /// <summary>
        /// Parameter type version
        /// </summary>
        [NonSerialized]
        private int m_version;

        /// <summary>
        /// The list of title elements,
        /// </summary>
        private ICoreList<ITitleElement> m_value;
        /// <summary>
        /// The list of default title elements.
        /// </summary>
        private ICoreList<ITitleElement> m_defaultValue;

        /// <summary>
        /// Dictionary for unique title element check.
        /// </summary>
        static private Dictionary<TitleElementType, int> m_elementTypeTable;

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TitleElementListParameter()
            : base(LimitType.NoLimit, LimitType.NoLimit, "{0}")
        {
            // Both lists start empty, so SetToDefault and saving work on a new parameter.
            m_defaultValue = new CoreList<ITitleElement>();
            m_value = new CoreList<ITitleElement>();
            m_conversionSupport = ConversionSupport.Unspecified;
        }

        /// <summary>
        ///  Returns a copy of the TitleElementListParameter with a deep copy of its title element list.
        ///  The returned object contains a deep copy of the original's Value, DefaultValue and all of its simple properties. 
        /// </summary>
        /// <param name="source">The original TitleElementListParameter object to copy.</param>
        public TitleElementListParameter(TitleElementListParameter source)
        {

            if (source == null)
            {
                throw (new ArgumentNullException("The source object for the copy constructor is null."));
            }
            if (source.m_defaultValue != null)
            {
                // Cloned so that edits to the copy's lists do not reach the source.
                this.m_defaultValue = source.m_defaultValue.Clone();
            }
            else 
            {
                this.m_defaultValue = null;
            }

            if (source.m_value != null)
            {
                this.m_value = source.m_value.Clone();
            }
            else
            {
                this.m_value = null;
            }

            this.m_conversionSupport = source.m_conversionSupport;
            // CopyFrom runs after the lists are cloned, so the base class copy is applied last.
            this.CopyFrom(source);
          
        }
        #endregion

        #region Overrides from Parameter class

        /// <summary>
        /// Creates a copy of the current TitleElementListParameter with a deep copy of its value and default value.  
        /// </summary>
        /// <returns><see cref="TitleElementListParameter">TitleElementListParameter</see> copy of this instance.</returns>
        protected override IParameter MakeClone()
        {
            return new TitleElementListParameter(this);
        }

        /// <summary>
        /// Creates a copy of this TitleElementListParameter with a deep copy of its value and default value.
        /// </summary>
        /// <returns><see cref="ITitleElementListParameter">ITitleElementListParameter</see> copy of this instance.</returns>
        public new ITitleElementListParameter Clone()
        {
            return MakeClone() as ITitleElementListParameter;
        }

        /// <summary>
        /// Reads the derived class XML serialization of the object from
        /// the current position of the XmlReader.
        /// </summary>
        /// <param name="reader"><see cref="XmlReader">XmlReader</see> opened to the derived 
        ///  class, positioned at the correct XmlElement</param>
        protected override void ReadSubClassXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw(new System.ArgumentNullException("XmlReader is null."));
            }

            // Elements can come in any order; a missing Value or DefaultValue keeps the list made
            // by the constructor.
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element &&
                    reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        case "DefaultValue":
                            m_defaultValue = ReadXmlTitleElmentList(reader.ReadSubtree());
                            break;

                        case "Value":
                            m_value = ReadXmlTitleElmentList(reader.ReadSubtree());
                            break;

                        case "ConversionSupport":
                            m_conversionSupport = (ConversionSupport)Enum.Parse(typeof(ConversionSupport), reader.ReadString());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the title element list.
        /// </summary>
        /// <param name="reader">The XmlReader positioned on the XML element of
        /// the title element list.</param>
        /// <returns>The title element list.</returns>
        private ICoreList<ITitleElement> ReadXmlTitleElmentList(XmlReader reader)
        {
            ICoreList<ITitleElement> elementList = new CoreList<ITitleElement>();
            reader.Read();
            // Stops when the reader reaches an element named Value or DefaultValue, which marks
            // the end of this list's wrapper.
            while (reader.Read() && (reader.LocalName != "Value" && reader.LocalName != "DefaultValue"))
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element &&
                    reader.IsStartElement())
                {
                    if (reader.LocalName == "TitleElement")
                    {
                        // A null entry is added as is when a TitleElement has no ElementType tag.
                        ITitleElement titleElement = ReadXmlTitleElement(reader.ReadSubtree());
                        elementList.Add(titleElement);
                    }
                }
            }
            return elementList;      
        }


        /// <summary>
        /// Reads the title element.
        /// </summary>
        /// <param name="reader"> The XmlReader positioned on the XML element of
        /// the title element.</param>
        /// <returns> The title element.</returns>
        private ITitleElement ReadXmlTitleElement(XmlReader reader)
        {
            string displayNameStr = string.Empty;
            string elementTypeStr = string.Empty;
            TitleElementType elementType = TitleElementType.Unknown;
            string elementSeparator = string.Empty;

            ICoreList<ITitleSubElement> subElementList = new CoreList<ITitleSubElement>();
            TitleElement element = null;

            reader.Read();
     
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element &&
                    reader.IsStartElement())
                {
                    string elementName = reader.LocalName;
                    switch (elementName)
                    {
                        case "DisplayName":
                            displayNameStr = reader.ReadString();
                            break;
                        case "ElementType":
                            elementTypeStr = reader.ReadString();
                            if(elementTypeStr != string.Empty)
                            {
                                elementType = ((TitleElementType)(Enum.Parse(typeof(TitleElementType), elementTypeStr)));
                            }
                            // must created here, the ElementType is read in the above line
                            element = TitleElement.CreateTitleElement(elementType);
                            break;
                        case "Separator":
                            // DisplayName and Separator are read here but never applied to the
                            // created element.
                            elementSeparator = reader.ReadString();
                            break;
                        case "TitleSubElement":
                            ITitleSubElement subElement = ReadXMLSubElement(reader.ReadSubtree());
                            if(subElementList != null)
                                subElementList.Add(subElement);
                            break;
                    }
                }
            }

            if (element != null)
                element.SubElementList = subElementList;

            return element;
        }

        /// <summary>
        /// Reads the title subelement.
        /// </summary>
        /// <param name="reader"> The XmlReader positioned on the XML element of
        /// the title subelement.</param>
        /// <returns>The title subelement.</returns>
        private ITitleSubElement ReadXMLSubElement(XmlReader reader)
        {
            string displayNameStr = string.Empty;
            bool optional = true;
            bool enabled = false;

            ITitleSubElement titleSubElement = null;

            bool typeConverted = false;
            bool optionalSet = false;
            bool enabledSet = false;

            TitleSubElementType type = TitleSubElementType.Unknown;
           
            string titleSubElementStr = string.Empty;

            reader.Read();
    
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element &&
                    reader.IsStartElement())
                {
                    
                    switch (reader.LocalName)
                    {
                        // DisplayName is skipped; the sub-element gets only its type and flags.
                        case "DisplayName":
                            break;
                        case "Optional":
                        optional =XmlConvert.ToBoolean(reader.ReadString().ToLower(System.Globalization.CultureInfo.InvariantCulture));
                            optionalSet = true;
                            break;
                        case "Enabled":
                            enabled = XmlConvert.ToBoolean(reader.ReadString().ToLower(System.Globalization.CultureInfo.InvariantCulture));
                            enabledSet = true;
                            break;
                        case "SubElementType":
                            titleSubElementStr = reader.ReadString();
                            if (titleSubElementStr != string.Empty)
                            {
                                type = ((TitleSubElementType)(Enum.Parse(typeof(TitleSubElementType), titleSubElementStr)));
                                typeConverted = true;
                            }

                            break;
                    }
                }
            }

            // Null is returned unless all three of type, Optional and Enabled were read; that null
            // is still added to the list.
            if (typeConverted && optionalSet && enabledSet)
                titleSubElement = new TitleSubElement(type, optional, enabled);
            return titleSubElement;

        }

        /// <summary>
        ///  Writes the derived type title element list XML serialization of the object to
        /// current position of the XmlWriter.
        /// </summary>
        /// <param name="writer"> The <see cref="XmlWriter">XmlWriter</see> object
        /// used to format the output.</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw(new System.ArgumentNullException("XmlWriter is null."));
            }
            if (m_defaultValue != null)
            {
                // Written in the order DefaultValue then Value; the reader accepts either order. A
                // null list is left out and keeps its constructor value on load.
                WriteTitleElementList(writer, m_defaultValue, "DefaultValue");
            }
            if (m_value != null)
            {
                WriteTitleElementList(writer, m_value, "Value");
            }

        }

        /// <summary>
        ///  Writes the title element list.
        /// </summary>
        /// <param name="writer">The format of the XML output.</param>
        /// <param name="elementList"> The title element list should be written to
        /// the XML output.</param>
        /// <param name="elementTag">The specific element tag for this element, DefaultValue or Value.</param>
        private void WriteTitleElementList(XmlWriter writer, ICoreList<ITitleElement> elementList, string elementTag )
        {
            writer.WriteStartElement(elementTag);
            for (int i = 0; i < elementList.Count; i++)
            {
                WriteXmlTitleElement(writer, elementList[i]);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the title element.
        /// </summary>
        /// <param name="writer">The format of the XML output.</param>
        /// <param name="titleElement"> The title element should be written to
        /// the XML output.</param>
        private void WriteXmlTitleElement(XmlWriter writer, ITitleElement titleElement)
        {
            writer.WriteStartElement("TitleElement");
            writer.WriteElementString("DisplayName", titleElement.DisplayName);
            writer.WriteElementString("ElementType", titleElement.ElementType.ToString());
            writer.WriteElementString("Separator", titleElement.Separator);

            ICoreList<ITitleSubElement> subElementList = titleElement.SubElementList;
            for (int i = 0; i < subElementList.Count; i++)
            {
                writer.WriteStartElement("TitleSubElement");
                writer.WriteElementString("DisplayName", subElementList[i].DisplayName);
                // bool.ToString writes "True"; the reader lowercases before XmlConvert.
                writer.WriteElementString("Optional", subElementList[i].IsOptional.ToString());
                writer.WriteElementString("Enabled", subElementList[i].IsEnabled.ToString());
                writer.WriteElementString("SubElementType", subElementList[i].SubElementType.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        #endregion

        #region Validation

        /// <summary>
        /// Returns the value of the class object in the form of an object type,
        /// which can be cast to the class type.
        /// </summary>
        protected override object ValueObject
        {
            get { return m_value; }
        }

        /// <summary>
        /// Returns the DefaultValue in a object type.
        /// </summary>
        protected override object DefaultValueObject
        {
            get { return m_defaultValue; }
        }

        /// <summary>
        /// Sets the parameter value to the default value.
        /// </summary>
        public override void SetToDefault()
        {   
            if (m_defaultValue == null)
            {
                m_value = null;
                return;
            }

            // The list clone clones its elements, so editing the value never changes the default list.
            ICoreList<ITitleElement> copyFromList = m_defaultValue.Clone();

            // set the m_value to empty before filling it.
            if (m_value == null)
            {
                m_value = new CoreList<ITitleElement>();
            }
            ICoreList<ITitleElement> clearedList = m_value;

            // This clears the list object itself, so any caller holding the list returned by Value
            // sees it emptied.
            clearedList.Clear();

            for (int i = 0; i < copyFromList.Count; i++)
            {
                m_value.Add(copyFromList[i]);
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
        public override bool Validate()
        {
            // Locks the instance during validation; the static count table used below is not
            // locked by the same object across different instances.
            lock (this)
            {
                string errorMessage;
                bool valid = IsValueValid(m_value, out errorMessage);
                if (valid)
                {
                    IsValid = true;
                    m_validationMessage = string.Empty;
                }
                else
                {
                    IsValid = false;
                    m_validationMessage = errorMessage;
                }

                return valid;
            }
        }


        private void InitializeValidationTable()
        {
            // Every title element type needs an entry; the loop below adds the ones not listed.
            m_elementTypeTable = new Dictionary<TitleElementType, int>();
            m_elementTypeTable.Add(TitleElementType.AcquRunTime, 0);
            m_elementTypeTable.Add(TitleElementType.AcquTime, 0);
            m_elementTypeTable.Add(TitleElementType.Basepeak, 0);
            m_elementTypeTable.Add(TitleElementType.CurvePoint, 0);
            m_elementTypeTable.Add(TitleElementType.Device, 0);
            m_elementTypeTable.Add(TitleElementType.FragmentorVoltage, 0);
            m_elementTypeTable.Add(TitleElementType.MassRange, 0);
            m_elementTypeTable.Add(TitleElementType.MSLevel, 0);
            m_elementTypeTable.Add(TitleElementType.MS2PercentCE, 0);
            m_elementTypeTable.Add(TitleElementType.MZPeak, 0);
            m_elementTypeTable.Add(TitleElementType.MZPeakCount, 0);
            m_elementTypeTable.Add(TitleElementType.MZPreCursor, 0);
            m_elementTypeTable.Add(TitleElementType.Polarity, 0);
            m_elementTypeTable.Add(TitleElementType.PrecursorFormula, 0);
            m_elementTypeTable.Add(TitleElementType.PrecursorMass, 0);
            m_elementTypeTable.Add(TitleElementType.SpecType, 0);
            m_elementTypeTable.Add(TitleElementType.TotalIons, 0);
            m_elementTypeTable.Add(TitleElementType.Unknown, 0);
            m_elementTypeTable.Add(TitleElementType.UVChannel, 0);
            m_elementTypeTable.Add(TitleElementType.RetentionTime, 0);
            foreach (TitleElementType elementType in Enum.GetValues(typeof(TitleElementType)))
                m_elementTypeTable[elementType] = 0;
        }

        /// <summary>
        /// This method determines if the given list of title element forms
        /// a valid list.
        /// </summary>
        /// <param name="value">The proposed list.</param>
        /// <returns>True if every title element type except Unknown appears at most once.</returns>
        public virtual bool IsValueValid(ICoreList<Agilent.MassSpectrometry.DataAnalysis.ITitleElement> value)
        {
            string errorMessage;
            return IsValueValid(value, out errorMessage);
        }

        /// <summary>
        /// This method determines if the given list of title element forms
        /// a valid list.
        /// </summary>
        /// <param name="value">The proposed list.</param>
        /// <param name="errorMessage">Error message if any.</param>
        /// <returns>True if every title element type except Unknown appears at most once.</returns>
        private bool IsValueValid(ICoreList<Agilent.MassSpectrometry.DataAnalysis.ITitleElement> value, out string errorMessage)
        {
            errorMessage = string.Empty;
            StringBuilder sb = new StringBuilder();

            // The static table is built once and then swapped for a new zeroed copy on each call
            // instead of being reset in place.
            if (m_elementTypeTable == null)
            {
                InitializeValidationTable();
            }
            else
            {
                ClearValidationTable();
            }

            bool valid = true;
            // Throws if the list holds a null element; a null list is valid.
            for (int i = 0; value != null && i < value.Count; i++)
            {
                TitleElementType elementType = value[i].ElementType;
                m_elementTypeTable[elementType] = m_elementTypeTable[elementType] + 1;
                // Unknown may repeat; any other type seen twice fails, for example two MZPeak
                // entries.
                if (m_elementTypeTable[elementType] > 1 && elementType != TitleElementType.Unknown)
                {
                    sb.AppendFormat("Number of entries for {0} is not unique.", elementType.ToString());
                    errorMessage = sb.ToString();
                    // The validation message is overwritten even when called from the setters
                    // rather than from Validate.
                    m_validationMessage = errorMessage;
                    return false;
                }
            }
            m_validationMessage = string.Empty;
            return valid;
        }


        private void ClearValidationTable()
        {
            Dictionary<TitleElementType, int> tableClone = new Dictionary<TitleElementType, int>();
            foreach (KeyValuePair<TitleElementType, int> element in m_elementTypeTable)
            {
                // Keeps the same keys with their counts set back to zero.
                tableClone.Add(element.Key, 0);
            }
            m_elementTypeTable = tableClone;
        }
        #endregion
        #region ITitleElementListParameter Members

        /// <summary>
        /// Determines if this parameter is equal to the values of another parameter,
        /// including the fields of the base class.
        /// </summary>
        /// <param name="other">The other <see cref="ITitleElementListParameter">ITitleElementListParameter</see> parameter.</param>
        /// <returns>True if they are equal; false if otherwise.</returns>
        public bool Equals(ITitleElementListParameter other)
        {
            // Lists are compared with object.Equals, so the result depends on how the list type
            // overrides it; a null other throws. A null default equals only a null default.
            if ( base.Equals(other as IParameter)
                && ((object)m_value).Equals(other.Value)
                && object.Equals(m_defaultValue, other.DefaultValue) )
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Determines if this parameter is equal to another parameter.
        /// </summary>
        /// <param name="other">The other parameter.</param>
        /// <returns>True if they are equal; false if otherwise.</returns>
        public override bool Equals(IParameter other)
        {
            lock (this)
            {
                // A parameter of any other type becomes null and then reaches other.Value in the
                // Equals above.
                return Equals(other as ITitleElementListParameter);
            }
        }

        /// <summary>
        /// Gets/sets default value.
        /// </summary>
        public ICoreList<ITitleElement> DefaultValue
        {
            get { return m_defaultValue; }
            set
            {
                if (value != null)
                {
                    if (IsValueValid(value))
                        m_defaultValue = value;
                    else
                        throw (new ArgumentException("Invalid value for setting DefaultValue property of TitleElementListParameter."));
                }
                else
                    m_defaultValue = null;
            }
        }

        /// <summary>
        /// Gets/sets value.
        /// </summary>
        public ICoreList<ITitleElement> Value
        {
            get { return m_value; }
            set
            {
                if (value != null)
                {
                    if (IsValueValid(value))
                        m_value = value;
                    else
                        throw (new ArgumentException("Invalid value for setting Value property of TitleElementListParameter.")); 

                }
                else
                    m_value = null;
            }
        }

        #endregion
    }
}
