using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Globalization;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    ///<summary> 
    /// A parameter set for exclude-mass configuration.  
    /// Sets the attributes in the parameter set UI and provides 
    /// methods and methods for manipulating the configuration.  
    /// Since a parameter set is an <see cref="ICollection"/>, you can iterate over the 
    /// collection to retrieve and set its parameters.
    /// <para>
    /// <b>CAUTION:</b>
    /// Store the reference to the <i>interface</i> only.
    /// Do not maintain any reference to the PSet (class instance).
    /// 
    /// The algorithm should only reference this class through its interface
    /// <see cref="IPSetExcludeMass"/> passed in.
    /// 
    /// As parameters are updated, a new version of the config is set in
    /// the algorithm configuration manager.  If you store the reference to the 
    /// parameter set in the class state, only the initial state is maintained.
    /// </para>
    /// </summary>
    [Serializable]
    public class PSetExcludeMass : ParameterSet, IPSetExcludeMass
    {

        #region Constants and readonly fields

        /// <summary>Parameter string key to a <see cref="RangeCollectionParameter"/>.</summary>  
        public static readonly string KeyExcludeMassRange = "ExcludeMassRanges";

        /// <summary> Parameter string key to a <see cref="DoubleParameter"/> for a single mass tolerance in dalton.</summary>
        public static readonly string KeySingleMzWidth = "SingleMzWidth";

        /// <summary> Parameter string key to a <see cref="DoubleParameter"/> for a single mass tolerance in ppm.</summary>
        public static readonly string KeySinglePpmWidth = "SinglePpmWidth";

        /// <summary>P Parameter string key to a <see cref="DoubleParameter"/> for a asymmetric low mass tolerance.</summary>
        public static readonly string KeyAsymmetricMzWidthLow = "AsymmetricMzWidthLow";

        /// <summary>P Parameter string key to a <see cref="DoubleParameter"/> for a asymmetric low/high tolerance.</summary>
        public static readonly string KeyAsymmetricMzWidthHigh = "AsymmetricMzWidthHigh";

        /// <summary>Parameter string key to a <see cref="EnumParameter<SingleMzExpansionMode>"/>.</summary>  
        public static readonly string KeySingleMzExpansionMode = "SingleMzExpansionMode";

        /// <summary>Parameter string key to a <see cref="BoolParameter"/>.</summary>
        public static readonly string KeyExcludeMasses = "ExcludeMasses";

        #endregion

        // Don't serialize this field; mark it as non-serialized.
        [NonSerialized]
        private readonly int m_version;

        ///<summary>
        /// Constructs a new instance containing the known parameters populated 
        /// with their default values.
        /// The constructor sets the algorithm parameters. 
        /// You can associate a PSet object with a particular algorithm.
        /// The constructor adds the <see cref="lParameterBase"/> objects that define the algorithm parameters.
        /// </summary>
        public PSetExcludeMass()
        {
            string keyParam = String.Empty;
            string nameThis = Resources.PSetExcludeMass_PSetExcludeMass;

            // a Bool indicating whether to exclude masses.
            BoolParameter excludeMasses = new BoolParameter(false);
            this.SetParameter(KeyExcludeMasses, excludeMasses);
            // The parameter is read back after SetParameter and the later settings go onto that
            // instance, so display name and values land on the object the set actually holds,
            // whether or not SetParameter stored the one passed in.
            excludeMasses = this.GetParameter(KeyExcludeMasses) as BoolParameter;

            keyParam = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, nameThis, KeyExcludeMasses);
            excludeMasses.DisplayName = BaseUtilities.GetResourceString(keyParam, true);
            excludeMasses.Value = false;
            excludeMasses.DefaultValue = false;

            // exclude mass ranges as collection of RangeParameters
            RangeCollectionParameter excludeMassRanges = new RangeCollectionParameter();
            excludeMassRanges.ConversionSupport = ConversionSupport.Full;
            this.SetParameter(KeyExcludeMassRange, excludeMassRanges);
            // Read back for the same reason as the other parameters: limits, units and precision
            // must be applied to the stored collection, not to the local instance.
            excludeMassRanges = this.GetParameter(KeyExcludeMassRange) as RangeCollectionParameter;
            keyParam = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, nameThis, KeyExcludeMassRange);
            excludeMassRanges.DisplayName = BaseUtilities.GetResourceString(keyParam, true);

            // set min and max limits of masses
            var lowerLimit = new DoubleParameterLimit(0, 0, LimitType.Hard, LimitType.None);
            // Both range ends get the same limit, with only the lower bound hard at zero and no
            // upper bound, so negative masses are rejected and any positive mass is allowed.
            var upperLimit = new DoubleParameterLimit(0, 0, LimitType.Hard, LimitType.None);        

            var limit = new RangeCollectionParameterLimit(lowerLimit, upperLimit);
            excludeMassRanges.SetLimits(limit);
            excludeMassRanges.ConversionSupport = ConversionSupport.Full;

            // The current value is given Dalton units, double type and one digit of automatic
            // precision, and the default value is then made to copy them, so this call must come
            // before SetUnitAndPrecision.
            SetAppropriateDataUnitAndType(excludeMassRanges.Value);

            // The arguments are (destination, source): the default collection takes its unit and
            // precision from the current value, not the other way round.
            SetUnitAndPrecision(excludeMassRanges.DefaultValue, excludeMassRanges.Value);

            // enum for single m/z expansion mode
            EnumParameter<SingleMzExpansionMode> singleMzExpTypes = new EnumParameter<SingleMzExpansionMode>();
            this.SetParameter(KeySingleMzExpansionMode, singleMzExpTypes);
            singleMzExpTypes = this.GetParameter(KeySingleMzExpansionMode) as EnumParameter<SingleMzExpansionMode>;
            singleMzExpTypes.DisplayName = Resources.PSetExcludeMass_SingleMzExpansionMode ;

            singleMzExpTypes.Value = SingleMzExpansionMode.DaltonSymmetric;
            singleMzExpTypes.DefaultValue = SingleMzExpansionMode.DaltonSymmetric;


            // symmetric mass tolerance in dalton
            DoubleParameter singleMzWidth  = new DoubleParameter( 0.5, 0.5, DataValueType.Double, DataUnit.DaltonOrMassUnit, DisplayPrecisionType.Auto, 1);
            singleMzWidth.ConversionSupport = ConversionSupport.Full;
            this.SetParameter(KeySingleMzWidth, singleMzWidth);
            singleMzWidth = this.GetParameter(KeySingleMzWidth) as DoubleParameter;
            keyParam = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, nameThis, KeySingleMzWidth);
            singleMzWidth.DisplayName = BaseUtilities.GetResourceString(keyParam, true);

            lowerLimit = new DoubleParameterLimit(0, 0, LimitType.Hard, LimitType.None);
            // Only the lower bound is hard, at zero; the width has no upper limit, unlike the ppm
            // and asymmetric widths.
            singleMzWidth.SetLimits(lowerLimit);

            // symmetric mass tolerance in ppm
            DoubleParameter singlePpmWidth = new DoubleParameter(100,100,DataValueType.Integer,DataUnit.Unitless, DisplayPrecisionType.Auto, 1);
            singlePpmWidth.ConversionSupport = ConversionSupport.None;
            this.SetParameter(KeySinglePpmWidth, singlePpmWidth);
            singlePpmWidth = this.GetParameter(KeySinglePpmWidth) as DoubleParameter;
            keyParam = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, nameThis, KeySinglePpmWidth);
            singlePpmWidth.DisplayName = BaseUtilities.GetResourceString(keyParam, true);

            // Both bounds are hard, so a ppm width outside 10 to 1000 fails validation; the
            // default of 100 lies inside this range.
            lowerLimit = new DoubleParameterLimit(10, 1000, LimitType.Hard, LimitType.Hard);
            singlePpmWidth.SetLimits(lowerLimit);

            //asymmetric mass tolerance in dalton low 
            DoubleParameter AsymmetricMzWidthLow = new DoubleParameter(0.3, 0.3, DataValueType.Double, DataUnit.DaltonOrMassUnit, DisplayPrecisionType.Auto, 1);
            AsymmetricMzWidthLow.ConversionSupport = ConversionSupport.Full;
            this.SetParameter(KeyAsymmetricMzWidthLow, AsymmetricMzWidthLow);
            AsymmetricMzWidthLow = this.GetParameter(KeyAsymmetricMzWidthLow) as DoubleParameter;
            keyParam = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, nameThis, KeyAsymmetricMzWidthLow);
            AsymmetricMzWidthLow.DisplayName = BaseUtilities.GetResourceString(keyParam, true);

            // The low and high widths are each limited to 0 through 10 Daltons, and neither is
            // required to relate to the other; the defaults 0.3 and 0.7 make the excluded window
            // lopsided around the mass.
            lowerLimit = new DoubleParameterLimit(0, 10, LimitType.Hard, LimitType.Hard);
            AsymmetricMzWidthLow.SetLimits(lowerLimit);

            // asymmetric mass tolerance in dalton high
            DoubleParameter AsymmetricMzWidthHigh = new DoubleParameter(0.7, 0.7, DataValueType.Double, DataUnit.DaltonOrMassUnit, DisplayPrecisionType.Auto, 1);
            AsymmetricMzWidthHigh.ConversionSupport = ConversionSupport.Full;
            this.SetParameter(KeyAsymmetricMzWidthHigh, AsymmetricMzWidthHigh);
            AsymmetricMzWidthHigh = this.GetParameter(KeyAsymmetricMzWidthHigh) as DoubleParameter;
            keyParam = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, nameThis, KeyAsymmetricMzWidthHigh);
            AsymmetricMzWidthHigh.DisplayName = BaseUtilities.GetResourceString(keyParam, true);

            lowerLimit = new DoubleParameterLimit(0, 10, LimitType.Hard, LimitType.Hard);
            AsymmetricMzWidthHigh.SetLimits(lowerLimit);

            // Reportable flags depend on ExcludeMasses and the expansion mode, so they can only be
            // computed once every parameter has been registered; calling this earlier would make
            // the indexer look up keys that are not yet present.
            UpdateReportableFlags();

            InitializeForAppFeatureConfiguration();
        }

        /// <summary>
        /// Copy constructor that creates a copy of the <see cref="PSetExcludeMass"/> object for given <paramref name="source"/>
        /// </summary>
        /// <param name="source">An instance of PSetExcludeMass to copy.</param>
        public PSetExcludeMass(PSetExcludeMass source)
            : base(source)
        {
            // The flags are recomputed from the copied values rather than relying on the copy to
            // carry them over.
            UpdateReportableFlags();
        }

        /// <summary>
        /// Make and return a deep copy of this parameter set.
        /// </summary>
        /// <returns>An <see cref="IParameter"/> object that is a clone of this parameter set.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetExcludeMass(this);
        }

        /// <summary>
        /// This overrides the default base validate, assigning a custom validation 
        /// message and the custom logic to determine valid status. Also, keeps the 
        /// parameter IsReportable flags updated with a call to 
        ///  <see cref="PSetExcludeMass.UpdateReportableFlags"/>.
        /// </summary>
        /// <returns><see langword="true"/> when the parameter set validates. Otherwise, <see langword="false"/>.</returns>
        public override bool Validate()
        {
            bool rc = true;
            // The lock keeps the base check and the range-collection check consistent with each
            // other while other threads change parameters; the flag update after the lock runs
            // unlocked.
            lock (this)
            {
                // The exclusion-specific rule runs only when the base validation passes, so a base
                // failure keeps its own messages and is never overwritten here.
                rc = base.Validate();

                if (rc)
                {
                    if (this.ExcludeMasses)
                    {
                        // With exclusion turned on, an empty range list is treated as invalid,
                        // because there would be nothing to exclude.
                        if (this.ExcludeMassRanges.IsEmpty())
                        {
                            rc = false;
                            StringBuilder sb = new StringBuilder();
                            sb.Append(Resources.PSetExcludeMass_ValidationMsg_1);

                            this[KeyExcludeMassRange].IsValid = false;
                            this[KeyExcludeMassRange].ValidationMessage = sb.ToString();
                        }
                    }
                    else
                    {
                        // With exclusion turned off, any earlier error on the range list is
                        // cleared, so an empty list no longer blocks the set.
                        this[KeyExcludeMassRange].IsValid = true;
                        this[KeyExcludeMassRange].ValidationMessage = string.Empty;
                    }
                }
            }
            // IsValid is always set after each call, so a set that was invalid becomes valid again
            // once the condition is fixed.
            this.IsValid = rc;

            UpdateReportableFlags();

            return rc;
        }

        /// <summary>  
        /// Updates the flag in each <see cref="IParameter"/>.IsReportable  
        /// </summary> 
        /// <remarks>Call when you handle any event which changes
        /// the report flag for a parameter (for example,  when a boolean changes and
        /// a subordinate parameter should/should not be reported.</remarks>
        private void UpdateReportableFlags()
        {
            // Only the parameters that affect the result are reported: the range list and mode
            // when exclusion is on, plus only the width or widths that the chosen mode uses.
            if (this.ExcludeMasses)
            {
                this[KeyExcludeMassRange].IsReportable = true;
                this[KeySingleMzExpansionMode].IsReportable = true;

                // Every width is first cleared and then only the one the mode uses is set again,
                // so a mode that matches no case reports no width at all.
                this[KeyAsymmetricMzWidthHigh].IsReportable = false;
                this[KeyAsymmetricMzWidthLow].IsReportable = false;
                this[KeySingleMzWidth].IsReportable = false;
                this[KeySinglePpmWidth].IsReportable = false;

                // The switch goes through the property, so it always reflects the currently stored
                // mode value.
                switch (SingleMzExpansionMode)
                {
                    case SingleMzExpansionMode.DaltonSymmetric:
                        this[KeySingleMzWidth].IsReportable = true;
                       
                        break;
                    case SingleMzExpansionMode.PpmSymmetric:
                         this[KeySinglePpmWidth].IsReportable = true;
                        break;
                    case SingleMzExpansionMode.DaltonAsymmetric:
                        this[KeyAsymmetricMzWidthHigh].IsReportable = true;
                        this[KeyAsymmetricMzWidthLow].IsReportable = true;
                         break;
                }
                
            }
            else
            {
                this[KeyExcludeMassRange].IsReportable = false;

                this[KeyAsymmetricMzWidthHigh].IsReportable = false;
                this[KeyAsymmetricMzWidthLow].IsReportable = false;
                this[KeySingleMzExpansionMode].IsReportable = false;
                this[KeySingleMzWidth].IsReportable = false;
                this[KeySinglePpmWidth].IsReportable = false;
            }
        }

        /// <summary>
        /// The ranges of masses to be excluded.
        /// </summary>
        public RangeCollection ExcludeMassRanges
        {
            get
            {           
                // The "as" cast gives null if the stored parameter has another type, and reading
                // Value would then throw a NullReferenceException; the same holds for every
                // accessor below.
                var excludemassRanges = this[KeyExcludeMassRange] as IRangeCollectionParameter;
                return excludemassRanges.Value;
            }
            set
            {
                var excludemassRanges = this[KeyExcludeMassRange] as IRangeCollectionParameter;
                excludemassRanges.Value = value;
            }
        }


        /// <summary>
        /// Set the appropriate data unit and data type for this Range Collection
        /// </summary>
        /// <param name="rangeCol">Range collection which datatype and data unit are set as Mass/Dalton.</param>
        private void SetAppropriateDataUnitAndType(RangeCollection rangeCol)
        {
            rangeCol.DataUnit = DataUnit.DaltonOrMassUnit;
            rangeCol.DataValueType = DataValueType.Double;
            rangeCol.PrecisionType = DisplayPrecisionType.Auto;
            rangeCol.PrecisionDigits = 1;

            // Loop thorough all elements in range collection to set the right detail settings.
            for (int j=0; j<rangeCol.Count;j++)
            {
                IRange currentRange = rangeCol[j];
                if (currentRange != null)
                {
                    currentRange.DataValueType = DataValueType.Double;
                    currentRange.DataUnit = DataUnit.DaltonOrMassUnit;
                    currentRange.PrecisionType = DisplayPrecisionType.Auto;
                    currentRange.PrecisionDigits = 1;
                }
            }
        }

        /// <summary>
        /// Set the <paramref name="rangeFromSet"/> unit and precision to the <paramref name="rangeToSet"/>.
        /// </summary>
        /// <param name="rangeFromSet">Source of units and details</param>
        /// <param name="rangeToSet">A <see cref="IRange"/> object to set detail values.</param>
        private void SetUnitAndPrecisionForARange(IRange rangeToSet, RangeCollection rangeFromSet)
        {
            rangeToSet.DataUnit = rangeFromSet.DataUnit;
            rangeToSet.DataValueType = rangeFromSet.DataValueType;
            rangeToSet.PrecisionDigits = rangeFromSet.PrecisionDigits;
            rangeToSet.PrecisionType = rangeFromSet.PrecisionType;
        }

        /// <summary>
        /// Set the <paramref name="rangeFromSet"/> unit and precision to the <paramref name="rangeCollectionToSet"/>.
        /// </summary>
        /// <param name="rangeCollectionToSet">Destination of units and priecision values.</param>
        /// <param name="rangeFromSet">Source of units and details</param>
        private void SetUnitAndPrecision(RangeCollection rangeCollectionToSet, RangeCollection rangeFromSet)
        {
            rangeCollectionToSet.DataUnit = rangeFromSet.DataUnit;
            rangeCollectionToSet.DataValueType = rangeFromSet.DataValueType;
            rangeCollectionToSet.PrecisionDigits = rangeFromSet.PrecisionDigits;
            rangeCollectionToSet.PrecisionType = rangeFromSet.PrecisionType;

            // Set Unit For Ranges
            for (int i=0; i < rangeCollectionToSet.Count; i++)
            {
                // Each range in the destination receives the source collection's settings, not
                // those of the matching source range, so the two collections need not have the
                // same count.
                rangeCollectionToSet[i].DataUnit = rangeFromSet.DataUnit;
                rangeCollectionToSet[i].DataValueType = rangeFromSet.DataValueType;
                rangeCollectionToSet[i].PrecisionDigits = rangeFromSet.PrecisionDigits;
                rangeCollectionToSet[i].PrecisionType = rangeFromSet.PrecisionType;                    
            }
        }

        public double SingleMzWidth
        {
            get
            {
                var singMassDa = this[KeySingleMzWidth] as IDoubleParameter;
                return  singMassDa.Value;
            }
            set
            {
                var singMassDa = this[KeySingleMzWidth] as IDoubleParameter;
                singMassDa.Value = value;
                
            }
        }

        public double SinglePpmWidth
        {
            get
            {
                var singMassPpm = this[KeySinglePpmWidth] as IDoubleParameter;
                return singMassPpm.Value;
            }
            set
            {
                var singMassPpm = this[KeySinglePpmWidth] as IDoubleParameter;
                singMassPpm.Value = value;
                
            }
        }

        public double AsymmetricMzWidthLow
        {
            get
            {
                var asymMassLow = this[KeyAsymmetricMzWidthLow] as IDoubleParameter;
                return asymMassLow.Value;
            }
            set
            {
                var asymMassLow = this[KeyAsymmetricMzWidthLow] as IDoubleParameter;
                asymMassLow.Value = value;
            }
        }

        public double AsymmetricMzWidthHigh
        {
            get
            {
                var asymMassHigh = this[KeyAsymmetricMzWidthHigh] as IDoubleParameter;
                return asymMassHigh.Value;
            }
            set
            {
                var asymMassHigh = this[KeyAsymmetricMzWidthHigh] as IDoubleParameter;
                asymMassHigh.Value = value;
            }
        }

        public SingleMzExpansionMode SingleMzExpansionMode
        {
            get
            {
                var enumDouble = this[KeySingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>;
                return enumDouble.Value;
            }
            set
            {
                var enumDouble = this[KeySingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>;
                enumDouble.Value = value;
            }
        }

        public bool ExcludeMasses
        {
            get
            {
                var excludeMasses = this[KeyExcludeMasses] as IBoolParameter;
                return excludeMasses.Value;
            }
            set
            {
                var excludeMasses = this[KeyExcludeMasses] as IBoolParameter;
                excludeMasses.Value = value;

                // All six dependent parameters, including the widths for modes that are not
                // selected, follow the flag together; which width is used is decided by reporting,
                // not by applicability.
                if (value == false)
                {
                    this[KeyExcludeMassRange].Applicable = false;
                    this[KeySingleMzExpansionMode].Applicable = false;
                    this[KeySingleMzWidth].Applicable = false;
                    this[KeySinglePpmWidth].Applicable = false;
                    this[KeyAsymmetricMzWidthHigh].Applicable = false;
                    this[KeyAsymmetricMzWidthLow].Applicable = false;
                }
                else
                {
                    this[KeyExcludeMassRange].Applicable = true;
                    this[KeySingleMzExpansionMode].Applicable = true;      
                    this[KeySingleMzWidth].Applicable = true;
                    this[KeySinglePpmWidth].Applicable = true;
                    this[KeyAsymmetricMzWidthHigh].Applicable = true;
                    this[KeyAsymmetricMzWidthLow].Applicable = true;
                   
                }
            }
        }

        /// <summary>
        /// Clone this instance, returning the copy.
        /// </summary>
        /// <returns></returns>
        public IPSetExcludeMass Clone()
        {
            // MakeClone goes through the copy constructor, so the clone has its reportable flags
            // recomputed.
            return this.MakeClone() as IPSetExcludeMass;
        }

        /// <summary>
        /// Compare this instance to another IPSetExcludeMass.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(IPSetExcludeMass other)
        {
            // Equality is defined only by the base parameter-set comparison; no exclusion-specific
            // fields are compared separately.
            return base.Equals(other);
        }
    }
}
