using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// MSMSChrom mass spectrometry chromatogram peak.
	/// </summary>
	[Serializable]
	public class MsMsChromPeak:ChromPeak, IMsMsChromPeak, ISerializable
	{
		/// <summary>
		/// Every serialized MsMsChromPeak carries this version, and reading requires an exact
		/// match, so changing it makes earlier saves unreadable.
		/// </summary>
		private int m_version = 2;

		#region Support for AttributeDefinitions

		/// <summary>
		/// A dictionary that shows the data type for each ResultAttributes value,
		/// preset with the definitions for this class.  It contains all of the atribute value
		/// types for ResultAttributes that are defined on this type.
		/// </summary>
		private static AttributeDefinitions m_s_attrDefs = null;

		/// <summary>
		/// Populated once in the static constructor from the finished definitions.
		/// </summary>
		private static List<ResultAttribute> m_supportedAttrs = null;

		/// <summary>
		/// Gets a reference to the AttributeDefinitions object used by the MsMsChromPeak class.
		/// </summary>
		public static AttributeDefinitions MSMSChromPeakAttributeDefinitions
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
            // This table is seeded from MsChromPeak's, so MsChromPeak's static constructor must
            // have completed first.
            m_s_attrDefs = new AttributeDefinitions("MsMsChromPeak");

            AttributeDefinitions msChromPeakDefs = MsChromPeak.MSChromPeakAttributeDefinitions;

            // Copy the entries from MsChromPeakAttributeDefinitions into this derived class.
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in msChromPeakDefs.Dictionary)
            {
                ResultAttributeInfo attrInfo = kvp.Value;
                // Each inherited entry is copied with all its flags before the MS/MS-specific
                // attributes are appended.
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

            // The four baseline bounds are retention times, tagged AcqTime like StartX and EndX.
            m_s_attrDefs.Add(ResultAttribute.MSBase1End, typeof(double), DataValueType.AcqTime, false, false);
            m_s_attrDefs.Add(ResultAttribute.MSBase1Start, typeof(double), DataValueType.AcqTime, false, false);
            m_s_attrDefs.Add(ResultAttribute.MSBase2End, typeof(double), DataValueType.AcqTime, false, false);
            m_s_attrDefs.Add(ResultAttribute.MSBase2Start, typeof(double), DataValueType.AcqTime, false, false);
            m_s_attrDefs.Add(ResultAttribute.MaxMergeHeight, typeof(double), DataValueType.IntensityAbundance, false, false);
            m_s_attrDefs.Add(ResultAttribute.MergedPeakCount, typeof(int), DataValueType.Int32, false, false);
            // Both enum attributes are tagged Int32 for units but are stored as their enum types;
            // the accessors unbox them as PeakErrorFlags and PeakStatus.
            m_s_attrDefs.Add(ResultAttribute.PeakError, typeof(PeakErrorFlags), DataValueType.Int32, false, false);
            m_s_attrDefs.Add(ResultAttribute.PeakStatus, typeof(PeakStatus), DataValueType.Int32, true, false);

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
            base.VInitializeUnitDictionary();
            IUnitDictionary unitDictionary = UnitsDictionary;
            // MzChromatographic is the same value type as the base's MzPos, whose unit is kept.
            UnitDictionary.AddToDictionary(unitDictionary, DataValueType.MzChromatographic, DataUnit.MZ, true);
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
            string ClassName = "MsMsChromPeak+";
            base.VGetObjectData(info, context);
            // Uses a class-prefixed key so that it does not collide with the base classes' version
            // keys.
            info.AddValue(ClassName + "m_version", this.m_version);
        }


        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MsMsChromPeak(SerializationInfo info, StreamingContext context)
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
            // The catch simply rethrows, so any failure reaches the caller unchanged, with its
            // stack preserved by the bare throw.
            try
            {
                base.VDeserializeData(info, context);

                string actualClassName = string.Empty;
                // Any version other than m_version aborts the read.
                int readVersion = SerializationUtilities.ReadVersion(info, "MsMsChromPeak", out actualClassName);
                if (readVersion != m_version)
                    throw new SerializationException("Unrecognized m_version for MsMsChromPeak deserialization");

                // Restores the definitions and default units; deserialization reaches none of the
                // public constructors.
                InitializeInstance(null);
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region ctor

        /// <summary>
        /// static ctor
        /// </summary>
        static MsMsChromPeak()
		{
			// The definitions must be built before SupportedAttributes is read.
			CreateAttributeDefinitions();
			m_supportedAttrs = ((IResultAttributeDefinitions)m_s_attrDefs).SupportedAttributes;
		}

		/// <summary>
		/// Construct a MsMsChromPeak
		/// </summary>
		public MsMsChromPeak() : base()
		{
            InitializeInstance(null);
		}

        /// <summary>
        /// Construct an empty MsMsChromPeak with specific units
        /// </summary>
        /// <param name="upList"></param>
        public MsMsChromPeak(List<IUnitsAndPrecision> upList)
            : base()
        {
            InitializeInstance(upList);
        }

        private void InitializeInstance(List<IUnitsAndPrecision> upList)
        {
            ResultAttributeValueDictionary.AttrDefDictionary = MSMSChromPeakAttributeDefinitions;
            VInitializeUnitDictionary();

            // Modify the units on any of the given data types and unit pairs
            if (upList != null)
            {
                // update the dictionary
                IUnitDictionary unitDict = UnitsDictionary;
                // The true argument is passed here, whereas MsChromPeak passes false to the same
                // call.
                foreach (IUnitsAndPrecision up in upList)
                    UnitDictionary.UpdateDictionaryUnits(unitDict, up.DataValueType, up.DataUnit, true);
            }
        }

        /// <summary>
		/// Copy constructor for MsMsChromPeak
		/// </summary>
		/// <param name="source">Existing object to be copied.</param>
		public MsMsChromPeak (MsMsChromPeak source)
			: base (source)
		{
		}

		#endregion // ctor

		#region Implementation of Abstract PeakBase methods

        /// <summary>
        /// When m_hasOldSymmetry is true, we need to set the Symmetry Attribute. Otherwise, 
        /// this would not meet the requirement of the base class Peak. 
        /// </summary>
        protected override void VDoDeserializationCleanup()
        {
            base.VDoDeserializationCleanup();
            // A pending symmetry value is pushed through the IChromPeak setter once the base
            // cleanup has run. The flag is then cleared so the value is applied only once.
            if (m_hasOldSymmetry)
            {
                IChromPeak symm = this as IChromPeak;
                symm.Symmetry = m_symmetry;
                m_hasOldSymmetry = false;
            }

        }

        /// <summary>
        /// Neither field is set anywhere in this file; only the cleanup above reads them.
        /// </summary>
        private double m_symmetry;
        private bool m_hasOldSymmetry;

		/// <summary>
		/// Calls base Peak type to copy information from source.
		/// </summary>
		/// <param name="source">
		/// Source object for copy operation.
		/// </param>
		protected override void VCopyFromSource(IPeak source)
		{
			// The base copy happens before the type check, so an ArgumentException can follow a
			// partial copy.
			base.VCopyFromSource(source);

			MsMsChromPeak msmsChromSource = source as MsMsChromPeak;

			if (msmsChromSource == null)
			{
				throw new System.ArgumentException("Parameter is not a MsMsChromPeak","source");
			}
		}
		#endregion Implementation of Abstract PeakBase methods

		/// <summary>
		/// Abstract virtual
		/// </summary>
		/// <returns></returns>
		protected override object VAttributeValue(ResultAttribute attribute)
		{
            switch (attribute)
            {
                case ResultAttribute.AccumulationTime:
                    return ((IMsMsChromPeak)this).AccumulationTime;
                case ResultAttribute.PeakError:
                    return ((IMsMsChromPeak)this).PeakError;
                case ResultAttribute.PeakStatus:
                    return ((IMsMsChromPeak)this).PeakStatus;
                case ResultAttribute.MaxMergeHeight:
                    return ((IMsMsChromPeak)this).MaxMergeHeight;
                case ResultAttribute.MergedPeakCount:
                    return ((IMsMsChromPeak)this).MergedPeakCount;
                case ResultAttribute.MSBase1Start:
                    return ((IMsMsChromPeak)this).Base1Start;
                case ResultAttribute.MSBase2Start:
                    return ((IMsMsChromPeak)this).Base2Start;
                case ResultAttribute.MSBase1End:
                    return ((IMsMsChromPeak)this).Base1End;
                case ResultAttribute.MSBase2End:
                    return ((IMsMsChromPeak)this).Base2End;
                // MfApexIndex has no entry added in CreateAttributeDefinitions. Reading it works
                // only if the copied MsChromPeak table defines it and an int is stored under it.
                case ResultAttribute.MfApexIndex:
                    return ((IMsMsChromPeak)this).MfApexIndex;
                default:
                    return base.VAttributeValue(attribute);
            }
        }

		/// <summary>
		/// Abstract virtual.
		/// </summary>
		/// <returns></returns>
		protected override PeakBase VClone() 
		{
			return new MsMsChromPeak(this);
		}

		/// <summary>
		/// Abstract virtual
		/// </summary>
		/// <returns></returns>
		protected override AttributeDefinitions VGetAttributeDefinitions()
		{
			return m_s_attrDefs;
		}

        #region Interface IMsMsChromPeak

		/// <summary>
		/// Accumulation time in milliseconds.
		/// </summary>
		double IMsMsChromPeak.AccumulationTime
		{
			get {	return (double)ResultAttributeValueDictionary[ResultAttribute.AccumulationTime];	}
			set {	ResultAttributeValueDictionary[ResultAttribute.AccumulationTime] = value;	}
		}

		/// <summary>
		/// Base 1 end retention time in minutes.
		/// </summary>
		double IMsMsChromPeak.Base1End
		{
			get {	return (double)ResultAttributeValueDictionary[ResultAttribute.MSBase1End];	}
			set {	ResultAttributeValueDictionary[ResultAttribute.MSBase1End] = value;	}
		}

		/// <summary>
		/// Base 1 start retention time in minutes.
		/// </summary>
		double IMsMsChromPeak.Base1Start
		{
			get {	return (double)ResultAttributeValueDictionary[ResultAttribute.MSBase1Start];	}
			set {	ResultAttributeValueDictionary[ResultAttribute.MSBase1Start] = value;	}
		}

		/// <summary>
		/// Base 2 end retention time in minutes.
		/// </summary>
		double IMsMsChromPeak.Base2End
		{
			get {	return (double)ResultAttributeValueDictionary[ResultAttribute.MSBase2End];	}
			set {	ResultAttributeValueDictionary[ResultAttribute.MSBase2End] = value;	}
		}

		/// <summary>
		/// Base 2 start retention time in minutes.
		/// </summary>
		double IMsMsChromPeak.Base2Start
		{
			get {	return (double)ResultAttributeValueDictionary[ResultAttribute.MSBase2Start];	}
			set {	ResultAttributeValueDictionary[ResultAttribute.MSBase2Start] = value;	}
		}

		/// <summary>
		/// Height of biggest peak that was merged to make this one.
		/// </summary>
		double IMsMsChromPeak.MaxMergeHeight
		{
			get {	return (double)ResultAttributeValueDictionary[ResultAttribute.MaxMergeHeight];	}
			set {	ResultAttributeValueDictionary[ResultAttribute.MaxMergeHeight] = value;	}
		}

		/// <summary>
		/// Number of peaks merged to make this one.
		/// </summary>
		int IMsMsChromPeak.MergedPeakCount
		{
			get {	return (int)ResultAttributeValueDictionary[ResultAttribute.MergedPeakCount];	}
			set {	ResultAttributeValueDictionary[ResultAttribute.MergedPeakCount] = value;	}
		}

		int IMsMsChromPeak.MfApexIndex
		{
			get {	return (int)ResultAttributeValueDictionary[ResultAttribute.MfApexIndex];	}
			set {	ResultAttributeValueDictionary[ResultAttribute.MfApexIndex] = value;	}
		}

		/// <summary>
		/// Peak error codes.
		/// </summary>
		PeakErrorFlags IMsMsChromPeak.PeakError
		{
			// The stored value must be a boxed PeakErrorFlags; a plain int fails the cast.
			get {	return (PeakErrorFlags)ResultAttributeValueDictionary[ResultAttribute.PeakError];	}
			set {	ResultAttributeValueDictionary[ResultAttribute.PeakError] = value;	}
		}

		/// <summary>
		/// Peak status flags.
		/// </summary>
		PeakStatus IMsMsChromPeak.PeakStatus
		{
			get {	return (PeakStatus)ResultAttributeValueDictionary[ResultAttribute.PeakStatus];	}
			set {	ResultAttributeValueDictionary[ResultAttribute.PeakStatus] = value;	}
		}

		#endregion // interface IMsMsChromPeak
	}
}
