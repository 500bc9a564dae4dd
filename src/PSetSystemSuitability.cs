/*
 * Defines a parameter set of system suitability settings: an on/off switch, a pharmacopoeia
 * choice, the column void time, and the column length with its unit. The constructor registers the
 * five parameters under the public key strings, giving each its defaults, value choices and
 * limits. The typed properties read and write the parameters through the same keys. Whether the
 * four dependent parameters are reportable is derived from the switch by UpdateReportableFlags,
 * which runs only on construction, copying and Validate, so after the switch changes the flags
 * stay as they were until one of those runs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using System.Collections; // for ICollection

namespace Agilent.MassSpectrometry.DataAnalysis
{
	[Serializable]
	public class PSetSystemSuitability : ParameterSet, IPSetSystemSuitability
    {
        /// <summary>
        /// These keys name the five parameters: the constructor registers each one under its key,
        /// and every accessor looks it up by the same key.
        /// </summary>
        public static readonly string KeyEnableSuitabilityCalculation = "EnableSuitabilityCalculation";
        public static readonly string KeyPharmacopoeiaType = "PharmacopoeiaType";
        public static readonly string KeyColumnVoidTime = "ColumnVoidTime";
        public static readonly string KeyColumnLengthUnit = "ColumnLengthUnit";
        public static readonly string KeyColumnLength = "ColumnLength";

        private readonly int m_version;

        /// <summary>
        /// Each parameter is stored with SetParameter and then configured on the object that
        /// GetParameter returns for its key, so the settings land on whatever instance the set
        /// holds.
        /// </summary>
        public PSetSystemSuitability()
        {
            // The switch starts off, so a new set leaves the four dependent parameters unreported.
            this.SetParameter( KeyEnableSuitabilityCalculation, new BoolParameter() );
            (this.GetParameter( KeyEnableSuitabilityCalculation ) as BoolParameter).Value = false;
            (this.GetParameter( KeyEnableSuitabilityCalculation ) as BoolParameter).DefaultValue = false;
            (this.GetParameter( KeyEnableSuitabilityCalculation ) as BoolParameter).DisplayName = Resources.PSetSystemSuitability_EnableSuitabilityCalculation;

            // RestrictValueToChoices limits the value to the six listed members, and USP is both
            // the starting and the default value.
            this.SetParameter( PSetSystemSuitability.KeyPharmacopoeiaType, new EnumParameter<Pharmacopoeia>() );
            (this.GetParameter( KeyPharmacopoeiaType ) as EnumParameter<Pharmacopoeia>).ValueChoices = new Pharmacopoeia[]{Pharmacopoeia.USP, 
                                                                                                 Pharmacopoeia.PH_Eur, 
                                                                                                 Pharmacopoeia.JP, 
                                                                                                 Pharmacopoeia.GB, 
                                                                                                 Pharmacopoeia.ChP, 
                                                                                                 Pharmacopoeia.Custom};
            (this.GetParameter( KeyPharmacopoeiaType ) as EnumParameter<Pharmacopoeia>).RestrictValueToChoices = true;
            (this.GetParameter( KeyPharmacopoeiaType ) as EnumParameter<Pharmacopoeia>).Value = Pharmacopoeia.USP;
            (this.GetParameter( KeyPharmacopoeiaType ) as EnumParameter<Pharmacopoeia>).DefaultValue = Pharmacopoeia.USP;
            (this.GetParameter( KeyPharmacopoeiaType ) as EnumParameter<Pharmacopoeia>).DisplayName = Resources.PSetSystemSuitability_PharmacopoeiaType;

            // The void time is held in seconds with ConversionSupport.None, unlike the column
            // length below, which uses ConversionSupport.Length.
            this.SetParameter( PSetSystemSuitability.KeyColumnVoidTime, new DoubleParameter(0.0d, 0d, DataValueType.DoubleValue, DataUnit.Seconds) 
                               { ConversionSupport = ConversionSupport.None } );
            // Lower bound 0 with GreaterThanOrEquals and no upper limit type: a void time of 0 is
            // inside the limit, while -0.5 falls below it.
            DoubleParameterLimit dpLimitColumnVoidTime = new DoubleParameterLimit( 0d, Double.MaxValue, LimitType.GreaterThanOrEquals, LimitType.None );
            (this.GetParameter( KeyColumnVoidTime ) as DoubleParameter).SetLimits( dpLimitColumnVoidTime );
            (this.GetParameter( KeyColumnVoidTime ) as DoubleParameter).DisplayName = Resources.PSetSystemSuitability_ColumnVoidTime;

            // Only millimeter and centimeter are offered as unit choices, with millimeter as both
            // the starting and the default value.
            this.SetParameter( PSetSystemSuitability.KeyColumnLengthUnit, new EnumParameter<DataUnit>() );
            (this.GetParameter( KeyColumnLengthUnit ) as EnumParameter<DataUnit>).ValueChoices = new DataUnit[]{ DataUnit.millimeter, DataUnit.centimeter};
            (this.GetParameter( KeyColumnLengthUnit ) as EnumParameter<DataUnit>).RestrictValueToChoices = true;
            (this.GetParameter( KeyColumnLengthUnit ) as EnumParameter<DataUnit>).Value = DataUnit.millimeter;
            (this.GetParameter( KeyColumnLengthUnit ) as EnumParameter<DataUnit>).DefaultValue = DataUnit.millimeter;
            (this.GetParameter( KeyColumnLengthUnit ) as EnumParameter<DataUnit>).DisplayName = Resources.PSetSystemSuitability_ColumnLengthUnit;

            // The length is created in millimeters, and like the void time it is bounded below by
            // 0 inclusive with no upper limit.
            this.SetParameter( PSetSystemSuitability.KeyColumnLength, new DoubleParameter(0.0d, 0d, DataValueType.DoubleValue, DataUnit.millimeter) 
                               { ConversionSupport = ConversionSupport.Length } );
            DoubleParameterLimit dpLimitColumnLength = new DoubleParameterLimit( 0d, Double.MaxValue, LimitType.GreaterThanOrEquals, LimitType.None );
            (this.GetParameter( KeyColumnLength ) as DoubleParameter).SetLimits( dpLimitColumnLength );
            (this.GetParameter( KeyColumnLength ) as DoubleParameter).DisplayName = Resources.PSetSystemSuitability_ColumnLength;

            // Must run after all five parameters exist, since it indexes each of them by key.
            UpdateReportableFlags();
        }

        /// <summary>
        /// The base copies the parameters, then the flags are recomputed from the copied switch
        /// value.
        /// </summary>
        public PSetSystemSuitability(PSetSystemSuitability source)
            : base(source)
        {
            UpdateReportableFlags();
        }

        /// <summary>
        /// The switch itself is always reportable, while the column length, length unit, void time
        /// and pharmacopoeia all follow its current value together, either all true or all false.
        /// </summary>
        private void UpdateReportableFlags()
        {
            // always show this, only way to show other vars.
            this[KeyEnableSuitabilityCalculation].IsReportable = true;

            // only show others if true.
            if (EnableSuitabilityCalculation)
            {
                this[KeyColumnLength].IsReportable = true;
                this[KeyColumnLengthUnit].IsReportable = true;
                this[KeyColumnVoidTime].IsReportable = true;
                this[KeyPharmacopoeiaType].IsReportable = true;
            }
            else
            {
                this[KeyColumnLength].IsReportable = false;
                this[KeyColumnLengthUnit].IsReportable = false;
                this[KeyColumnVoidTime].IsReportable = false;
                this[KeyPharmacopoeiaType].IsReportable = false;
            }
        }

        protected override IParameter MakeClone()
        {
            return new PSetSystemSuitability(this);
        }

        /// <summary>
        /// Determines whether all the Parameters stored in the ParameterSet have valid values. 
        /// </summary>
        /// <returns>True if all the Parameters stored in the ParameterSet have
        /// valid values, false otherwise.</returns>
        public override bool Validate()
        {
            // Validation and the flag refresh run under a lock on this instance, so two Validate
            // calls on the same set do not interleave.
            lock (this)
            {
                bool valid = base.Validate();

                // Refreshing here is what brings the flags in line after
                // EnableSuitabilityCalculation has changed; the returned result comes from the
                // base check alone.
                UpdateReportableFlags();
                return valid;
            }
        }

        /// <summary>
        /// Comparison is left entirely to the base parameter set.
        /// </summary>
        public bool Equals(IPSetSystemSuitability other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Returns an identical copy of this instance of the parameter set.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public IPSetSystemSuitability Clone()
        {
            // Goes through MakeClone, so the copy is built by the copy constructor and gets its
            // flags recomputed.
            return this.MakeClone() as IPSetSystemSuitability;
        }

        #region Get/Set methods
        
        /// <summary>
        /// Gets/set a double parameter with the name "ColumnLength"
        /// </summary>
        public double ColumnLength
        {
            get
            {
                // The accessors cast with as, so if a key held a parameter of another type they
                // would throw on the null result.
                DoubleParameter dp = this[KeyColumnLength] as DoubleParameter;
                return dp.Value;
            }
            set
            {
                DoubleParameter dp = this[KeyColumnLength] as DoubleParameter;
                dp.Value = value;
            }
        }
        
        /// <summary>
        /// Gets /set an enum parameter with the name "ColumnLengthUnit" 
        /// </summary>
        public DataUnit ColumnLengthUnit
        {
            get
            {
                EnumParameter<DataUnit> ep = this[ KeyColumnLengthUnit] as EnumParameter<DataUnit>;
                return ep.Value;
            }
            set
            {
                EnumParameter<DataUnit> ep = this[ KeyColumnLengthUnit] as EnumParameter<DataUnit>;
                ep.Value = value;
            }
        }

        /// <summary>
        /// Gets/set a double parameter with the name "ColumnVoidTime"
        /// </summary>
        public double ColumnVoidTime
        {
            get
            {
                DoubleParameter dp = this[KeyColumnVoidTime] as DoubleParameter;
                return dp.Value;
            }
            set
            {
                DoubleParameter dp = this[KeyColumnVoidTime] as DoubleParameter;
                dp.Value = value;
            }
        }

        /// <summary>
        /// Gets/sets a Boolean parameter with the name "EnableSuitabilityCalculation"
        /// </summary>
        public bool EnableSuitabilityCalculation
        {
            get
            {
                // Setting this changes only the switch; reportability of the other four parameters
                // is updated on the next Validate or copy.
                BoolParameter bp = this[PSetSystemSuitability.KeyEnableSuitabilityCalculation] as BoolParameter;
                return bp.Value;
            }
            set
            {
                BoolParameter bp = this[PSetSystemSuitability.KeyEnableSuitabilityCalculation] as BoolParameter;
                bp.Value = value;
            }
        }

        /// <summary>
        /// Gets/sets an enum parameter with the name "PharmacopoeiaType" 
        /// </summary>
        public Pharmacopoeia PharmacopoeiaType
        {
            get
            {
                EnumParameter<Pharmacopoeia> ep = this[PSetSystemSuitability.KeyPharmacopoeiaType ] as EnumParameter<Pharmacopoeia>;
                return ep.Value;
            }
            set
            {
                EnumParameter<Pharmacopoeia> ep = this[PSetSystemSuitability.KeyPharmacopoeiaType ] as EnumParameter<Pharmacopoeia>;
                ep.Value = value;
            }
        }

        #endregion
    }
}
