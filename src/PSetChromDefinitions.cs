using System;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

using Agilent.MassSpectrometry;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The PSetChromDefinitions is a concrete class for specifying extracting chromatograms from a sample data object. 
    /// Also contains helper methods, to manage the collection of contained PSetExtractChroms.
    /// </summary>
    [Serializable]
    public class PSetChromDefinitions : ParameterSet, IPSetChromDefinitions
    {
        private static TraceSwitch ts = new TraceSwitch("PSetChromDefinitions", "PSetChromDefinitions debugging");
        /// <summary>
        /// Version: 0
        ///     Initial Version
        /// </summary>
        private readonly Int32 m_version = 0;

        /// <summary>
        /// Maps a 1-based order position to the extraction set stored under its usage key; order
        /// index 0 lives at key 1, so positions 0,1,2 sit at keys 1,2,3.
        /// </summary>
        private Dictionary<Int32, IPSetExtractChrom> m_OrderPSetMap;
        /// <summary>
        /// Starts at 1 and is always one more than the number of entries in the order map, so the
        /// live count is m_CountPSets - 1; range checks compare against that value.
        /// </summary>
        private Int32 m_CountPSets = 1;
        /// <summary>
        /// Source of usage keys for appended sets; it is never decremented, so keys of removed sets
        /// are not reused and stay unique within the parameter set.
        /// </summary>
        private Int32 m_NextId = 1;
        /// <summary>
        /// The file information and supported types are not serialized; after deserialization they
        /// are null until FileInformation is set again.
        /// </summary>
        [NonSerialized]
        private IBDAFileInformation m_FileInformation;
        [NonSerialized]
        private List<ChromType> m_supportedChromType;

        /// <summary>
        /// Default constructor
        /// </summary>
        public PSetChromDefinitions() :
            base()
        {
            // Only this constructor creates the order map; the copy constructor relies on the base
            // copy reaching VCopyFrom to build it.
            m_OrderPSetMap = new Dictionary<int, IPSetExtractChrom>();
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="source"></param>
        public PSetChromDefinitions(PSetChromDefinitions source) :
            base(source)
        {
        }

        /// <summary>
        /// Make a clone copy of this parameterset
        /// </summary>
        /// <returns></returns>
        protected override IParameter MakeClone()
        {
            // The copy constructor fills this instance through VCopyFrom, which clones each
            // extraction set into a fresh order map.
            return new PSetChromDefinitions(this);
        }

        /// <summary>
        /// Override the validate to check for valid chromatogram types.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                // Holds the lock for the whole scan so that the set count and the entries do not
                // change between the count check and each lookup.
                lock (this)
                {
                    bool bvalid = base.Validate();

                    if (bvalid)
                    {
                        for (int ipset = 0; ipset < Count; ipset++)
                        {
                            // Only sets of the concrete PSetExtractChrom type can be flagged; an
                            // entry of another IPSetExtractChrom type gives null here.
                            PSetExtractChrom extractPSet = GetPSetExtractChrom(ipset) as PSetExtractChrom;
                            if (extractPSet.ChromatogramType == ChromType.Invalid)
                            {
                                // one of the chromatogram extraction parameter set contains an invalid chromatgram type.
                                bvalid = false;
                                // Marks both the set and its chromatogram type parameter invalid
                                // so that the editor can point at the exact field.
                                extractPSet.IsValid = false;
                                EnumParameter<ChromType> chromTypeParameter = extractPSet[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
                                chromTypeParameter.IsValid = false;
                            }
                        }
                    }

                    // set the validation state to the new value
                    IsValid = bvalid;
                    return bvalid;
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Create a clone copy of this parameterset.
        /// </summary>
        /// <returns></returns>
        public IPSetChromDefinitions Clone()
        {
            return MakeClone() as IPSetChromDefinitions;
        }

        /// <summary>
        /// Check wether the two parameter set are of the same type and contain
        /// the same value parameters.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool Equals(IParameter other)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                return Equals(other as IPSetChromDefinitions);
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Check to see if two ParameterSets are exactly equal
        /// including the Validity state.
        /// </summary>
        /// <param name="other">ParameterSet to check against</param>
        /// <returns>boolean value indicating equal condition, true equals equal</returns>
        public bool Equals(IPSetChromDefinitions other)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                PSetChromDefinitions otherPSetDefine = other as PSetChromDefinitions;

                // Sets with different counts are unequal without comparing entries; for example, 3
                // entries against 2 gives counts of 4 and 3.
                if (otherPSetDefine == null ||
                     m_CountPSets != otherPSetDefine.m_CountPSets)
                {
                    return false;
                }
                // A count of 0 is reached only through repeated removal past the empty state, so
                // two such sets are treated as equal.
                if (m_CountPSets == 0 && otherPSetDefine.m_CountPSets == 0)
                {
                    return true;
                }

                // Notice m_CountPSets - 1, since thats the preumption that there exists a "NullParameter" at the end.
                for (Int32 i = 0; i < m_CountPSets - 1; i++)
                {
                    IPSetExtractChrom localPSet = GetPSetExtractChrom(i);
                    IPSetExtractChrom otherPSet = otherPSetDefine.GetPSetExtractChrom(i);

                    if (otherPSet == null)
                    {
                        return false;
                    }

                    if (!localPSet.Equals(otherPSet))
                    {
                        return false;
                    }
                }

                return true;
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Write out parameterset to reader
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteXml(XmlWriter writer)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                // Write the name of the parameterSet
                writer.WriteStartElement("ParameterSet");
                writer.WriteAttributeString("usagekey", UsageKey);
                // The assembly attribute is written empty, so reading relies on the class name
                // alone to find the type.
                writer.WriteAttributeString("assembly", "");
                writer.WriteAttributeString("class", GetType().ToString());

                // write out all the parameters
                writer.WriteStartElement("Parameters");

                // iterate order-parameterset map and write out xml
                foreach (KeyValuePair<Int32, IPSetExtractChrom> keyValue in m_OrderPSetMap)
                {
                    // Each OrderIndex element comes right before the set it positions; the reader
                    // ignores it and rebuilds the order from the element sequence.
                    writer.WriteElementString("OrderIndex", keyValue.Key.ToString(CultureInfo.InvariantCulture));
                    IPSetExtractChrom pSet = keyValue.Value;
                    pSet.WriteXml(writer);
                }
                writer.WriteEndElement();

                // write sub class
                WriteSubClassXml(writer);

                writer.WriteEndElement();
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Read reader to initialize parameterset
        /// </summary>
        /// <param name="reader"></param>
        public override void ReadXml(XmlReader reader)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                // advance to the next node
                if (reader.ReadState == ReadState.Initial)
                {
                    // A fresh reader is not yet on any node; reading once moves it onto the root
                    // element so that its attributes can be read.
                    reader.Read();
                }

                // Get the usage key of this parameterset
                UsageKey = reader.GetAttribute("usagekey");


                // Then read the data stored
                while (reader.Read())
                {
                    // Plain Parameter elements are reused by id or created through
                    // NewParameterForID; unknown ids are only traced and skipped.
                    if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement() &&
                        (reader.LocalName == "Parameter"))
                    {
                        IParameter param = null;

                        // Gets the type from the passed in attribute data
                        String type = reader.GetAttribute("id");
                        if (type != null && type.Length > 0)
                        {
                            if (GetParameter(type) != null)
                            {
                                param = GetParameter(type);
                            }
                            else
                            {
                                param = NewParameterForID(type);
                                if (param == null)
                                {
                                    string message = UsageKey + " ignores parameters " + type;
                                    Trace.WriteLineIf(ts.TraceError, message);
                                }
                                else
                                {
                                    AddParameter(type, param);
                                }

                            }
                        }

                        // Read in the parameter
                        if (param != null)
                        {
                            param.ReadXml(reader.ReadSubtree());
                        }
                    }
                    // Each nested ParameterSet goes through Append, so it gets a new usage key and
                    // the next order position regardless of what was saved.
                    if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement() &&
                        (reader.LocalName == "ParameterSet"))
                    {
                        // always append the pset since it is a pset extractchrom
                        String assemblyName = reader.GetAttribute("assembly");
                        String className = reader.GetAttribute("class");
                        IParameterSet pSet = ParameterSet.InstantiateParameterSet(className, assemblyName);
                        pSet.ReadXml(reader.ReadSubtree());
                        Append(pSet as IPSetExtractChrom);
                    }
                }
                // Closes the reader that was passed in, so a caller cannot keep reading from it
                // after this returns.
                reader.Close();
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        protected override IParameter NewParameterForID(string internalID)
        {
            IParameter param = null;
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                // We need to create new parameters
                if (GetParameter(internalID) != null)
                {
                    param = GetParameter(internalID);
                }
                else
                {
                    // An id that is not yet present always yields a new, empty extraction set, so
                    // this method never returns null.
                    param = new PSetExtractChrom();
                }
                return param;
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Reset all peak extraction parameters to default.
        /// </summary>
        public override void SetToDefault()
        {
            // Clears both the order map and the stored parameters so that they stay consistent,
            // then resets the count to its empty state of 1.
            m_OrderPSetMap.Clear();
            ClearParameters();
            // m_NextId is not reset, so keys assigned after a reset continue from the previous
            // sequence.
            m_CountPSets = 1;

            RaiseValueChangeEvent();
        }

        /// <summary>
        /// Override the paramterset copy method.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="fireChangedEvent">true if the changed event should be fired, false otherwise</param>
        protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
        {
            try
            {
                // create a lock within a try block such that:
                // 1) on exceptions thrown by called code, the finally block is called
                // 2) order of exection to attempt release of the lock is the same as the order of 
                // attempted acquisitions of the lock
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
                lock (this)
                {
                    PSetChromDefinitions source2 = source as PSetChromDefinitions;

                    // Only another PSetChromDefinitions can supply the order map and counters
                    // copied below.
                    if (source2 == null)
                    {
                        StringBuilder exMsg = new StringBuilder();
                        exMsg.Append("Source parameter was not of type PSetChromDefinitions.");
                        throw new ArgumentException(exMsg.ToString());
                    }

                    // Copy over all the specified data members
                    m_FileInformation = source2.m_FileInformation;
                    if (source2.m_supportedChromType == null)
                    {
                        m_supportedChromType = null;
                    }
                    else
                    {
                        // A new list is created so that later changes to the source list do not
                        // affect this copy.
                        m_supportedChromType = new List<ChromType>();
                        m_supportedChromType.AddRange(source2.m_supportedChromType);
                    }
                    m_CountPSets = source2.m_CountPSets;
                    m_NextId = source2.m_NextId;

                    // buidl the dictionary
                    m_OrderPSetMap = new Dictionary<Int32, IPSetExtractChrom>();
                    // Assumes the source keys are exactly 1..Count; a missing key throws
                    // KeyNotFoundException.
                    for (Int32 index = 1; index <= source2.m_OrderPSetMap.Count; index++)
                    {
                        // Each set is cloned so that the copy and the source never share an
                        // extraction set instance.
                        m_OrderPSetMap.Add(index, source2.m_OrderPSetMap[index].Clone());
                    }

                    // The base copy runs last, after the order map has been rebuilt, so change
                    // events raised by it see a complete state.
                    base.VCopyFrom(source, fireChangedEvent);

                    // Point the order map at the stored parameters produced by the base copy.
                    for (Int32 index = 1; index <= source2.m_OrderPSetMap.Count; index++)
                    {
                        m_OrderPSetMap[index] = GetParameter(source2.m_OrderPSetMap[index].UsageKey) as IPSetExtractChrom;
                    }
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }
        /// <summary>
        /// This method is to preserve legacy interface
        /// </summary>
        /// <param name="usageKey"></param>
        public IPSetExtractChrom this[string usageKey]
        {
            get { return GetParameter(usageKey) as IPSetExtractChrom; }
        }

        /// <summary>
        /// Append the passed in pset to the hashtable, using the next available id.
        /// </summary>
        /// <param name="extractPSet"></param>
        public string Append(IPSetExtractChrom extractPSet)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                // The current UI culture formats the key; with ordinary digits, an m_NextId of 5
                // gives the key "5".
                String nexId = m_NextId.ToString(CultureInfo.CurrentUICulture);
                m_NextId++;
                extractPSet.ConversionSupport = ConversionSupport.ConvertEnabled;

                // The set is read back after storing because SetParameter may keep its own
                // instance; the order map must reference the stored one.
                SetParameter(nexId, extractPSet);
                IPSetExtractChrom newPSet = GetParameter(nexId) as IPSetExtractChrom;
                IConvertibleValueContainer cvContainer = newPSet as IConvertibleValueContainer;
                if (cvContainer != null)
                {
                    // this will employ the new precision.
                    cvContainer.UpdatePrecision();
                }
                // The new set takes order key m_CountPSets, which is the next free slot at the
                // end, before the count is advanced.
                m_OrderPSetMap.Add(m_CountPSets, newPSet);
                m_CountPSets++;

                RaiseValueChangeEvent();

                // Returns the new number of sets as text rather than the usage key that was
                // assigned.
                return Count.ToString(CultureInfo.CurrentUICulture);
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Get the pset usage key assotiated with the order index.
        /// </summary>
        /// <param name="orderIndex"></param>
        /// <returns></returns>
        public string GetKeyForOrderIndex(Int32 orderIndex)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                // Negative indices pass this check and then fail in the dictionary lookup with
                // KeyNotFoundException instead.
                if (orderIndex < m_CountPSets - 1)
                {
                    Int32 tempIndex = orderIndex + 1;
                    string usageKey = m_OrderPSetMap[tempIndex].UsageKey;
                    return usageKey;
                }
                throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Get the PSetExtractChrom based on the index
        /// </summary>
        /// <param name="orderIndex"></param>
        /// <returns></returns>
        public IPSetExtractChrom GetPSetExtractChrom(Int32 orderIndex)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                if (orderIndex < m_CountPSets - 1)
                {
                    string usageKey = GetKeyForOrderIndex(orderIndex);
                    return GetParameter(usageKey) as IPSetExtractChrom;
                }
                throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Create a new psetextractchrom based on the order index provided and use the provided PSetExtractChrom
        /// </summary>
        /// <param name="orderIndex"></param>
        /// <param name="psetExtractChrom"></param>
        public void SetPSetExtractChrom(Int32 orderIndex, IPSetExtractChrom psetExtractChrom)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                if (orderIndex < m_CountPSets - 1)
                {
                    string usageKey = GetKeyForOrderIndex(orderIndex);

                    SetParameter(usageKey, psetExtractChrom);
                    IPSetExtractChrom newPSet = GetParameter(usageKey) as IPSetExtractChrom;
                    // Order keys are 1-based, so order index i is written to key i + 1.
                    m_OrderPSetMap[orderIndex + 1] = newPSet;

                    RaiseValueChangeEvent();
                }
                else
                {
                    throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Remove the PSetExtractChrom at the index provided, modify subsequent indices accordingly.
        /// </summary>
        /// <param name="orderIndex"></param>
        public void RemoveByIndex(Int32 orderIndex)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                if (orderIndex < m_CountPSets - 1)
                {
                    string usageKey = GetKeyForOrderIndex(orderIndex);
                    // Removes the stored parameter by its usage key; the order map is compacted
                    // below to close the gap.
                    RemoveParameter(usageKey);
                    int newindex = orderIndex + 1;

                    // cascade the pset values by 1 element
                    for (; newindex < m_CountPSets - 1; newindex++)
                    {
                        m_OrderPSetMap[newindex] = GetPSetExtractChrom(newindex);
                    }

                    // remove the last one, because its no longer needed.
                    m_OrderPSetMap.Remove(newindex);
                    m_CountPSets--;

                    RaiseValueChangeEvent();
                }
                else
                {
                    throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Move the specified order index up in the order mapping, also shifting the PSetExtractChrom below 
        /// that orderIndex down.
        /// </summary>
        /// <param name="orderIndex"></param>
        public void MoveUp(Int32 orderIndex)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                // Moving index 0 up is silently ignored rather than treated as an error.
                if (orderIndex != 0)
                {
                    if (orderIndex < m_CountPSets - 1)
                    {
                        int index = orderIndex + 1;

                        // Swaps order keys orderIndex and orderIndex + 1; for orderIndex 2, keys 2
                        // and 3 exchange their sets.
                        IPSetExtractChrom temp2 = m_OrderPSetMap[index - 1];

                        m_OrderPSetMap[index - 1] = GetPSetExtractChrom(orderIndex);

                        m_OrderPSetMap[index] = temp2;

                        RaiseValueChangeEvent();
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
                    }
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        /// Move the specified order index down in the order mapping, also shifting the PSetExtractChrom above 
        /// that orderIndex down.
        /// </summary>
        /// <param name="orderIndex"></param>
        public void MoveDown(Int32 orderIndex)
        {
            try
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Start);

                // Only the position one past the last is rejected; on the last real entry, key
                // index + 1 does not exist and the lookup throws.
                if (orderIndex != m_CountPSets - 1)
                {
                    int index = orderIndex + 1;
                    IPSetExtractChrom temp2 = m_OrderPSetMap[index + 1];

                    m_OrderPSetMap[index + 1] = GetPSetExtractChrom(orderIndex);
                    m_OrderPSetMap[index] = temp2;
                    RaiseValueChangeEvent();
                }
                else
                {
                    throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
                }
            }
            finally
            {
                Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
            }
        }

        /// <summary>
        ///  When it is set, sets up chromatogramType parametres based on it's default and supported types.
        /// </summary>
        public IBDAFileInformation FileInformation
        {
            get { return m_FileInformation; }
            set { m_FileInformation = value; 
                // The list is rebuilt each time the value is set; with a null value it stays
                // empty, so ChromDefinitionsWithDefaultFileInfo returns nothing.
                m_supportedChromType = new List<ChromType>();
                if (value == null)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        PSetExtractChrom pset = GetPSetExtractChrom(i) as PSetExtractChrom;
                        pset.IsMethodPset = true;
                        pset.SetDefaultFileInformation();
                    }
                }
                else
                {
                    for (int i = 0; i < Count; i++)
                    {
                        PSetExtractChrom pset = GetPSetExtractChrom(i) as PSetExtractChrom;
                        pset.IsMethodPset = true;
                        pset.FileInformation = value;
                        // The supported types are taken once from the first set's chromatogram
                        // type choices after the file information is applied, and are reused for
                        // all later sets.
                        if (m_supportedChromType.Count == 0)
                        {
                            EnumParameter<ChromType> cTypeParameter =  pset[PSetExtractChrom.KeyChromatogramType] as EnumParameter<ChromType>;
                            ChromType[] choices = cTypeParameter.ValueChoices;
                            m_supportedChromType.AddRange(choices);
                        }

                        // A set whose chromatogram type is not supported by the file falls back to
                        // the default file information.
                        if (m_supportedChromType == null || m_supportedChromType.Count == 0 || 
                            !m_supportedChromType.Exists(c => c == pset.ChromatogramType)) // the same for all sampledatatype and instument model
                        {
                            pset.SetDefaultFileInformation();                                        
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists the descriptions of sets whose chromatogram type is not among the supported types;
        /// it returns an empty list when no file information has been applied.
        /// </summary>
        public List<string> ChromDefinitionsWithDefaultFileInfo() 
        {
            List<string> myList = new List<string>(); 
            if (m_supportedChromType == null || m_supportedChromType.Count == 0)
            {
                return myList;
            }
            else
            {
                for (int i = 0; i < Count; i++)
                {
                    PSetExtractChrom pset = GetPSetExtractChrom(i) as PSetExtractChrom;

                    if (!m_supportedChromType.Exists(c => c == pset.ChromatogramType)) // the same for all sampledatatype and instument model
                    {
                        myList.Add(pset.Description);
                    }
                }
                return myList;
            }
            
        }
    } //end class
} // end namespace
