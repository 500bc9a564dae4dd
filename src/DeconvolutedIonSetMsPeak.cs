using System;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis {
    /// <summary>
    /// A Deconvoluted Ion Set MS Peak
    /// </summary>
    [Serializable]
    public class DeconvolutedIonSetMsPeak : MsPeak, IDeconvolutedIonSetMsPeak, ISerializable {
        #region Static initialization
        /// <summary>
        /// These definitions are shared by all instances and are built once by the static
        /// constructor.
        /// </summary>
        private static AttributeDefinitions m_s_attrDefs;
        /// <summary>
        ///DeconvolutedIonSetMsPeak AttributeDefinitions instance. This represents attributes whose 
        ///instances are supported by DeconvolutedIonSetMsPeak and its derivatives.
        /// </summary>
        public static AttributeDefinitions DeconvolutedIonSetMsPeakAttributeDefinitions {
            get {
                return m_s_attrDefs;
            }
        }

        /// <summary>
        ///DeconvolutedIonSetMsPeak AttributeDefinitions instance as IResultAttributeDefinitions for convenience. 
        /// </summary>
        public static IResultAttributeDefinitions PeakAttributeDefs {
            get {
                return m_s_attrDefs;
            }
        }
        /// <summary>
        /// The definitions start from the MsPeak definitions. Listed chromatographic and shape
        /// attributes are dropped. AbsoluteMzDifference is redefined as a computed double, and all
        /// other attributes are copied with their flags.
        /// </summary>
        private static void CreateAttributeDefinitions() {
            m_s_attrDefs = new AttributeDefinitions("DeconvolutedIonSetMsPeak");
            //DeconvolutedIonSetMsPeakattributes are comprised of the following
            AttributeDefinitions msPeakDefs = MSPeakAttributeDefinitions;
            foreach (System.Collections.Generic.KeyValuePair<ResultAttribute, ResultAttributeInfo> pair in msPeakDefs.Dictionary) {
                ResultAttributeInfo aInfo = pair.Value;
                switch (pair.Key) {
                case ResultAttribute.AbsoluteMzDifference:
                    m_s_attrDefs.Add(ResultAttribute.AbsoluteMzDifference, typeof(double), DataValueType.AbsoluteCentroidPositionWithinWaveform, false, false);
                    m_s_attrDefs.Dictionary[ResultAttribute.AbsoluteMzDifference].IsComputed = true;
                    break;
                case ResultAttribute.FWHM:
                    break;
                case ResultAttribute.Width:
                    break;
                case ResultAttribute.SoftHeight:
                    break;
                case ResultAttribute.SoftArea:
                    break;
                case ResultAttribute.Resolution:
                    break;
                case ResultAttribute.SignalNoise:
                    break;
                case ResultAttribute.CenterTime:
                    break;
                case ResultAttribute.Symmetry:
                    break;
                case ResultAttribute.ExtendedSpectrumThreshold:
                case ResultAttribute.UsedSpectrumThresholdTable:
                    break;
                case ResultAttribute.StandardDeviation:
                    break;
                case ResultAttribute.ReIntegrationState:
                case ResultAttribute.BaseHeight:
                case ResultAttribute.BaseArea:
                    break;
                default:
                    m_s_attrDefs.Add(pair.Key, aInfo.Category, aInfo.Type, aInfo.DataValueType, aInfo.SuitableForObjectLabel,
                        aInfo.IsAKey, aInfo.SuitableForTable, aInfo.IsComputed);
                    //Abbreviations, need revisit should the resources change
                    if ((pair.Key != ResultAttribute.CenterY) && (pair.Key != ResultAttribute.RelativeMzDifference)) {
                        m_s_attrDefs.Dictionary[pair.Key].AbbreviatedName = aInfo.AbbreviatedName;
                        m_s_attrDefs.Dictionary[pair.Key].Description = aInfo.Description;
                        m_s_attrDefs.Dictionary[pair.Key].DisplayName = aInfo.DisplayName;
                    }
                    break;
                }
            }
            // Mass attributes are added after the loop. MassDifference is marked computed, so it
            // is derived from CalculatedMass and Mass rather than stored.
            m_s_attrDefs.Add(ResultAttribute.CalculatedMass, typeof(double), DataValueType.NeutralMonoisotopicMass, false, false);
            m_s_attrDefs.Add(ResultAttribute.Mass, typeof(double), DataValueType.NeutralMonoisotopicMass, false, false);
            m_s_attrDefs.Add(ResultAttribute.MassDifference, typeof(double), DataValueType.NeutralMonoisotopicMassDifference, false, false);
            m_s_attrDefs.Dictionary[ResultAttribute.MassDifference].IsComputed = true;
        }

        /// <summary>
        /// VInitializeUnitDictionary adds new Key Value pairs to the unit dicitionary.
        /// It serves to give the developer a chance to modify/aadd units for the unit
        /// dictionary in the derived class.
        /// </summary>
        /// <seealso cref="IUnitDictionary"/>
        protected override void VInitializeUnitDictionary() {
            // Base units come first, then the mass types are shown in Daltons.
            base.VInitializeUnitDictionary();
            IUnitDictionary u_dictionary = this.UnitsDictionary;
            UnitDictionary.AddToDictionary(u_dictionary, Agilent.MassSpectrometry.DataAnalysis.DataValueType.NeutralMonoisotopicMass, DataUnit.Dalton, true); //Added and changed display variable to true
            UnitDictionary.AddToDictionary(u_dictionary, Agilent.MassSpectrometry.DataAnalysis.DataValueType.Mass, DataUnit.Dalton, true); //Added and changed display variable to true
            UnitDictionary.AddToDictionary(u_dictionary, Agilent.MassSpectrometry.DataAnalysis.DataValueType.NeutralMonoisotopicMassDifference, DataUnit.Dalton, true); //Added and changed display variable to true
            // The centroid position is set to an object count in both branches, so the result is
            // the same whether or not the base added that key.
            if (u_dictionary.ContainsKey(DataValueType.AbsoluteCentroidPositionWithinWaveform)) {
                u_dictionary[DataValueType.AbsoluteCentroidPositionWithinWaveform] = DataUnit.ObjectCount;
            } else {
                u_dictionary.Add(DataValueType.AbsoluteCentroidPositionWithinWaveform, DataUnit.ObjectCount);
            }
        }
        #endregion

        #region Serialization Support (ISerializable Implementation)

        private int m_version = 1;
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
            this.VGetObjectData(info, context);
        }

        /// <summary>
        /// VGetObjectData is called by the public sealed GetObjectData() to push
        /// data into the serializable collection that represents the state
        /// of this instance.
        /// </summary>
        /// <seealso cref="ISerializable"/>
        /// <seealso cref="SerializationInfo"/>
        /// <seealso cref="StreamingContext"/>
        protected override void VGetObjectData(SerializationInfo info, StreamingContext context) {
            // Keys are prefixed with the class name so they stay apart from base class entries in
            // the same SerializationInfo.
            string className = "DeconvolutedIonSetMsPeak+";
            base.VGetObjectData(info, context);
            info.AddValue(className + "m_version", m_version);
        }

        /// <summary>
        /// The instance constructor needed for the serialization subsystem to deserialize this instance.
        /// </summary>
        /// <seealso cref="ISerializable"/>
        /// <seealso cref="SerializationInfo"/>
        /// <seealso cref="StreamingContext"/>
        protected DeconvolutedIonSetMsPeak(SerializationInfo info, StreamingContext context) {
            this.VDeserializeData(info, context);
        }

        /// <summary>
        /// VDeserializeData is called by the private constructor used by the
        /// serialization subsystem to convey the previously serialized data and thereby
        /// reconstitute the state of this instance.
        /// </summary>
        /// <seealso cref="ISerializable"/>
        /// <seealso cref="SerializationInfo"/>
        /// <seealso cref="StreamingContext"/>
        protected override void VDeserializeData(SerializationInfo info, StreamingContext context) {
            base.VDeserializeData(info, context);
            string className = string.Empty;
            // Only version 1 is accepted. Any other stored version throws instead of loading
            // partial state.
            int version = SerializationUtilities.ReadVersion(info, "DeconvolutedIonSetMsPeak", out className);
            if (version != m_version) {
                throw new SerializationException("Unrecognized m_version for DeconvolutedIonSetMsPeak deserialization");
            }
            // The attribute definitions and units are re-bound after deserialization in the same
            // way as in the constructors.
            InitializeInstance(null);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Static Constructor, initializes the AttributeDefinitions
        /// </summary>
        static DeconvolutedIonSetMsPeak() {
            CreateAttributeDefinitions();
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DeconvolutedIonSetMsPeak() {
            InitializeInstance(null);
        }

        /// <summary>
        /// DeconvolutedIonSetMsPeak value constructor
        /// </summary>
        /// <param name="upList">
        /// A List of IUnitsAndPrecision instances that will override existing units defaults of the DODictionary
        /// </param>
        public DeconvolutedIonSetMsPeak(System.Collections.Generic.List<IUnitsAndPrecision> upList) {
            InitializeInstance(upList);
        }

        private void InitializeInstance(System.Collections.Generic.List<IUnitsAndPrecision> upList) {
            // Definitions are bound before units are set up. Entries in upList are then added on
            // top of the defaults.
            this.ResultAttributeValueDictionary.AttrDefDictionary = DeconvolutedIonSetMsPeakAttributeDefinitions;
            VInitializeUnitDictionary();
            if (upList != null) {
                IUnitDictionary u_dictionary = UnitsDictionary;
                foreach (IUnitsAndPrecision value in upList) {
                    u_dictionary.Add(value.DataValueType, value.DataUnit);
                }
                UnitsDictionary = u_dictionary;
            }
        }

        /// <summary>
        /// DeconvolutedIonSetMsPeak copy constructor, this is a "deep" copy implementation
        /// which causes a complete clone of this object/instance.
        /// </summary>
        /// <param name="source">This is the object/instance that will be copied.
        ///The clone instance must be of the same type or derived type.
        /// </param>
        public DeconvolutedIonSetMsPeak(DeconvolutedIonSetMsPeak source) : base((MsPeak)source) {
        }
        #endregion

        #region IPeak Members
        /// <summary>
        /// VCopyFromSource, the Virtual (protected) Method that is called by the
        /// Copy Constructor and the Clone Method to carry out the task of 
        /// copying the state of source to the target class instance.
        /// </summary>
        /// <param name="source">IPeak typed instance that serves as the source
        /// from which State is copied. The actual class instance that calls this
        /// method should be assignment compatible with the computed type from which
        /// the stae is being copied over!
        /// </param>
        protected override void VCopyFromSource(IPeak source) {
            base.VCopyFromSource(source); //will use the attributes object to do copy
            IDeconvolutedIonSetMsPeak dpeak = source as IDeconvolutedIonSetMsPeak;
        }

        /// <summary>
        /// VClone is a Virtual Method that is called by ICloneable.Clone and
        /// PeakBase.Clone methods. It is intended to be overridden by derived
        /// classes that need to also clone a new DeconvolutedIonSetMsPeak instance.
        /// </summary>
        /// <returns>
        /// Returns a new instance of DeconvolutedIonSetMsPeak.
        /// </returns>
        protected override PeakBase VClone() {
            return new Agilent.MassSpectrometry.DataAnalysis.DeconvolutedIonSetMsPeak(this);
        }
        #endregion

        #region IResultAttributes Implementors
        /// <summary>
        /// VGetAttributeDefinitions is a virtual (protected) method that returns
        /// the Attribute Definitions specified by a specific collection. All 
        /// result attributes are defined via definitions and this method must
        /// specify which collection the attributes are being retrieved from.
        /// </summary>
        /// <returns>
        /// Returns an instance of IResultAttributeDefinitionsClass. This reference
        /// is expected to be that of a Static field of the Class that implements this
        /// interface. This method is intended to be overridden by Implementors
        /// that serve as Base classes for other implementing classes.
        /// </returns>
        /// <seealso cref="IResultAttributeDefinitions"/>
        protected override AttributeDefinitions VGetAttributeDefinitions() {
            return m_s_attrDefs;
        }

        /// <summary>
        /// VCalculatedAttributeHasValue is a virtual, protected method, that
        /// determines if a calculated attribute has a legitimate value.
        /// </summary>
        /// <param name="attribute">
        /// The Attribute whose value is requested.
        /// </param>
        /// <returns>
        /// Returns Boolean(true) if the calculated attribute can yield a value when
        /// the property name used for the attribute is actually queried. In other 
        /// words, this method is expected to implement logic that would represent
        /// the result of of attribute knows = ( x != null).
        /// </returns>
        protected override bool VCalculatedAttributeHasValue(ResultAttribute attribute) {
            IResultAttributes thisAsIRA = this;
            switch (attribute) {
            case ResultAttribute.AbsoluteMzDifference:
            case ResultAttribute.RelativeMzDifference:
                // Both mz differences need non-null CenterY and CalculatedMz entries.
                return ((ResultAttributeValueDictionary[ResultAttribute.CenterY] != null) &&
                        (ResultAttributeValueDictionary[ResultAttribute.CalculatedMz] != null));
            case ResultAttribute.MassDifference:
                // MassDifference has a value only when both mass entries exist in the dictionary.
                return (ResultAttributeValueDictionary.ContainsKey(ResultAttribute.CalculatedMass) &&
                    ResultAttributeValueDictionary.ContainsKey(ResultAttribute.Mass));
            default:
                if (base.VCalculatedAttributeHasValue(attribute)) {
                    return true;
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// VCalculatedAttributeValues is a virtual, protected method, that returns
        /// a calculated attribute's value. 
        /// </summary>
        /// <param name="attribute">
        /// The Attribute whose value is requested.
        /// </param>
        /// <returns>
        /// Returns an object whose value is that of the calculated attribute. It is expected
        /// that a cast to the property's data type will be performed by the client.
        /// </returns>
        protected override object VCalculatedAttributeValues(ResultAttribute attribute) {
            switch (attribute) {
            case ResultAttribute.AbsoluteMzDifference:
                return (this as IMsPeak).AbsoluteMzDifference;
            case ResultAttribute.RelativeMzDifference:
                return (this as IMsPeak).RelativeMzDifference;
            case ResultAttribute.MassDifference:
                return (this as IDeconvolutedIonSetMsPeak).MassDifference;
            default:
                return base.VCalculatedAttributeValues(attribute);
            }
        }

        /// <summary>
        /// VAttributeValue is a virtual, protected method, that returns
        /// an attribute's value. This method is intended to be overriden by
        /// classes that implement this interface as a Base class.
        /// </summary>
        /// <param name="attribute">
        /// The Attribute whose value is requested.
        /// </param>
        /// <returns>
        /// Returns an object whose value is that of the attribute. It is expected
        /// that a cast to the property's data type will be performed by the client.
        /// </returns>
        protected override object VAttributeValue(ResultAttribute attribute) {
            switch (attribute) {
            // Residue and Index are left to the base class. The differences are computed on
            // request, and everything else is read directly from the dictionary.
            case ResultAttribute.Residue:
            case ResultAttribute.Index:
                return base.VAttributeValue(attribute);
            case ResultAttribute.AbsoluteMzDifference:
                return (this as IMsPeak).AbsoluteMzDifference;
            case ResultAttribute.RelativeMzDifference:
                return (this as IMsPeak).RelativeMzDifference;
            case ResultAttribute.MassDifference:
                return (this as IDeconvolutedIonSetMsPeak).MassDifference;
            default:
                return this.ResultAttributeValueDictionary[attribute];
            }
        }
        #endregion

        #region IDeconvolutedIonSetMsPeak Implementors
        double IDeconvolutedIonSetMsPeak.CalculatedMass {
            get {
                // The unboxing cast requires a double stored under CalculatedMass.
                return (double)this.ResultAttributeValueDictionary[ResultAttribute.CalculatedMass];
            }
            set {
                this.ResultAttributeValueDictionary[ResultAttribute.CalculatedMass] = value;
            }
        }
        double IDeconvolutedIonSetMsPeak.Mass {
            get {
                return (double)this.ResultAttributeValueDictionary[ResultAttribute.Mass];
            }
            set {
                this.ResultAttributeValueDictionary[ResultAttribute.Mass] = value;
            }
        }
        double IDeconvolutedIonSetMsPeak.MassDifference {
            get {
                if (((IResultAttributes)this).HasValue(ResultAttribute.MassDifference)) {
                    // The result is the calculated mass minus the measured mass. For example,
                    // 1000.50 - 1000.48 gives 0.02 Da.
                    return (this as IDeconvolutedIonSetMsPeak).CalculatedMass - (this as IDeconvolutedIonSetMsPeak).Mass;
                } else {
                    // This throws rather than returning a placeholder when either mass is absent.
                    throw new System.NotSupportedException(
                        BaseUtilities.GetResourceString("No_Value_For_DeconvolutedIonSetMsPeak_MassDifference", true));
                }
            }
        }
        #endregion

        #region IMsPeak Implementors
        double IMsPeak.AbsoluteMzDifference {
            get {
                if (((IResultAttributes)this).HasValue(ResultAttribute.AbsoluteMzDifference)) {
                    double centerX = ((IPeak)this).CenterX;
                    double calcMZ = (this as IMsPeak).CalculatedMz;
                    // The result is calculated m/z minus CenterX. For example, 500.003 - 500.000
                    // gives 0.003.
                    return calcMZ - centerX;
                } else {
                    throw new System.NotSupportedException(
                            "DeconvolutedIonSetMsPeak.AbsoluteMzDifference does not have a value");
                }
            }
        }
        double IMsPeak.RelativeMzDifference {
            get {
                if (((IResultAttributes)this).HasValue(ResultAttribute.RelativeMzDifference)) {
                    double centerX = ((IPeak)this).CenterX;
                    double calcMZ = (this as IMsPeak).CalculatedMz;
                    // This is the difference in parts per million of CenterX. For example, 1e6 *
                    // 0.001 / 500.0 gives 2 ppm. A CenterX of zero gives an infinite or NaN
                    // double.
                    return 1e6 * (calcMZ - centerX) / centerX;
                } else {
                    throw new System.NotSupportedException(
                            "DeconvolutedIonSetMsPeak.RelativeMzDifference does not have a value");
                }
            }
        }
        #endregion
    }
}
