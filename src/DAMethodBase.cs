using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public abstract class DAMethodBase : IDataSourceInformation
    {
        #region Construction and destruction
        /// <summary>
        /// Default method uses method sub groups to manage parameter sets
        /// </summary>
        public DAMethodBase()
        {
            m_methodSubGroups = new Dictionary<string, MethodSubGroup>();
        }

        /// <summary>
        /// Each subgroup is cloned and re-registered, so events from the copy's subgroups go to the
        /// copy, not to the source.
        /// </summary>
        public DAMethodBase(DAMethodBase sourceMethodBase)
        {
            m_methodSubGroups = new Dictionary<string, MethodSubGroup>();
            foreach (KeyValuePair<string, MethodSubGroup> pair in sourceMethodBase.m_methodSubGroups)
            {
                AddSubGroup(pair.Key, pair.Value.Clone() as MethodSubGroup);
            }
            // The source's precision settings must not be null, because they are cloned here.
            m_currentPrecisionSettings = sourceMethodBase.m_currentPrecisionSettings.Clone();
        }
        #endregion

        #region Considered protected by derived and method providers!
        /// <summary>
        /// Initializes psets that are added.  Derived must override to initialize psets
        /// that have special initialization / connections to one another.
        /// </summary>
        /// <param name="newPSet"></param>
        protected virtual void InitializePSet(IParameterSet newPSet)
        {
            // Every set created on demand by a subgroup comes through this method, by way of the
            // CreatedPSetEvent subscription made in AddSubGroup.
            SetPrecisionOfPset(newPSet);
        }
        #endregion

        #region Precision Settings
        /// <summary>
        /// Our protocol has been that psets created in methodBase should call UpdatePrecisions immediately
        /// after instantiation.  This should be done before returning the object to any other users or
        /// instantiators.  When the CreatedPSetEventArgs was invented, we added calling UpdatePrecison
        /// to the event.  Unfortunately, this is not safe, as the events are by definition multiple 
        /// subscriber type events.
        /// </summary>
        /// <param name="newPSet"></param>
        /// <returns></returns>
        private void SetPrecisionOfPset(IParameterSet newPSet)
        {
            IConvertibleValueContainer convertible = newPSet as IConvertibleValueContainer;
            if (convertible != null)
            {
                convertible.UpdatePrecision();
            }
        }
        #endregion

        #region Adding sub groups
        [CLSCompliant(false)]
        protected virtual void AddMethodSubGroup(string groupName, Dictionary<string, Type> usageKeyToTypeMap)
        {
            // derived class knows parameter sets
            MethodSubGroup newMethodSubGroup = new MethodSubGroup(groupName, usageKeyToTypeMap);
            AddSubGroup(groupName, newMethodSubGroup);
        }

        private void AddSubGroup(string groupName, MethodSubGroup subGroup)
        {
            // A duplicate group name throws ArgumentException from the dictionary, before the
            // event handler is attached.
            m_methodSubGroups.Add(groupName, subGroup);
            subGroup.CreatedPSetEvent += new CreatedPSetEventHandler(OnCreatedPSetEvent);
        }
        #endregion

        #region Derived support
        private void OnCreatedPSetEvent(object sender, CreatedPSetEventArgs args)
        {
            InitializePSet(args.NewParameterSet);
        }
        protected void WriteSubGroupXml(string groupName, XmlWriter writer)
        {
            m_methodSubGroups[groupName].WriteToXmlFile(writer);
        }
        protected void ReadSubGroupXml(string groupName, XmlReader reader)
        {
            m_methodSubGroups[groupName].ReadFromXml(reader);
        }
        #endregion

        #region common implementations
        public virtual IParameterSet this[string usageKey]
        {
            get
            {
                // Subgroups are searched in dictionary order and the first one that knows the key
                // is used, so a key present in two groups always resolves to one of them.
                foreach (KeyValuePair<string, MethodSubGroup> pair in m_methodSubGroups)
                {
                    if (pair.Value.ContainsUsageKey(usageKey))
                    {
                        return pair.Value[usageKey];
                    }
                }
                throw new KeyNotFoundException(usageKey + " not found.");
            }
            // Each subgroup throws KeyNotFoundException for keys it does not know; that exception
            // just moves the search to the next group. Precision is applied only after the set has
            // been stored.
            set
            {
                foreach (KeyValuePair<string, MethodSubGroup> pair in m_methodSubGroups)
                {
                    try
                    {
                        pair.Value[usageKey] = value;
                        SetPrecisionOfPset(value);
                        return;
                    }
                    catch (KeyNotFoundException)
                    {
                    }
                }
                throw new KeyNotFoundException();
            }
        }
        /// <summary>
        ///  Determines whether a PSET can be returned from the indexer by this usageKey key.
        /// Note that this will always return true when the PSET has been loaded.  When the PSET has not been loaded
        /// then this will return true as long as the usage key is in the usageKeyToType map.
        /// </summary>
        /// <param name="usageKey">the usage key, typically from a small enumeration in DAMethod.  Example, CalibrationSetUsageKey</param>
        /// <returns>true if the usageKey is recognized by one of the method's subgroup</returns>
        public bool ContainsUsageKey(string usageKey)
        {
            foreach (KeyValuePair<string, MethodSubGroup> pair in m_methodSubGroups)
            {
                if (pair.Value.ContainsUsageKey(usageKey))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Is the specified psets loaded?
        /// </summary>
        /// <param name="usageKey"></param>
        /// <returns></returns>
        public bool IsPsetLoaded(string usageKey)
        {
            // Going through the explicit enumerator visits the same groups in the same order as a
            // foreach loop.
            Dictionary<string, MethodSubGroup>.Enumerator enumerator = m_methodSubGroups.GetEnumerator();
            ((IEnumerator)enumerator).Reset();
            MethodSubGroup subGroup = null;
            while (enumerator.MoveNext())
            {
                subGroup = enumerator.Current.Value;
                if (subGroup.IsPsetLoaded(usageKey))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Getting Usage Keys and enumerating parameter sets
        /// <summary>
        /// Gets "Usage Keys"--name constants for retrieving Paramter Sets from the DAMethodBase.
        /// </summary>
        /// <returns>read only list of usage keys in the method</returns>
        public StringCollection GetUsageKeys()
        {
            // Keys come from every subgroup's type map, in group order. A key that appears in two
            // groups is listed twice.
            StringCollection returnCollection = new StringCollection();

            // use enumerator to prevent material from moving when derivatives add
            // new usage keys while the collection is enumerating
            Dictionary<string, MethodSubGroup>.Enumerator enumerator = m_methodSubGroups.GetEnumerator();
            ((IEnumerator)enumerator).Reset();
            MethodSubGroup subGroup = null;
            while (enumerator.MoveNext())
            {
                subGroup = enumerator.Current.Value;
                subGroup.AppendUsageKeys(returnCollection);
            }
            return returnCollection;
        }


        /// <summary>
        /// Enumerate PSets that have been loaded.  Useful when loading a report.
        /// </summary>
        /// <returns>IParameterSetEnumerator</returns>
        public IParameterSetEnumerator GetLoadedParameterSets()
        {
            // With false, the enumerator yields only sets that are already loaded, so enumerating
            // creates none.
            return new PSetEnumerator(this, false);
        }


        /// <summary>
        /// Enumerate PSets that can be loaded.  Also brings PSetList
        /// up to date with valid psets from the method (where invalid
        /// psets can break the report consumers).
        /// </summary>
        /// <returns>IParameterSetEnumerator</returns>
        public IParameterSetEnumerator GetAvailableParameterSets()
        {
            // With true, every known key is read through the indexer, which creates each set that
            // is not yet loaded.
            return new PSetEnumerator(this, true);
        }

        /// <summary>
        /// Class wraps iterating over the collection of method subgroups and returning each parameter set
        /// (and the usage key)
        /// </summary>
        private class PSetEnumerator : IParameterSetEnumerator
        {
            #region Construction and destruction
            public PSetEnumerator(DAMethodBase method, bool instatiatePsets)
            {
                if (method == null)
                {
                    throw new ArgumentNullException("method can not be null");
                }
                m_methodToEnumerate = method;
                m_instatiatePsets = instatiatePsets;
                Reset();
            }
            #endregion

            #region IParameterSetEnumerator Members
            public string UsageKey
            {
                get
                {
                    return m_useKeyEnumerator.Current;
                }
            }

            public IParameterSet ParameterSet
            {
                get
                {
                    // Each read goes through the method's indexer, so it can create the set when
                    // instantiation is on.
                    return m_methodToEnumerate[this.UsageKey];
                }
            }
            #endregion

            #region IEnumerator Members
            public IEnumerator GetEnumerator()
            {
                return this;
            }

            public object Current
            {
                get
                {
                    return this.ParameterSet;
                }
            }

            public bool MoveNext()
            {
                if (!m_instatiatePsets)
                {
                    while (m_useKeyEnumerator.MoveNext())
                    {
                        if (m_methodToEnumerate.IsPsetLoaded(m_useKeyEnumerator.Current))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    return m_useKeyEnumerator.MoveNext();
                }
            }

            public void Reset()
            {
                // The key list is taken when Reset runs, so keys added afterwards are not seen
                // until Reset is called again.
                m_usageKeyCollection = m_methodToEnumerate.GetUsageKeys();
                m_useKeyEnumerator = m_usageKeyCollection.GetEnumerator();
                m_useKeyEnumerator.Reset();
            }
            #endregion

            #region private members and accessors
            DAMethodBase m_methodToEnumerate;
            bool m_instatiatePsets; // flag specifying whether to return method psets whether or not they have been instantiated...
            StringCollection m_usageKeyCollection;
            StringEnumerator m_useKeyEnumerator;
            #endregion
        }
        #endregion

        #region PrecisionSettings
        public IPSetPrecision PrecisionSettings
        {
            get
            {
                return m_currentPrecisionSettings;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("PrecisionSettings");
                }
                m_currentPrecisionSettings = value;
                // The library is updated before the sets, so UpdatePrecision below can use the new
                // settings.
                PrecisionLibrary.UpdatePrecisions(m_currentPrecisionSettings);

                // update the psets.  
                // Only the loaded psets are updated, so that the ones that aren't loaded are not loaded here.

                IParameterSetEnumerator enumerator = this.GetLoadedParameterSets();
                foreach (IParameterSet pSet in enumerator)
                {
                    IConvertibleValueContainer convertible = pSet as IConvertibleValueContainer;
                    if (convertible != null)
                    {
                        convertible.UpdatePrecision();
                        // Storing the set again also runs SetPrecisionOfPset, so UpdatePrecision
                        // is called twice on each set.
                        this[pSet.UsageKey] = pSet;
                    }
                }
            }
        }
        #endregion

        #region private attributes and accessors
        private IPSetPrecision m_currentPrecisionSettings = new PSetPrecision();
        private Dictionary<string, MethodSubGroup> m_methodSubGroups;
        #endregion

        #region Equals and GetHashCode
        public override bool Equals(object obj)
        {
            DAMethodBase otherMethod = obj as DAMethodBase;
            if (otherMethod == null)
            {
                return false;
            }
            if (!m_currentPrecisionSettings.Equals(otherMethod.m_currentPrecisionSettings))
            {
                return false;
            }

            // A matching count together with the per-key lookup below ensures both methods have
            // exactly the same group names.
            if (m_methodSubGroups.Count != otherMethod.m_methodSubGroups.Count)
            {
                return false;
            }

            foreach (KeyValuePair<string, MethodSubGroup> pair in m_methodSubGroups)
            {
                try
                {
                    if (!pair.Value.Equals(otherMethod.m_methodSubGroups[pair.Key]))
                    {
                        return false;
                    }
                }
                catch (KeyNotFoundException)
                {
                    return false;
                }
            }
            return true;
        }
        public override int GetHashCode()
        {
            // Auto-generated routine
            return base.GetHashCode();
        }

        //
        // Value equals -- only compare the psets that are on the parameter list.
        //
        public virtual bool ValueEquals(DAMethodBase otherMethod, Func<IParameterSet, bool> comparePSet = null)
        {
            if (otherMethod == null)
            {
                return false;
            }
            if (!m_currentPrecisionSettings.Equals(otherMethod.m_currentPrecisionSettings))
            {
                return false;
            }

            if (m_methodSubGroups.Count != otherMethod.m_methodSubGroups.Count)
            {
                return false;
            }

            foreach (string key in this.m_methodSubGroups.Keys)
            {
                MethodSubGroup thisValue = this.m_methodSubGroups[key];
                if (!otherMethod.m_methodSubGroups.ContainsKey(key))
                {
                    return false;
                }
                MethodSubGroup otherValue = otherMethod.m_methodSubGroups[key];
                if (!thisValue.ValueEquals(otherValue, comparePSet))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
