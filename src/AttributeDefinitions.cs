using System;
using System.Reflection;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Resources;

using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Serializable definitions of a set of result attributes with which a data processing object can work.
    /// </summary>
    /// <remarks>
    /// Spectrum Mill clients should subclass this class to specify result attributes for each 
    /// application object subclass.
    /// </remarks>
    /// <threadsafety static="true" instance="false" />
    [Serializable()]
    public class AttributeDefinitions : IResultAttributeDefinitions, ISerializable, ICloneable
    {
        /// <summary>
        /// Current version for writing this object.
        /// </summary>
        /// <internal>Serialize</internal>
        readonly byte m_version = 3;

        /// <summary>
        /// String constants.
        /// </summary>
        private string m_prefix = string.Empty;
        /// <summary>
        /// Texts returned for ResultAttribute.None, which is never stored in the dictionary itself.
        /// </summary>
        private string m_none_A = string.Empty;
        private string m_none_D = string.Empty;
        private string m_none = string.Empty;

        /// <summary>
        /// Default constructor.
        /// </summary>
        private AttributeDefinitions()
        {
            m_attributeOrder = AttributDefinitionOrder.CategoryAndDisplayName;
        }

        /// <summary>
        /// Initiliazes an instance with no attribute definitions
        /// </summary>
        /// <param name="resourcePrefix">
        /// Value of the resourcePrefix parameter of the BaseUtilities
        /// method that can be used to get strings related to the attributes.
        /// </param>
        /// <remarks>Subsequently use the Add method to add attribute definitions.
        /// </remarks>
        public AttributeDefinitions(string resourcePrefix)
        {
            this.Initialize(resourcePrefix);
            // Captured to find resource strings in the assembly that built the definitions; it
            // must be the direct caller, because a helper method would change the result.
            m_callingAssembly = Assembly.GetCallingAssembly();
            m_attributeOrder = AttributDefinitionOrder.CategoryAndDisplayName;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">AttributeDefinitions to clone.</param>
        public AttributeDefinitions(AttributeDefinitions source)
        {
            m_none = source.m_none;
            m_none_A = source.m_none_A;
            m_none_D = source.m_none_D;
            m_prefix = source.m_prefix;

            m_attrDict = new Dictionary<ResultAttribute, ResultAttributeInfo>();
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in source.m_attrDict)
                m_attrDict.Add(kvp.Key, kvp.Value.Clone());

            m_callingAssembly = source.m_callingAssembly;
            m_attributeOrder = source.m_attributeOrder;
        }

        /// <summary>
        /// Initializes an AttributeDefinitions from a string and a dictionary.
        /// </summary>
        /// <param name="resourcePrefix">
        /// As used in BaseUtilities library call
        /// </param>
        /// <param name="source">Dictionary to use</param>
        public AttributeDefinitions(string resourcePrefix,
            Dictionary<ResultAttribute, ResultAttributeInfo> source)
        {
            this.Initialize(resourcePrefix);
            m_callingAssembly = System.Reflection.Assembly.GetCallingAssembly();
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in source)
            {
                ResultAttribute key = kvp.Key;
                ResultAttributeInfo attrInfo = kvp.Value;
                this.Add(key, attrInfo.Type, attrInfo.DataValueType, attrInfo.SuitableForObjectLabel,
                    attrInfo.IsAKey);
            }
            m_attributeOrder = AttributDefinitionOrder.CategoryAndDisplayName;
        }

        void Initialize(string resourcePrefix)
        {
            this.m_prefix = resourcePrefix;
            // Loads the three None texts from resources, then resets the dictionary, so calling
            // this again drops all added attributes.
            string name = "ResultAttribute_" + ResultAttribute.None.ToString();
            m_none_A = BaseUtilities.GetResourceString(name, m_prefix, StringType.Abbreviated, StringCasing.Camel, true);
            m_none_D = BaseUtilities.GetResourceString(name, m_prefix, StringType.Description, StringCasing.Unchanged, true);
            m_none = BaseUtilities.GetResourceString(name, m_prefix, StringType.Name, StringCasing.Camel, true);

            m_attrDict = new Dictionary<ResultAttribute, ResultAttributeInfo>();
        }

        /// <summary>
        /// Adds an attribute to the internal dictionary.
        /// </summary>
        /// <param name="attribute">Attribute to add</param>
        /// <param name="category">Category for this attribute</param>
        /// <param name="attrType">Attribute type</param>
        /// <param name="dataValueType">Immutable data value classification</param>
        /// <param name="asPeakLabel">Is attribute suitable for use as peak label?</param>
        /// <param name="asKey">Is attribute suitable for use as identifying field?</param>
        /// <param name="forTable">Is attribute suitable for results tables?</param>
        /// <param name="isComputed">Is attribute just a convenient (immutable) view?</param>
        /// <remarks>Exceptions are thrown if FindResourceString throws any exceptions.</remarks>
        public void Add(ResultAttribute attribute, string category,
            Type attrType,
            DataValueType dataValueType, bool asPeakLabel, bool asKey,
            bool forTable, bool isComputed)
        {
            // Set only when still null, such as while deserializing, so the first Add decides
            // which assembly supplies resource strings.
            if (m_callingAssembly == null)
                m_callingAssembly = Assembly.GetCallingAssembly();
 
            ResultAttributeInfo attrInfo = new ResultAttributeInfo();
            attrInfo.Type = attrType;
            attrInfo.AbbreviatedName = this.FindResourceString(attribute, StringType.Abbreviated, dataValueType);
            attrInfo.DisplayName = this.FindResourceString(attribute, StringType.Name, dataValueType);
            attrInfo.Description = this.FindResourceString(attribute, StringType.Description, dataValueType);
            attrInfo.Category = category;
            attrInfo.DataValueType = dataValueType;
            attrInfo.SuitableForObjectLabel = asPeakLabel;
            attrInfo.IsAKey = asKey;
            attrInfo.SuitableForTable = forTable;
            attrInfo.IsComputed = isComputed;

            // If FindResourceString returns null, account for it here.
            string unresolved = "<<" + attribute.ToString() + ">>";

            if (attrInfo.AbbreviatedName == null)
                attrInfo.AbbreviatedName = unresolved;
            if (attrInfo.Description == null)
                attrInfo.Description = unresolved;
            if (attrInfo.DisplayName == null)
                attrInfo.DisplayName = unresolved;

            // The indexer both adds and replaces, so adding an existing attribute again just
            // overwrites its info.
            try
            {
                m_attrDict[attribute] = attrInfo;
            }
            catch
            {
                m_attrDict.Add(attribute, attrInfo);
            }
        }

        /// <summary>
        /// Adds an attribute to the internal dictionary.
        /// </summary>
        /// <param name="attribute">Specific attribute type to add/update</param>
        /// <param name="category">Category for this attribute</param>
        /// <param name="attrType">Attribute type</param>
        /// <param name="dataValueType">Immutable data value classification</param>
        /// <param name="asPeakLabel">Is attribute suitable for use as peak label?</param>
        /// <param name="asKey">Is attribute suitable for use as identifying field?</param>
        /// <param name="forTable">Is attribute suitable for results tables?</param>
        /// <remarks>Calls Add(8-parameter version)</remarks>
        public void Add(ResultAttribute attribute, string category,
            Type attrType,
            DataValueType dataValueType, bool asPeakLabel, bool asKey,
            bool forTable)
        {
            bool isComputed = false;
            this.Add(attribute, category, attrType, dataValueType, asPeakLabel, asKey, forTable, isComputed);
        }

        /// <summary>
        /// Adds an attribute to the internal dictionary.
        /// </summary>
        /// <param name="attribute">Specific attribute type to add/update</param>
        /// <param name="attrType">Attribute type</param>
        /// <param name="dataValueType">Immutable data value classification</param>
        /// <param name="asPeakLabel">Is attribute suitable for use as peak label?</param>
        /// <param name="asKey">Is attribute suitable for use as identifying field?</param>
        /// <remarks>Calls Add(8-parameter version) with default values for category and forTable</remarks>
        public void Add(ResultAttribute attribute, Type attrType,
            DataValueType dataValueType, bool asPeakLabel, bool asKey)
        {
            string category = string.Empty;
            bool forTable = true;
            this.Add(attribute, category, attrType, dataValueType, asPeakLabel, asKey, forTable);
        }

        /// <summary>
        /// Adds an attribute to the internal dictionary.
        /// </summary>
        /// <param name="attribute">Specific attribute type to add/update</param>
        /// <param name="attrType">Attribute type</param>
        /// <param name="dataValueType">Immutable data value classification</param>
        /// <param name="asPeakLabel">Is attribute suitable for use as peak label?</param>
        /// <param name="asKey">Is attribute suitable for use as identifying field?</param>
        /// <param name="forTable">Is attribute suitable for results tables?</param>
        /// <remarks>Calls Add(8-parameter version) with default values for category</remarks>
        public void Add(ResultAttribute attribute, Type attrType,
            DataValueType dataValueType, bool asPeakLabel, bool asKey,
            bool forTable)
        {
            string category = string.Empty;
            this.Add(attribute, category, attrType, dataValueType, asPeakLabel, asKey, forTable);
        }
        /// <summary>
        /// Adds an attribute that is no label and no key, suitable for tables.
        /// </summary>
        public void Add(ResultAttribute attribute, Type attrType, DataValueType dataValueType)
        {
            this.Add(attribute, attrType, dataValueType, false, false);
        }
        /// <summary>
        /// Adds an attribute that is no key, suitable for tables.
        /// </summary>
        public void Add(ResultAttribute attribute, Type attrType, DataValueType dataValueType, bool asPeakLabel)
        {
            this.Add(attribute, attrType, dataValueType, asPeakLabel, false);
        }
        /// <summary>
        /// Adds an attribute of a category that is no key, suitable for tables.
        /// </summary>
        public void Add(ResultAttribute attribute, string category, Type attrType,
            DataValueType dataValueType, bool asPeakLabel)
        {
            this.Add(attribute, category, attrType, dataValueType, asPeakLabel, false, true);
        }
        /// <summary>
        /// Sets the config tag name for an attribute.
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="configTag"></param>
        public void SetConfigTag(ResultAttribute attribute, string configTag)
        {
            // Created lazily; it stays null for definitions that never hide attributes through
            // configuration.
            if (m_attrKeyCodeDict == null)
            {
                m_attrKeyCodeDict = new Dictionary<ResultAttribute, IAppFeatureConfigKeyCode>();
            }
            IAppFeatureConfig config = AppFeatureConfig.Configuration;
            IAppFeatureConfigKeyCode kc = config.KeyCode(configTag);

            if (m_attrKeyCodeDict.ContainsKey(attribute))
            {
                m_attrKeyCodeDict[attribute] = kc;
            }
            else
            {
                m_attrKeyCodeDict.Add(attribute, kc);
            }
            // Resetting the timestamp makes the next visibility check rebuild its cache with the
            // new tag.
            m_lastAppConfigUpdate = DateTime.MinValue;
        }

        /// <summary>
        /// Internal dictionary between ResultAttribute values and their corresponding info.
        /// </summary>
        /// <internal>Serialize</internal>
        Dictionary<ResultAttribute, ResultAttributeInfo> m_attrDict;

        /// <summary>
        /// The dictionary of attributes and their definitions.
        /// </summary>
        public Dictionary<ResultAttribute, ResultAttributeInfo> Dictionary
        {
            get { return m_attrDict; }
        }

        /// <summary>
        /// Assembly containing the resources of which this instance is dependent.  If Assembly.GetCallingAssmebly
        /// is always right, this is redundant.
        /// </summary>
        /// <internal>Serialize</internal>
        Assembly m_callingAssembly;


        /// <summary>
        /// Configuration-dependency key codes by attribute.
        /// </summary>
        /// <internal>Serialize</internal>
        Dictionary<ResultAttribute, IAppFeatureConfigKeyCode> m_attrKeyCodeDict;

        /// <summary>
        /// Configuration-visibility determinations by attribute.
        /// </summary>
        /// <internal>Serialize</internal>
        Dictionary<ResultAttribute, bool> m_attrVisibleDict;

        /// <summary>
        /// Time of last read of the underlying configuration file.
        /// </summary>
        /// <internal>Serialize</internal>
        DateTime m_lastAppConfigUpdate = DateTime.MinValue;

        public string FindResourceString(ResultAttribute attribute, StringType strType, DataValueType dvType)
        {
            string debugString = string.Empty;
            return FindResourceString(attribute, strType, dvType, out debugString);
        }

        public string FindResourceString(ResultAttribute attribute, StringType strType, DataValueType dvType, out string debugString)
        {
            debugString = string.Empty;
            string stringVal = null;

            string assemblyUsed = string.Empty;
            // The first lookup uses the resx of the assembly that built this object, under each
            // name of the attribute in turn, since ToString gives any one of a value's names.
            foreach (string name in BaseUtilities.EnumNames(attribute))
            {
                stringVal = BaseUtilities.GetResourceStringForAssemblyEx(m_callingAssembly, "ResultAttribute_" + name, m_prefix,
                    strType, StringCasing.Camel, true, ref assemblyUsed);
                if (stringVal != null)
                    break;
            }

            string baseAssembly = m_callingAssembly.GetName().Name;
            if (stringVal == null)
            {
                // If a resx with the calling assembly has the key of the resource string we're
                // trying to get, then the attribute name lookup returns it.  If not, we're
                // expecting resource strings in the enumeration in this assembly, and that seems
                // reasonable in all cases that have arisen so far.
                stringVal = BaseUtilities.GetEnumStringEx(attribute, dvType, strType,
                    StringCasing.Camel, true, ref assemblyUsed, ref baseAssembly);
            }
            // In Bioconfirm mode, text that mentions a compound, or equals the precursor m/z
            // description, is reworded; other modes get the text unchanged.
            if (stringVal != null && AppFeatureConfig.IsBioconfirm()) 
            {
                if (stringVal.IndexOf(Resources.StringLower_compound, StringComparison.OrdinalIgnoreCase) >= 0
                     || stringVal.Equals(Resources.Qual_ResultAttribute_PrecursorMZ_D))
                {
                    stringVal = UpdateStringForBioconfirm(stringVal);
                }

            }

            return stringVal;
        } // end of FindResourceString

        /// <summary>
        /// Order in which the SupportedAttributes method will return names.
        /// </summary>
        AttributDefinitionOrder m_attributeOrder;
        public AttributDefinitionOrder AttributeOrder
        {
            get { return m_attributeOrder; }
            set { m_attributeOrder = value; }
        }

        #region IResultAttributeDefinitions Members

        /// <summary>
        /// None is answered even though it is never added; any other unknown attribute throws.
        /// </summary>
        string IResultAttributeDefinitions.AbbreviatedName(ResultAttribute attribute)
        {
            if (m_attrDict.ContainsKey(attribute))
                return m_attrDict[attribute].AbbreviatedName;
            else if (attribute == ResultAttribute.None)
                return this.m_none_A;
            else
                throw new ArgumentOutOfRangeException(
                    "attribute", attribute, "Not a supported attribute for " + this.m_prefix + ".");
        }

        /// <summary>
        /// Returns None when nothing matches, unlike AttributeFromDisplayName, which throws.
        /// </summary>
        ResultAttribute IResultAttributeDefinitions.AttributeFromAbbreviatedName(string name)
        {
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in m_attrDict)
            {
                if (kvp.Value.AbbreviatedName == name)
                    return kvp.Key;
            }
            return ResultAttribute.None;
        }

        ResultAttribute IResultAttributeDefinitions.AttributeFromDisplayName(string name)
        {
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in m_attrDict)
            {
                if (kvp.Value.DisplayName == name)
                    return kvp.Key;
            }
            throw new ArgumentException("No supported attribute for " + this.m_prefix + " has the DisplayName '" + name + "'.");
        }

        string IResultAttributeDefinitions.Category(ResultAttribute attribute)
        {
            if (m_attrDict.ContainsKey(attribute))
                return m_attrDict[attribute].Category;
            else if (attribute == ResultAttribute.None)
                return string.Empty;
            else
                throw new ArgumentOutOfRangeException(
                    "attribute", attribute, "Not a supported attribute for " + this.m_prefix + ".");
        }

        string IResultAttributeDefinitions.Description(ResultAttribute attribute)
        {
            if (m_attrDict.ContainsKey(attribute))
                return m_attrDict[attribute].Description;
            else if (attribute == ResultAttribute.None)
                return this.m_none_D;
            else
                throw new ArgumentOutOfRangeException(
                    "attribute", attribute, "Not a supported attribute for " + this.m_prefix + ".");
        }

        /// <summary>
        /// The casing argument is ignored; the name is returned as it was stored.
        /// </summary>
        string IResultAttributeDefinitions.DisplayName(ResultAttribute attribute,
            StringCasing casing)
        {
            if (m_attrDict.ContainsKey(attribute))
                return m_attrDict[attribute].DisplayName;
            else if (attribute == ResultAttribute.None)
                return this.m_none;
            else
                throw new ArgumentOutOfRangeException(
                    "attribute", attribute, "Not a supported attribute for " + this.m_prefix + ".");
        }

        bool IResultAttributeDefinitions.IsSupported(ResultAttribute attribute)
        {
            return m_attrDict.ContainsKey(attribute);
        }

        IResultAttributeDefinitions IResultAttributeDefinitions.NextLevel
        {
            get { return null; }
        }

        private List<string> CategoryNames
        {
            get
            {
                List<string> rv = new List<string>();
                foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in m_attrDict)
                {
                    string category = kvp.Value.Category;
                    if (!rv.Contains(category))
                        rv.Add(category);
                }
                rv.Sort();
                return rv;
            }
        }

        private List<ResultAttribute> AttributesInCategory(string category)
        {
            List<ResultAttribute> rv = new List<ResultAttribute>();

            // An empty category returns its attributes unsorted, so the entries with empty
            // category that ProfileMsPeak adds come out in dictionary order, not by display name.
            if (category == "" || category == string.Empty)
            {
                foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in m_attrDict)
                    if (kvp.Value.Category == category)
                        rv.Add(kvp.Key);
                return rv;
            }

            List<string> display = new List<string>();
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in m_attrDict)
            {
                if (kvp.Value.Category == category)
                {
                    rv.Add(kvp.Key);
                    display.Add(kvp.Value.DisplayName);
                }
            }
            ResultAttribute[] catList = rv.ToArray();
            string[] displayList = display.ToArray();

            // This returns the entries in the order ascending by display name 
            Array.Sort(displayList, catList);

            List <ResultAttribute> resultList = new List<ResultAttribute>(catList);      
            return resultList;
        }

        List<ResultAttribute> IResultAttributeDefinitions.SupportedAttributes
        {
            get
            {
                // Categories are taken alphabetically, and attributes are sorted by display name
                // within each category.
                if (m_attributeOrder == AttributDefinitionOrder.CategoryAndDisplayName)
                {
                    List<string> catNames = CategoryNames;
                    List<ResultAttribute> rvx = new List<ResultAttribute>();
                    foreach (string cat in catNames)
                    {
                        rvx.AddRange(AttributesInCategory(cat));
                    }
                    return rvx;
                }

                // The three arrays stay index-aligned so one can be sorted by the keys held in
                // another.
                ResultAttribute[] rv = new ResultAttribute[m_attrDict.Count];
                string[] abb = new string[m_attrDict.Count];
                string[] display = new string[m_attrDict.Count];
                int iter = 0;
                foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in m_attrDict)
                {
                    rv[iter] = kvp.Key;
                    display[iter] = kvp.Value.DisplayName;
                    abb[iter++] = kvp.Value.AbbreviatedName;
                }

                // Let subclasses specify order among attributes. if useAbbreviatedNames 
                // return sorted according to abbrviated name, eles according to name. 

                if (m_attributeOrder == AttributDefinitionOrder.AbbreviatedName)
                {

                    Array.Sort(abb, rv);
                }
                else if (m_attributeOrder == AttributDefinitionOrder.DisplayName)
                {
                    Array.Sort(display, rv);
                }

                return new List<ResultAttribute>(rv);
            }
        }

        Type IResultAttributeDefinitions.Type(ResultAttribute attribute)
        {
            if (m_attrDict.ContainsKey(attribute))
                return m_attrDict[attribute].Type;
            else
                throw new ArgumentOutOfRangeException(
                    "attribute", attribute, "Not a supported attribute for " + this.m_prefix + ".");
        }

        DataValueType IResultAttributeDefinitions.DataValueType(ResultAttribute attribute)
        {
            if (m_attrDict.ContainsKey(attribute))
                return m_attrDict[attribute].DataValueType;
            else
                throw new ArgumentOutOfRangeException(
                    "attribute", attribute, "Not a supported attribute for " + this.m_prefix + ".");
        }

        bool IResultAttributeDefinitions.SuitableForObjectLabel(ResultAttribute attribute)
        {
            if (m_attrDict.ContainsKey(attribute))
            {
                // A hidden attribute is never offered as a label, whatever its stored flag says.
                if (AppConfigHidesAttribute(attribute))
                    return false;
                else
                    return m_attrDict[attribute].SuitableForObjectLabel;
            }
            else
                throw new ArgumentOutOfRangeException(
                    "attribute", attribute, "Not a supported attribute for " + this.m_prefix + ".");
        }

        bool IResultAttributeDefinitions.SuitableForTable(ResultAttribute attribute)
        {
            // Attributes whose category is Compound.c_Bio ignore config hiding; ID Browser ignores
            // it for all attributes.
            if (m_attrDict.ContainsKey(attribute))
                if (AppFeatureConfig.IsIDBrowser())
                {
                    // Allows identification and local-cluster attributes to show individually in ID Browser.
                    return m_attrDict[attribute].SuitableForTable;
                }
                else
                {
                    // But normally they don't show individually.
                    if ((this as IResultAttributeDefinitions).Category(attribute) != Compound.c_Bio &&
                        AppConfigHidesAttribute(attribute))
                        return false;
                    else
                        return m_attrDict[attribute].SuitableForTable;
                }
            else
                throw new ArgumentOutOfRangeException(
                    "attribute", attribute, "Not a supported attribute for " + this.m_prefix + ".");
        }

        string IResultAttributeDefinitions.ResourceAssembly(ResultAttribute attribute, StringType stringType)
        {
            string rv = string.Empty;
            string debug = string.Empty;
            // Throws KeyNotFoundException for an attribute that is not defined here.
            DataValueType dv = m_attrDict[attribute].DataValueType;
            string test = string.Empty;
            FindResourceString(attribute, stringType, dv, out test);
            try
            {
                // Takes the fifth comma-separated field of the debug string; if there are fewer
                // fields, the whole string is returned.
                return test.Split(',')[4];
            }
            catch
            {
                return test;
            }
        }
        #endregion
        private string UpdateStringForBioconfirm(string rv)
        {
            // Only the first matching rule is applied: lower-case first, then capitalised, then
            // the exact precursor description.
            if (rv.Contains(Resources.StringLower_compound))
            {
                rv = rv.Replace(Resources.StringLower_compound, Resources.StringLower_biomolecule);
            }
            else if (rv.Contains(Resources.StringCamel_Compound))
            {
                rv = rv.Replace(Resources.StringCamel_Compound, Resources.StringCamel_Biomolecule);
            }
            else if (rv.Equals(Resources.Qual_ResultAttribute_PrecursorMZ_D))
                rv = Resources.Bioconfirm_ResultAttribute_PrecursorMZ_D;
            return rv;
        }


        private void UpdateFromAppConfigIfNeeded()
        {
            IAppFeatureConfig config = AppFeatureConfig.Configuration;
            DateTime moditime = config.LastModificationTime;

            // Does nothing while no config tags are set, so the visibility cache stays null and
            // nothing is hidden.
            if (m_attrKeyCodeDict == null || m_attrKeyCodeDict.Count == 0)
            {
                return;
            }
            // Rebuilds only when the configuration changed after the last rebuild;
            // DateTime.MinValue forces a rebuild.
            if (m_lastAppConfigUpdate.CompareTo(moditime) >= 0)
            {
                return;
            }
            m_attrVisibleDict = new Dictionary<ResultAttribute, bool>();
            foreach (KeyValuePair<ResultAttribute, IAppFeatureConfigKeyCode> kvp in m_attrKeyCodeDict)
            {

                if (config.IsApplicable(kvp.Value))
                {
                    m_attrVisibleDict.Add(kvp.Key, true);
                }
                else
                    m_attrVisibleDict.Add(kvp.Key, false);
            }
            // Uses the local clock, so a configuration time stamped later than now triggers
            // another rebuild on the next check.
            m_lastAppConfigUpdate = DateTime.Now;
        }

        private bool AppConfigHidesAttribute(ResultAttribute attribute)
        {
            UpdateFromAppConfigIfNeeded();

            bool rv = false;
            // Attributes without a config tag are never hidden.
            if ((m_attrVisibleDict != null) && (m_attrVisibleDict.ContainsKey(attribute)))
                rv = !(m_attrVisibleDict[attribute]);

            return rv;
        }
        #region ISerializable Members

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            int count = m_attrDict.Count;
            byte[] attributes = new byte[count];
            byte[] dvTypes = new byte[count];
            Boolean[] keys = new Boolean[count];
            Boolean[] labels = new Boolean[count];
            Boolean[] boolTables = new Boolean[count];
            Boolean[] computedFlags = new Boolean[count];
            string[] categories = new string[count];
            Type[] types = new Type[count];

            int index = 0;
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in m_attrDict)
            {
                ResultAttributeInfo item = kvp.Value;
                // Keys and data value types are stored as single bytes, so enum values above 255
                // would be truncated.
                attributes[index] = (byte)kvp.Key;
                dvTypes[index] = (byte)item.DataValueType;
                types[index] = item.Type;
                keys[index] = item.IsAKey;
                labels[index] = item.SuitableForObjectLabel;
                boolTables[index] = item.SuitableForTable;
                categories[index] = item.Category;
                computedFlags[index] = item.IsComputed;
                // strings not serialized
                index++;
            }   // end of foreach

            info.AddValue("m_version", m_version);
            info.AddValue("m_prefix", m_prefix);
            info.AddValue("attributes", attributes);
            info.AddValue("dvTypes", dvTypes);
            info.AddValue("keys", keys);
            info.AddValue("labels", labels);
            info.AddValue("types", types);
            info.AddValue("tableFlags", boolTables);
            info.AddValue("computedFlags", computedFlags);
            info.AddValue("categories", categories);
        }
        #endregion


        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        /// <internal>Serialize</internal>
        protected AttributeDefinitions(SerializationInfo info, StreamingContext context)
        {
            // This default is for previoues objects not serialized with this field value.
            m_version = 3;
            m_prefix = string.Empty;
            m_none_A = string.Empty;
            m_none_D = string.Empty;
            m_none = string.Empty;
            m_lastAppConfigUpdate = DateTime.MinValue;

            // Fields added later are read only when the stored version has them. Data stored
            // without a version field predates the table flags and is read as version 1.
            byte version = 1;
            try
            {
                version = info.GetByte("m_version");
            }
            catch (SerializationException)
            {
            }

            string prefix = info.GetString("m_prefix");
            this.Initialize(prefix);

            byte[] attributes = (byte[])info.GetValue("attributes", typeof(byte[]));
            byte[] dvTypes = (byte[])info.GetValue("dvTypes", typeof(byte[]));
            Boolean[] keys = (Boolean[])info.GetValue("keys", typeof(Boolean[]));
            Boolean[] labels = (Boolean[])info.GetValue("labels", typeof(Boolean[]));
            Type[] types = (Type[])info.GetValue("types", typeof(Type[]));

            Boolean[] boolTables = null;
            if (version >= 2)
                boolTables = (Boolean[])info.GetValue("tableFlags", typeof(Boolean[]));

            Boolean[] computedFlags = null;
            string[] categories = null;
            if (version >= 3)
            {
                computedFlags = (Boolean[])info.GetValue("computedFlags", typeof(Boolean[]));
                categories = (string[])info.GetValue("categories", typeof(string[]));
            }

            for (int i = 0; i < attributes.Length; i++)
            {
                bool computed = false;
                if (computedFlags != null)
                {
                    computed = computedFlags[i];
                }

                // Older data without the newer fields defaults to table-suitable, not computed,
                // and an empty category.
                bool forTable = true;
                if (boolTables != null)
                    forTable = boolTables[i];
                string category = string.Empty;
                if (categories != null)
                    category = categories[i];

                // Rebuilding through Add resolves the texts again, using the calling assembly
                // captured by the first Add.
                this.Add((ResultAttribute)attributes[i], category, types[i],
                    (DataValueType)dvTypes[i], labels[i], keys[i], forTable, computed);
            }
            // Keeps this library, whose resources the rebuild loop used, as the resource assembly
            // even when there was nothing to rebuild, and clears the config tags and visibility
            // cache, so nothing is hidden after loading until SetConfigTag is called again.
            m_callingAssembly = Assembly.GetExecutingAssembly();
            m_lastAppConfigUpdate = DateTime.MinValue;
            m_attrVisibleDict = null;
            m_attrKeyCodeDict = null;
        } // end of deserialization constructor

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return new AttributeDefinitions(this);
        }

        /// <summary>
        /// Makes a deep copy of the attribute info through the copy constructor; config tags and
        /// the visibility cache are not copied.
        /// </summary>
        public AttributeDefinitions Clone()
        { return new AttributeDefinitions(this); }
        #endregion
    } // end of AttributeDefinitions
}
