#region Using directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;


#endregion

namespace Agilent.MassSpectrometry.DataAnalysis
{
	[Serializable]
	public class IcpMsPeak:MsPeak,IIcpMsPeak,ISerializable
	{
        /// <summary>
        /// Written into every serialized IcpMsPeak and compared exactly on read; changing it breaks
        /// loading of existing data.
        /// </summary>
        readonly int m_version = 1;

		#region Support for AttributeDefinitions

		/// <summary>
		/// A dictionary that shows the data type for each ResultAttributes value,
		/// preset with the definitions for this class.  It contains all of the atribute value
		/// types for ResultAttributes that are defined on this type.
		/// </summary>
		private static AttributeDefinitions m_s_attrDefs = null;

		// When the class is loaded, this static constructor is called
		static IcpMsPeak()
		{
			// Runs once per AppDomain. MsPeak's definitions must already exist, because they are
			// copied from here.
			CreateAttributeDefinitions();
		}

		/// <summary>
		/// Gets a reference to the AttributeDefinitions object used by the ICPMSPeak class.
		/// </summary>
		public static AttributeDefinitions ICPMSPeakAttributeDefinitions
		{
            get { return m_s_attrDefs; }
		}

		/// <summary>
		/// Peak attribute definitions.
		/// </summary>
		public static IResultAttributeDefinitions PeakAttributeDefs
		{
			get { return m_s_attrDefs; }
		}

		/// <summary>
		/// Create and initialized m_s_attrDefs
		/// </summary>
		private static void CreateAttributeDefinitions()
		{
            // Starts empty; it is filled from the base entries not excluded below, plus three
            // ICP-specific attributes.
            m_s_attrDefs = new AttributeDefinitions("IcpMsPeak");

            AttributeDefinitions msPeakDefs = MsPeak.MSPeakAttributeDefinitions;

            // Copy the entries from MsPeakAttributeDefinitions for those attributes that are also
            // associated with this derived class.
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in msPeakDefs.Dictionary)
            {
                ResultAttributeInfo attrInfo = kvp.Value;

                switch (kvp.Key)
                {
                    // These inherited attributes are skipped, so ICP peaks carry no definitions
                    // for them.
                    case ResultAttribute.SpectrumLocation:
                    case ResultAttribute.DeconMsPeakId:
                    case ResultAttribute.DeconMsPeakIdType:
                    case ResultAttribute.BkgndIntensity:
                    case ResultAttribute.SignalToNoise:
                    case ResultAttribute.RetentionTime:
                    case ResultAttribute.SpectrumIdentifier:
                    case ResultAttribute.ChromatogramId:
                        // if you don't want this attribute included in this derived class, simply don't
                        // Add this KeyValuePair here.
                        continue;
                    default:
                        // This shorter overload passes no table or computed flags, unlike the
                        // copies in the other peak classes.
                        m_s_attrDefs.Add(
                            kvp.Key,
                            attrInfo.Type,
                            attrInfo.DataValueType,
                            attrInfo.SuitableForObjectLabel,
                            attrInfo.IsAKey);
                        break;
                }
            }

            // AccumulationTime is tagged Time, which VInitializeUnitDictionary maps to
            // Milliseconds.
            m_s_attrDefs.Add(ResultAttribute.AccumulationTime, typeof(double), DataValueType.Time, true, false);
            // The enum and bool values are tagged Int32 for unit purposes but are stored under
            // their own CLR types, so the accessors below unbox them as IonDetectorMode and bool.
            m_s_attrDefs.Add(ResultAttribute.IonDetectorMode, typeof(IonDetectorMode), DataValueType.Int32, true, false);
            m_s_attrDefs.Add(ResultAttribute.RejectionFlag, typeof(bool), DataValueType.Int32, true, false);
        }

        #endregion Support for AttributeDefinitions

        #region Support for units

        /// <summary>
        /// Initializes a IUnitDictionary object that defines the default units for this individual
        /// Peak class.
        /// </summary>
        /// <returns>IUnitDictionary</returns>
        /// <devdoc>
        /// The data type <see cref="DataValueType"/> is a key into the default unit valuestor, represented
        /// by a <see cref="DataValue"/>
        /// </devdoc>
        protected override void VInitializeUnitDictionary()
        {
            // The base defaults come first, and then Time is set to Milliseconds for this class.
            base.VInitializeUnitDictionary();
            IUnitDictionary unitDictionary = UnitsDictionary;
            UnitDictionary.AddToDictionary(unitDictionary, DataValueType.Time, DataUnit.Milliseconds, true);
        }
        #endregion // Support for units

		#region serialization

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            VGetObjectData(info, context);
        }

        /// <summary>
        /// Serialization: GetObjectData
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
        {
            string ClassName = "IcpMsPeak+";
            base.VGetObjectData(info, context);
            // The prefixed key keeps this version distinct from the base classes' version keys in
            // the shared SerializationInfo.
            info.AddValue(ClassName + "m_version", this.m_version);
        }


        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected IcpMsPeak (SerializationInfo info, StreamingContext context) 
            :base()
        {
            VDeserializeData(info, context);
        }

        /// <summary>
        /// Override to deserialize data from this class.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected override void VDeserializeData(SerializationInfo info, StreamingContext context)
        {
            base.VDeserializeData(info, context);

            string actualClassName = string.Empty;
            // Reads the version key for IcpMsPeak. Any value other than m_version aborts
            // deserialization.
            int readVersion = SerializationUtilities.ReadVersion(info, "IcpMsPeak", out actualClassName);
            if (readVersion != m_version)
                throw new System.Runtime.Serialization.SerializationException("Unrecognized m_version for IcpMsPeak deserialization");

            // Re-establishes the definitions and default units that the deserialization
            // constructor path does not otherwise set.
            InitializeInstance(null);
        }

		#endregion

        #region ctor

        /// <summary>
        /// Default constructor for IcpMsPeak
        /// </summary>
        public IcpMsPeak():base()
        {
            InitializeInstance(null);
        }

        /// <summary>
        /// Construct an empty IcpMsPeak with specific units
        /// </summary>
        /// <param name="upList"></param>
        public IcpMsPeak(List<IUnitsAndPrecision> upList)
            : base()
        {
            InitializeInstance(upList);
        }

        private void InitializeInstance(List<IUnitsAndPrecision> upList)
        {
            // Uses the class-wide table, so all instances share one set of definitions.
            this.ResultAttributeValueDictionary.AttrDefDictionary = ICPMSPeakAttributeDefinitions;
            VInitializeUnitDictionary();

            // Modify the units on any of the given data types and unit pairs
            if (upList != null)
            {
                // convert from list to dictionary
                IUnitDictionary unitsDict = UnitsDictionary;
                // Caller pairs are added after the defaults; whether a DataValueType already
                // present is replaced or rejected depends on Add.
                foreach (IUnitsAndPrecision up in upList)
                    unitsDict.Add(up.DataValueType, up.DataUnit);
                UnitsDictionary = unitsDict;
            }
        }

        /// <summary>
        /// Copy constructor for IcpMsPeak
        /// </summary>
        /// <param name="source">
        /// Source object for copy constructor.
        /// </param>
        public IcpMsPeak (IcpMsPeak source)
            :base(source)
		{
		}
		#endregion ctor

		#region Implementation of Abstract PeakBase methods

		/// <summary>
		/// Calls base Peak type to copy information from source.
		/// </summary>
		/// <param name="source">
		/// Source object for copy operation.
		/// </param>
		protected override void VCopyFromSource(IPeak source)
		{
			// The base copy runs before the type check, so a rejected source may have partly
			// overwritten this instance.
			base.VCopyFromSource(source);

			IcpMsPeak icpSource = source as IcpMsPeak;
			
			if (icpSource == null)
			{
				throw new System.ArgumentException("Parameter is not an IcpMsPeak","source");
			}
		}

		/// <summary>
		/// Abstract virtual.
		/// </summary>
		/// <returns></returns>
		protected override PeakBase VClone() 
		{
			return new IcpMsPeak(this);
		}

		/// <summary>
		/// Abstract virtual
		/// </summary>
		/// <returns></returns>
		protected override AttributeDefinitions VGetAttributeDefinitions()
		{
			return m_s_attrDefs;
		}

		#endregion Implementation of Abstract PeakBase methods

		#region Interface IICPMSPeak
		double IIcpMsPeak.AccumulationTime
		{
			get {	return (double)this.ResultAttributeValueDictionary[ResultAttribute.AccumulationTime];	}
			set {	this.ResultAttributeValueDictionary[ResultAttribute.AccumulationTime] = value;	}
		}

		IonDetectorMode IIcpMsPeak.IonDetectorMode
		{
			// The stored value must be a boxed IonDetectorMode; a boxed int of the same value
			// fails this cast.
			get {	return (IonDetectorMode)this.ResultAttributeValueDictionary[ResultAttribute.IonDetectorMode];	}
			set {	this.ResultAttributeValueDictionary[ResultAttribute.IonDetectorMode] = value;	}
		}

		bool IIcpMsPeak.RejectionFlag
		{
			get {	return (bool)this.ResultAttributeValueDictionary[ResultAttribute.RejectionFlag];	}
			set {	this.ResultAttributeValueDictionary[ResultAttribute.RejectionFlag] = value;	}
		}

		#endregion Interface IIcpMsPeak
	}
}
