using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.DataAnalysis;


namespace Agilent.MassSpectrometry.DataAnalysis
	{
	/// <summary>
	/// Peak from a profile-mode mass spectrum.  Like MsPeak, but
	/// also stores start, end, width, area, and resolution.
	/// </summary>
    [Serializable()]
    public class ProfileMsPeak : MsPeak, IProfileMsPeak, ISerializable
    {
        /// <summary>
        /// Shared by every ProfileMsPeak; filled once by the static constructor and never replaced
        /// afterwards, so instances only read it.
        /// </summary>
        private static AttributeDefinitions m_s_attrDefs;

        public static AttributeDefinitions ProfileMsPeakAttributeDefinitions
        {
            get
            {
                return m_s_attrDefs;
            }
        }

        /// <summary>
        ///  Defines class-level attributes.
        /// </summary>
        public static IResultAttributeDefinitions PeakAttributeDefs => m_s_attrDefs;

        /// <summary>
        /// Initializer executed by the class-level constructor
        /// </summary>
        static void CreateAttributeDefinitions()
        {
            // Building this dictionary programmatically would give it
            // more scalability, but hardcoding it is probably more straightforward.
            m_s_attrDefs = new AttributeDefinitions("ProfileMsPeak");
            
            // Copies the MsPeak definitions first so a profile peak supports every base attribute,
            // then appends its own.
            AttributeDefinitions baseAttrDefs = MSPeakAttributeDefinitions;
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in baseAttrDefs.Dictionary)
            {
                ResultAttributeInfo attrInfo = kvp.Value;
                // YValueMax and ResolutionStandardCentroid are re-added through the short Add
                // overload, which sets the category to empty and forTable to true and drops
                // IsComputed, so both always show in tables here whatever the base said.
                if (((kvp.Key == ResultAttribute.YValueMax) || 
                    (kvp.Key == ResultAttribute.ResolutionStandardCentroid)))
                {
                    m_s_attrDefs.Add(kvp.Key, attrInfo.Type, attrInfo.DataValueType,
                        attrInfo.SuitableForObjectLabel, attrInfo.IsAKey, true);
                }
                else
                {
                    // Every other base attribute keeps its table and computed flags, but its
                    // category is reset to empty rather than copied.
                    m_s_attrDefs.Add(kvp.Key, string.Empty, attrInfo.Type,
                        attrInfo.DataValueType, attrInfo.SuitableForObjectLabel, 
                        attrInfo.IsAKey, attrInfo.SuitableForTable, attrInfo.IsComputed);
                }
            }

            // Area, EndX and StartX are doubles not suited to labels; only StartX is marked as an
            // identifying key.
            m_s_attrDefs.Add(ResultAttribute.Area, string.Empty, typeof(double),
                DataValueType.YArea, false, false, true);
            m_s_attrDefs.Add(ResultAttribute.EndX, string.Empty, typeof(double),
                DataValueType.Mz, false, false, true);
            m_s_attrDefs.Add(ResultAttribute.StartX, string.Empty, typeof(double),
                DataValueType.Mz, false, true, true);
            // Width is the only added attribute offered as a peak label; category is empty and it
            // is suitable for tables.
            m_s_attrDefs.Add(ResultAttribute.Width, typeof(double),
                DataValueType.Mz, true, false);
        }

        /// <summary>
        /// Initializes the unit dictionary with predefined units.
        /// </summary>
        protected override void VInitializeUnitDictionary()
        {
            // The base units come first; the two calls below then cover the area and x-value types
            // used by the added attributes.
            base.VInitializeUnitDictionary();
            IUnitDictionary dict = this.UnitsDictionary;
            UnitDictionary.AddToDictionary(dict, DataValueType.YArea, DataUnit.YAbundance, true);
            UnitDictionary.AddToDictionary(dict, DataValueType.Mz, DataUnit.MassPerCharge, true);
        }

        #region Serialization
        /// <summary>
        /// Written on save and required on load; a stream with any other value is rejected, so
        /// raising this breaks reading of older streams.
        /// </summary>
        private readonly Int32 m_version = 3;

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        protected ProfileMsPeak(SerializationInfo info, StreamingContext context)
        { VDeserializeData(info, context); }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        { VGetObjectData(info, context); }
        protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The prefix keeps this class's version key apart from the base class's entries in the
            // same SerializationInfo.
            string writeClassPrefix = "ProfileMsPeak+";

            // Base data goes first so the derived entry is added alongside it; loading reads them
            // in the same order.
            base.VGetObjectData(info, context);
            info.AddValue(writeClassPrefix + "m_version", m_version);
        }

        /// <summary>
        /// Deserializes this object
        /// </summary>
        protected override void VDeserializeData(SerializationInfo info, StreamingContext context)
        {
            string gotClassPrefix = string.Empty;
            // Base state must be restored before the version check, because an exception thrown
            // here leaves a half-built object either way.
            base.VDeserializeData(info, context);

            // Read the version number and determine if this is current.
            Int32 version = SerializationUtilities.ReadVersion(info, "ProfileMsPeak",  out gotClassPrefix);
            // Only an exact match is accepted; there is no migration path for other versions.
            if (version != m_version)
            {
                throw new SerializationException(
                    "Unrecognized m_version for ProfileMsPeak deserialization");
            }
            // Rebinds the attribute definitions and units after loading; custom units passed at
            // construction are not restored, so the defaults apply.
            InitializeInstance(null);
        }
        #endregion

        /// <summary>
        /// Class-level constructor.
        /// </summary>
        static ProfileMsPeak()
        {
            CreateAttributeDefinitions();
        }

        /// <summary>
        /// Constructs a ProfileMsPeak, assuming values for unspecified parameters.
        /// </summary>
        public ProfileMsPeak()
        {
            InitializeInstance(null);
        }

        /// <summary>
        /// Constructs a ProfileMsPeak, with an optional list of IUnitsAndPrecision.
        /// </summary>
        public ProfileMsPeak(List<IUnitsAndPrecision> upList)
        {
            InitializeInstance(upList);
        }

        void InitializeInstance(List<IUnitsAndPrecision> upList)
        {
            // Must run before unit setup so attribute lookups use the profile definitions, which
            // include Area, Width, StartX and EndX, and not the base set.
            this.ResultAttributeValueDictionary.AttrDefDictionary = ProfileMsPeakAttributeDefinitions;
            this.VInitializeUnitDictionary();
            // A null list keeps the default units; each entry overrides the unit for its data
            // value type, and later entries win on duplicates.
            if (upList != null)
            {
                IUnitDictionary dict = this.UnitsDictionary;
                foreach (IUnitsAndPrecision val in upList)
                {
                    UnitDictionary.UpdateDictionaryUnits(dict, val.DataValueType, val.DataUnit, true);
                }
            }
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public ProfileMsPeak(ProfileMsPeak source) : base(source)
        { }

        /// <summary>
        /// Copy all underlying data from 'source' to this instance.
        /// </summary>
        protected override void VCopyFromSource(IPeak source)
        {
            base.VCopyFromSource(source);
            ProfileMsPeak psource = source as ProfileMsPeak;

            // The base copy runs before the type check, so a wrong source type throws only after
            // the base fields have been overwritten.
            if (psource == null)
                throw new ArgumentException("Parameter is not an ProfileMsPeak", "source");
        }

        /// <summary>
        /// Protected implmentation for Clone using copy constructor.
        /// </summary>
        protected override PeakBase VClone()
        {
            ProfileMsPeak theClone = new ProfileMsPeak(this);
            return theClone;
        }

        /// <summary>
        /// Retrieves the specified value from the attribute dictionary.
        /// </summary>
        /// <param name="attribute">Attribute to retrieve.</param>
        /// <returns>Value of the attribute as an object.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException"/>
        protected override object VAttributeValue(ResultAttribute attribute)
        {
            // Profile attributes are read through the typed properties; anything else, including
            // YValueMax, falls through to the base.
            switch (attribute)
            {
                case ResultAttribute.Area:
                    return (this as IProfileMsPeak).Area;
                case ResultAttribute.EndX:
                    return (this as IProfileMsPeak).EndX;
                case ResultAttribute.ResolutionStandardCentroid:
                    return ((IProfileMsPeak)this).Resolution;
                case ResultAttribute.StartX:
                    return (this as IProfileMsPeak).StartX;
                case ResultAttribute.Width:
                    return (this as IProfileMsPeak).Width;
                default:
                    return base.VAttributeValue(attribute);
            }
        }  // end of VAttributeValue

        protected override AttributeDefinitions VGetAttributeDefinitions()
    {
      return m_s_attrDefs;
    }

        #region IProfileMsPeak Members

        /// <summary>
        /// Gets or sets the value of the Area attribute.
        /// </summary>
        double IProfileMsPeak.Area
        {
            // The cast throws if the entry is missing or not a boxed double, so a value must be
            // set before it is read.
            get { return (Double)this.ResultAttributeValueDictionary[ResultAttribute.Area]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.Area] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the EndX attribute.
        /// </summary>
        double IProfileMsPeak.EndX
        {
            get { return (Double)this.ResultAttributeValueDictionary[ResultAttribute.EndX]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.EndX] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the Resolution attribute.
        /// </summary>
        double IProfileMsPeak.Resolution
        {
            get { return (Double)this.ResultAttributeValueDictionary[ResultAttribute.ResolutionStandardCentroid]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.ResolutionStandardCentroid] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the StartX attribute.
        /// </summary>
        double IProfileMsPeak.StartX
        {
            get { return (Double)this.ResultAttributeValueDictionary[ResultAttribute.StartX]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.StartX] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the Width attribute.
        /// </summary>
        double IProfileMsPeak.Width
        {
            get { return (Double)this.ResultAttributeValueDictionary[ResultAttribute.Width]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.Width] = value; }
        }

        #endregion

        #region IPeak Members

        /// <summary>
        /// Height and MaxY are explicit IPeak implementations here, reading YValue and YValueMax
        /// from the same value dictionary.
        /// </summary>
        double IPeak.Height
    {
      get { return (double)this.ResultAttributeValueDictionary[ResultAttribute.YValue]; }
      set { this.ResultAttributeValueDictionary[ResultAttribute.YValue] = value; }
    }

    double IPeak.MaxY
    {
      get { return (double)this.ResultAttributeValueDictionary[ResultAttribute.YValueMax]; }
      set { this.ResultAttributeValueDictionary[ResultAttribute.YValueMax] = value; }
    }

    #endregion
  }

}
