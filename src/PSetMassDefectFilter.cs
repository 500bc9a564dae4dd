/*
 * Holds the settings of a mass defect filter as named parameters in a ParameterSet: an on/off
 * switch, an expected defect described by an intercept, a slope and a denominator, an example
 * formula, and a tolerance that is constant, asymmetric or defect dependent. The constructor
 * registers each parameter with its default, limits and display name. Validate then checks the two
 * slope-to-denominator ratios against fixed ranges and refreshes which parameters are reportable.
 * Three extra boolean flags live outside the parameter table; they are copied in VCopyFrom,
 * written and read as extra XML elements, and reset by SetToDefault, while the typed properties
 * reach the parameters through the base indexer by key.
 */
using System;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetMassDefectFilter : ParameterSet, IPSetMassDefectFilter
    {
        /// <summary>
        /// Keys under which each parameter is stored in the base set; the properties, Validate and
        /// UpdateReportableFlags all look parameters up by these strings.
        /// </summary>
        public static readonly string KeyEnableFilter = "EnableFilter";
        public static readonly string KeyConstantDefect = "ConstantDefect";
        public static readonly string KeyDefectIntercept = "DefectIntercept";
        public static readonly string KeyDefectSlope = "DefectSlope";
        public static readonly string KeyDefectDenominator = "DefectDenominator";
        public static readonly string KeyExampleFormula = "ExampleFormula";
        public static readonly string KeyToleranceType = "ToleranceType";
        public static readonly string KeyTolerancePositive = "TolerancePositive";
        public static readonly string KeyToleranceNegative = "ToleranceNegative";
        public static readonly string KeyToleranceSlope = "ToleranceSlope";
        public static readonly string KeyToleranceDenominator = "ToleranceDenominator";

		private readonly int m_version;  
        private const bool DEFAULT_MASS_DEFECT_FILTERING = true;
        private const bool DEFAULT_EXPECTED_MASS_DEFECT = true;
        private const bool DEFAULT_MASS_DEFECT_TOLERANCE = true;
        /// <summary>
        /// Bounds on the ratio DefectSlope / DefectDenominator, not on the raw slope; with a
        /// denominator of 100 the allowed raw slope runs from -0.15 to 1.0.
        /// </summary>
        private const double MIN_DEFECT_SLOPE = -0.0015;
        private const double MAX_DEFECT_SLOPE = 0.01;
        /// <summary>
        /// Bounds on the ratio ToleranceSlope / ToleranceDenominator; with a denominator of 100 the
        /// allowed raw tolerance slope runs from 0 to 0.5.
        /// </summary>
        private const double MIN_TOLERANCE_SLOPE = 0.0;
        private const double MAX_TOLERANCE_SLOPE = 0.005;        

        /// <summary>
        /// Element names for the three flags below, written after the base class content in
        /// WriteSubClassXml and matched by name in ReadSubClassXml.
        /// </summary>
        private const string XML_KEY_SHOW_FILTER = "ShowFilteringOption";
        private const string XML_KEY_SHOW_DEFECT = "ShowMassDefectOptions";
        private const string XML_KEY_SHOW_TOLERANCE = "ShowToleranceOptions";

		/// <summary>
		/// These flags are plain fields, not parameters, so they take no part in Validate or the
		/// reportable flags; each starts as true.
		/// </summary>
		private bool m_MassDefectFiltering = DEFAULT_MASS_DEFECT_FILTERING;
        private bool m_ExpectedMassDefect = DEFAULT_EXPECTED_MASS_DEFECT;
        private bool m_MassDefectTolerance = DEFAULT_MASS_DEFECT_TOLERANCE;


        /// <summary>
        /// Registers all eleven parameters with their defaults, limits and display names, then sets
        /// the reportable flags to match those defaults.
        /// </summary>
        public PSetMassDefectFilter()
        {
            BoolParameter filterParam = new BoolParameter(false);
            base.SetParameter(KeyEnableFilter, filterParam);
            // Each parameter is fetched back from the set after SetParameter and configured
            // through that reference, so the settings land on the object the set holds under the
            // key.
            filterParam = base.GetParameter(KeyEnableFilter) as BoolParameter;
            filterParam.Value = false;
            filterParam.DefaultValue = false;
			filterParam.DisplayName = Resources.PSetMassDefectFilter_KeyEnableFilter;

            BoolParameter constantDefectParam = new BoolParameter(true);
            base.SetParameter(KeyConstantDefect, constantDefectParam);
            constantDefectParam = base.GetParameter(KeyConstantDefect) as BoolParameter;
            constantDefectParam.Value = true;
            constantDefectParam.DefaultValue = true;
            constantDefectParam.DisplayName = Resources.PSetMassDefectFilter_KeyConstantDefect;
            
            DoubleParameter interceptParam = new DoubleParameter(
                0.0, 0.0, DataValueType.Double, DataUnit.DaltonsPerCharge);
            interceptParam.ConversionSupport = ConversionSupport.UnitsOnly;
            base.SetParameter(KeyDefectIntercept, interceptParam);
            interceptParam = base.GetParameter(KeyDefectIntercept) as DoubleParameter;
            // Intercept is limited to -10.5 through 10.5, both ends included.
            DoubleParameterLimit limit = new DoubleParameterLimit(-10.5, 10.5,LimitType.Closed,LimitType.Closed);
            interceptParam.SetLimits(limit);
            interceptParam.DisplayName = Resources.PSetMassDefectFilter_KeyDefectIntercept;

            DoubleParameter slopeParam = new DoubleParameter(0.0, 0.0, DataValueType.Double, DataUnit.DaltonsPerCharge);
            slopeParam.ConversionSupport = ConversionSupport.UnitsOnly;
            base.SetParameter(KeyDefectSlope, slopeParam);
            slopeParam = base.GetParameter(KeyDefectSlope) as DoubleParameter;
            // The range of the slope is checked as a ratio to the denominator in Validate, using
            // MIN_DEFECT_SLOPE and MAX_DEFECT_SLOPE.
            limit = new DoubleParameterLimit(0.0,0.0, LimitType.Open, LimitType.Open);
            slopeParam.SetLimits(limit);
            slopeParam.DisplayName = Resources.PSetMassDefectFilter_KeyDefectSlope;
            
            // The denominator defaults to 100 and is limited to 1 through 1000 inclusive; it has
            // no unit because it only divides the slope.
            DoubleParameter denominatorParam = new DoubleParameter(100.0,100.0);
            denominatorParam.ConversionSupport = ConversionSupport.Unsupported;
            base.SetParameter(KeyDefectDenominator, denominatorParam);
            denominatorParam = base.GetParameter(KeyDefectDenominator) as DoubleParameter;
            limit = new DoubleParameterLimit(1.0, 1000.0, LimitType.Closed, LimitType.Closed);
            denominatorParam.SetLimits(limit);
            denominatorParam.DisplayName = Resources.PSetMassDefectFilter_KeyDefectDenominator;

            StringParameter formulaParam = new StringParameter("");
            base.SetParameter(KeyExampleFormula, formulaParam);
            formulaParam = base.GetParameter(KeyExampleFormula) as StringParameter;
            // The empty formula is set on the parameter object directly, so the ExampleFormula
            // setter's formula check does not run; UpdateReportableFlags treats an empty formula
            // as no example.
            formulaParam.Value = string.Empty;
            formulaParam.DefaultValue = string.Empty;
            
            EnumParameter<MassDefectToleranceType> toleranceTypeParam = 
                new EnumParameter<MassDefectToleranceType>();
            base.SetParameter(KeyToleranceType, toleranceTypeParam);
            toleranceTypeParam = base.GetParameter(KeyToleranceType) as EnumParameter<MassDefectToleranceType>;
            // The tolerance type may only take the three listed choices, with Constant as value
            // and default.
            toleranceTypeParam.RestrictValueToChoices = true;
            toleranceTypeParam.ValueChoices = new MassDefectToleranceType[]{
                MassDefectToleranceType.Constant, 
                MassDefectToleranceType.Asymetric,
                MassDefectToleranceType.DefectDependent};
            toleranceTypeParam.Value = MassDefectToleranceType.Constant;
            toleranceTypeParam.DefaultValue = MassDefectToleranceType.Constant;
            toleranceTypeParam.DisplayName = Resources.PSetMassDefectFilter_KeyToleranceType;

            // The positive tolerance defaults to the value of MAX_DEFECT_SLOPE, 0.01, and is
            // limited to 0 through 0.5 inclusive; the negative tolerance below is set up the same
            // way.
            DoubleParameter tolerancePositiveParam = new DoubleParameter(
                MAX_DEFECT_SLOPE, 
                MAX_DEFECT_SLOPE, 
                DataValueType.Double, 
                DataUnit.DaltonsPerCharge);
            tolerancePositiveParam.ConversionSupport = ConversionSupport.UnitsOnly;
            base.SetParameter(KeyTolerancePositive, tolerancePositiveParam);
            tolerancePositiveParam = base.GetParameter(KeyTolerancePositive) as DoubleParameter;
            limit = new DoubleParameterLimit(0.0, 0.5, LimitType.Closed, LimitType.Closed);
            tolerancePositiveParam.SetLimits(limit);
            tolerancePositiveParam.DisplayName = Resources.PSetMassDefectFilter_KeyTolerancePositive;

            DoubleParameter toleranceNegativeParam = 
                new DoubleParameter(
                    MAX_DEFECT_SLOPE, 
                    MAX_DEFECT_SLOPE, 
                    DataValueType.Double, 
                    DataUnit.DaltonsPerCharge);
            toleranceNegativeParam.ConversionSupport = ConversionSupport.UnitsOnly;
            base.SetParameter(KeyToleranceNegative, toleranceNegativeParam);
            toleranceNegativeParam = base.GetParameter(KeyToleranceNegative) as DoubleParameter;
            limit = new DoubleParameterLimit(0.0, 0.5, LimitType.Closed, LimitType.Closed);
            toleranceNegativeParam.SetLimits(limit);
            toleranceNegativeParam.DisplayName = Resources.PSetMassDefectFilter_KeyToleranceNegative;

            DoubleParameter toleranceSlopeParam = new DoubleParameter(0.0, 0.0, DataValueType.Double, DataUnit.DaltonsPerCharge);
            toleranceSlopeParam.ConversionSupport = ConversionSupport.UnitsOnly;
            base.SetParameter(KeyToleranceSlope, toleranceSlopeParam);
            toleranceSlopeParam = base.GetParameter(KeyToleranceSlope) as DoubleParameter;
            // As with the defect slope, the real range check on the tolerance slope is the ratio
            // test in Validate.
            limit = new DoubleParameterLimit(0.0, 0.0, LimitType.Closed, LimitType.Open);
            toleranceSlopeParam.SetLimits(limit);
            toleranceSlopeParam.DisplayName = Resources.PSetMassDefectFilter_KeyToleranceSlope;

            // Set up like the defect denominator: default 100, limits 1 through 1000 inclusive, no
            // unit.
            DoubleParameter toleranceDenominatorParam = new DoubleParameter(100.0,100.0);
            toleranceDenominatorParam.ConversionSupport = ConversionSupport.Unsupported;
            base.SetParameter(KeyToleranceDenominator, toleranceDenominatorParam);
            toleranceDenominatorParam = base.GetParameter(KeyToleranceDenominator) as DoubleParameter;
            limit = new DoubleParameterLimit(1.0,1000.0, LimitType.Closed, LimitType.Closed);
            toleranceDenominatorParam.SetLimits(limit);
            toleranceDenominatorParam.DisplayName = Resources.PSetMassDefectFilter_KeyToleranceDenominator;

            // UpdateReportableFlags indexes every key, so it has to run after all eleven
            // parameters are registered.
            UpdateReportableFlags();
        }
        
        /// <summary>
        /// Copies the parameters through the base constructor, then recomputes the reportable flags
        /// from the copied values.
        /// </summary>
        public PSetMassDefectFilter(PSetMassDefectFilter source) : base(source)
        {
            UpdateReportableFlags();
        }
        
        /// <summary>
        /// The source must be a PSetMassDefectFilter, since its three flag fields are read
        /// directly; they are copied before the base parameters.
        /// </summary>
        protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
        {
            var source2 = source as PSetMassDefectFilter;

			this.m_MassDefectFiltering = source2.m_MassDefectFiltering;
            this.m_ExpectedMassDefect = source2.m_ExpectedMassDefect;
            this.m_MassDefectTolerance = source2.m_MassDefectTolerance;

            base.VCopyFrom(source, fireChangedEvent);
        }
        
        protected override IParameter MakeClone()
        {
            // Clone depends on this to produce a full copy through the copy constructor.
            return new PSetMassDefectFilter(this);
        }

        public override bool Validate()
        {
            // Locks the instance so that concurrent calls do not interleave their changes to
            // validity, messages and reportable flags.
            lock (this)
            {
                bool isValid = base.Validate();
			    // The ratio checks run only when every parameter passed the base validation.
			    if (isValid)
			    {
					DoubleParameter defectSlopeParameter = this[KeyDefectSlope] as DoubleParameter;
					DoubleParameter defectDenominatorParameter = this[KeyDefectDenominator] as DoubleParameter;
					// For example a slope of 0.5 over a denominator of 100 gives 0.005, inside
					// -0.0015..0.01, so it passes; a slope of 2 gives 0.02 and fails.
					double defectSlope = defectSlopeParameter.Value / defectDenominatorParameter.Value;
                
					// Also fails when the slope parameter was already marked invalid; the bounds
					// themselves are allowed because the comparisons are strict.
					if (!defectSlopeParameter.IsValid || defectSlope < MIN_DEFECT_SLOPE || defectSlope > MAX_DEFECT_SLOPE)
					{
						double denominator = defectDenominatorParameter.Value;
						// The bounds are scaled back to raw slope units for the message, e.g. a
						// denominator of 100 gives -0.15 and 1.0.
						double min = MIN_DEFECT_SLOPE * denominator;
						double max = MAX_DEFECT_SLOPE * denominator;
                                        
						isValid = false;

						System.Text.StringBuilder msg = new System.Text.StringBuilder();
						msg.AppendFormat(Resources.MassDefect_SlopInvalidMsg, min, max, denominator);

						// Both the slope and the denominator are marked invalid with the same
						// message, since changing either one changes the ratio.
						defectSlopeParameter.IsValid = false;
						defectSlopeParameter.ValidationMessage = msg.ToString();
						defectDenominatorParameter.IsValid = false;
						defectDenominatorParameter.ValidationMessage = msg.ToString();
					}

					DoubleParameter toleranceSlopeParameter = this[KeyToleranceSlope] as DoubleParameter;
					DoubleParameter toleranceDenominatorParameter = this[KeyToleranceDenominator] as DoubleParameter;
					double toleranceSlope = toleranceSlopeParameter.Value / toleranceDenominatorParameter.Value;
                
					// Same check for the tolerance; a slope of 0.3 over 100 gives 0.003 and
					// passes, 0.6 gives 0.006 and fails, and any negative slope fails because the
					// minimum is 0.
					if (!toleranceSlopeParameter.IsValid || toleranceSlope < MIN_TOLERANCE_SLOPE || toleranceSlope > MAX_TOLERANCE_SLOPE)
					{
						double toleranceDenominator = toleranceDenominatorParameter.Value;
						double min = MIN_TOLERANCE_SLOPE * toleranceDenominator;
						double max = MAX_TOLERANCE_SLOPE * toleranceDenominator;
                                        
						isValid = false;

						System.Text.StringBuilder msg = new System.Text.StringBuilder();
						msg.AppendFormat(Resources.Massfilter_SlopeInvalid, min, max, toleranceDenominator);

						toleranceSlopeParameter.IsValid = false;
						toleranceSlopeParameter.ValidationMessage = msg.ToString();
						toleranceDenominatorParameter.IsValid = false;
						toleranceDenominatorParameter.ValidationMessage = msg.ToString();
					}
			    }

                // The flags are refreshed on every call, so reportability follows the current
                // EnableFilter, ConstantDefect, ExampleFormula and ToleranceType values.
                this.IsValid = isValid;
                UpdateReportableFlags();
                return isValid;
            }
        }
        
        /// <summary>
        /// Writes the base content first, then the three flags as elements holding "true" or
        /// "false".
        /// </summary>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            base.WriteSubClassXml(writer);
            writer.WriteElementString(XML_KEY_SHOW_FILTER, XmlConvert.ToString(m_MassDefectFiltering));
            writer.WriteElementString(XML_KEY_SHOW_DEFECT, XmlConvert.ToString(m_ExpectedMassDefect));
            writer.WriteElementString(XML_KEY_SHOW_TOLERANCE, XmlConvert.ToString(m_MassDefectTolerance));
        }

	
		/// <summary>
		/// Looks only at the reader's current node after the base has read; an element with any
		/// other name is ignored and no flag changes.
		/// </summary>
		protected override void ReadSubClassXml(XmlReader reader)
		{
			base.ReadSubClassXml(reader);
		
			if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
			{
				switch (reader.LocalName)
				{
					case XML_KEY_SHOW_FILTER:
						// ReadString consumes the element's text; XmlConvert.ToBoolean accepts
						// "true", "false", "1" or "0" and throws FormatException on anything else.
						m_MassDefectFiltering = XmlConvert.ToBoolean(reader.ReadString());
						break;
					case XML_KEY_SHOW_DEFECT:
						m_ExpectedMassDefect = XmlConvert.ToBoolean(reader.ReadString());
						break;
					case XML_KEY_SHOW_TOLERANCE:
						m_MassDefectTolerance = XmlConvert.ToBoolean(reader.ReadString());
						break;
				}
			}
		}
        
        /// <summary>
        /// Marks which parameters are reportable: first clears all but EnableFilter, then turns on
        /// only those that matter for the current settings.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyEnableFilter].IsReportable = true;
            this[KeyExampleFormula].IsReportable = false;
            this[KeyConstantDefect].IsReportable = false;
            this[KeyDefectIntercept].IsReportable = false;
            this[KeyDefectDenominator].IsReportable = false;
            this[KeyDefectSlope].IsReportable = false;
            this[KeyToleranceType].IsReportable = false;
            this[KeyTolerancePositive].IsReportable = false;
            this[KeyToleranceNegative].IsReportable = false;
            this[KeyToleranceSlope].IsReportable = false;
            this[KeyToleranceDenominator].IsReportable = false;

            // With the filter off, EnableFilter is the only reportable parameter.
            if (!this.EnableFilter)
                return;
                
            // The example formula is reported only when one has been set.
            if (ExampleFormula != string.Empty)
                this[KeyExampleFormula].IsReportable = true;

            this[KeyDefectIntercept].IsReportable = true;
            // When ConstantDefect is true only the intercept is reported; when false,
            // ConstantDefect itself, the slope and the denominator are reported as well.
            if (!ConstantDefect)
            {
                this[KeyConstantDefect].IsReportable = true;
                this[KeyDefectDenominator].IsReportable = true;
                this[KeyDefectSlope].IsReportable = true;
            }

            this[KeyToleranceType].IsReportable = true;
            this[KeyTolerancePositive].IsReportable = true;
            // The type and positive tolerance are always reported once the filter is on; Asymetric
            // adds the negative tolerance, DefectDependent adds the tolerance slope and
            // denominator, and Constant adds nothing.
            MassDefectToleranceType type = this.ToleranceType;
            if (type == MassDefectToleranceType.Asymetric)
                this[KeyToleranceNegative].IsReportable = true;
            else if (type == MassDefectToleranceType.DefectDependent)
            {
                this[KeyToleranceSlope].IsReportable = true;
                this[KeyToleranceDenominator].IsReportable = true;
            }
        }
        
        // METHODS
        public override void SetToDefault()
        {
            // The base restores the parameters, then the three flag fields are set back to true.
            base.SetToDefault();
            MassDefectFiltering = DEFAULT_MASS_DEFECT_FILTERING;
            ExpectedMassDefect = DEFAULT_EXPECTED_MASS_DEFECT;
            MassDefectTolerance = DEFAULT_MASS_DEFECT_TOLERANCE;
        }

        /// <summary>
        /// Returns the lowest-isotope mass minus its nominal mass; for example a mass of 18.0106
        /// with a nominal mass of 18 gives 0.0106, and a mass below its nominal value gives a
        /// negative result.
        /// </summary>
        public static double CalculateFromFormula(string formula)
        {
            double mz = MSCalculator.CalculateLowestIsotopeMass(formula);
            double mass = MSCalculator.CalculateLowestIsotopeNominalMass(formula);
            double defect = mz - mass;
            return defect;
        }

        public IPSetMassDefectFilter Clone()
        {
            // Returns the copy made by MakeClone, cast to the interface.
            return this.MakeClone() as IPSetMassDefectFilter;
        }
        public bool Equals(IPSetMassDefectFilter other)
        {
            // Equality is decided by the base parameter-set comparison.
            return base.Equals((IParameterSet)other);
        }

        // PROPERTIES
        public bool EnableFilter
        {
            get
            {
                IBoolParameter bp = base[KeyEnableFilter] as IBoolParameter;
                return bp.Value;
            }
            // Setting this, or any property below, does not refresh the reportable flags; they
            // change only when Validate runs or a copy is made.
            set
            {
                IBoolParameter bp = base[KeyEnableFilter] as IBoolParameter;
                bp.Value = value;
            }
        }
        public bool ConstantDefect
        {
            get
            {
                IBoolParameter bp = base[KeyConstantDefect] as IBoolParameter;
                return bp.Value;
            }
            set
            {
                IBoolParameter bp = base[KeyConstantDefect] as IBoolParameter;
                bp.Value = value;
            }
        }
        public double DefectIntercept
        {
            get
            {
                IDoubleParameter dp = base[KeyDefectIntercept] as IDoubleParameter;
                return dp.Value;
            }
            set
            {
                IDoubleParameter dp = base[KeyDefectIntercept] as IDoubleParameter;
                dp.Value = value;
            }
        }
        public double DefectSlope
        {
            get
            {
                IDoubleParameter dp = base[KeyDefectSlope] as IDoubleParameter;
                return dp.Value;
            }
            set
            {
                IDoubleParameter dp = base[KeyDefectSlope] as IDoubleParameter;
                dp.Value = value;
            }
        }
        public double DefectDenominator
        {
            get
            {
                IDoubleParameter dp = base[KeyDefectDenominator] as IDoubleParameter;
                return dp.Value;
            }
            set
            {
                IDoubleParameter dp = base[KeyDefectDenominator] as IDoubleParameter;
                dp.Value = value;
            }
        }
        public string ExampleFormula
        {
            get
            {
                IStringParameter sp = base[KeyExampleFormula] as IStringParameter;
                return sp.Value;
            }
            set
            {
                // An invalid formula is not stored; a SystemException is thrown and the previous
                // value stays.
                if (MSCalculator.FormulaIsValid(value))
                {
                    IStringParameter sp = base[KeyExampleFormula] as IStringParameter;
                    sp.Value = value;
                }
                else
                    throw new SystemException(Resources.Not_A_Valid_Formula);
            }
        }
        public MassDefectToleranceType ToleranceType
        {
            get
            {
                IEnumParameter<MassDefectToleranceType> ep = base[KeyToleranceType] as IEnumParameter<MassDefectToleranceType>;
                return ep.Value;
            }
            set
            {
                IEnumParameter<MassDefectToleranceType> ep = base[KeyToleranceType] as IEnumParameter<MassDefectToleranceType>;
                ep.Value = value;
            }
        }
        public double TolerancePositive
        {
            get
            {
                IDoubleParameter dp = base[KeyTolerancePositive] as IDoubleParameter;
                return dp.Value;
            }
            set
            {
                IDoubleParameter dp = base[KeyTolerancePositive] as IDoubleParameter;
                dp.Value = value;
            }
        }
        public double ToleranceNegative
        {
            get
            {
                IDoubleParameter dp = base[KeyToleranceNegative] as IDoubleParameter;
                return dp.Value;
            }
            set
            {
                IDoubleParameter dp = base[KeyToleranceNegative] as IDoubleParameter;
                dp.Value = value;
            }
        }
        public double ToleranceSlope
        {
            get
            {
                IDoubleParameter dp = base[KeyToleranceSlope] as IDoubleParameter;
                return dp.Value;
            }
            set
            {
                IDoubleParameter dp = base[KeyToleranceSlope] as IDoubleParameter;
                dp.Value = value;
            }
        }
        public double ToleranceDenominator
        {
            get
            {
                IDoubleParameter dp = base[KeyToleranceDenominator] as IDoubleParameter;
                return dp.Value;
            }
            set
            {
                IDoubleParameter dp = base[KeyToleranceDenominator] as IDoubleParameter;
                dp.Value = value;
            }
        }
        /// <summary>
        /// Backed by m_MassDefectFiltering with no checks; the same holds for ExpectedMassDefect
        /// and MassDefectTolerance below.
        /// </summary>
        public bool MassDefectFiltering
        {
            get { return m_MassDefectFiltering; }
            set { m_MassDefectFiltering = value; }
        }

        public bool ExpectedMassDefect
        {
            get { return m_ExpectedMassDefect; }
            set { m_ExpectedMassDefect = value; }
        }

        public bool MassDefectTolerance
        {
            get { return m_MassDefectTolerance; }
            set { m_MassDefectTolerance = value; }
        }
    }
}
