using System;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A Parameter bearing a strings collection
    /// </summary>
    [Serializable]
    public class StringCollectionParameter :
      Parameter, IStringCollectionParameter
    {
        #region data
        readonly private int m_version;
        private ICoreList<String> m_value;
        private ICoreList<String> m_defaultValue;
        #endregion data

        #region construction

        /// <summary>
        /// Empty collections are created for the value and default value
        /// </summary>
        public StringCollectionParameter()
          :
          base(LimitType.None, LimitType.None, "{0}")
        {
            // Both lists start empty, so Count, ToString and the XML writer never meet a null list
            // on a freshly built parameter.
            m_value = new CoreList<String>();
            m_defaultValue = new CoreList<String>();
            // Subscribes to the value list so edits made inside the list raise the same change
            // event as assigning a new list.
            RegisterForListChange();
        }

        /// <summary>
        /// Collections are created for the value and default value.
        /// But the default value is empty while the value comes from the provided initial value.
        /// </summary>
        /// <param name="initialValue">Provides initial Value, default value remains empty.</param>
        public StringCollectionParameter(ICoreList<String> initialValue)
          :
          base(LimitType.None, LimitType.None, "{0}")
        {
            // The caller's list is kept as it is, not copied, so later edits the caller makes to
            // it show up in this parameter and raise change events through the subscription below.
            m_value = initialValue;
            m_defaultValue = new CoreList<String>();
            RegisterForListChange();
        }

        /// <summary>
        /// For copy constructors
        /// </summary>
        /// <param name="source">Parameter used to fill in new property values for new object.</param>
        public StringCollectionParameter(StringCollectionParameter source)
        {
            // CopyFrom throws ArgumentException when the source is not an
            // IStringCollectionParameter, so a null source fails here instead of giving an empty
            // parameter.
            CopyFrom(source);
        }
        #endregion construction

        #region Parameter override methods

        /// <summary>
        /// String representation of the parameter, override.
        /// </summary>
        /// <returns>[number] of entries in the collection.</returns>
        public override String ToString()
        {
            StringBuilder sbResult = new StringBuilder();
            sbResult.AppendFormat("StringCollection[{0}]", m_value.Count);
            return sbResult.ToString();
        }

        /// <summary>
        /// Clone method for the StringCollectionParameter.
        /// </summary>
        /// <returns>A new string collection</returns>
        protected override IParameter MakeClone()
        {
            return new StringCollectionParameter(this);
        }
        /// <summary>
        /// Parameter has no limits, so always succeeds
        /// </summary>
        /// <returns>Always valid.</returns>
        public override bool Validate()
        {
            IsValid = true;
            m_validationMessage = String.Empty;
            return true;
        }

        /// <summary>
        /// Limits for the parameter. 
        /// </summary>
        /// <param name="withType">Whether limit should include only the type name or should include a description of the string collection type.</param>
        /// <returns>A limit description.</returns>
        public override string LimitString(bool withType)
        {
            // the limit is independent of the value, so ignore withType
            return "any string";
        }

        /// <summary>
        /// The Equals method for Parameters
        /// </summary>
        /// <param name="other">The parameter tested for equivalence</param>
        /// <returns>The Equals method for StringCollection parameters</returns>
        public override bool Equals(IParameter other)
        {
            // Locks on this instance, so it cannot interleave with a CopyFrom on the same object.
            lock (this)
            {
                return this.Equals(other as IStringCollectionParameter);
            }
        }

        /// <summary>
        /// Copy from method
        /// </summary>
        /// <param name="source">Parameter from which to copy fields.</param>
        public override void CopyFrom(IParameter source)
        {
            lock (this)
            {
                IStringCollectionParameter castSource = source as IStringCollectionParameter;

                // If 'castSource' is a null reference, the as operation failed and therefore
                // 'source' IParameter is not an IStringCollectionParameter object. 

                if (castSource == null)
                {
                    throw new ArgumentException("Source parameter was not of type IStringCollectionParameter");
                }

                // While we copy from the items in the collection we're taking independent copies.
                UnregisterForListChange();
                // Cloning gives this parameter its own lists, so later edits to the source's lists
                // do not reach this one.
                m_value = castSource.Value.Clone();
                RegisterForListChange();
                m_defaultValue = castSource.DefaultValue.Clone();

                // The base copy runs last, after both lists have been replaced; if the source type
                // is wrong the exception above leaves this object unchanged.
                base.CopyFrom(source);
            }
        }

        /// <summary>
        /// Write method for the Parameter
        /// </summary>
        /// <param name="writer">The XmlWriter</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            writer.WriteStartElement("Default");
            
            for (int i = 0; i < m_defaultValue.Count; ++i) //DefaultValue
            {
                // Empty strings are dropped on write, so a list of "a", "", "b" reads back as "a",
                // "b" and Count goes from 3 to 2.
                if (m_defaultValue[i].Length != 0)
                {
                    // Write the string form
                    writer.WriteElementString("String", m_defaultValue[i]);
                }
            }
            
            writer.WriteEndElement();
            writer.WriteStartElement("Value");

            for (int i = 0; i < m_value.Count; ++i) //Value
            {
                if (m_value[i].Length != 0)
                {
                    // Write the string form
                    writer.WriteElementString("String", m_value[i]);
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Sub class info reader method for the Parameter class
        /// </summary>
        /// <param name="reader">The XmlReader</param>
        protected override void ReadSubClassXml(XmlReader reader)
        {
            // Reads to the end of the stream given to it and handles Value and Default in
            // whichever order they occur; unknown elements are skipped.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        case "Value":
                            {
                                // Unsubscribe before replacing and subscribe again afterwards so
                                // change notifications follow the newly read list.
                                UnregisterForListChange();
                                m_value = getCollection(reader, "Value");
                                RegisterForListChange();
                            }
                            break;

                        case "Default":
                            {
                                m_defaultValue = getCollection(reader, "Default");
                            }
                            break;

                        default:
                            {
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Utility that parses and collection into a string collection
        /// </summary>
        /// <param name="reader">The reader</param>
        /// <param name="NodeType">Type of node to recoganize</param>
        /// <returns>A collection created from strings in the file</returns>
        private ICoreList<String> getCollection(XmlReader reader, string NodeType)
        {
            ICoreList<String> Col = new CoreList<String>();

            // A self-closing <Value/> or <Default/> has no children and no end tag, so it returns
            // an empty list at once.
            if (reader.IsEmptyElement)
            {
                return Col;
            }

            // Uses do-while because the reader is still on the start tag of the container; the
            // loop stops at the matching end tag, which has the same local name.
            do
            {
                if (reader.NodeType == XmlNodeType.Element
                    && reader.IsStartElement()
                    && reader.LocalName == "String")
                {
                    // ReadString moves the reader to the String end tag, so the Read in the loop
                    // condition then goes on to the next sibling.
                    string readString = reader.ReadString();
                    Col.Add(readString);
                }

            } while (reader.Read() && reader.LocalName != NodeType);

            return Col;
        }

        /// <summary>
        /// Gets the value of this parameter.
        /// </summary>
        /// <value>The value.</value>
        protected override object ValueObject
        {
            get
            {
                return m_value;
            }
        }

        /// <summary>
        /// Gets the default value of this parameter.
        /// </summary>
        /// <value>The default value.</value>
        protected override object DefaultValueObject
        {
            get
            {
                return m_defaultValue;
            }
        }

        /// <summary>
        /// Set the parameter to its default value.
        /// </summary>
        public override void SetToDefault()
        {
            // The default is cloned so later edits to the value do not change the default. The new
            // list is subscribed to change notifications, as in the Value setter.
            UnregisterForListChange();
            m_value = m_defaultValue.Clone();
            RegisterForListChange();
            RaiseValueChangeEvent();
        }
        #endregion Parameter override methods

        #region properties

        /// <summary>
        /// Gets or Sets the parameter value
        /// </summary>
        public ICoreList<System.String> Value
        {
            get { return this.m_value; }
            set
            {
                // The order matters: unsubscribe from the old list, swap, subscribe to the new
                // one, and only then tell listeners about the change.
                UnregisterForListChange();
                this.m_value = value;
                RegisterForListChange();
                RaiseValueChangeEvent();
            }
        }

        /// <summary>
        /// Gets or Sets the default value
        /// </summary>
        public ICoreList<System.String> DefaultValue
        {
            get { return this.m_defaultValue; }
            // The default value is not subscribed, so changes to it raise no change event.
            set { this.m_defaultValue = value; }
        }
        #endregion properties

        #region Functions

        /// <summary>
        /// Implements the Equals method of ICloneable
        /// </summary>
        /// <param name="other">The IStringParameter other being compared to this one.</param>
        /// <returns>Result of the comparison.</returns>
        public bool Equals(IStringCollectionParameter other)
        {
            if ((Object)other == null)
            {
                return false;
            }

            // Compares lists using ICoreList.Equals, then the default, then the base fields; the
            // first difference found returns false.
            if (!this.m_value.Equals(other.Value))
            {
                return false;
            }

            if (!this.m_defaultValue.Equals(other.DefaultValue))
            {
                return false;
            }

            if (!base.Equals(other))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Generates a clone of this object. Identical copy unless contained by another object.
        /// </summary>
        /// <returns>Cloned StringCollectionParameter.</returns>
        public new IStringCollectionParameter Clone()
        {
            return MakeClone() as IStringCollectionParameter;
        }
        #endregion Functions

        #region Non-property private methods

        /// <summary>
        /// Handle notifications received when the collection changes.
        /// </summary>
        private void OnListChanged()
        {
            // Let the event aggregator know that just as if the value had been changed.
            RaiseValueChangeEvent();
        }

        /// <summary>
        /// Register with the collection to receive notifications when needed.
        /// </summary>
        private void RegisterForListChange()
        {
            // Lists that do not implement IChangeNotify are accepted, but edits inside them raise
            // no change event.
            if (m_value is IChangeNotify notifier)
            {
                notifier.AddDelegate(OnListChanged);
            }
        }

        /// <summary>
        /// Unregister from the collection.
        /// </summary>
        private void UnregisterForListChange()
        {
            if (m_value is IChangeNotify notifier)
            {
                notifier.RemoveDelegate(OnListChanged);
            }
        }
        #endregion Non-property private methods
    } // Eof StringCollectionParameter Class
} // Eof ns
