#region Using directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Agilent.MassSpectrometry.DataAnalysis
{									 
	/// <summary>
	/// Deconvoluted mass spectrum peak.
	/// </summary>
	[Serializable()]
	public class DeconvolutedMsPeak : MsPeak, IDeconvolutedMsPeak, ISerializable
	{
        #region class-wide data

        /// <summary>
        /// Written into every serialized DeconvolutedMsPeak; deserialization rejects any stream
        /// whose stored version differs, so changing this value makes previously saved peaks
        /// unreadable.
        /// </summary>
        private int m_version = 2;

        #endregion

        #region Support for AttributeDefinitions

        /// <summary>
        /// A dictionary that shows the data type for each ResultAttributes value,
        /// preset with the definitions for this class.  It contains all of the atribute value
        /// types for ResultAttributes that are defined on this type.
        /// </summary>
        private static AttributeDefinitions m_s_attrDefs = null;

        // When the class is loaded, this static constructor is called
        static DeconvolutedMsPeak()
        {
            // Runs once before first use of the type, so every instance and the static accessors
            // see the same populated definitions. It depends on MsPeak's definitions already being
            // built.
            CreateAttributeDefinitions();
        }

        /// <summary>
        /// Gets a reference to the AttributeDefinitions object used by the DeconvolutedMsPeak class.
        /// </summary>
        public static AttributeDefinitions DeconvolutedMsPeakAttributeDefinitions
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
            // The table starts empty and holds only the inherited entries let through below plus
            // the peak-specific ones added after the loop.
            m_s_attrDefs = new AttributeDefinitions("DeconvolutedMsPeak");

            AttributeDefinitions msPeakDefs = MsPeak.MSPeakAttributeDefinitions;

            // Copy the entries from MsPeakAttributeDefinitions for those attributes that are also
            // associated with this derived class.  Use nearly the same definition except for:
            //   -- the DataValueType, which is part of the AttributeInfo object
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in msPeakDefs.Dictionary)
            {
                ResultAttributeInfo attrInfo = kvp.Value;

                switch (kvp.Key)
                {
                    // MassEndX is kept but re-declared with a Double data value type, so its units
                    // are looked up under Double instead of the base class's type.
                    case ResultAttribute.MassEndX:
                        // the data value type is different from the base class
                        m_s_attrDefs.Add(
                            kvp.Key,
                            attrInfo.Type,
                            DataValueType.Double,
                            attrInfo.SuitableForObjectLabel,
                            attrInfo.IsAKey);

                        break;
                    // Every key listed here is dropped. A value for one of these attributes has no
                    // definition on this class, so it cannot be labelled, tabled or unit-converted
                    // here.
                    case ResultAttribute.DeconMsPeakId:
                    case ResultAttribute.DeconMsPeakIdType:
                    case ResultAttribute.SpectrumIdentifier:
                    case ResultAttribute.MeasuredMass:
                    case ResultAttribute.Mass:
                    case ResultAttribute.MassEndX_UserSelected:
                    case ResultAttribute.CompoundDbAssignmentStatus:
                    case ResultAttribute.MzGroupIndex:
                    case ResultAttribute.DeconPeakIndex:
                    case ResultAttribute.Resolution:
                    case ResultAttribute.SpectrumLocation:
                    case ResultAttribute.BkgndIntensity:
                    case ResultAttribute.SignalToNoise:
                    case ResultAttribute.RetentionTime:
                    case ResultAttribute.ChromatogramId:
                        // if you don't want this attribute included in this derived class, simply don't
                        // Add this KeyValuePair here.
                        break;
                    default:
                        // Copies every other inherited entry as-is, including the table and
                        // computed flags, with an empty string in the second argument.
                        m_s_attrDefs.Add(
                            kvp.Key,
                            string.Empty,
                            attrInfo.Type,
                            attrInfo.DataValueType,
                            attrInfo.SuitableForObjectLabel,
                            attrInfo.IsAKey,
                            attrInfo.SuitableForTable,
                            attrInfo.IsComputed);
                        break;
                }
            }

            // Peak-specific attributes. Their data value types choose the units set in
            // VInitializeUnitDictionary: Double maps to Ratio, MzChromatographic to MZ, and
            // DeconArea to ProbabilityRatio.
            m_s_attrDefs.Add(ResultAttribute.Width, typeof(double), DataValueType.Double, true, false);
            m_s_attrDefs.Add(ResultAttribute.FitScore, typeof(int), DataValueType.Int32, false, false);
            m_s_attrDefs.Add(ResultAttribute.StartX, typeof(double), DataValueType.MzChromatographic, false, false);
            m_s_attrDefs.Add(ResultAttribute.EndX, typeof(double), DataValueType.MzChromatographic, false, false);
            m_s_attrDefs.Add(ResultAttribute.Area, typeof(double), DataValueType.DeconArea, false, false);
            // Significance is stored as a double but tagged Int32, so it takes whatever unit the
            // base class assigns to Int32.
            m_s_attrDefs.Add(ResultAttribute.Significance, typeof(double), DataValueType.Int32, true, false);
            m_s_attrDefs.Add(ResultAttribute.Uncertainty, typeof(double), DataValueType.Double, true, false);
            m_s_attrDefs.Add(ResultAttribute.MaximumEntropyPeakHeight, typeof(double), DataValueType.PeakHeight, true, false);
            m_s_attrDefs.Add(ResultAttribute.PeakModelingPeakHeight, typeof(double), DataValueType.PeakHeight, true, false);
            m_s_attrDefs.Add(ResultAttribute.Volume, typeof(double), DataValueType.PeakVolume, false, false);

            // These may be temporary
            // Note that isComputed is true, even though we are storing calculated values.
            m_s_attrDefs.Add(ResultAttribute.RelativeQuantArea, typeof(double), DataValueType.RelativeQuantPeakAreaAbundance, true, false, true);
            // The trailing true marks both relative-quant attributes as computed.
            m_s_attrDefs.Add(ResultAttribute.RelativeQuantHeight, typeof(double), DataValueType.RelativeQuantPeakHeightAbundance, true, false, true);
        } // CreateAttributeDefinitions

        #endregion Support for AttributeDefinitions

		#region Support for Units

		/// <summary>
		/// Initializes a IUnitDictionary object that defines the default units for
		/// item data types supported by this individual ResultAttributes value.
		/// </summary>
		/// <remarks>
		/// The data type <see cref="DataValueType"/> is a key into the default unit valuestor, represented
		/// by a <see cref="DataValue"/>
		/// </remarks>
		protected override void VInitializeUnitDictionary()
		{
			// The base defaults load first, and then this class's three entries are added over
			// them.
			base.VInitializeUnitDictionary();
            IUnitDictionary unitDictionary = UnitsDictionary;
            // Width and Uncertainty are declared as Double and so are shown as Ratio. The re-typed
            // MassEndX also lands under Double.
            UnitDictionary.AddToDictionary(unitDictionary, DataValueType.Double, DataUnit.Ratio, true);
            UnitDictionary.AddToDictionary(unitDictionary, DataValueType.MzChromatographic, DataUnit.MZ, true);
            UnitDictionary.AddToDictionary(unitDictionary, DataValueType.DeconArea, DataUnit.ProbabilityRatio, true);
        }

        #endregion // Support for units

        #region serialization

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Explicit ISerializable entry point. It forwards to the virtual method so that a
            // further subclass's override still runs.
            VGetObjectData(info, context);
        }

        /// <summary>
        /// Serialization: GetObjectData
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Prefixing the key keeps this version separate from version keys that base classes
            // write into the same SerializationInfo.
            string ClassName = "DeconvolutedMsPeak+";
            // Base data is written first, and VDeserializeData reads base data first in the same
            // way.
            base.VGetObjectData(info, context);
            info.AddValue(ClassName + "m_version", this.m_version);
        }


        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected DeconvolutedMsPeak(SerializationInfo info, StreamingContext context)
            : base()
        {
            // The stored version must match m_version, otherwise a SerializationException
            // propagates out of the constructor.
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

            // The initial value is discarded because the out parameter overwrites it.
            string actualClassName = "DeconvolutedMsPeak";
            int readVersion = SerializationUtilities.ReadVersion(info, "DeconvolutedMsPeak", out actualClassName);
            if (readVersion != m_version)
                throw new SerializationException("Unrecognized m_version for DeconvolutedMsPeak deserialization: " + readVersion.ToString(System.Globalization.CultureInfo.CurrentUICulture));

            // Deserialization bypasses the public constructors, so the attribute definitions and
            // default units are reattached here. Serialized unit overrides are not restored at
            // this point, because null is passed.
            InitializeInstance(null);
        }

        #endregion

        #region ctor
		
		/// <summary>
		/// Construct an empty DeconvolutedMsPeak
		/// </summary>
		public DeconvolutedMsPeak()
			: base()
		{
            InitializeInstance(null);
		}

        /// <summary>
        /// Construct an empty DeconvolutedMsPeak
        /// </summary>
        public DeconvolutedMsPeak(List<IUnitsAndPrecision> upList)
            : base()
        {
            InitializeInstance(upList);
        }

        private void InitializeInstance(List<IUnitsAndPrecision> upList)
        {
            // Binds this instance's value dictionary to the class-wide definitions. The typed
            // accessors below depend on these entries existing.
            this.ResultAttributeValueDictionary.AttrDefDictionary = DeconvolutedMsPeakAttributeDefinitions;
            VInitializeUnitDictionary();

            // Modify the units on any of the given data types and unit pairs
            if (upList != null)
            {
                // convert from list to dictionary
                IUnitDictionary unitsDict = UnitsDictionary;
                // Applied after the defaults so that caller units take precedence. Whether a
                // duplicate DataValueType replaces the entry or throws depends on the
                // IUnitDictionary.Add implementation.
                foreach (IUnitsAndPrecision up in upList)
                    unitsDict.Add(up.DataValueType, up.DataUnit);
                // Written back through the setter so the property sees the modified dictionary.
                UnitsDictionary = unitsDict;
            }
        }

        /// <summary>
		/// Copy constructor for DeconvolutedMsPeak
		/// </summary>
		/// <param name="source">Existing object to be copied.</param>
		public DeconvolutedMsPeak (DeconvolutedMsPeak source)
            : base(source)
		{

		}

		#endregion // ctor

        #region Implementation of abstract PeakBase methods

		/// <summary>
		/// Calls base Peak type to copy information from source.
		/// </summary>
		/// <param name="source">
		/// Source object for copy operation.
		/// </param>
		protected override void VCopyFromSource(IPeak source)
		{
			// The base class copies first. A wrong source type is reported only afterwards, so
			// base state may already have been changed when the ArgumentException is thrown.
			base.VCopyFromSource(source);

            DeconvolutedMsPeak deconSource = source as DeconvolutedMsPeak;
            if (deconSource == null)
            {
                throw new ArgumentException(
                    BaseUtilities.GetResourceString("Parameter_Is_Not_DeconvolutedMsPeak", true),
                    "source");
            }
		}

		/// <summary>
		/// Abstract virtual
		/// </summary>
		/// <returns></returns>
		protected override PeakBase VClone()
		{
			return new DeconvolutedMsPeak(this);
		}

		/// <summary>
		/// Abstract virtual
		/// </summary>
		/// <param name="attribute"></param>
		/// <returns></returns>
		protected override object VAttributeValue(ResultAttribute attribute)
		{
			// Only attributes with typed accessors are answered here; any other key, including
			// PeakModelingPeakHeight and Volume, goes to the base class.
			switch (attribute)
			{
			case ResultAttribute.Width:
				return ((IDeconvolutedMsPeak)this).Width;
			case ResultAttribute.FitScore:
				return ((IDeconvolutedMsPeak)this).FitScore;
			case ResultAttribute.StartX:
				return ((IDeconvolutedMsPeak)this).StartX;
			case ResultAttribute.EndX:
				return ((IDeconvolutedMsPeak)this).EndX;
			case ResultAttribute.Area:
				return ((IDeconvolutedMsPeak)this).Area;
			case ResultAttribute.Significance:
				return ((IDeconvolutedMsPeak)this).Significance;
			case ResultAttribute.Uncertainty:
				return ((IDeconvolutedMsPeak)this).Uncertainty;
			case ResultAttribute.MaximumEntropyPeakHeight:
				return ((IDeconvolutedMsPeak)this).MaximumEntropyPeakHeight;
			default:
				return base.VAttributeValue(attribute);
			}
		}

		/// <summary>
		/// Abstract virtual
		/// </summary>
		/// <returns></returns>
		protected override AttributeDefinitions VGetAttributeDefinitions()
		{
			return m_s_attrDefs;
		}
		#endregion // Implementation of abstract PeakBase methods

		#region Interface IDeconvolutedMsPeak

		double IDeconvolutedMsPeak.Width
		{
			// The unboxing cast requires the stored object to be exactly a double. An int or a
			// missing entry (null) throws here.
			get { return (double)ResultAttributeValueDictionary[ResultAttribute.Width]; }
			set { ResultAttributeValueDictionary[ResultAttribute.Width] = value; }
		}

		int IDeconvolutedMsPeak.FitScore
		{
			// FitScore must be stored as an int, matching its typeof(int) definition.
			get { return (int)ResultAttributeValueDictionary[ResultAttribute.FitScore]; }
			set { ResultAttributeValueDictionary[ResultAttribute.FitScore] = value; }
		}

		double IDeconvolutedMsPeak.EndX
		{
			get { return (double)ResultAttributeValueDictionary[ResultAttribute.EndX]; }
			set { ResultAttributeValueDictionary[ResultAttribute.EndX] = value; }
		}

		double IDeconvolutedMsPeak.StartX
		{
			get { return (double)ResultAttributeValueDictionary[ResultAttribute.StartX]; }
			set { ResultAttributeValueDictionary[ResultAttribute.StartX] = value; }
		}

		double IDeconvolutedMsPeak.Area
		{
			get { return (double)ResultAttributeValueDictionary[ResultAttribute.Area]; }
			set { ResultAttributeValueDictionary[ResultAttribute.Area] = value; }
		}

		double IDeconvolutedMsPeak.Significance
		{
			// Significance is defined as typeof(double), so a double is stored and unboxed despite
			// its Int32 data value type.
			get { return (double)ResultAttributeValueDictionary[ResultAttribute.Significance]; }
			set { ResultAttributeValueDictionary[ResultAttribute.Significance] = value; }
		}

		double IDeconvolutedMsPeak.Uncertainty
		{
			get { return (double)ResultAttributeValueDictionary[ResultAttribute.Uncertainty]; }
			set { ResultAttributeValueDictionary[ResultAttribute.Uncertainty] = value; }
		}

		double IDeconvolutedMsPeak.MaximumEntropyPeakHeight
		{
			get { return (double)ResultAttributeValueDictionary[ResultAttribute.MaximumEntropyPeakHeight]; }
			set { ResultAttributeValueDictionary[ResultAttribute.MaximumEntropyPeakHeight] = value; }
		}

        double IDeconvolutedMsPeak.PeakModelingPeakHeight
        {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.PeakModelingPeakHeight]; }
            set { ResultAttributeValueDictionary[ResultAttribute.PeakModelingPeakHeight] = value; }
        }

        double IDeconvolutedMsPeak.Volume
        {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.Volume]; }
            set { ResultAttributeValueDictionary[ResultAttribute.Volume] = value; }
        }
        
        /// <summary>
        /// Not in interface because no plan to officially add this
        /// </summary>
        public double RelativeQuantArea
        {
            // Public members rather than interface members, so they are reachable only on the
            // concrete type.
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.RelativeQuantArea]; }
            set { ResultAttributeValueDictionary[ResultAttribute.RelativeQuantArea] = value; }
        }

        /// <summary>
        /// Not in interface because no plan to officially add this
        /// </summary>
        public double RelativeQuantHeight
        {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.RelativeQuantHeight]; }
            set { ResultAttributeValueDictionary[ResultAttribute.RelativeQuantHeight] = value; }
        }
		#endregion
	}
}
