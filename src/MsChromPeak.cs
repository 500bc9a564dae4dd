#region Using directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;


#endregion

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// MSChrom mass spectrometry chromatogram peak.
	/// </summary>
	[Serializable]
	public class MsChromPeak:ChromPeak, IMsChromPeak, ISerializable
	{

		/// <summary>
		/// Implementation Constants
		/// CurrentVersion - m_version.
		/// </summary>
		private int m_version = 1;
		#region Support for AttributeDefinitions

		/// <summary>
		/// A dictionary that shows the data type for each ResultAttributes value,
		/// preset with the definitions for this class.  It contains all of the atribute value
		/// types for ResultAttributes that are defined on this type.
		/// </summary>
		private static AttributeDefinitions m_s_attrDefs = null;

		/// <summary>
		/// Filled in the static constructor from the definitions; it is only assigned in this file.
		/// </summary>
		private static List<ResultAttribute> m_supportedAttrs = null;

		/// <summary>
		/// Create and initialized m_s_attrDefs
		/// </summary>
		private static void CreateAttributeDefinitions()
		{
            // The name string differs in casing from the class name used as the serialization key.
            m_s_attrDefs = new AttributeDefinitions("MSChromPeak");

            // ChromPeak's static definitions must already be built when this runs.
            AttributeDefinitions chromPeakDefs = ChromPeak.ChromPeakAttributeDefinitions;

            // Copy the entries from ChromPeakAttributeDefinitions into this derived class.
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in chromPeakDefs.Dictionary)
            {
                ResultAttributeInfo attrInfo = kvp.Value;
                // Copies each entry with all flags, including table and computed, and an empty
                // string in the second argument.
                m_s_attrDefs.Add(
                    kvp.Key,
                    string.Empty,
                    attrInfo.Type,
                    attrInfo.DataValueType,
                    attrInfo.SuitableForObjectLabel,
                    attrInfo.IsAKey,
                    attrInfo.SuitableForTable,
                    attrInfo.IsComputed);

            }
        }

		/// <summary>
		/// Gets a reference to the AttributeDefinitions object used by the MsChromPeak class.
		/// </summary>
		public static AttributeDefinitions MSChromPeakAttributeDefinitions
		{
			get 
			{
				return m_s_attrDefs;
			} // get
		} //AttributeDefinitions

		#endregion Support for AttributeDefinitions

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
            string ClassName = "MsChromPeak+";
            base.VGetObjectData(info, context);
            // Written after the base data under a class-prefixed key, so it stays separate from
            // the base versions.
            info.AddValue(ClassName + "m_version", this.m_version);
        }


        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MsChromPeak(SerializationInfo info, StreamingContext context)
            : base()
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
            // Any version other than m_version is rejected with a SerializationException.
            int readVersion = SerializationUtilities.ReadVersion(info, "MsChromPeak", out actualClassName);
            if (readVersion != m_version)
                throw new System.Runtime.Serialization.SerializationException("Unrecognized m_version for MsChromPeak deserialization");

            // Re-attaches the definitions and default units, which the deserialization path would
            // otherwise leave unset.
            InitializeInstance(null);
        }

        #endregion

		#region ctor

		static MsChromPeak()
		{
			// Definitions must exist before SupportedAttributes is read from them.
			CreateAttributeDefinitions();
			m_supportedAttrs = ((IResultAttributeDefinitions)m_s_attrDefs).SupportedAttributes;
		}

		/// <summary>
		/// Construct a MsChromPeak
		/// </summary>
		public MsChromPeak() : base()
		{
            InitializeInstance(null);
		}

        /// <summary>
        /// Construct an empty MsChromPeak with specific units
        /// </summary>
        /// <param name="upList"></param>
        public MsChromPeak(List<IUnitsAndPrecision> upList)
            : base()
        {
            InitializeInstance(upList);
        }

        private void InitializeInstance(List<IUnitsAndPrecision> upList)
        {
            // All MsChromPeak instances share this one definitions table.
            ResultAttributeValueDictionary.AttrDefDictionary = MSChromPeakAttributeDefinitions;
            VInitializeUnitDictionary();

            // Modify the units on any of the given data types and unit pairs
            if (upList != null)
            {
                // convert from list to dictionary
                IUnitDictionary unitsDict = UnitsDictionary;
                // Caller units go through UpdateDictionaryUnits with false as the last argument.
                // MsMsChromPeak passes true to the same call.
                foreach (IUnitsAndPrecision up in upList)
                    UnitDictionary.UpdateDictionaryUnits(unitsDict, up.DataValueType, up.DataUnit, false);
            }
        }

        /// <summary>
		/// Copy constructor for MsChromPeak
		/// </summary>
		/// <param name="source">Existing object to be copied.</param>
		public MsChromPeak (ChromPeak source)
			: base (source)
		{
		}

		#endregion // ctor

		#region Implementation of Abstract PeakBase methods

		/// <summary>
		/// Calls base Peak type to copy information from source.
		/// </summary>
		/// <param name="source">
		/// Source object for copy operation.
		/// </param>
		protected override void VCopyFromSource(IPeak source)
		{
			// The base state is copied before the type check, so a failure can leave this instance
			// partly overwritten.
			base.VCopyFromSource(source);

			MsChromPeak msChromSource = source as MsChromPeak;

			if (msChromSource == null)
			{
				throw new System.ArgumentException("Parameter is not a MsChromPeak","source");
			}
		}
		#endregion Implementation of Abstract PeakBase methods

		/// <summary>
		/// Abstract virtual
		/// </summary>
		/// <returns></returns>
		protected override object VAttributeValue(ResultAttribute attribute)
		{
			// AccumulationTime has no definition in the table copied from ChromPeak, so it is
			// readable only if the base table defines it.
			if (attribute == ResultAttribute.AccumulationTime)
				return ((IMsChromPeak)this).AccumulationTime;

			return base.VAttributeValue(attribute);
		}

		/// <summary>
		/// Abstract virtual.
		/// </summary>
		/// <returns></returns>
		protected override PeakBase VClone() 
		{
			return new MsChromPeak(this);
		}

		/// <summary>
		/// Abstract virtual
		/// </summary>
		/// <returns></returns>
		protected override AttributeDefinitions VGetAttributeDefinitions()
		{
			return m_s_attrDefs;
		}

		/// <summary>
		/// Accumulation time in milliseconds.
		/// </summary>
		double IMsChromPeak.AccumulationTime
		{
			get {	return (double)ResultAttributeValueDictionary[ResultAttribute.AccumulationTime];	}
			set {	ResultAttributeValueDictionary[ResultAttribute.AccumulationTime] = value;	}
		}
	}
}
