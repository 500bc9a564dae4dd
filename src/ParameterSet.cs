using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding other parameters under their usage keys, in the order they were added.
    /// It is written as a ParameterSet element naming its class, so CreateParameterSet can make the
    /// same set again and read its parameters back.
    /// </summary>
    [Serializable]
    public abstract class ParameterSet : Parameter, IParameterSet, IConvertibleValueContainer
    {
        private Dictionary<string, IParameter> m_parameters;
        private List<IParameter> m_order;

        /// <summary>Raised by FireParameterChangedEvent.</summary>
        [field: NonSerialized]
        public event ParameterChangedEventHandler ParameterChangedEvent;

        /// <summary>
        /// Creates an empty parameter set.
        /// </summary>
        protected ParameterSet()
        {
            m_parameters = new Dictionary<string, IParameter>();
            m_order = new List<IParameter>();
        }

        /// <summary>
        /// Creates a set holding copies of the source's parameters, through VCopyFrom.
        /// </summary>
        protected ParameterSet(IParameterSet source)
            : this()
        {
            VCopyFrom(source, false);
        }

        #region Parameters

        /// <summary>Number of parameters held.</summary>
        public int Count
        {
            get { return m_order.Count; }
        }

        /// <summary>The parameter under the key, through VGetParameter (which may create it), or null.</summary>
        public IParameter this[string parameterUsageKey]
        {
            get { return VGetParameter(parameterUsageKey); }
        }

        /// <summary>Returns the parameter stored under the key, or null when there is none.</summary>
        public IParameter GetParameter(string key)
        {
            IParameter parameter;
            m_parameters.TryGetValue(key, out parameter);
            return parameter;
        }

        /// <summary>
        /// Looks a parameter up; subclasses create parameters missing from older sets here.
        /// </summary>
        protected virtual IParameter VGetParameter(string key)
        {
            return GetParameter(key);
        }

        /// <summary>Stores a copy of the parameter under the key, replacing any held one.</summary>
        public void SetParameter(string key, IParameter parameter)
        {
            Store(key, parameter.Clone());
        }

        /// <summary>Stores the parameter itself under the key, replacing any held one.</summary>
        protected void AddParameter(string key, IParameter parameter)
        {
            Store(key, parameter);
        }

        private void Store(string key, IParameter parameter)
        {
            parameter.UsageKey = key;
            IParameter old;
            if (m_parameters.TryGetValue(key, out old))
            {
                m_order[m_order.FindIndex(p => ReferenceEquals(p, old))] = parameter;
            }
            else
            {
                m_order.Add(parameter);
            }
            m_parameters[key] = parameter;
        }

        /// <summary>Whether a parameter is stored under the key.</summary>
        public bool ContainsKey(string key)
        {
            return m_parameters.ContainsKey(key);
        }

        /// <summary>Removes the parameter stored under the key.</summary>
        public void RemoveParameter(string key)
        {
            IParameter old;
            if (m_parameters.TryGetValue(key, out old))
            {
                m_order.RemoveAt(m_order.FindIndex(p => ReferenceEquals(p, old)));
                m_parameters.Remove(key);
            }
        }

        /// <summary>Removes every parameter.</summary>
        public void ClearParameters()
        {
            m_parameters.Clear();
            m_order.Clear();
        }

        /// <summary>Enumerates the parameters in the order they were added.</summary>
        public IEnumerator GetEnumerator()
        {
            return m_order.GetEnumerator();
        }

        /// <summary>
        /// Creates the parameter for a key read from XML that the set does not hold; null skips it.
        /// </summary>
        protected virtual IParameter NewParameterForID(string internalID)
        {
            return null;
        }

        /// <summary>
        /// Reads a parameter of an older format that neither the set nor NewParameterForID knows.
        /// </summary>
        protected virtual void VReadObsoleteParameter(string paramUsageKey, XmlReader reader)
        {
        }

        #endregion

        #region Events and feature configuration

        /// <summary>Tells the listeners which parameters changed.</summary>
        protected void FireParameterChangedEvent(ParameterChangedEventArgs args)
        {
            ParameterChangedEventHandler handler = ParameterChangedEvent;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>Applies the feature configuration; called last by the constructors.</summary>
        protected void InitializeForAppFeatureConfiguration()
        {
            UpdateForAppFeatureConfigChanges();
        }

        /// <summary>Applies a changed feature configuration to the contained sets.</summary>
        public bool UpdateForAppFeatureConfigChanges()
        {
            bool changed = false;
            foreach (IParameter parameter in m_order)
            {
                IParameterSet pSet = parameter as IParameterSet;
                if (pSet != null && pSet.UpdateForAppFeatureConfigChanges())
                {
                    changed = true;
                }
            }
            return changed;
        }

        #endregion

        #region Parameter overrides

        /// <summary>The parameters held.</summary>
        protected override object ValueObject
        {
            get { return m_order; }
        }

        /// <summary>A set has no default value of its own.</summary>
        protected override object DefaultValueObject
        {
            get { return null; }
        }

        /// <summary>Sets every parameter to its default.</summary>
        public override void SetToDefault()
        {
            foreach (IParameter parameter in m_order)
            {
                parameter.SetToDefault();
            }
        }

        /// <summary>Validates every parameter; the set is valid when all are.</summary>
        public override bool Validate()
        {
            lock (this)
            {
                bool valid = true;
                StringBuilder message = new StringBuilder();
                foreach (IParameter parameter in m_order)
                {
                    if (!parameter.Validate())
                    {
                        valid = false;
                        message.AppendLine(parameter.ValidationMessage);
                    }
                }
                IsValid = valid;
                m_validationMessage = message.ToString();
                return valid;
            }
        }

        /// <summary>Equal to another set of the same type holding equal parameters.</summary>
        public override bool Equals(IParameter other)
        {
            return Equals(other as IParameterSet);
        }

        /// <summary>Equal to another set of the same type holding equal parameters.</summary>
        public virtual bool Equals(IParameterSet other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (GetType() != other.GetType() || Count != other.Count || !base.Equals((IParameter)other))
            {
                return false;
            }
            foreach (IParameter parameter in m_order)
            {
                IParameter otherParameter = other[parameter.UsageKey];
                if (otherParameter == null || !parameter.Equals(otherParameter))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>True when the other set is of the same type and each parameter holds an equal value.</summary>
        public override bool ValueEquals(IParameter other)
        {
            IParameterSet otherSet = other as IParameterSet;
            if (otherSet == null || GetType() != otherSet.GetType() || Count != otherSet.Count)
            {
                return false;
            }
            foreach (IParameter parameter in m_order)
            {
                IParameter otherParameter = otherSet[parameter.UsageKey];
                ICompareValues compare = parameter as ICompareValues;
                if (otherParameter == null ||
                    !(compare != null ? compare.ValueEquals(otherParameter) : parameter.Equals(otherParameter)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Copies the parameters of another set, raising the change event.</summary>
        public override void CopyFrom(IParameter source)
        {
            IParameterSet sourceSet = source as IParameterSet;
            if (sourceSet == null)
            {
                throw new ArgumentException("Source parameter was not of type IParameterSet");
            }
            VCopyFrom(sourceSet, true);
        }

        /// <summary>Replaces the parameters with copies of the source's.</summary>
        protected virtual void VCopyFrom(IParameterSet source, bool fireChangedEvent)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            lock (this)
            {
                ClearParameters();
                foreach (IParameter parameter in source)
                {
                    Store(parameter.UsageKey, parameter.Clone());
                }
                base.CopyFrom(source);
                if (fireChangedEvent)
                {
                    RaiseValueChangeEvent();
                }
            }
        }

        #endregion

        #region IConvertibleValueContainer

        /// <summary>Converts the units of the parameters that take part in conversion.</summary>
        public virtual bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            bool changed = false;
            foreach (IParameter parameter in m_order)
            {
                IConvertibleValueContainer container = parameter as IConvertibleValueContainer;
                try
                {
                    if (container != null && parameter.ConversionSupport != ConversionSupport.None &&
                        container.ConvertUnits(units, converter))
                    {
                        changed = true;
                    }
                }
                catch (ArgumentException e) when (!(e is ArgumentNullException))
                {
                    // A parameter whose value type or unit is unspecified has nothing to convert.
                }
            }
            return changed;
        }

        /// <summary>Updates the precision of the parameters that take part in conversion.</summary>
        public virtual bool UpdatePrecision()
        {
            bool changed = false;
            foreach (IParameter parameter in m_order)
            {
                IConvertibleValueContainer container = parameter as IConvertibleValueContainer;
                try
                {
                    if (container != null && parameter.ConversionSupport != ConversionSupport.None &&
                        container.UpdatePrecision())
                    {
                        changed = true;
                    }
                }
                catch (ArgumentException)
                {
                    // A parameter whose value type or unit is unspecified has no precision to update.
                }
            }
            return changed;
        }

        #endregion

        #region XML

        /// <summary>Subclasses write their own elements after the parameters.</summary>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
        }

        /// <summary>Subclasses read their own element at the reader's position.</summary>
        protected override void ReadSubClassXml(XmlReader reader)
        {
        }

        /// <summary>
        /// Writes a ParameterSet element naming this class, holding the parameters and then the
        /// subclass elements.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("ParameterSet");
            writer.WriteAttributeString("usagekey", UsageKey);
            writer.WriteAttributeString("class", GetType().ToString());
            writer.WriteAttributeString("assembly", GetType().Assembly.GetName().Name);
            writer.WriteStartElement("Parameters");
            foreach (IParameter parameter in m_order)
            {
                parameter.WriteXml(writer);
            }
            writer.WriteEndElement();
            WriteSubClassXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the parameters of a ParameterSet element into the ones held; parameters the XML
        /// lacks keep their values.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            string usageKey = reader.GetAttribute("usagekey");
            if (usageKey != null)
            {
                UsageKey = usageKey;
            }
            if (reader.IsEmptyElement)
            {
                return;
            }
            int depth = reader.Depth;
            while (reader.Read() && !(reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth))
            {
                if (reader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                if (reader.LocalName == "Parameter" || reader.LocalName == "ParameterSet")
                {
                    ReadChild(reader);
                }
                else
                {
                    ReadSubClassXml(reader);
                }
            }
        }

        private void ReadChild(XmlReader reader)
        {
            string key = reader.GetAttribute(reader.LocalName == "Parameter" ? "id" : "usagekey");
            IParameter parameter = string.IsNullOrEmpty(key) ? null : this[key];
            if (parameter == null && !string.IsNullOrEmpty(key))
            {
                parameter = NewParameterForID(key);
                if (parameter != null)
                {
                    AddParameter(key, parameter);
                }
                else
                {
                    int depth = reader.Depth;
                    VReadObsoleteParameter(key, reader);
                    if (reader.NodeType != XmlNodeType.Element || reader.Depth != depth)
                    {
                        return;
                    }
                }
            }
            XmlReader subtree = reader.ReadSubtree();
            if (parameter != null)
            {
                parameter.ReadXml(subtree);
            }
            subtree.Close();
        }

        /// <summary>
        /// Makes the parameter set a ParameterSet element names and reads it from the element.
        /// </summary>
        public static IParameterSet CreateParameterSet(XmlReader reader)
        {
            reader.MoveToContent();
            IParameterSet pSet = InstantiateParameterSet(reader.GetAttribute("class"), reader.GetAttribute("assembly"));
            pSet.ReadXml(reader);
            return pSet;
        }

        /// <summary>
        /// Creates a parameter set of the named class with its defaults. Throws ArgumentException
        /// when no loaded class of that name is a parameter set.
        /// </summary>
        public static IParameterSet InstantiateParameterSet(string className, string assemblyName)
        {
            Type type = null;
            if (!string.IsNullOrEmpty(className))
            {
                if (!string.IsNullOrEmpty(assemblyName))
                {
                    type = Type.GetType(className + ", " + assemblyName, false);
                }
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (type != null)
                    {
                        break;
                    }
                    type = assembly.GetType(className, false);
                }
            }
            if (type == null || !typeof(IParameterSet).IsAssignableFrom(type) || type.IsAbstract)
            {
                throw new ArgumentException("Unknown parameter set class " + className);
            }
            return (IParameterSet)Activator.CreateInstance(type);
        }

        #endregion
    }
}
