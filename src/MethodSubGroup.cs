using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	//
	// Define a readable xml container that can read a mixed set of parameter sets
	//
	internal class MethodSubGroup : ICloneable
	{
		#region Events
		//
		// Subscribe to this event to define what to do when the method creates a new PSet (because subscriber asked for a parameter set).
		//
		public event CreatedPSetEventHandler CreatedPSetEvent;
		#endregion

		#region Constructors
		/// <summary>
		/// What class name is required for each "usage key" in the ReadFromXMlFile?  
		/// </summary>
		public MethodSubGroup(string groupName, Dictionary<string,Type> usageKeyToTypeMap)
		{
            // Leading and trailing blanks are trimmed before the space check, so " Quant " is
            // accepted as "Quant", while "Quant Method" is rejected. A null name throws
            // NullReferenceException here, before any argument check.
            groupName = groupName.Trim();
            if (groupName.Contains(" "))
            {
                throw new ArgumentException("Group name '"+groupName+"' becomes an xml element when saved, it cannot have spaces.");
            }
            m_groupName = groupName;

            // The map is copied entry by entry, so later changes to the caller's dictionary do not
            // change the keys this subgroup recognises.
            if (usageKeyToTypeMap == null)
            {
                throw new ArgumentNullException("usageKeyToClassName");
            }
			m_parameterSets = new Dictionary<string,IParameterSet>();
			m_usageKeyToTypeMap = new Dictionary<string,Type>();
            foreach (KeyValuePair<string, Type> pair in usageKeyToTypeMap)
            {
                m_usageKeyToTypeMap.Add(pair.Key,pair.Value);
            }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Are there psets in the set right now?
		/// </summary>
        public bool IsPsetLoaded(string usageKey)
        {
            return m_parameterSets.ContainsKey(usageKey);
        }

        /// <summary>
        /// Determines whether a PSET can be returned from the indexer by this usageKey key.
        /// Note that this will always return true when the PSET has been loaded.  When the PSET has not been loaded
        /// then this will return true as long as the usage key is in the usageKeyToType map.
        /// </summary>
        /// <param name="usageKey">the usage key, typically from a small enumeration in DAMethod.  Example, CalibrationSetUsageKey</param>
        /// <returns>true if the usageKey is recognized by the subGroup</returns>
		public bool ContainsUsageKey(string usageKey)
		{
			return m_parameterSets.ContainsKey(usageKey) || m_usageKeyToTypeMap.ContainsKey(usageKey);
		}

		/// <summary>
		/// Reading a key that is in the type map but not yet loaded creates the set on first
		/// access; any other unknown key throws KeyNotFoundException.
		/// </summary>
		public virtual IParameterSet this[string key]
		{
			get
			{
                if (m_parameterSets.ContainsKey(key))
                {
                    return m_parameterSets[key];
                }

                if (m_usageKeyToTypeMap.ContainsKey(key))
                {
                    // need to instantiate the parameter set;
                    AppDomain domain = AppDomain.CurrentDomain;
                    Type pSetType = m_usageKeyToTypeMap[key];
                    // The type must have a public parameterless constructor. If the created object
                    // is not an IParameterSet, null is returned and nothing is cached, so the next
                    // read tries again.
                    IParameterSet pSet = domain.CreateInstanceAndUnwrap(pSetType.Assembly.FullName, pSetType.FullName) as IParameterSet;
                    if (pSet != null)
                    {
                        pSet.UsageKey = key;
                        // The set is cached and the event is raised before it is returned, so
                        // subscribers and the caller work on the stored instance. Later reads of
                        // a loaded key also return the stored
                        // instance itself, not a clone.
                        m_parameterSets.Add(key, pSet);
                        EventHelper.FireEventSynchronously(this.CreatedPSetEvent, this, new CreatedPSetEventArgs(pSet));
                        return pSet;
                    }
                    else
                    {
                        return null;
                    }
                }

                throw new KeyNotFoundException();
			}
			set
			{
				// A set can be assigned only to a key that is loaded or that appears in the type
				// map. Assigning a value does not raise CreatedPSetEvent.
				if (!m_parameterSets.ContainsKey(key) && !m_usageKeyToTypeMap.ContainsKey(key))
				{
					throw new KeyNotFoundException();
				}
				m_parameterSets[key] = value;
			}
		}
        #endregion

        #region xml serialization methods
        public void ReadFromXml(XmlReader reader)
		{
			// The group name is taken from the current element, so the reader must be positioned
			// on the group's start element when this is called.
			m_groupName = reader.LocalName;
			// This reads to the end of the reader, not just to the group's end tag, so the caller
			// must pass a reader scoped to this group, such as a subtree.
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement() &&
					reader.LocalName == "ParameterSet")
				{
					IParameterSet pSet = null;
					try
					{
						// A set that fails with ArgumentException is skipped and the rest of the
						// group is still read.
						pSet = ParameterSet.CreateParameterSet(reader.ReadSubtree());
					}
					catch (ArgumentException)
					{
                        // ?Validity Condition?  It doesn't appear to be the case anymore that a
                        // pset that implements IReadable is required here.
						reader.Skip();
					}

					if (pSet != null)
					{
						// If a usage key appears more than once in the file, the set read last
						// replaces the earlier one.
						if (m_parameterSets.ContainsKey(pSet.UsageKey))
						{
							m_parameterSets.Remove(pSet.UsageKey);
						}
						m_parameterSets.Add(pSet.UsageKey, pSet);
					}
				}
			}
		}

		/// <summary>
		/// Only loaded sets are written; keys that were never accessed leave nothing in the file.
		/// </summary>
		public void WriteToXmlFile(XmlWriter writer)
		{
			writer.WriteStartElement(m_groupName);
			foreach (KeyValuePair<string, IParameterSet> pair in m_parameterSets)
			{
				pair.Value.WriteXml(writer);
			}
			writer.WriteEndElement();
		}
        #endregion

        #region other public methods
        /// <summary>
        /// Appends the usage keys known to this subgroup to the given collection.
        /// </summary>
        public void AppendUsageKeys(StringCollection usageKeys)
        {
            // (use an enumerator to prevent new usage keys from trimming the keys while iterating)
            Dictionary<string, Type>.Enumerator enumerator = m_usageKeyToTypeMap.GetEnumerator();
            ((IEnumerator)enumerator).Reset();
            while (enumerator.MoveNext())
            {
                usageKeys.Add(enumerator.Current.Key);
            }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Construct a new method subgroup with the same group name and keys, but all new psets.
        /// </summary>
        /// <returns>object (type cast to MethodSubGroup)</returns>
        public object Clone()
		{
			// new method subgroup, all new psets
			MethodSubGroup newMethod = new MethodSubGroup(m_groupName, m_usageKeyToTypeMap);
			// The sets are cloned one by one, so the copy shares no parameter set with the source.
			// Event subscribers are not copied; the new owner must attach its own.
			newMethod.m_parameterSets = new Dictionary<string, IParameterSet>();

			// deep clone the parameter sets
			foreach (KeyValuePair<string, IParameterSet> pair in m_parameterSets)
			{
				IParameterSet pSet = pair.Value.Clone() as IParameterSet;
				newMethod.m_parameterSets.Add(pair.Key, pSet);
			}
			return newMethod;
		}
		#endregion

		#region Equals and GetHashCode
		public override bool Equals(object obj)
		{
			MethodSubGroup other = obj as MethodSubGroup;
			if (other == null)
			{
				return false;
			}

			if (other.m_groupName != m_groupName)
			{
				return false;
			}

			// Only this instance's loaded sets are checked, so equality is not symmetric. Reading
			// other[key] may create a set in the other group as a side effect, and throws
			// KeyNotFoundException if the other group does not know the key.
			foreach (KeyValuePair<string, IParameterSet> pair in m_parameterSets)
			{
				IParameterSet otherPSet = other[pair.Key];
				if (!pair.Value.Equals(otherPSet)) // can now compare empty psets! (Error vs. Loaded, Available)
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// The hash is per instance, so two groups that are equal here can still hash differently.
		/// </summary>
		public override int GetHashCode()
		{
			// Auto-generated routine
			return base.GetHashCode();
		}

		//
		// Value equals only compares the param sets that are on the parameter list.
		//
		public bool ValueEquals(MethodSubGroup otherMethodSubGroup, Func<IParameterSet, bool> comparePSet=null)
		{
			if (otherMethodSubGroup == null)
			{
				return false;
			}

			if (otherMethodSubGroup.m_groupName != m_groupName)
			{
				return false;
			}

			foreach (string key in this.m_parameterSets.Keys)
			{
				IParameterSet pSet = this.m_parameterSets[key];
				// When a filter is given, sets it rejects are left out of the comparison.
				if (comparePSet != null && !comparePSet(pSet))
				{
					continue;
				}

				if (!otherMethodSubGroup.ContainsUsageKey(key))
				{
					return false;
				}
				// This read can create the other group's set, and its event fires, when that set
				// is not loaded yet.
				IParameterSet otherPSet = otherMethodSubGroup[key];
				//
				// If the valueEquals is available, use it.
				//
				ICompareValues compareValues = pSet as ICompareValues;
				if (compareValues != null)
				{
					if (!compareValues.ValueEquals(otherPSet))
					{
						return false;
					}
				}
				else if (!pSet.Equals(otherPSet)) // can now compare empty psets! (Error vs. Loaded, Available)
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region private attributes
		private Dictionary<string, Type> m_usageKeyToTypeMap;
		private Dictionary<string, IParameterSet> m_parameterSets;
		private string m_groupName;
		#endregion
	}
}
