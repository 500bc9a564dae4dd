using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This class represents an list of ISpeciesDefinitionParameters that can used by DataAnalysis to edit the parameter.
    /// This class is designed to be used in a list of parameters and can be serialized via XML.
    /// </summary>
    [Serializable]
    public class SpeciesDefinitionListParameter : Parameter, ISpeciesDefinitionListParameter
    {
        #region Declarations
        /// <summary>
        ///  Contains the versioning used during serialization.
        /// </summary>
        private readonly int m_version;
        /// <summary>
        /// Holds a list of species definitions that are validated per element. Changes to the value
        /// list raise the parameter's value-change event through OnListChanged.
        /// </summary>
        private ICoreList<ISpeciesDefinition> m_Value;
        private ICoreList<ISpeciesDefinition> m_DefaultValue;
        #endregion

        #region Constructors
        /// <summary>
        /// The default constructor
        /// </summary>
        public SpeciesDefinitionListParameter() : base(LimitType.NoLimit, LimitType.NoLimit, "{0}")
        {
            m_DefaultValue = new CoreList<ISpeciesDefinition>();
            m_Value = new CoreList<ISpeciesDefinition>();
            // Species definitions have no units, so unit conversion is switched off for this type.
            m_conversionSupport = ConversionSupport.NotConvertible;
            // Every path that replaces m_Value must unregister from the old list before the swap
            // and register on the new list after it, or list edits will stop raising ValueChange
            // or will keep reaching a list that is no longer used.
            RegisterForListChange();
        }
        /// <summary>
        /// Constructor that takes two species definition list parameters
        /// </summary>
        /// <param name="initialValue">Provides the initial value for the parameter</param>
        /// <param name="defaultValue">Provides the default value for the parameter</param>
        public SpeciesDefinitionListParameter(ICoreList<ISpeciesDefinition> initialValue, ICoreList<ISpeciesDefinition> defaultValue) : base(LimitType.NoLimit, LimitType.NoLimit, "{0}")
        {
            // Both lists are cloned, so later edits by the caller do not reach this parameter.
            // Throws NullReferenceException if either argument is null.
            m_Value = initialValue.Clone();
            m_DefaultValue = defaultValue.Clone();
            m_conversionSupport = ConversionSupport.NotConvertible;
            RegisterForListChange();
        }
        /// <summary>
        /// The copy constructor for this class
        /// </summary>
        /// <param name="source">An instance of this class to copy</param>
        public SpeciesDefinitionListParameter(SpeciesDefinitionListParameter source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("The source object for the copy constructor is null.");
            }

            // Copy the basic stuff first
            if (source.m_DefaultValue != null)
                this.m_DefaultValue = source.m_DefaultValue.Clone();
            else
                this.m_DefaultValue = null;

            if (source.m_Value != null)
                this.m_Value = source.m_Value.Clone();
            else
                this.m_Value = null;

            // Copied directly here, although the class's CopyFrom does not copy this field.
            m_conversionSupport = source.m_conversionSupport;

            // Then rest of stuff in the base class
            base.CopyFrom(source);
            // Registers after the lists are assigned so that the delegate goes on the new m_Value
            // list.
            RegisterForListChange();
        }
        #endregion Constructors

        #region Copying functions
        /// <summary>
        /// Returns a deep copy of a Parameter object.
        /// </summary>
        /// <returns>A new instance that is a deep copy of the current object</returns>
        protected override IParameter MakeClone()
        {
            return new SpeciesDefinitionListParameter(this);
        }
        #endregion Copying functions

        #region Properties
        /// <summary>
        /// The ICoreList<ISpeciesDefinition> of the value.
        /// </summary>
        /// <value> The value stored in the parameter</value>
        protected override object ValueObject
        {
            get
            {
                return this.m_Value;
            }
        }
        /// <summary>
        /// The ICoreList<ISpeciesDefinition> of the default value.
        /// </summary>
        /// <value> The default value stored in the parameter</value>
        protected override object DefaultValueObject
        {
            get
            {
                return this.m_DefaultValue;
            }
        }
        #endregion Properties

        #region XmlSpecificFunctions
        /// <summary>
        /// A member function to serialize an instance of this class. 
        /// This serializes this Parameter type as defined in the BaseParameter.dtd:
        /// <ul>
        /// <li>The m_DefaultValue should be a list of ISpeciesDefinition values
        /// <li>The m_Value should be a list of ISpeciesDefinition values
        /// </ul>
        /// </summary>
        /// <param name="writer">An instance of an XmlTextWriter serving as the output for generating the XML output</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            // Assert that the writer is not a null reference.
            if (writer == null)
                throw new ArgumentNullException("XmlWriter is null.");

            if (this.m_DefaultValue != null)
            {
                // Like the double list, a null list writes no element, and reading it back leaves
                // the field unchanged.
                WriteSpeciesDefList(writer, m_DefaultValue, "DefaultValue");
            }
            if (this.m_Value != null)
            {
                WriteSpeciesDefList(writer, m_Value, "Value");
            }
        }
        private void WriteSpeciesDefList(XmlWriter writer, ICoreList<ISpeciesDefinition> elementList, string elementTag)
        {
            writer.WriteStartElement(elementTag); // Write the opening tag for this section

            for (int i = 0; i < elementList.Count; i++)
            {
                writer.WriteStartElement("SpeciesDefinition");

                ISpeciesDefinition localSpeciesDef = elementList[i];

                // Uses XmlConvert so the boolean and integer text matches what ReadSpeciesDef
                // parses back.
                writer.WriteElementString("Active", XmlConvert.ToString(localSpeciesDef.Active));
                writer.WriteElementString("BaseCount", XmlConvert.ToString(localSpeciesDef.BaseCount));
                writer.WriteElementString("ElectronCount", XmlConvert.ToString(localSpeciesDef.ElectronCount));
                writer.WriteElementString("ModifierCount", XmlConvert.ToString(localSpeciesDef.ModifierCount));
                // WriteElementString with a null formula writes an empty element, which
                // ReadSpeciesDef reads back as an empty string, not null.
                writer.WriteElementString("ModifierFormula", localSpeciesDef.ModifierFormula);
                writer.WriteElementString("NeutralLoss", localSpeciesDef.NeutralLoss);

                writer.WriteEndElement();
            }

            writer.WriteEndElement(); // Write the close tag for this section
        }
        /// <summary>
        /// A member function to deserialize the Xml. This deserializes this Parameter type as defined in the BaseParameter.dtd:
        /// </summary>
        /// <param name="reader">An instance of an XmlTextReader for use in the deserialization routine.</param>
        protected override void ReadSubClassXml(XmlReader reader)
        {
            //While there's an element at this level, keep reading it!
            if (reader == null)
                throw new ArgumentNullException("XmlReader is null.");

            while (reader.Read()) // (Read() advances to next thing in the element.)
            {
                if (reader.NodeType == XmlNodeType.Element && // listening point to an element?
                    reader.IsStartElement())  // ...and it's the beginning tag
                {
                    // Process individual sub classes
                    switch (reader.LocalName)
                    {
                        case "DefaultValue":
                            // Only the default list is swapped without re-registering, because
                            // change notification is attached to the value list alone.
                            m_DefaultValue = ReadXmlSpeciesDefList(reader.ReadSubtree());
                            break;
                        case "Value":
                            // Unregister internal delegate before modifying, so as not to trigger unnecessary recalculations.
                            UnregisterForListChange();
                            m_Value = ReadXmlSpeciesDefList(reader.ReadSubtree());
                            RegisterForListChange();
                            break;
                    }  // End switch on element
                } // End if this an element that started
            } // End for each element at this level.

        }

        /// <summary>
        /// Collects every SpeciesDefinition element in the subtree. Each element gets its own
        /// subtree reader so its fields cannot spill into the next definition.
        /// </summary>
        private ICoreList<ISpeciesDefinition> ReadXmlSpeciesDefList(XmlReader reader)
        {
            ICoreList<ISpeciesDefinition> returnList = new CoreList<ISpeciesDefinition>();
            // read the stuff and stuff it into the list....

            while (reader.Read()) // (Read() advances to next thing in the element.)
            {
                if (reader.NodeType == XmlNodeType.Element && // listening point to an element?
                    reader.IsStartElement() && // ...and it's the beginning tag
                    reader.LocalName == "SpeciesDefinition") {
                    // we have another species definition, so read it in and stash it!
                    ISpeciesDefinition tempSpeciesDef = ReadSpeciesDef(reader.ReadSubtree());
                    returnList.Add(tempSpeciesDef);
                }     
            }
            return returnList;
        }
        private ISpeciesDefinition ReadSpeciesDef(XmlReader reader)
        {
            // Fields missing from the XML keep the defaults of a new SpeciesDefinition.
            ISpeciesDefinition returnSpeciesDef = new SpeciesDefinition();
            while (reader.Read()) // (Read() advances to next thing in the element.)
            {
                if (reader.NodeType == XmlNodeType.Element && // listening point to an element?
                    reader.IsStartElement()) {// ...and it's the beginning tag
                    // Process individual species definition properties
                    switch (reader.LocalName)
                    {
                        case "Active":
                            returnSpeciesDef.Active = XmlConvert.ToBoolean(reader.ReadString());
                            break;
                        case "BaseCount":
                            returnSpeciesDef.BaseCount = XmlConvert.ToInt32(reader.ReadString());
                            break;
                        case "ElectronCount":
                            returnSpeciesDef.ElectronCount = XmlConvert.ToInt32(reader.ReadString());
                            break;
                        case "ModifierCount":
                            returnSpeciesDef.ModifierCount = XmlConvert.ToInt32(reader.ReadString());
                            break;
                        case "ModifierFormula":
                            returnSpeciesDef.ModifierFormula = reader.ReadString();
                            break;
                        case "NeutralLoss":
                            returnSpeciesDef.NeutralLoss = reader.ReadString();
                            break;
                    }
                }
            }
            return returnSpeciesDef;
        }
        #endregion XmlSpecificFunctions

        #region Member functions
        /// <summary>
        /// Sets the value to the default. This uses a shallow copy to set the values in m_Value.
        /// </summary>
        public override void SetToDefault()
        {
            // Clears in place so the registered change notification stays attached. Clear and each
            // Add may raise ValueChange. A null value gets a new list, registered like any other.
            // The defaults are read from a copy, since the value may be the default list itself.
            if (m_Value == null)
            {
                m_Value = new CoreList<ISpeciesDefinition>();
                RegisterForListChange();
            }
            ICoreList<ISpeciesDefinition> defaultValue = m_DefaultValue.Clone();
            m_Value.Clear();
            // we need to create new copys, since they're cloneable within the list, we must do this to prevent
            // the internal states from sharing the same memory. This ensures that if the user changes the value of this parameter
            // the default isn't changed.
            for (int i = 0; i < defaultValue.Count; i++)
            {
                // The species definitions are reference objects, so each one was cloned by the copy above. Otherwise
                // editing a current entry would change the default entry as well.
                m_Value.Add(defaultValue[i]);
            }
        }

        /// <summary>
        /// Validates the parameter.  This does validity checks that do not 
        /// need any outside data.  Sets IsValid to true if validation passes.
        /// </summary>
        /// <returns>True if parameter is valid, false if not</returns>
        public override bool Validate()
        {
            lock (this)
            {
                string dummyString;
                bool valid = IsValueValid(m_Value, out dummyString);
                if (valid)
                {
                    IsValid = true;
                    m_validationMessage = string.Empty;
                }
                else
                {
                    IsValid = false;
                    m_validationMessage = dummyString;
                }
                return valid;
            }
        }
        /// <summary>
        /// Copy from the source. This unregisters the delegate internally, so that we don't get extranous recalculations.
        /// </summary>
        /// <param name="source">The source of the copy</param>
        public override void CopyFrom(IParameter source)
        {
            lock (this)
            {
                SpeciesDefinitionListParameter tempSource = source as SpeciesDefinitionListParameter;
                if (tempSource == null)
                {
                    throw new ArgumentException("Source parameter was not of type SpeciesDefinitionListParameter");
                }

                // Copy the basic stuff first
                // unregister for changes since this clone will create new values anyways.
                UnregisterForListChange();
                if (tempSource.m_Value != null)
                    m_Value = tempSource.m_Value.Clone();
                else
                    m_Value = null;
                RegisterForListChange();

                if (tempSource.m_DefaultValue != null)
                    m_DefaultValue = tempSource.m_DefaultValue.Clone();
                else
                    m_DefaultValue = null;

                // Now copy the stuff in the base class
                base.CopyFrom(source);

            }
        }

        #endregion Member functions

        #region Interface Specific parameters
        /// <summary> Holds the default value for this instance of the SpeciesDefinitionListParameter class.</summary>
        public ICoreList<ISpeciesDefinition> DefaultValue
        {
            get
            {
                return m_DefaultValue;
            }
            set
            {
                if (value != null)
                {
                    // Validation calls IsValid on every element, so a null entry throws
                    // NullReferenceException instead of being rejected. An empty list passes.
                    if (IsValueValid(value))
                    {
                        m_DefaultValue = value;
                    }
                    else
                    {
                        throw new ArgumentException("Invalid value for setting DefaultValue property of SpeciesDefinitionListParameter.");
                    }
                }
                else
                    m_DefaultValue = null;
            }
        }

        /// <summary> Holds the current value for this instance of the SpeciesDefinitionListParameter class.</summary>
        public ICoreList<ISpeciesDefinition> Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                if (value != null)
                {
                    if (IsValueValid(value))
                    {
                        // Unregister before listening, so as to avoid unnecessary recalculations.
                        UnregisterForListChange();
                        // Stores the caller's list by reference. Later edits to it are not
                        // validated, but they do raise ValueChange through the registration.
                        this.m_Value = value;
                        RegisterForListChange();
                        RaiseValueChangeEvent();
                    }
                    else
                    {
                        throw new ArgumentException("Invalid value for setting Value property of SpeciesDefinitionListParameter.");
                    }
                }
                else
                {
                    // Unregistering has to happen before the reference is lost, or there would be
                    // no way left to detach from the old list. Registering on null does nothing.
                    UnregisterForListChange();
                    this.m_Value = null;
                    RegisterForListChange();
                }
            }
        }

        /// <summary>
        /// A member function to provide a determination of equality. 
        /// This IS NOT a reference compare but a logical compare based on the values in the object.
        /// </summary>
        /// <param name="other">The object to compare against</param>
        /// <returns>True if the objects are logically 'equal', false if not.</returns>
        public bool Equals(ISpeciesDefinitionListParameter other)
        {
            // This check passes a possibly null other into base.Equals before dereferencing it.
            // The lists are compared with ICoreList Equals and throw if the local value is null; a
            // null default equals only a null default.
            if (base.Equals(other) &&
                this.m_Value.Equals(other.Value) &&
                object.Equals(this.m_DefaultValue, other.DefaultValue))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A member function to provide a determination of equality. 
        /// This IS NOT a reference compare but a logical compare based on the values in the object.
        /// </summary>
        /// <param name="other">The object to compare against</param>
        /// <returns>True if the objects are logically 'equal', false if not.</returns>
        public override bool Equals(IParameter other)
        {
            lock (this)
            {
                return Equals(other as ISpeciesDefinitionListParameter);
            }
        }

        /// <summary>
        /// A member function to provide a deep copy. 
        /// </summary>
        /// <returns>An instance of SpeciesDefinitionListParameter that is a deep copy</returns>
        public new ISpeciesDefinitionListParameter Clone()
        {
            return MakeClone() as ISpeciesDefinitionListParameter;
        }
        /// <summary>
        /// A member function to provide a determination of equality of values.
        /// This IS NOT a reference compare but a logical compare based on the values in the parameter.
        /// </summary>
        /// <param name="other">The parameter to compare against</param>
        /// <returns>True if the value parameters are logically 'equal', false if not.</returns>
        public bool ValueEquals(IParameter other)
        {
            if (other != null)
            {
                ISpeciesDefinitionListParameter temp = other as ISpeciesDefinitionListParameter;
                if (temp != null)
                {
                    // Compares only the current value list, ignoring the default list and base
                    // state.
                    return this.m_Value.Equals(temp.Value);
                }
            }
            return false;
        }

        /// <summary>
        /// Checks to see if the value is valid
        /// </summary>
        /// <param name="value">Proposed value being checked for validity.</param>
        /// <returns>True if value is valid</returns>
        public bool IsValueValid(ICoreList<ISpeciesDefinition> value)
        {
            string dummyString;
            return IsValueValid(value, out dummyString);
        }
        /// <summary>
        /// Stops at the first invalid definition and reports its zero-based index. For example,
        /// index 2 is the third entry.
        /// </summary>
        private bool IsValueValid(ICoreList<ISpeciesDefinition> value, out string errorMessage)
        {
            errorMessage = string.Empty;

            StringBuilder tempString = new StringBuilder();
            bool validDouble = true;

            for (int i = 0; value != null && i < value.Count; i++)
            {
                if (!(value[i].IsValid()))
                {
                    tempString.AppendFormat(Resources.SpeciesDefinitionParameter_InvalidMessage, i.ToString(CultureInfo.CurrentUICulture));
                    errorMessage = tempString.ToString();
                    m_validationMessage = errorMessage;
                    return false;
                }

            }  // End for loop.
            m_validationMessage = string.Empty;
            return validDouble;
        }

        private void RegisterForListChange()
        {
            // if m_Value is a list, register to find out when it changes
            IChangeNotify changeNotify = this.m_Value as IChangeNotify;
            if (changeNotify != null)
            {
                changeNotify.AddDelegate(OnListChanged);
            }
        }

        private void UnregisterForListChange()
        {
            // if m_Value is a list, unregister our delegate
            IChangeNotify changeNotify = this.m_Value as IChangeNotify;
            if (changeNotify != null)
            {
                changeNotify.RemoveDelegate(OnListChanged);
            }
        }
        /// <summary>
        /// Raises the value change event when the value list changes.
        /// </summary>
        private void OnListChanged()
        {
            RaiseValueChangeEvent();
        }
        #endregion
    }  // End class SpeciesDefinitionListParameter
} // End namespace
