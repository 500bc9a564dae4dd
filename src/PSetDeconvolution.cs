/*
 * Holds the settings for a deconvolution run as typed parameters in the base ParameterSet, each
 * stored under a string key and read or written by the properties below through this[key]. The
 * default constructor builds every parameter through a Create method, which registers it with a
 * default value, value limits and a display name looked up from resources. The copy constructor
 * takes its parameters from the base copy instead. VGetParameter creates a parameter that is
 * missing when its key is looked up; for keys whose Create method accepts an existing parameter,
 * it passes the stored one back in so its display name, and for some keys its limits, are applied
 * again. Validate adds m/z, mass and charge range checks to the base checks. Both constructors and
 * Validate finish by recomputing which parameters are reportable from the current option values.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    #region PSetDeconvolution

    [Serializable]
    public partial class PSetDeconvolution : ParameterSet, IPSetDeconvolution
    {
        #region Format Values

        private readonly int m_version;

        #endregion

        #region Parameter Keys

        /// <summary>
        /// Each key string, not the field name, is what the base set is indexed by, so renaming a
        /// string changes which entry every Create method, property and VGetParameter branch
        /// reaches.
        /// </summary>
        public static readonly string KeyMassRange = "MassRange";
        public static readonly string KeyAutoDetectMassRange = "AutoDetectMassRange";

        public static readonly string KeyMassStep = "MassStep";

        public static readonly string KeySnrThreshold = "SnrThreshold";

        public static readonly string KeyLimitMzRange = "LimitMzRange";
        public static readonly string KeyMzRange = "MzRange";

        public static readonly string KeyIsotopeWidthType = "IsotopeWidthType";
        public static readonly string KeySpecifiedIsotopeWidth = "SpecifiedIsotopeWidth";
        public static readonly string KeyIonSpecies = "IonSpecies";
        public static readonly string KeyAverageMass = "AverageMass";
        public static readonly string KeyMinConsecutiveIonSet = "MinConsecutiveIonSet";
        public static readonly string KeyMinProteinFitScore = "MinProteinFitScore";
        public static readonly string KeyMinPercentHeightThreshold = "MinPercentHeightThreshold";
        public static readonly string KeyExtractEIC = "ExtractEIC";
        public static readonly string KeyWidthType = "WidthType";
        public static readonly string KeySingletIsWidth = "SingletIsWidth";
        public static readonly string KeySingletWidth = "SingletWidth";
        public static readonly string KeySingletResolution = "SingletResolution";
        public static readonly string KeyNumberOfIterations = "NumberOfIterations";
        public static readonly string KeyChromatogramType = "ChromatogramType";
        public static readonly string KeyDeconvolutionAlgorithm = "DeconvolutionAlgorithm";
        public static readonly string KeySubtractBaseline = "SubtractBaseline";
        public static readonly string KeyBaselineCutOffFactor = "BaselineCutOffFactor";

        /// <summary>
        /// These two strings keep the "Key" prefix inside their text, so lookups must use the
        /// fields rather than a literal such as "ChargeRange".
        /// </summary>
        public static readonly string KeyChargeRange = "KeyChargeRange";
        public static readonly string KeyIsotopicallyResolvedPeaks = "KeyIsotopicallyResolvedPeaks";
        #endregion

        /// <summary>
        /// The default constructor registers every parameter before
        /// InitializeForAppFeatureConfiguration and UpdateReportableFlags run, because
        /// UpdateReportableFlags indexes every key and reads several option properties.
        /// </summary>
        public PSetDeconvolution()
        {
            // This resource string is the first part of every display-name lookup key built in
            // this class.
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            // The default mass range is 10000 to 17000, well inside the 4000 to 750000 limits set
            // on both bounds below.
            IRange defaultMassRange = new MinMaxRange(10000, 17000);
            var defaultMassParameter = new RangeParameter(defaultMassRange, defaultMassRange);

            // Specify MIN MAX for deconvolution mass range
            defaultMassRange.DataValueType = DataValueType.Decimal;
            defaultMassRange.DataUnit = DataUnit.Mass;
            defaultMassRange.PrecisionType = DisplayPrecisionType.Specified;
            defaultMassRange.PrecisionDigits = 2;
            // NonConvertable is set on the parameter, while value type, unit and precision are set
            // on the range object.
            defaultMassParameter.ConversionSupport = ConversionSupport.NonConvertable;	

            // Add parameters for auto mass range criteria
            SetParameter(KeyMassRange, defaultMassParameter);
            // The code works on the instance the set now holds rather than on the local it passed
            // in, so the display name and limits land on the stored parameter.
            defaultMassParameter = GetParameter(KeyMassRange) as RangeParameter;

            // The lookup key combines the class-name resource and the parameter key through the
            // shared format resource; the true argument is passed on to GetResourceString
            // unchanged.
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyMassRange);
            defaultMassParameter.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);

            // Each bound gets its own limit: the lower and the upper end may each lie anywhere
            // from 4000 to 750000 inclusive.
            var defaultLowerLimit = new DoubleParameterLimit(4000.0, 750000.0, LimitType.Inclusive, LimitType.Inclusive);
            var defaultUpperLimit = new DoubleParameterLimit(4000.0, 750000.0, LimitType.Inclusive, LimitType.Inclusive);
            var defaultMassRangeParameterLimits = new RangeParameterLimit(defaultLowerLimit, defaultUpperLimit);
            defaultMassParameter.SetLimits(defaultMassRangeParameterLimits);

            // Every Create call here passes null or takes no argument, so each one builds a fresh
            // parameter with its defaults and stores it.
            CreateChromType();

            // New parameters added for deconvolution v3.
            CreateMassStep(null);
            CreateSNRThreshold(null);
            CreateLimitMzRange(null);
            CreateAutoDetectMassRange(null);
            CreateIonSpecies(null);
            CreateAverageMass(null);
            CreateIsotopeWidthType(null);
            CreateSpecifiedIsoWidth(null);
            CreateMzRange(null);
            CreateMinConsecutiveIonSets(null); 
            CreateMinProteinFitScore();
            CreateExtractEIC();
            CreateSingletIsWidthParameter();
            CreateSingletResolutionParameter();
            CreateSingletWidthParameter();
            CreateWidthTypeParameter();
            CreateNumberOfIterationsParameter(); 
            // The algorithm parameter is created with the enum's own default value;
            // CreateDeconvolutionAlgorithmParameter sets only its DefaultValue to None.
            CreateDeconvolutionAlgorithmParameter(null);
            CreateSubtractBaselineParameter(null);
            CreateBaselineCutOffFactorParameter(null);
            CreateChargeStateRange(null);
            CreateIsotopicallyResolvedPeak();
            CreateMinPercentHeightThreshold();

            // Runs after all parameters exist, since the reportable update that follows needs
            // every key present.
            InitializeForAppFeatureConfiguration();

            UpdateReportableFlags();
        }

        // Copy constructor
        public PSetDeconvolution(PSetDeconvolution source)
            : base(source)
        {
            // Flags are recomputed from the copied values, so the copy reflects its own option
            // settings.
            InitializeForAppFeatureConfiguration();

            UpdateReportableFlags();
        }

        /// <summary>
        /// With null this builds and stores a default m/z range of 600 to 5000 along with its
        /// display name; with an existing parameter it skips both. The 50 to 100000 limits on each
        /// bound are applied on both paths.
        /// </summary>
        private void CreateMzRange(RangeParameter mzRange)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;
            // Add parameter for mass range criteria
            if (mzRange == null)
            {
                IRange defaultmzRange = new MinMaxRange(600, 5000);
                // The same range object is passed as both the value and the default.
                mzRange = new RangeParameter(defaultmzRange, defaultmzRange);

                // Specify MIN MAX for deconvolution m/z range
                defaultmzRange.DataValueType = DataValueType.Integer;
                defaultmzRange.DataUnit = DataUnit.None;
                defaultmzRange.PrecisionType = DisplayPrecisionType.Specified;
                defaultmzRange.PrecisionDigits = 1;
                mzRange.ConversionSupport = ConversionSupport.NonConvertable;

                SetParameter(KeyMzRange, mzRange);
                // Re-read so the display name is set on the stored instance.
                mzRange = GetParameter(KeyMzRange) as RangeParameter;

                String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyMzRange);
                mzRange.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
            }
            // Applied outside the null check, so a stored range (for example one from
            // VGetParameter) always gets these limits, and a range such as 20 to 600 then falls
            // outside the lower limit of 50.
            var defaultLowerLimitmz = new DoubleParameterLimit(50.0, 100000, LimitType.Inclusive, LimitType.Inclusive);
            var defaultUpperLimitmz = new DoubleParameterLimit(50.0, 100000, LimitType.Inclusive, LimitType.Inclusive);
            var defaultMzRangeParameterLimits = new RangeParameterLimit(defaultLowerLimitmz, defaultUpperLimitmz);
            mzRange.SetLimits(defaultMzRangeParameterLimits);
        }

        /// <summary>
        /// With null this creates a mass step of 1.0 (decimal, mass unit, 2 display digits) limited
        /// to 0.05 to 100 inclusive. With an existing parameter only the display name is refreshed
        /// and the limits are left as stored.
        /// </summary>
        private void CreateMassStep(DoubleParameter massStep)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            // Add parameter for mass step
            if (massStep == null)
            {
                massStep = new DoubleParameter(1.0, 1.0, DataValueType.Decimal, DataUnit.Mass, DisplayPrecisionType.Specified, 2);
                massStep.ConversionSupport = ConversionSupport.NonConvertable;
                SetParameter(KeyMassStep, massStep);

                massStep = GetParameter(KeyMassStep) as DoubleParameter;
                // The limits are set only in the creation branch, unlike CreateMzRange, so an
                // existing mass step keeps whatever limits it already carries.
                var defaultLowerLimit = new DoubleParameterLimit(0.05, 100, LimitType.Inclusive, LimitType.Inclusive);
                massStep.SetLimits(defaultLowerLimit);
            }
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyMassStep);
            massStep.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
        }

        /// <summary>
        /// Takes no existing parameter, so calling it always replaces the stored chromatogram type
        /// with a new one; VGetParameter therefore calls it only when the key is missing.
        /// </summary>
        private void CreateChromType()
        {
            // Add parameter for Chromatogrom type
            var chromatogrom = new EnumParameter<ChromType>();
            SetParameter(KeyChromatogramType, chromatogrom);

            chromatogrom = GetParameter(KeyChromatogramType) as EnumParameter<ChromType>;
            chromatogrom.ValueChoices = new[]{ChromType.TIC, ChromType.BPC}; // Limit EIC.
            // The choice list is set before RestrictValueToChoices and the value, so BPC is
            // assigned when it is already one of the allowed choices.
            chromatogrom.RestrictValueToChoices = true;
            chromatogrom.Value = ChromType.BPC;
            chromatogrom.DefaultValue = ChromType.BPC;

            chromatogrom.DisplayName = Resources.PSetDeconvolution_ChromType;
        }
        /// <summary>
        /// Builds the singlet width type with FWHM, SD and Custom as choices and SD as default.
        /// UpdateReportableFlags reports the singlet width and resolution only when this is Custom.
        /// </summary>
        private void CreateWidthTypeParameter()
        {
            var widthType = new EnumParameter<SingletWidthType>();
            SetParameter(KeyWidthType, widthType);

            widthType = GetParameter(KeyWidthType) as EnumParameter<SingletWidthType>;
            widthType.ValueChoices = new[] { SingletWidthType.FWHM, SingletWidthType.SD, SingletWidthType.Custom};
            widthType.RestrictValueToChoices = true;
            widthType.Value = SingletWidthType.SD;
            widthType.DefaultValue = SingletWidthType.SD;

            widthType.DisplayName = Resources.PSetDeconvolution_WidthType;
        }
        /// <summary>
        /// Stores a boolean that defaults to true and gets no display name. UpdateReportableFlags
        /// always marks it not reportable.
        /// </summary>
        private void CreateSingletIsWidthParameter()
        {

            var isWidth = new BoolParameter();
            SetParameter(KeySingletIsWidth, isWidth);

            isWidth = GetParameter(KeySingletIsWidth) as BoolParameter;
            isWidth.DefaultValue = true;
            isWidth.Value = true;
        }
        /// <summary>
        /// The singlet width defaults to 0.5 and may range from 0 to 10000 inclusive, so 0 is
        /// accepted.
        /// </summary>
        private void CreateSingletWidthParameter()
        {
            var wStd = new DoubleParameter(0.5, 0.5);
            wStd.ConversionSupport = ConversionSupport.Convertable;

            SetParameter(KeySingletWidth, wStd);

            wStd = GetParameter(KeySingletWidth) as DoubleParameter;
            var defaultWidthLimit = new DoubleParameterLimit(0.0, 10000.0, LimitType.Inclusive, LimitType.Inclusive);
            wStd.SetLimits(defaultWidthLimit);

            wStd.DisplayName = Resources.PSetDeconvolution_SingletWidth;
        }
        /// <summary>
        /// The singlet resolution defaults to 12000. The limit has an inclusive minimum of 0 and an
        /// Unbounded maximum type, so any non-negative resolution passes the limit.
        /// </summary>
        private void CreateSingletResolutionParameter()
        {
            var wRes = new DoubleParameter(12000.0, 12000.0);
            wRes.ConversionSupport = ConversionSupport.Convertable;

            SetParameter(KeySingletResolution, wRes);

            wRes = GetParameter(KeySingletResolution) as DoubleParameter;
            var defaultResLimit = new DoubleParameterLimit();
            defaultResLimit.Minimum = 0.0;
            defaultResLimit.MaximumLimitType = LimitType.Unbounded;
            defaultResLimit.MinimumLimitType = LimitType.Inclusive;
            wRes.SetLimits(defaultResLimit);

            wRes.DisplayName = Resources.PSetDeconvolution_SingletResolution;
        }
        /// <summary>
        /// The iteration count defaults to 20, limited to 5 to 10000 inclusive, so a value of 4
        /// falls outside.
        /// </summary>
        private void CreateNumberOfIterationsParameter()
        {
            var num = new LongParameter(20, 20);
            num.ConversionSupport = ConversionSupport.Convertable;
            SetParameter(KeyNumberOfIterations, num);

            num = GetParameter(KeyNumberOfIterations) as LongParameter;
            var defaultIteration = new LongParameterLimit(5, 10000, LimitType.Inclusive, LimitType.Inclusive);
            num.SetLimits(defaultIteration);

            num.DisplayName = Resources.PSetDeconvolution_NumberOfIterations;
        }
        /// <summary>
        /// With null this creates a threshold of 30 (integer display type, 1 digit) and stores it.
        /// The limits and display name are applied on both paths.
        /// </summary>
        private void CreateSNRThreshold(DoubleParameter snrThreshold) // Signal to Noise threshold
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            if (snrThreshold == null)
            {
                snrThreshold = new DoubleParameter(30.0, 30.0, DataValueType.Integer, DataUnit.None, DisplayPrecisionType.Specified, 1);
                snrThreshold.ConversionSupport = ConversionSupport.Convertable;
                SetParameter(KeySnrThreshold, snrThreshold);

                snrThreshold = GetParameter(KeySnrThreshold) as DoubleParameter;  
            }
            // The lower bound is 0 inclusive and the upper limit type is Unbounded, so a threshold
            // of 30 or 3000 both lie inside while a negative one does not.
            var defaultSnrLimit = new DoubleParameterLimit(0.0, 0.0, LimitType.Inclusive, LimitType.Unbounded);
            snrThreshold.SetLimits(defaultSnrLimit);

            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeySnrThreshold);
            snrThreshold.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
        }

        /// <summary>
        /// Defaults auto detection to Yes for both value and default, which makes
        /// UpdateReportableFlags report the auto-detect flag instead of the explicit mass range.
        /// </summary>
        private void CreateAutoDetectMassRange(EnumParameter<AutoDetectMassRangeOption> autoMassRange)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            if (autoMassRange == null)
            {
                // Unlike the other Create methods, this one does not re-read the stored instance
                // after SetParameter; the display name is set on the local object.
                autoMassRange = new EnumParameter<AutoDetectMassRangeOption>(AutoDetectMassRangeOption.Yes, AutoDetectMassRangeOption.Yes);

                SetParameter(KeyAutoDetectMassRange, autoMassRange);
            }
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyAutoDetectMassRange);
            autoMassRange.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
        }

        /// <summary>
        /// The m/z limiting flag defaults to false, so the m/z range is neither validated nor
        /// reported until it is switched on.
        /// </summary>
        private void CreateLimitMzRange(BoolParameter limitMzRange)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            if(limitMzRange == null)
            {
                limitMzRange = new BoolParameter(false);
                SetParameter(KeyLimitMzRange, limitMzRange);

                limitMzRange = GetParameter(KeyLimitMzRange) as BoolParameter;
                limitMzRange.Value = false;
                limitMzRange.DefaultValue = false;
            }
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyLimitMzRange);
            limitMzRange.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
        }

        /// <summary>
        /// Builds a species list with a single entry, which satisfies the IonSpecies setter's rule
        /// of exactly one entry and matches the first species IsValueWithinValidSpecies accepts.
        /// </summary>
        private void CreateIonSpecies(SpeciesDefinitionListParameter ionSpecies)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            if (ionSpecies == null) 
            { 
                // IonSpecies parameter
                ionSpecies = new SpeciesDefinitionListParameter();

                // Create initial portion of value for parameter
                ICoreList<ISpeciesDefinition> hydro = new CoreList<ISpeciesDefinition>();            
                var salt1 = new SpeciesDefinition(1, -1, 1, "H", true);
                hydro.Add(salt1);
                // One list instance serves as both value and default.
                ionSpecies.Value = hydro;
                ionSpecies.DefaultValue = hydro;
                SetParameter(KeyIonSpecies, ionSpecies);

                ionSpecies = GetParameter(KeyIonSpecies) as SpeciesDefinitionListParameter;
            }
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyIonSpecies);
            ionSpecies.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
        }

        /// <summary>
        /// The average mass defaults to 90, one of the four values (90, 75, 50, 25) that the
        /// AverageMass setter accepts. No limit is set here, so the setter is what restricts it.
        /// </summary>
        private void CreateAverageMass(DoubleParameter averageMass)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            if (averageMass == null)
            { 
                // AverageMass parameter
                averageMass = new DoubleParameter(90.0, 90.0, DataValueType.Integer, DataUnit.None, DisplayPrecisionType.Specified, 0);
                averageMass.ConversionSupport = ConversionSupport.Convertable;
                SetParameter(KeyAverageMass, averageMass);

                averageMass = GetParameter(KeyAverageMass) as DoubleParameter;
            }
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyAverageMass);
            averageMass.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
        }

        /// <summary>
        /// The isotope width type defaults to Instrument with three choices. Only
        /// SpecifiedIsotopeWidth makes the specified width reportable and applicable.
        /// </summary>
        private void CreateIsotopeWidthType(EnumParameter<DeconvolutionIsotopeWidthType> isotopeWidthType)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            if (isotopeWidthType == null)
            { 
                // IsotopeWidthType parameter
                isotopeWidthType = new EnumParameter<DeconvolutionIsotopeWidthType>();
                SetParameter(KeyIsotopeWidthType, isotopeWidthType);

                isotopeWidthType = GetParameter(KeyIsotopeWidthType) as EnumParameter<DeconvolutionIsotopeWidthType>;
                isotopeWidthType.Value = DeconvolutionIsotopeWidthType.Instrument;
                isotopeWidthType.DefaultValue = DeconvolutionIsotopeWidthType.Instrument;
                // RestrictValueToChoices is switched on here before ValueChoices is filled in, the
                // reverse of CreateChromType.
                isotopeWidthType.RestrictValueToChoices = true;
                isotopeWidthType.ValueChoices = new[]{DeconvolutionIsotopeWidthType.Instrument, 
                        DeconvolutionIsotopeWidthType.Device, DeconvolutionIsotopeWidthType.SpecifiedIsotopeWidth};
            }
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyIsotopeWidthType);
            isotopeWidthType.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
        }

        /// <summary>
        /// The specified isotope width defaults to 20. The limit (0, 200] excludes 0 but allows
        /// 200, and is applied only when the parameter is created.
        /// </summary>
        private void CreateSpecifiedIsoWidth(DoubleParameter specifiedIsoWidth)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            if (specifiedIsoWidth == null)
            {
                // SpecifiedIsotopeWidth parameter
                specifiedIsoWidth = new DoubleParameter(20.0, 20.0, DataValueType.Decimal, DataUnit.Mass, DisplayPrecisionType.Specified, 2);
                specifiedIsoWidth.ConversionSupport = ConversionSupport.NonConvertable;
                SetParameter(KeySpecifiedIsotopeWidth, specifiedIsoWidth);

                specifiedIsoWidth = GetParameter(KeySpecifiedIsotopeWidth) as DoubleParameter;
                var defaultSpeciesWidthLimit = new DoubleParameterLimit(0.0, 200.0, LimitType.Exclusive, LimitType.Inclusive);
                specifiedIsoWidth.SetLimits(defaultSpeciesWidthLimit);
            }
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeySpecifiedIsotopeWidth);
            specifiedIsoWidth.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
        }

        /// <summary>
        /// With null this creates a count of 5 and sets its display name. The 0 to 100 inclusive
        /// limits are applied on both paths, so a stored value keeps its name but always gets these
        /// limits.
        /// </summary>
        private void CreateMinConsecutiveIonSets(LongParameter minConsecutiveIonsets)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            // MinConsecutiveIonSet parameter
            if (minConsecutiveIonsets == null)
            {
                minConsecutiveIonsets = new LongParameter(5, 5, DataValueType.Integer, DataUnit.None, DisplayPrecisionType.Specified, 0);
                minConsecutiveIonsets.ConversionSupport = ConversionSupport.Convertable;
                SetParameter(KeyMinConsecutiveIonSet, minConsecutiveIonsets);

                minConsecutiveIonsets = GetParameter(KeyMinConsecutiveIonSet) as LongParameter;

                String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyMinConsecutiveIonSet);
                minConsecutiveIonsets.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
            }

            var defaultMinConsecutiveIonSetLimit = new LongParameterLimit(0, 100, LimitType.Inclusive, LimitType.Inclusive);
            minConsecutiveIonsets.SetLimits(defaultMinConsecutiveIonSetLimit);
        }

        /// <summary>
        /// Always builds a new parameter, so VGetParameter calls it only when the key is missing.
        /// The fit score defaults to 8 within 1 to 10 inclusive.
        /// </summary>
        private void CreateMinProteinFitScore()
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            var minProtein = new LongParameter(8, 8, DataValueType.Integer, DataUnit.None, DisplayPrecisionType.Specified, 0);
            minProtein.ConversionSupport = ConversionSupport.Convertable;
            SetParameter(KeyMinProteinFitScore, minProtein);

            minProtein = GetParameter(KeyMinProteinFitScore) as LongParameter;
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyMinProteinFitScore);
            minProtein.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);

            var defaultMinPerFitScoreLimit = new LongParameterLimit(1, 10, LimitType.Inclusive, LimitType.Inclusive);
            minProtein.SetLimits(defaultMinPerFitScoreLimit);
        }

        /// <summary>
        /// Always builds a new threshold defaulting to 5, limited to 0 to 100 inclusive, and is
        /// therefore called from VGetParameter only for a missing key.
        /// </summary>
        private void CreateMinPercentHeightThreshold()
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            var minPercentHeight = new DoubleParameter(5.0, 5.0, DataValueType.Integer, DataUnit.None, DisplayPrecisionType.Specified, 2);
            minPercentHeight.ConversionSupport = ConversionSupport.Convertable;
            SetParameter(KeyMinPercentHeightThreshold, minPercentHeight);

            minPercentHeight = GetParameter(KeyMinPercentHeightThreshold) as DoubleParameter;
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyMinPercentHeightThreshold);
            minPercentHeight.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);

            var defaultMinPerHeightLimit = new DoubleParameterLimit(0.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
            minPercentHeight.SetLimits(defaultMinPerHeightLimit);
        }

        /// <summary>
        /// Always builds a new boolean defaulting to false, so it must not run when the key already
        /// holds a value the caller wants to keep.
        /// </summary>
        private void CreateExtractEIC()
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            var extractEIC = new BoolParameter(false);
            SetParameter(KeyExtractEIC, extractEIC);

            extractEIC = GetParameter(KeyExtractEIC) as BoolParameter;
            extractEIC.Value = false;
            extractEIC.DefaultValue = false;
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyExtractEIC);
            extractEIC.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
        }

        /// <summary>
        /// With null an enum parameter is created with the enum's own default value and stored. On
        /// both paths DefaultValue becomes None and the current Value is left as it was.
        /// </summary>
        private void CreateDeconvolutionAlgorithmParameter(EnumParameter<DeconvolutionAlgorithmType> algorithm)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            if (algorithm == null)
            {
                SetParameter(KeyDeconvolutionAlgorithm, new EnumParameter<DeconvolutionAlgorithmType>());
                algorithm = GetParameter(KeyDeconvolutionAlgorithm) as EnumParameter<DeconvolutionAlgorithmType>;
            }
            // Runs every time VGetParameter passes an existing algorithm parameter in, so its
            // default is always None whatever was stored.
            algorithm.DefaultValue = DeconvolutionAlgorithmType.None;
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyDeconvolutionAlgorithm);
            algorithm.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
        }

        /// <summary>
        /// The baseline subtraction flag defaults to true. With an existing parameter only the
        /// display name is refreshed, and the value is not touched.
        /// </summary>
        private void CreateSubtractBaselineParameter(BoolParameter subtractBaseline)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;

            if (subtractBaseline == null)
            {
                subtractBaseline = new BoolParameter(true);
                SetParameter(KeySubtractBaseline, subtractBaseline);

                subtractBaseline = GetParameter(KeySubtractBaseline) as BoolParameter;
                subtractBaseline.Value = true;
                subtractBaseline.DefaultValue = true;
            }
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeySubtractBaseline);
            subtractBaseline.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true); 
        }

        /// <summary>
        /// The cutoff factor defaults to 7 with limits (0, 1000], so 0 is rejected and 1000
        /// accepted; the limits are applied only on creation.
        /// </summary>
        private void CreateBaselineCutOffFactorParameter(DoubleParameter baselineCutOff)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;
            if (baselineCutOff == null)
            {
                baselineCutOff = new DoubleParameter(7.0, 7.0);
                baselineCutOff.ConversionSupport = ConversionSupport.Convertable;
                SetParameter(KeyBaselineCutOffFactor, baselineCutOff);

                baselineCutOff = GetParameter(KeyBaselineCutOffFactor) as DoubleParameter;
                var defaultSpeciesWidthLimit = new DoubleParameterLimit(0.0, 1000.0, LimitType.Exclusive, LimitType.Inclusive);
                baselineCutOff.SetLimits(defaultSpeciesWidthLimit);
            }
            String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyBaselineCutOffFactor);
            baselineCutOff.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true); 
        }

        /// <summary>
        /// Always builds a new boolean defaulting to false with no display name, so VGetParameter
        /// creates it only when the key is absent.
        /// </summary>
        private void CreateIsotopicallyResolvedPeak()
        {
            var isIsotopicallyResolvedPeak = new BoolParameter();
            SetParameter(KeyIsotopicallyResolvedPeaks, isIsotopicallyResolvedPeak);

            isIsotopicallyResolvedPeak = GetParameter(KeyIsotopicallyResolvedPeaks) as BoolParameter;
            isIsotopicallyResolvedPeak.DefaultValue = false;
            isIsotopicallyResolvedPeak.Value = false;
        }

        /// <summary>
        /// With null this stores a charge range of 2 to 150 with 0 display digits and sets its
        /// display name. On both paths each bound is limited to 1 to 250 inclusive, so a stored
        /// range of 0 to 40 falls outside the lower limit.
        /// </summary>
        private void CreateChargeStateRange(RangeParameter chargeStateRange)
        {
            String classNameObj = Resources.PSetDeconvolution_PSetDeconvolution;
            if (chargeStateRange == null)
            {
                IRange defaultChargeRange = new MinMaxRange(2, 150);
                chargeStateRange = new RangeParameter(defaultChargeRange, defaultChargeRange);
                defaultChargeRange.PrecisionType = DisplayPrecisionType.Specified;
                defaultChargeRange.PrecisionDigits = 0;
                SetParameter(KeyChargeRange, chargeStateRange);
                chargeStateRange = GetParameter(KeyChargeRange) as RangeParameter;


                String displayNameKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, classNameObj, KeyChargeRange);
                chargeStateRange.DisplayName = BaseUtilities.GetResourceString(displayNameKey, true);
            }
            var defaultLowerLimitmz = new DoubleParameterLimit(1.0, 250.0, LimitType.Inclusive, LimitType.Inclusive);
            var defaultUpperLimitmz = new DoubleParameterLimit(1.0, 250.0, LimitType.Inclusive, LimitType.Inclusive);
            var defaultMzRangeParameterLimits = new RangeParameterLimit(defaultLowerLimitmz, defaultUpperLimitmz);
            chargeStateRange.SetLimits(defaultMzRangeParameterLimits);
        }

        /// <summary>
        /// Cloning goes through the copy constructor, so the clone's reportable flags are
        /// recomputed from its own copied values.
        /// </summary>
        protected override IParameter MakeClone()
        {
            return new PSetDeconvolution(this);
        }

        /// <summary>
        /// Starts from the base result and turns it false on each failed range check. A failed
        /// check marks that parameter invalid and gives it a message. A passing check leaves the
        /// parameter's own flag as the base left it, except for the m/z range, which is cleared
        /// whenever limiting is off.
        /// </summary>
        public override Boolean Validate()
        {
            // The whole check, including the reportable update at the end, runs while holding this
            // object's monitor.
            lock (this)
            {
                Boolean isValid = base.Validate();

                // Test to make sure m/z range is valid and not empty
                if (LimitMzRange)
                {
                    // An IRange that is not a MinMaxRange yields null from this cast and takes the
                    // first branch.
                    var mzRangeObj = MzRange as MinMaxRange;
                    if (mzRangeObj == null)
                    {
                        isValid = false;
                        var msg = new StringBuilder();
                        msg.Append(Resources.PSetDeconvolution_ValidationMsg_1);
                        this[KeyMzRange].IsValid = false;
                        this[KeyMzRange].ValidationMessage = msg.ToString();
                    }
                    else if (mzRangeObj.IsEmpty())
                    {
                        isValid = false;
                        var msg = new StringBuilder();
                        msg.Append(Resources.PSetDeconvolution_ValidationMsg_2);
                        this[KeyMzRange].IsValid = false;
                        this[KeyMzRange].ValidationMessage = msg.ToString();
                    }
                    else if (mzRangeObj.Min == mzRangeObj.Max)
                    {
                        isValid = false;
                        var msg = new StringBuilder();
                        msg.Append(Resources.PSetDeconvolution_ValidationMsg_3);
                        this[KeyMzRange].IsValid = false;
                        this[KeyMzRange].ValidationMessage = msg.ToString();
                    }
                }
                else
                {
                    // With limiting off, any earlier m/z error is cleared, so a bad m/z range does
                    // not block validation while it is unused.
                    this[KeyMzRange].IsValid = true;
                    this[KeyMzRange].ValidationMessage = String.Empty;
                }
                // Test to make sure mass range is valid and not empty
                var massRangeObj = MassRange as MinMaxRange;
                if (massRangeObj == null)
                {
                    isValid = false;
                    var msg = new StringBuilder();
                    msg.Append(Resources.PSetDeconvolution_ValidationMsg_4);
                    this[KeyMassRange].IsValid = false;
                    this[KeyMassRange].ValidationMessage = msg.ToString();
                }
                else if (massRangeObj.IsEmpty())
                {
                    isValid = false;
                    var msg = new StringBuilder();
                    msg.Append(Resources.PSetDeconvolution_ValidationMsg_5);
                    this[KeyMassRange].IsValid = false;
                    this[KeyMassRange].ValidationMessage = msg.ToString();
                }
                else if (massRangeObj.Min == massRangeObj.Max)
                {
                    isValid = false;
                    var msg = new StringBuilder();
                    msg.Append(Resources.PSetDeconvolution_ValidationMsg_6);
                    this[KeyMassRange].IsValid = false;
                    this[KeyMassRange].ValidationMessage = msg.ToString();
                }

                //Check charges are valid
                var chargeRangeObj = ChargeState as MinMaxRange;
                if (chargeRangeObj == null)
                {
                    isValid = false;
                    var msg = new StringBuilder();
                    msg.Append(Resources.PSetDeconvolution_ValidationMsg_4);
                    this[KeyChargeRange].IsValid = false;
                    this[KeyChargeRange].ValidationMessage = msg.ToString();
                }
                else if (chargeRangeObj.IsEmpty())
                {
                    isValid = false;
                    var msg = new StringBuilder();
                    msg.Append(Resources.PSetDeconvolution_ValidationMsg_5);
                    this[KeyChargeRange].IsValid = false;
                    this[KeyChargeRange].ValidationMessage = msg.ToString();
                }
                else if (!(ChargeState.Start >= chargeRangeObj.Min && ChargeState.End <= chargeRangeObj.Max))
                {
                    isValid = false;
                    var msg = new StringBuilder();
                    msg.Append(Resources.PSetDeconvolution_ValidationMsg_7);
                    this[KeyChargeRange].IsValid = false;
                    this[KeyChargeRange].ValidationMessage = msg.ToString();
                }

                // The overall flag is stored on the set before the flags update, so both reflect
                // this run.
                IsValid = isValid;
                UpdateReportableFlags();
                return isValid;
            }
        }

        /// <summary>
        /// Flags are derived only from the current option values, so it must be re-run after those
        /// options change; here that happens in the constructors and in Validate.
        /// </summary>
        private void UpdateReportableFlags()
        {
            // The mass range is first marked reportable and then overwritten by the auto-detect
            // branch below.
            this[KeyMassRange].IsReportable = true;
            this[KeyMassStep].IsReportable = true;
            this[KeySnrThreshold].IsReportable = true;
            this[KeyChromatogramType].IsReportable = true;

            // Automatic detect mass range
            if (AutoDetectMassRange == AutoDetectMassRangeOption.Yes)
            {
                this[KeyAutoDetectMassRange].IsReportable = true;
                this[KeyMassRange].IsReportable = false;
            }
            else
            {
                this[KeyAutoDetectMassRange].IsReportable = false;
                this[KeyMassRange].IsReportable = true;
            }

            // Limit_mz_range
            if (LimitMzRange)
            {
                this[KeyLimitMzRange].IsReportable = false;
                this[KeyMzRange].IsReportable = true;

            }
            else
            {
                this[KeyLimitMzRange].IsReportable = true;
                this[KeyMzRange].IsReportable = false;
            }
            // Always on
            this[KeyIonSpecies].IsReportable = true;
            this[KeyAverageMass].IsReportable = true;
            this[KeyIsotopeWidthType].IsReportable = true;

            // Use specified isotype width only if specified
            if (IsotopeWidthType == DeconvolutionIsotopeWidthType.SpecifiedIsotopeWidth)
            {
                this[KeySpecifiedIsotopeWidth].IsReportable = true;
            }
            else
            {
                this[KeySpecifiedIsotopeWidth].IsReportable = false;
            }

            this[KeyWidthType].IsReportable = true;
            this[KeyNumberOfIterations].IsReportable = true;

            // The singlet-is-width flag is never reportable, whatever its value.
            this[KeySingletIsWidth].IsReportable = false;

            // Custom only
            if (WidthType == SingletWidthType.Custom)
            {
                this[KeySingletResolution].IsReportable = true;
                this[KeySingletWidth].IsReportable = true;
            }
            else
            {
                this[KeySingletResolution].IsReportable = false;
                this[KeySingletWidth].IsReportable = false;
            }
            this[KeyIsotopicallyResolvedPeaks].IsReportable = true;
            this[KeyChargeRange].IsReportable = true;
        }

        /// <summary>
        /// Before the base lookup, this makes sure the requested parameter exists. Keys whose
        /// Create method accepts a parameter pass the stored one back in, so display names and some
        /// limits are reapplied on each lookup. Keys whose Create method takes no argument are
        /// created only when missing, because calling it would replace the stored parameter with a
        /// fresh default.
        /// </summary>
        protected override IParameter VGetParameter(string key)
        {
            if (key == KeyMzRange)
            {
                // A set loaded from an older source may lack this key, so it is created with
                // defaults here instead of failing the lookup.
                if (!ContainsKey(key))
                {
                    CreateMzRange(null);
                }
                else
                {
                    var mzRange = GetParameter(KeyMzRange) as RangeParameter;
                    CreateMzRange(mzRange);
                }
            }
            else if (key == KeyMassStep)
            {
                if (!ContainsKey(key))
                {
                    CreateMassStep(null);
                }
                else
                {
                    var massStep = GetParameter(KeyMassStep) as DoubleParameter;
                    CreateMassStep(massStep);
                }
            }
            else if (key == KeyChromatogramType)
            {
                // CreateChromType always makes a new parameter, so it is called only when the key
                // is absent.
                if (!ContainsKey(key))
                {
                    CreateChromType();
                }
                else
                {
                    var chromType = GetParameter(KeyChromatogramType) as EnumParameter<ChromType>;
                }
            }
            else if (key == KeySnrThreshold)
            {
                if (!ContainsKey(key))
                {
                    CreateSNRThreshold(null);
                }
                else
                {
                    var snrThreshold = GetParameter(KeySnrThreshold) as DoubleParameter;
                    CreateSNRThreshold(snrThreshold);
                }
            }
            else if (key == KeyAutoDetectMassRange)
            {
                if (!ContainsKey(key))
                {
                    CreateAutoDetectMassRange(null);
                }
                else
                {
                    var autoMassRange = GetParameter(KeyAutoDetectMassRange) as EnumParameter<AutoDetectMassRangeOption>;
                    CreateAutoDetectMassRange(autoMassRange);
                }
            }
            else if (key == KeyLimitMzRange)
            {
                if (!ContainsKey(key))
                {
                    CreateLimitMzRange(null);
                }
                else
                {
                    var limitMzRange = GetParameter(KeyLimitMzRange) as BoolParameter;
                    CreateLimitMzRange(limitMzRange);
                }
            }
            else if (key == KeyIonSpecies)
            {
                if (!ContainsKey(key))
                {
                    CreateIonSpecies(null);
                }
                else
                {
                    var ionSpecies = GetParameter(KeyIonSpecies) as SpeciesDefinitionListParameter;
                    CreateIonSpecies(ionSpecies);
                }
            }
            else if (key == KeyAverageMass)
            {
                if (!ContainsKey(key))
                {
                    CreateAverageMass(null);
                }
                else
                {
                    var averageMass = GetParameter(KeyAverageMass) as DoubleParameter;
                    CreateAverageMass(averageMass);
                }
            }
            else if (key == KeyIsotopeWidthType)
            {
                if (!ContainsKey(key))
                {
                    CreateIsotopeWidthType(null);
                }
                else
                {
                    var isotopeWidthType = GetParameter(KeyIsotopeWidthType) as EnumParameter<DeconvolutionIsotopeWidthType>;
                    CreateIsotopeWidthType(isotopeWidthType);
                }
            }
            else if (key == KeySpecifiedIsotopeWidth)
            {
                if (!ContainsKey(key))
                {
                    CreateSpecifiedIsoWidth(null);
                }
                else
                {
                    var specisoWidth = GetParameter(KeySpecifiedIsotopeWidth) as DoubleParameter;
                    CreateSpecifiedIsoWidth(specisoWidth);
                }
            }
            else if (key == KeyMinConsecutiveIonSet)
            {
                if (!ContainsKey(key))
                {
                    CreateMinConsecutiveIonSets(null);
                }
                else
                {
                    var minConsecutiveIonsets = GetParameter(KeyMinConsecutiveIonSet) as LongParameter;
                    CreateMinConsecutiveIonSets(minConsecutiveIonsets);
                }
            }
            else if (key == KeyMinProteinFitScore)
            {
                if (!ContainsKey(key))
                {
                    CreateMinProteinFitScore();
                }
            }
            else if (key == KeyMinPercentHeightThreshold)
            {
                if (!ContainsKey(key))
                {
                    CreateMinPercentHeightThreshold();
                }
            }
            else if (key == KeyExtractEIC)
            {
                if (!ContainsKey(key))
                {
                    CreateExtractEIC();
                }
            }
            else if (key == KeyWidthType)
            {
                if (!ContainsKey(key))
                {
                    CreateWidthTypeParameter();
                }
            }
            else if (key == KeySingletWidth)
            {
                if (!ContainsKey(key))
                {
                    CreateSingletWidthParameter();
                }
            }
            else if (key == KeySingletResolution)
            {
                if (!ContainsKey(key))
                {
                    CreateSingletResolutionParameter();
                }
            }
            else if (key == KeySingletIsWidth)
            {
                if (!ContainsKey(key))
                {
                    CreateSingletIsWidthParameter();
                }
            }
            else if (key == KeyNumberOfIterations)
            {
                if (!ContainsKey(key))
                {
                    CreateNumberOfIterationsParameter();
                }
            }

            else if (key == KeyDeconvolutionAlgorithm)
            {
                if (!ContainsKey(key))
                {
                    CreateDeconvolutionAlgorithmParameter(null);
                }
                else
                {
                    var profilePeakAlg = GetParameter(KeyDeconvolutionAlgorithm) as EnumParameter<DeconvolutionAlgorithmType>;
                    CreateDeconvolutionAlgorithmParameter(profilePeakAlg);
                }
            }
            else if (key == KeySubtractBaseline)
            {
                if (!ContainsKey(key))
                {
                    CreateSubtractBaselineParameter(null);
                }
                else
                {
                    var subtractBaseline = GetParameter(KeySubtractBaseline) as BoolParameter;
                    CreateSubtractBaselineParameter(subtractBaseline);
                }
            }
            else if (key == KeyBaselineCutOffFactor)
            {
                if (!ContainsKey(key))
                {
                    CreateBaselineCutOffFactorParameter(null);
                }
                else
                {
                    var baselineCutOff = GetParameter(KeyBaselineCutOffFactor) as DoubleParameter;
                    CreateBaselineCutOffFactorParameter(baselineCutOff);
                }
            }
            else if (key == KeyIsotopicallyResolvedPeaks)
            {
                if (!ContainsKey(key))
                {
                     CreateIsotopicallyResolvedPeak();
                }
            }
            else if (key == KeyChargeRange)
            {
                if (!ContainsKey(key))
                {
                    CreateChargeStateRange(null);
                }
                else
                {
                    var chargeRange = GetParameter(KeyChargeRange) as RangeParameter;
                    CreateChargeStateRange(chargeRange);
                }
            }

            // Any key not listed above, and every key after its branch has run, is resolved by the
            // base class.
            return base.VGetParameter(key);
        }

        #region ICloneable Members

        /// <summary>
        /// Returns null if the clone made by MakeClone does not implement IPSetDeconvolution.
        /// </summary>
        public IPSetDeconvolution Clone()
        {
            return MakeClone() as IPSetDeconvolution;
        }

        #endregion

        #region IEquatable<IPSetDeconvolution> Members

        /// <summary>
        /// Equality is entirely the base set's comparison; this class adds no fields of its own to
        /// compare.
        /// </summary>
        public Boolean Equals(IPSetDeconvolution other)
        {
            return (base.Equals(other));
        }

        #endregion

        #region IPSetDeconvolution Members

        /// <summary>
        /// Reads and writes go through the stored range parameter, so a value set here is what
        /// Validate and UpdateReportableFlags see.
        /// </summary>
        public IRange MassRange
        {
           get
               {
                   var range = (this[KeyMassRange] as IRangeParameter);
                   return (range.Value);
               }
           set
           {
               // Only MinMaxRange instances are accepted; null or any other IRange throws
               // SystemException and leaves the stored range unchanged.
               if (value is MinMaxRange)
               {
                   var range = (this[KeyMassRange] as IRangeParameter);
                   range.Value = value;
               }
               else
               {
                   throw new SystemException(Resources.Min_Max_Range_Is_Allowed);
               }
           }
        }

        public Double MassStep
        {
            get
            {
                var massSteps = this[KeyMassStep] as IDoubleParameter;
                return (massSteps.Value);
            }
            set
            {
                var massSteps = this[KeyMassStep] as IDoubleParameter;
                massSteps.Value = value;
            }
        }

        public Double SnrThreshold
        {
            get
            {
                var snrThreshold = this[KeySnrThreshold] as IDoubleParameter;
                return (snrThreshold.Value);
            }
            set
            {
                var snrThreshold = this[KeySnrThreshold] as IDoubleParameter;
                snrThreshold.Value = value;
            }
        }

        /// <summary>
        /// The getter returns the stored Yes or No directly. For any other stored enum value it
        /// infers the answer: Yes if the mass range still equals its default, No if it differs.
        /// </summary>
        public AutoDetectMassRangeOption AutoDetectMassRange
        {
            get
            {
                var autoDetectMassRange = this[KeyAutoDetectMassRange] as IEnumParameter<AutoDetectMassRangeOption>;

                if (autoDetectMassRange.Value == AutoDetectMassRangeOption.No || autoDetectMassRange.Value == AutoDetectMassRangeOption.Yes)
                {
                    return (autoDetectMassRange.Value);
                }

                // Handle legacy ICluster reports, based on whether or mass range is default
                RangeParameter massRange = GetParameter(KeyMassRange) as RangeParameter;
                // Example: a stored range of 10000 to 17000 that equals its default gives Yes;
                // 5000 to 20000 gives No.
                if (massRange.DefaultValue.Equals(massRange.Value))
                {
                    return (AutoDetectMassRangeOption.Yes);
                }
                else
                {
                    return (AutoDetectMassRangeOption.No);
                }
            }
            // Any value other than Yes is stored as No, and the mass range's Applicable flag is
            // set to the opposite of auto detection.
            set
            {
                var autoMassRange = (this[KeyAutoDetectMassRange] as IEnumParameter<AutoDetectMassRangeOption>);

                if (value == AutoDetectMassRangeOption.Yes)
                {
                    autoMassRange.Value = AutoDetectMassRangeOption.Yes;
                    // The mass range is marked not applicable when auto-detect is Yes and
                    // applicable when it is No, since then the user must supply it.
                    this[KeyMassRange].Applicable = false;
                }
                else
                {
                    autoMassRange.Value = AutoDetectMassRangeOption.No;
                    this[KeyMassRange].Applicable = true;
                }
            }
        }

        public Boolean LimitMzRange
        {
            get
            {
                var limitMzRange = (this[KeyLimitMzRange] as IBoolParameter);
                return (limitMzRange.Value);
            }
            // The m/z range becomes applicable exactly when limiting is switched on. Reportable
            // flags are not updated here; they change on the next Validate.
            set
            {
                var limitMzRange = (this[KeyLimitMzRange] as IBoolParameter);
                limitMzRange.Value = value;

                if (value)
                {
                    this[KeyMzRange].Applicable = true;
                }
                else
                {
                    this[KeyMzRange].Applicable = false;
                }
            }
        }

        public IRange MzRange
        {
            get
            {
                var range = (this[KeyMzRange] as IRangeParameter);
                return (range.Value);
            }
            // As with MassRange, only a MinMaxRange is stored; null or another IRange type throws
            // SystemException.
            set
            {
                if (value is MinMaxRange)
                {
                    var range = (this[KeyMzRange] as IRangeParameter);
                    range.Value = value;
                }
                else
                {
                    throw new SystemException(Resources.Min_Max_Range_Is_Allowed);
                }
            }
        }

        /// <summary>
        /// The choices on this parameter are limited to TIC and BPC, so assigning another ChromType
        /// is left to the parameter's choice restriction.
        /// </summary>
        public ChromType ChromTypes
        {
            get
            {
                var chromType = (this[KeyChromatogramType] as IEnumParameter<ChromType>);
                return (chromType.Value);
            }
            set
            {
                var chromType = (this[KeyChromatogramType] as IEnumParameter<ChromType>);
                chromType.Value = value;
            }
        }

        public DeconvolutionIsotopeWidthType IsotopeWidthType
        {
            get
            {
                var isotopeWidthType = (this[KeyIsotopeWidthType] as IEnumParameter<DeconvolutionIsotopeWidthType>);
                return (isotopeWidthType.Value);
            }
            // Makes the specified width applicable only for SpecifiedIsotopeWidth. Its reportable
            // flag follows at the next UpdateReportableFlags.
            set
            {
                var isotopeWidthType = (this[KeyIsotopeWidthType] as IEnumParameter<DeconvolutionIsotopeWidthType>);
                isotopeWidthType.Value = value;

                if (value == DeconvolutionIsotopeWidthType.SpecifiedIsotopeWidth)
                {
                    this[KeySpecifiedIsotopeWidth].Applicable = true;
                }
                else
                {
                    this[KeySpecifiedIsotopeWidth].Applicable = false;
                }
            }
        }

        /// <summary>
        /// The (0, 200] limit sits on the parameter; this setter passes the value straight through.
        /// </summary>
        public Double SpecifiedIsotopeWidth
        {
            get
            {
                var specifiedIsotopeWidth = this[KeySpecifiedIsotopeWidth] as IDoubleParameter;
                return (specifiedIsotopeWidth.Value);
            }
            set
            {
                var specifiedIsotopeWidth = this[KeySpecifiedIsotopeWidth] as IDoubleParameter;
                specifiedIsotopeWidth.Value = value;
            }
        }

        /// <summary>
        /// Accepts a species only when it equals one of five fixed definitions, compared with
        /// SpeciesDefinition.Equals. h1 to h4 share the same first three arguments and differ only
        /// by the name string, and h5 reuses "H" with the middle two arguments sign-swapped.
        /// </summary>
        private Boolean IsValueWithinValidSpecies(ISpeciesDefinition value)
        {
            var h1 = new SpeciesDefinition(1, -1, 1, "H", true);
            var h2 = new SpeciesDefinition(1, -1, 1, "NH4", true);
            var h3 = new SpeciesDefinition(1, -1, 1, "K", true);
            var h4 = new SpeciesDefinition(1, -1, 1, "Na", true);
            var h5 = new SpeciesDefinition(1, 1, -1, "H", true);
            if (value.Equals(h1) || value.Equals(h2) || value.Equals(h3) || value.Equals(h4) || value.Equals(h5))
            {
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// The getter returns the stored list itself, so code that changes that list bypasses the
        /// setter's checks.
        /// </summary>
        public ICoreList<ISpeciesDefinition> IonSpecies
        {
            get
            {
                var ionSpecies = this[KeyIonSpecies] as ISpeciesDefinitionListParameter;
                return (ionSpecies.Value);
            }
            set
            {
                // Example: an empty list (count 0) or a two-entry list throws. A null list throws
                // NullReferenceException when Count is read.
                if (value.Count > 1 || value.Count < 1) // Make sure max count is 1
                {
                    throw new SystemException("Ion species list must contain exactly one entry");
                }
                else
                {
                    // A single entry is stored only if it matches one of the five accepted
                    // definitions; otherwise the stored list is left unchanged.
                    if (IsValueWithinValidSpecies(value[0])) // make sure species value is valid.
                    {
                        var ionSpecies = this[KeyIonSpecies] as ISpeciesDefinitionListParameter;
                        ionSpecies.Value = value;
                    }
                    else
                    {
                        throw new SystemException("The ion species entry is not valid");
                    }
                }
            }
        }

        public Double AverageMass
        {
            get
            {
                var averageMass = this[KeyAverageMass] as IDoubleParameter;
                return (averageMass.Value);
            }
            set
            {
                // Exact equality on doubles: 90 and 90.0 pass, 89.9 or 80 throws with the resource
                // message and leaves the stored mass unchanged.
                if (value == 90 || value == 75 || value == 50 || value == 25)
                {
                    var averageMass = this[KeyAverageMass] as IDoubleParameter;
                    averageMass.Value = value;
                }
                else
                {
                    throw new SystemException(Resources.AvgMass_Exception);
                }
            }
        }


        /// <summary>
        /// The 0 to 100 limit comes from the parameter; the setter adds no check of its own.
        /// </summary>
        public Int64 MinimumConsecutiveIonSet
        {
            get
            {
                var minConsecutiveIons = this[KeyMinConsecutiveIonSet] as ILongParameter;
                return (minConsecutiveIons.Value);
            }
            set
            {
                var minConsecutiveIons = this[KeyMinConsecutiveIonSet] as ILongParameter;
                minConsecutiveIons.Value = value;
            }
        }

        public Int64 MinimumProteinFitScore
        {
            get
            {
                var minProteinFitScore = this[KeyMinProteinFitScore] as ILongParameter;
                return (minProteinFitScore.Value);
            }
            // Writes the protein fit score parameter, whose limit is 1 to 10 inclusive.
            set
            {
                var minConsecutiveIons = this[KeyMinProteinFitScore] as ILongParameter;
                minConsecutiveIons.Value = value;
            }
        }

        public Double MinimumPercentHeightThreshold
        {
            get
            {
                var minPercentHeightThreshold = this[KeyMinPercentHeightThreshold] as IDoubleParameter;
                return (minPercentHeightThreshold.Value);
            }
            set
            {
                var minPercentHeightThreshold = this[KeyMinPercentHeightThreshold] as IDoubleParameter;
                minPercentHeightThreshold.Value = value;
            }
        }

        /// <summary>
        /// Like the other properties, this casts the stored parameter; if the key held a parameter
        /// of another type, the cast gives null and reading Value throws NullReferenceException.
        /// </summary>
        public Boolean ExtractEIC
        {
            get { return ((this[KeyExtractEIC] as IBoolParameter).Value); }
            set { (this[KeyExtractEIC] as IBoolParameter).Value = value; }
        }

        /// <summary>
        /// Reported only when WidthType is Custom, although it can be set at any time.
        /// </summary>
        public Double SingletWidth
        {
            get
            {
                var wStd = this[KeySingletWidth] as IDoubleParameter;
                return (wStd.Value);
            }
            set
            {
                var wStd = this[KeySingletWidth] as IDoubleParameter;
                wStd.Value = value;
            }
        }

        public Double SingletResolution
        {
            get
            {
                var wStd = this[KeySingletResolution] as IDoubleParameter;
                return (wStd.Value);
            }
            set
            {
                var wStd = this[KeySingletResolution] as IDoubleParameter;
                wStd.Value = value;
            }
        }

        /// <summary>
        /// Stored and readable like the others, but never marked reportable.
        /// </summary>
        public Boolean SingletIsWidth
        {
            get { return ((this[KeySingletIsWidth] as IBoolParameter).Value); }
            set { (this[KeySingletIsWidth] as IBoolParameter).Value = value; }
        }

        public Int64 NumberOfIterations
        {
            get { return ((this[KeyNumberOfIterations] as ILongParameter).Value); }
            set { (this[KeyNumberOfIterations] as ILongParameter).Value = value; }
        }

        /// <summary>
        /// Changing this decides, at the next flag update, whether SingletWidth and
        /// SingletResolution are reported.
        /// </summary>
        public SingletWidthType WidthType
        {
            get { return ((this[KeyWidthType] as IEnumParameter<SingletWidthType>).Value); }
            set { (this[KeyWidthType] as IEnumParameter<SingletWidthType>).Value = value; }
        }

        /// <summary>
        /// The getter returns whatever value is stored; DefaultValue is reset to None on each
        /// VGetParameter pass, but Value is not.
        /// </summary>
        public DeconvolutionAlgorithmType DeconvolutionAlgorithm
        {
            get
            {
                var deconvolutionType = (this[KeyDeconvolutionAlgorithm] as IEnumParameter<DeconvolutionAlgorithmType>);
                return (deconvolutionType.Value);
            }
            set
            {
                var deconvolutionType = (this[KeyDeconvolutionAlgorithm] as IEnumParameter<DeconvolutionAlgorithmType>);
                deconvolutionType.Value = value;
            }
        }

        /// <summary>
        /// The default of true is set only when the parameter is first created.
        /// </summary>
        public Boolean SubtractBaseline
        {
            get { return ((this[KeySubtractBaseline] as IBoolParameter).Value); }
            set { (this[KeySubtractBaseline] as IBoolParameter).Value = value; }
        }

        /// <summary>
        /// The (0, 1000] limit applies only if it was set when this parameter was created.
        /// </summary>
        public Double BaselineCutOffFactor
        {
            get
            {
                var BaselineCutOffFactor = this[KeyBaselineCutOffFactor] as IDoubleParameter;
                return (BaselineCutOffFactor.Value);
            }
            set
            {
                var BaselineCutOffFactor = this[KeyBaselineCutOffFactor] as IDoubleParameter;
                BaselineCutOffFactor.Value = value;
            }
        }
        /// <summary>
        /// Defaults to false and is always reportable.
        /// </summary>
        public Boolean IsotopicallyResolvedPeaks
        {
            get { return ((this[KeyIsotopicallyResolvedPeaks] as IBoolParameter).Value); }
            set { (this[KeyIsotopicallyResolvedPeaks] as IBoolParameter).Value = value; }
        }
        public IRange ChargeState
        {
            get
            {
                var range = (this[KeyChargeRange] as IRangeParameter);
                return (range.Value);
            }
            // Only a MinMaxRange is accepted, as with the mass and m/z ranges; the 1 to 250
            // per-bound limits and Validate's checks then apply to it.
            set
            {
                if (value is MinMaxRange)
                {
                    var range = (this[KeyChargeRange] as IRangeParameter);
                    range.Value = value;
                }
                else
                {
                    throw new SystemException(Resources.Min_Max_Range_Is_Allowed);
                }
            }
        }

        #endregion

    }
    #endregion
}
