using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    ///  This class is used to store the bload filename and their auto show option.
    ///  This class is done to move all the data to compound store.
    /// </summary>
    [Serializable]
    public class BatchExtractorFileFilter : Parameter, IBatchExtractorFileFilter
    {
        /// <summary>
        ///  Represents the version of this class.
        /// </summary>
        private readonly int m_version;

        /// <summary>
        /// For storing the extraction filter value
        /// </summary>
        private ICoreList<IBatchExtractorFileSelect> m_value;

        /// <summary>
        /// for storing the extraction filter datad fault value.
        /// </summary>
        private ICoreList<IBatchExtractorFileSelect> m_defaultValue;

        /// <summary>
        /// Constructor that does not take any parameter and will create a filter.
        /// </summary>
        public BatchExtractorFileFilter()
            : base(LimitType.NoLimit, LimitType.NoLimit, "{0}")
        {
            // Both lists start empty, not null. SetToDefault and IsValueValid also handle null
            // lists.
            m_value = new CoreList<IBatchExtractorFileSelect>();
            m_defaultValue = new CoreList<IBatchExtractorFileSelect>();

            m_conversionSupport = ConversionSupport.NoConversion;
            // The listener is attached to m_value. Every place that replaces m_value detaches it
            // first and reattaches it afterwards, so the old list stops raising events and the new
            // one starts.
            RegisterForListChange();
        }

        /// <summary>
        /// Constructor for providing the filter data.
        /// </summary>
        /// <param name="initialValue">To initialize the filter with initial value.</param>
        /// <param name="defaultValue">To store the default value for this filter.</param>
        public BatchExtractorFileFilter(ICoreList<IBatchExtractorFileSelect> initialValue, ICoreList<IBatchExtractorFileSelect> defaultValue)
            : base(LimitType.NoLimit, LimitType.NoLimit, "{0}")
        {
            // The given lists are cloned, so later changes to the caller's lists do not affect
            // this parameter. A null argument throws here.
            m_value = initialValue.Clone();
            m_defaultValue = defaultValue.Clone();

            m_conversionSupport = ConversionSupport.NoConversion;
            RegisterForListChange();
        }

        /// <summary>
        /// Copy constructor mainly used for cloning the object.
        /// </summary>
        /// <param name="source">The paraemtericinstance value for clone the object.</param>
        public BatchExtractorFileFilter(BatchExtractorFileFilter source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            // The lists are cloned, so the copy and the source do not share list instances.
            if (source.m_defaultValue != null)
            {
                m_defaultValue = source.m_defaultValue.Clone();
            }
            else
            {
                m_defaultValue = null;
            }

            if (source.m_value != null)
            {
                m_value = source.m_value.Clone();
            }
            else
            {
                m_value = null;
            }

            m_conversionSupport = source.m_conversionSupport;
            base.CopyFrom(source);
            RegisterForListChange();
        }

        /// <summary>
        /// The protected virtual function that is used for making the new and updated object created.
        /// </summary>
        /// <returns>The IParameter interface object newly created.</returns>
        protected override IParameter MakeClone()
        {
            return new BatchExtractorFileFilter(this);
        }

        /// <summary>
        /// Virtual protected property that returns the internal filter value.
        /// </summary>
        protected override object ValueObject
        {
            get
            {
                return m_value;
            }
        }

        /// <summary>
        /// Gets Virtual protected property that returns the default filter value.
        /// </summary>
        protected override object DefaultValueObject
        {
            get
            {
                return m_defaultValue;
            }
        }

        /// <summary>
        /// The protected method that writes the filter properties to xml file.
        /// </summary>
        /// <param name="writer">The writer object that is used to write the values.</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("XmlWriter is null.");
            }

            // A null list writes no element at all. On reading, a missing element leaves that
            // field as it was.
            if (m_defaultValue != null)
            {
                WriteBatchExtList(writer, m_defaultValue, "DefaultValue");
            }

            if (m_value != null)
            {
                WriteBatchExtList(writer, m_value, "Value");
            }
        }

        /// <summary>
        /// The private method that writes a list of file selections to xml file.
        /// </summary>
        /// <param name="writer">The writer object that is used to write the values.</param>
        private void WriteBatchExtList(XmlWriter writer, ICoreList<IBatchExtractorFileSelect> elementList, string elementTag)
        {
            // Each entry is written as <BatchExtractorFileSelect> with FileName and AutoShow
            // children. SampleGroups are not written, so they are lost after a save and reload.
            writer.WriteStartElement(elementTag);

            for (int nIndx = 0; nIndx < elementList.Count; nIndx++)
            {
                writer.WriteStartElement("BatchExtractorFileSelect");
                IBatchExtractorFileSelect val = elementList[nIndx];

                writer.WriteElementString("FileName", val.FileName);
                writer.WriteElementString("AutoShow", XmlConvert.ToString(val.AutoShow));

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// protected method that reads the xml file and will build the underlying structure.
        /// </summary>
        /// <param name="reader">The XmlReader object that is used for reading the xml file.</param>
        protected override void ReadSubClassXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("XmlReader is null.");
            }

            // The whole remaining input is scanned. DefaultValue and Value are recognised wherever
            // they appear, and other elements are ignored.
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element) &&
                     (reader.IsStartElement() == true))
                {
                    switch (reader.LocalName)
                    {
                        case "DefaultValue":
                            m_defaultValue = ReadBatchExtractorInfo(reader.ReadSubtree());
                            break;
                        case "Value":
                            // Replacing m_value without detaching first would leave the old list
                            // still raising change events for this parameter.
                            UnregisterForListChange();
                            m_value = ReadBatchExtractorInfo(reader.ReadSubtree());
                            RegisterForListChange();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// This protected method will read and update the batch extractor information.
        /// </summary>
        /// <param name="reader">The XmlReader object that is used for reading the xml file.</param>
        /// <returns>The batch extractor.</returns>
        protected ICoreList<IBatchExtractorFileSelect> ReadBatchExtractorInfo(XmlReader reader)
        {
            ICoreList<IBatchExtractorFileSelect> obj = new CoreList<IBatchExtractorFileSelect>();

            // The reader is a subtree reader, so this loop stops at the end of the enclosing
            // element. An element with no entries gives an empty list, never null.
            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element)
                    && (reader.IsStartElement() == true)
                    && (reader.LocalName == "BatchExtractorFileSelect"))
                {
                    IBatchExtractorFileSelect readFrom = ReadBatchExtFile(reader.ReadSubtree());

                    obj.Add(readFrom);
                }
            }
            return obj;
        }

        /// <summary>
        /// Private Method to read the batch extractor file.
        /// </summary>
        /// <param name="reader">The xml reader object.</param>
        /// <returns>The updated batch extractor file select value.</returns>
        private IBatchExtractorFileSelect ReadBatchExtFile(XmlReader reader)
        {
            // Missing child elements keep the constructor defaults: an empty file name and
            // AutoShow false.
            IBatchExtractorFileSelect val = new BatchExtractorFileSelect();

            while (reader.Read())
            {
                if ((reader.NodeType == XmlNodeType.Element) &&
                    (reader.IsStartElement() == true))
                {
                    switch (reader.LocalName)
                    {
                        case "FileName":
                            val.FileName = reader.ReadString();
                            break;
                        case "AutoShow":
                            // The text is lowercased before parsing because XmlConvert accepts
                            // only lowercase "true"/"false" (or 1/0). Any other text throws.
                            val.AutoShow = XmlConvert.ToBoolean(reader.ReadString().ToLower());
                            break;
                    }
                }
            }

            return val;
        }

        /// <summary>
        /// Method for setting it to default values.
        /// </summary>
        public override void SetToDefault()
        {
            // clearing the value.
            ICoreList<IBatchExtractorFileSelect> val = m_value;
            if (val == null)
            {
                m_value = val = new CoreList<IBatchExtractorFileSelect>();
                RegisterForListChange();
            }
            val.Clear();

            // updating the list with the default value.
            ICoreList<IBatchExtractorFileSelect> defVal = m_defaultValue;
            for (int nIndx = 0; defVal != null && nIndx < defVal.Count; nIndx++)
            {
                m_value.Add(defVal[nIndx].Clone());
            }
        }

        /// <summary>
        /// Method to Validate the value.
        /// </summary>
        /// <returns>The value to check to validate it.</returns>
        public override bool Validate()
        {
            // IsValueValid also writes m_validationMessage. Under the lock, both it and IsValid
            // are brought into line with the result.
            lock (this)
            {
                string msg;
                bool val = IsValueValid(m_value, out msg);
                if (val == true)
                {
                    IsValid = true;
                    m_validationMessage = string.Empty;
                }
                else
                {
                    IsValid = false;
                    m_validationMessage = msg;
                }

                return val;
            }
        }

        /// <summary>
        /// used to perform the deep copy of an IParameter interface variable.
        /// </summary>
        /// <param name="source">The IParameter interface object.</param>
        public override void CopyFrom(IParameter source)
        {
            lock (this)
            {
                BatchExtractorFileFilter src = source as BatchExtractorFileFilter;
                if (src == null)
                {
                    throw new ArgumentException("Source parameter was not of type BatchExtractorFileFilter");
                }

                // Only m_value carries the listener, so only its replacement is wrapped by
                // Unregister and Register. When the source value is null, Register does nothing
                // and no listener is attached.
                UnregisterForListChange();

                if (src.m_value != null)
                {
                    m_value = (src.m_value).Clone();
                }
                else
                {
                    m_value = null;
                }

                RegisterForListChange();

                if (src.m_defaultValue != null)
                {
                    m_defaultValue = (src.m_defaultValue).Clone();
                }
                else
                {
                    m_defaultValue = null;
                }

                // copy the generic items
                base.CopyFrom(source);
            }
        }

        /// <summary>
        /// The virtual property for setting and fetching the default filter.
        /// </summary>
        public ICoreList<IBatchExtractorFileSelect> DefaultValue
        {
            get
            {
                return m_defaultValue;
            }

            // The list is stored as given, not cloned, so the caller and this parameter share it.
            // Null is accepted and stored as null.
            set
            {
                if (value != null)
                {
                    if (IsValueValid(value))
                    {
                        m_defaultValue = value;
                        return;
                    }
                    else
                    {
                        throw new ArgumentException("Invalid value for setting DefaultValue property of BatchExtractorFileFilter.");
                    }
                }

                m_defaultValue = null;
            }
        }

        /// <summary>
        /// Gets the virtual property for setting and fetching the filter value
        /// </summary>
        public ICoreList<IBatchExtractorFileSelect> Value
        {
            get
            {
                return m_value;
            }

            // Unlike DefaultValue, a valid new value raises a value-change event. Setting null
            // does not raise one.
            set
            {
                if (value != null)
                {
                    if (IsValueValid(value))
                    {
                        UnregisterForListChange();
                        m_value = value;
                        RegisterForListChange();
                        RaiseValueChangeEvent();
                        return;
                    }
                    else
                    {
                        throw new ArgumentException("Invalid value for setting Value property of BatchExtractorFileFilter.");
                    }
                }

                UnregisterForListChange();
                m_value = null;
                RegisterForListChange();
            }
        }

        /// <summary>
        /// This method checks if the current object is equal to the input object.
        /// </summary>
        /// <param name="other">An object to compare.</param>
        /// <returns>true if the objects are equal; otherwise false.</returns>
        public bool Equals(IBatchExtractorFileFilter other)
        {
            // Lists are compared with their own Equals. Null lists are equal only to null lists.
            if ((base.Equals(other)) && (object.Equals(m_value, other.Value)) && (object.Equals(m_defaultValue, other.DefaultValue)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This method checks if the current object is equal to the input object.
        /// </summary>
        /// <param name="other">An object to compare.</param>
        /// <returns>true if the objects are equal; otherwise false.</returns>
        public override bool Equals(IParameter other)
        {
            lock (this)
            {
                return Equals(other as IBatchExtractorFileFilter);
            }
        }

        /// <summary>
        /// used to perform the deep copy of an IParameter interface variable.
        /// </summary>
        /// <returns> A deep copy of current instance.</returns>
        public IBatchExtractorFileFilter Clone()
        {
            return MakeClone() as IBatchExtractorFileFilter;
        }

        /// <summary>
        /// Method to check if the value is valid or not.
        /// </summary>
        /// <param name="value">The input value list is to be validated.</param>
        /// <returns>True if the value is valid otherwise false.</returns>
        public bool IsValueValid(ICoreList<IBatchExtractorFileSelect> value)
        {
            string msg;
            return IsValueValid(value, out msg);
        }

        /// <summary>
        /// Method to check if the given value is valid or not.
        /// </summary>
        /// <param name="value">The input value list to be validated.</param>
        /// <param name="errorMessage">This an output of a string for error message for validating the value.</param>
        /// <returns>True if the value is valid otherwise false.</returns>
        private bool IsValueValid(ICoreList<IBatchExtractorFileSelect> value, out string errorMessage)
        {
            errorMessage = string.Empty;
            StringBuilder strBuild = new StringBuilder();
            bool ret = true;
            for (int nIndx = 0; value != null && nIndx < value.Count; nIndx++)
            {
                if (value[nIndx].FileName == null)
                {
                    strBuild.AppendFormat("File cannot be emty", nIndx.ToString(CultureInfo.CurrentUICulture));

                    errorMessage = strBuild.ToString();
                    m_validationMessage = errorMessage;
                    return false;
                }
            }

            m_validationMessage = string.Empty;
            return ret;
        }

        /// <summary>
        /// Registers as a listener of the value list structure in the extraction filter setting dialog.
        /// </summary>
        private void RegisterForListChange()
        {
            // Subscribing and unsubscribing both create a new delegate over the same method.
            // Removal relies on delegate equality for the same target and method, so the two calls
            // have to stay paired.
            ICoreList<IBatchExtractorFileSelect> extList = m_value as ICoreList<IBatchExtractorFileSelect>;
            if (extList != null)
            {
                extList.AddDelegate(new ChangeNotifyDelegate(OnListChanged));
            }
        }

        /// <summary>
        /// Unregisters as a listener of the value in the extraction filter setting dialog.
        /// </summary>
        private void UnregisterForListChange()
        {
            ICoreList<IBatchExtractorFileSelect> extList = m_value as ICoreList<IBatchExtractorFileSelect>;
            if (extList != null)
            {
                extList.RemoveDelegate(new ChangeNotifyDelegate(OnListChanged));
            }
        }

        /// <summary>
        /// This method handles and raise the onchanged event when any modification happens.
        /// </summary>
        private void OnListChanged()
        {
            RaiseValueChangeEvent();
        }
    }
}
