using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    #region Parameter set for Units
    /// <summary>
    /// Parameter Set for Units.
    /// </summary>
    [Serializable]
    
    public class PSetUnits : ParameterSet, IPSetUnits
    {
        //For versioning of the object once checked in
        private readonly int m_version;
        #region parameter keys

        /// <summary>
        /// Key for the ChromX parameter.
        /// </summary>
        public static readonly string KeyChromXUnits = "ChromXUnits";

        /// <summary>
        /// Key for the MsX parameter.
        /// </summary>
        public static readonly string KeyMsXUnits = "MsXUnits";

        /// <summary>
        /// Key for the IonAbundance parameter.
        /// </summary>
        public static readonly string KeyIonAbundanceUnits = "IonAbundanceUnits";

        /// <summary>
        /// Key for the MzDifference parameter.
        /// </summary>
        public static readonly string KeyMzDifferenceUnits = "MzDifferenceUnits";

        /// <summary>
        /// Key for the AcqTimeDifference parameter.
        /// </summary>
        public static readonly string KeyAcqTimeDifferenceUnits = "AcqTimeDifferenceUnits";

        #endregion parameter keys

        
        #region construction

        /// <summary>
        /// Creates the units with the standard ones: minutes for retention times and their
        /// differences, m/z for spectrum x values, daltons for m/z differences, counts for abundance.
        /// </summary>
        public PSetUnits()
        {
            SetParameter(KeyChromXUnits, new EnumParameter<DataUnit>(DataUnit.Minutes, DataUnit.Minutes));
            SetParameter(KeyMsXUnits, new EnumParameter<DataUnit>(DataUnit.Thomsons, DataUnit.Thomsons));
            SetParameter(KeyIonAbundanceUnits, new EnumParameter<DataUnit>(DataUnit.Counts, DataUnit.Counts));
            SetParameter(KeyMzDifferenceUnits, new EnumParameter<DataUnit>(DataUnit.Daltons, DataUnit.Daltons));
            SetParameter(KeyAcqTimeDifferenceUnits, new EnumParameter<DataUnit>(DataUnit.Minutes, DataUnit.Minutes));
        }

        /// <summary>
        /// This constructor is used to construct clones and other copies.
        /// </summary>
        /// <remarks>Copy constructor for units parameters.</remarks>
        /// <param name="source">The PSetUnits to copy.</param>
        public PSetUnits(PSetUnits source): base(source)
        {
        }

        #endregion construction

        /// <summary>
        /// Parameter make clone.
        /// </summary>
        /// <returns>A new units parameter set.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetUnits(this);
        }

        /// <summary>
        /// Validator method. Relies on the base validation.
        /// </summary>
        /// <returns>The result of the base validation.</returns>
        public override bool Validate()
        {
            // Adds no checks of its own; it only copies the base result into IsValid while holding
            // the lock.
            lock (this)
            {
                bool valid = base.Validate();
                this.IsValid = valid;

                return valid;
            }
        }

        #region IPSetUnits implementation

        /// <summary>
        /// Gets or Sets the AcqTimeDifferenceUnitType property
        /// </summary>
        DataUnit IPSetUnits.AcqTimeDifferenceUnitType
        {
            get
            {
                // Throws NullReferenceException if the key is missing or its parameter is not an
                // IEnumParameter<DataUnit>.
                IEnumParameter<DataUnit> vp = this[KeyAcqTimeDifferenceUnits] as IEnumParameter<DataUnit>;
                return vp.Value;
            }
            set
            {
                IEnumParameter<DataUnit> vp = this[KeyAcqTimeDifferenceUnits] as IEnumParameter<DataUnit>;
                vp.Value = value;
            }
        }

        /// <summary>
        /// Gets or Sets the ChromXValueUnitType property
        /// </summary>
        DataUnit IPSetUnits.ChromXValueUnitType
        {
            get
            {
                IEnumParameter<DataUnit> vp = this[KeyChromXUnits] as IEnumParameter<DataUnit>;
                return vp.Value;
            }
            set
            {
                IEnumParameter<DataUnit> vp = this[KeyChromXUnits] as IEnumParameter<DataUnit>;
                vp.Value = value;
            }
        }
        
        /// <summary>
        /// Makes a copy of the PSetAxisUnits with deep copy semantics
        /// </summary>
        /// <returns></returns>
        IPSetUnits IPSetUnits.Clone()
        {
            return this.MakeClone() as IPSetUnits;
        }

        /// <summary>
        /// Tests whether the two PSetAxisUnits are equal using deep semantics
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        bool IPSetUnits.Equals(IPSetUnits other)
        {
            return base.Equals(other);
        }
        
        /// <summary>
        /// Used to get a data unit type from a data value type using this parameter set.
        /// </summary>
        /// <param name="valueType">The value type lets the lookup know which data unit parameter to use.</param>
        /// <returns>The DataUnit.</returns>
        DataUnit IPSetUnits.GetUnits(DataValueType valueType)
        {
            // Only five value types come from the stored parameters. Mass/charge, charge and
            // mass-in-milliseconds have fixed units that the stored parameters never affect.
            switch (valueType)
            {
                case DataValueType.ChromXValue:
                    return ((IPSetUnits)this).ChromXValueUnitType;

                case DataValueType.AcqTimeDifference:
                    return ((IPSetUnits)this).AcqTimeDifferenceUnitType;

                case DataValueType.MsXValue:
                    return ((IPSetUnits)this).MsXValueUnitType;

                case DataValueType.MzDifference:
                    return ((IPSetUnits)this).MzDifferenceUnitType;

                case DataValueType.IonAbundance:
                    return ((IPSetUnits)this).IonAbundanceUnitType;

                case DataValueType.MassCharge:
                    return DataUnit.Thomsons;

                case DataValueType.Charge:
                    return DataUnit.ChargeUnits;

                case DataValueType.MassMsec:
                    return DataUnit.Milliseconds;

                // Any value type without a case here, including ones added to the enum later,
                // gives DataUnit.None and not an exception.
                default:
                    return DataUnit.None;
            }
        }

        /// <summary>
        /// Gets or Sets the IonAbundanceUnitType property
        /// </summary>
        DataUnit IPSetUnits.IonAbundanceUnitType
        {
            get
            {
                IEnumParameter<DataUnit> vp = this[KeyIonAbundanceUnits] as IEnumParameter<DataUnit>;
                return vp.Value;
            }
            set
            {
                IEnumParameter<DataUnit> vp = this[KeyIonAbundanceUnits] as IEnumParameter<DataUnit>;
                vp.Value = value;
            }
        }

        /// <summary>
        /// Gets or Sets the MsXValueUnitType property
        /// </summary>
        public DataUnit MsXValueUnitType
        {
            get
            {
                IEnumParameter<DataUnit> vp = this[KeyMsXUnits] as IEnumParameter<DataUnit>;
                return vp.Value;
            }
            set
            {
                IEnumParameter<DataUnit> vp = this[KeyMsXUnits] as IEnumParameter<DataUnit>;
                vp.Value = value;
            }
        }

        /// <summary>
        /// Gets or Sets the MzDifferenceUnitType property
        /// </summary>
        DataUnit IPSetUnits.MzDifferenceUnitType
        {
            get
            {
                IEnumParameter<DataUnit> vp = this[KeyMzDifferenceUnits] as IEnumParameter<DataUnit>;
                return vp.Value;
            }
            set
            {
                IEnumParameter<DataUnit> vp = this[KeyMzDifferenceUnits] as IEnumParameter<DataUnit>;
                vp.Value = value;
            }
        }
        #endregion
    }
    #endregion
}
