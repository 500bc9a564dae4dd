/*
 * Holds the settings for finding compounds by formula as named parameters in a ParameterSet, and
 * each typed property reads or writes the parameter registered under its key. The default
 * constructor registers all thirteen keys with their starting values, sending every numeric one
 * through SetDouble so each gets an inclusive lower limit and no upper one. The copy constructor
 * leaves the work to the base copy, and MakeClone uses it so that clones keep this type. The class
 * only stores values: nothing here checks that UseAbsoluteMassTolerance or SingleMzExpansionMode
 * agrees with the tolerances and widths beside them.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Settings for finding compounds by formula: where the formulas come from, the m/z window of
    /// their chromatograms and the tolerances for matching their ions.
    /// </summary>
    [Serializable]
    public class PSetFindCpdsFormula : ParameterSet, IPSetFindCpdsFormula
    {
        /// <summary>
        /// Each key is the name under which its value is held in the set and the string its
        /// property looks up, so renaming one changes where the value is stored.
        /// </summary>
        public static readonly string KeyFormulaSourceToConfirm = "FormulaSourceToConfirm";
        public static readonly string KeySpecifiedFormulas = "SpecifiedFormulas";
        public static readonly string KeySearchFields = "SearchFields";
        public static readonly string KeyUseAbsoluteMassTolerance = "UseAbsoluteMassTolerance";
        public static readonly string KeyAbsoluteMassTolerance = "AbsoluteMassTolerance";
        public static readonly string KeyRelativeMassTolerance = "RelativeMassTolerance";
        public static readonly string KeyRetentionTimeTolerance = "RetentionTimeTolerance";
        public static readonly string KeyRetentionTimeExpansionWidth = "RetentionTimeExpansionWidth";
        public static readonly string KeySingleMzExpansionMode = "SingleMzExpansionMode";
        public static readonly string KeySingleMzWidth = "SingleMzWidth";
        public static readonly string KeySinglePpmWidth = "SinglePpmWidth";
        public static readonly string KeyAsymmetricMzWidthLow = "AsymmetricMzWidthLow";
        public static readonly string KeyAsymmetricMzWidthHigh = "AsymmetricMzWidthHigh";

        /// <summary>
        /// Creates the settings with their defaults: the specified formulas, matched within 10 ppm
        /// on chromatograms 20 ppm wide.
        /// </summary>
        public PSetFindCpdsFormula()
        {
            // Both EnumParameter arguments are the same value, here SpecifiedFormulas, and the
            // string collection it pairs with is registered next and starts with no formulas.
            SetParameter(KeyFormulaSourceToConfirm, new EnumParameter<FormulaSource>(FormulaSource.SpecifiedFormulas, FormulaSource.SpecifiedFormulas));
            SetParameter(KeySpecifiedFormulas, new StringCollectionParameter());
            SetParameter(KeySearchFields, new EnumParameter<CpdDbSearchFields>(CpdDbSearchFields.FormulaAndAcqReten, CpdDbSearchFields.FormulaAndAcqReten));
            // The flag starts false, but both AbsoluteMassTolerance and RelativeMassTolerance are
            // registered regardless, so flipping it never leaves the matching tolerance unset.
            SetParameter(KeyUseAbsoluteMassTolerance, new BoolParameter(false));
            // In mDa.
            SetDouble(KeyAbsoluteMassTolerance, 5.0, 0.0, DataValueType.TypeDouble, DataUnit.Best);
            // In ppm.
            SetDouble(KeyRelativeMassTolerance, 10.0, 0.0, DataValueType.TypeDouble, DataUnit.Best);
            // Both retention time settings are typed TypeRetentionTime in minutes, unlike the ppm
            // and mDa tolerances typed TypeDouble with DataUnit.Best.
            SetDouble(KeyRetentionTimeTolerance, 0.1, 0.0, DataValueType.TypeRetentionTime, DataUnit.Min);
            SetDouble(KeyRetentionTimeExpansionWidth, 1.0, 0.0, DataValueType.TypeRetentionTime, DataUnit.Min);
            // The mode starts as Ppm, yet the single m/z width, the ppm width and the asymmetric
            // pair are all registered, so any mode can be chosen later without a missing key.
            SetParameter(KeySingleMzExpansionMode, new EnumParameter<SingleMzExpansionMode>(SingleMzExpansionMode.Ppm, SingleMzExpansionMode.Ppm));
            SetDouble(KeySingleMzWidth, 0.5, 0.0, DataValueType.TypeMass, DataUnit.MassUnits);
            SetDouble(KeySinglePpmWidth, 10.0, 0.0, DataValueType.TypeDouble, DataUnit.Best);
            SetDouble(KeyAsymmetricMzWidthLow, 0.3, 0.0, DataValueType.TypeMass, DataUnit.MassUnits);
            SetDouble(KeyAsymmetricMzWidthHigh, 0.7, 0.0, DataValueType.TypeMass, DataUnit.MassUnits);
        }

        /// <summary>
        /// No key-specific work follows the base copy, so the clone holds whatever ParameterSet
        /// copies from the source.
        /// </summary>
        public PSetFindCpdsFormula(PSetFindCpdsFormula source)
            : base(source)
        {
        }

        /// <summary>
        /// Adds a parameter that refuses values below the lower limit.
        /// </summary>
        private void SetDouble(string key, double value, double lowerLimit, DataValueType dvType, DataUnit unit)
        {
            // The value is passed as both of the first two constructor arguments.
            DoubleParameter param = new DoubleParameter(value, value, dvType, unit);
            // The lower limit is Inclusive: with lowerLimit 0.0, a value of 0.0 passes and -0.5 is
            // refused. The upper limit type is NotSupported, so no maximum applies and a width
            // such as 5000 ppm is accepted.
            param.SetLimits(new DoubleParameterLimit(lowerLimit, 0, LimitType.Inclusive, LimitType.NotSupported));
            SetParameter(key, param);
        }

        /// <summary>
        /// Cloning through the copy constructor keeps the concrete type, so the result can be cast
        /// back to PSetFindCpdsFormula or IPSetFindCpdsFormula.
        /// </summary>
        protected override IParameter MakeClone()
        {
            return new PSetFindCpdsFormula(this);
        }

        public FormulaSource FormulaSourceToConfirm
        {
            // Each property casts the looked-up parameter with as; if the key is absent or holds
            // another parameter type, the cast gives null and the access throws
            // NullReferenceException.
            get { return (this[KeyFormulaSourceToConfirm] as IEnumParameter<FormulaSource>).Value; }
            set { (this[KeyFormulaSourceToConfirm] as IEnumParameter<FormulaSource>).Value = value; }
        }

        public ICoreList<string> SpecifiedFormulas
        {
            get { return (this[KeySpecifiedFormulas] as IStringCollectionParameter).Value; }
            set { (this[KeySpecifiedFormulas] as IStringCollectionParameter).Value = value; }
        }

        public CpdDbSearchFields SearchFields
        {
            get { return (this[KeySearchFields] as IEnumParameter<CpdDbSearchFields>).Value; }
            set { (this[KeySearchFields] as IEnumParameter<CpdDbSearchFields>).Value = value; }
        }

        public bool UseAbsoluteMassTolerance
        {
            get { return (this[KeyUseAbsoluteMassTolerance] as IBoolParameter).Value; }
            set { (this[KeyUseAbsoluteMassTolerance] as IBoolParameter).Value = value; }
        }

        /// <summary>
        /// The limit from SetDouble belongs to the stored parameter, so writes through these double
        /// properties meet its 0.0 lower bound.
        /// </summary>
        public double AbsoluteMassTolerance
        {
            get { return (this[KeyAbsoluteMassTolerance] as IDoubleParameter).Value; }
            set { (this[KeyAbsoluteMassTolerance] as IDoubleParameter).Value = value; }
        }

        public double RelativeMassTolerance
        {
            get { return (this[KeyRelativeMassTolerance] as IDoubleParameter).Value; }
            set { (this[KeyRelativeMassTolerance] as IDoubleParameter).Value = value; }
        }

        public double RetentionTimeTolerance
        {
            get { return (this[KeyRetentionTimeTolerance] as IDoubleParameter).Value; }
            set { (this[KeyRetentionTimeTolerance] as IDoubleParameter).Value = value; }
        }

        public double RetentionTimeExpansionWidth
        {
            get { return (this[KeyRetentionTimeExpansionWidth] as IDoubleParameter).Value; }
            set { (this[KeyRetentionTimeExpansionWidth] as IDoubleParameter).Value = value; }
        }

        /// <summary>
        /// The property shares its enum type's name; the constructor's SingleMzExpansionMode.Ppm
        /// still resolves to the enum member under C#'s rule for a member named after its own type.
        /// </summary>
        public SingleMzExpansionMode SingleMzExpansionMode
        {
            get { return (this[KeySingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>).Value; }
            set { (this[KeySingleMzExpansionMode] as IEnumParameter<SingleMzExpansionMode>).Value = value; }
        }

        public double SingleMzWidth
        {
            get { return (this[KeySingleMzWidth] as IDoubleParameter).Value; }
            set { (this[KeySingleMzWidth] as IDoubleParameter).Value = value; }
        }

        public double SinglePpmWidth
        {
            get { return (this[KeySinglePpmWidth] as IDoubleParameter).Value; }
            set { (this[KeySinglePpmWidth] as IDoubleParameter).Value = value; }
        }

        /// <summary>
        /// Low and high are separate parameters starting at 0.3 and 0.7, and nothing here ties one
        /// to the other, so either can be changed alone.
        /// </summary>
        public double AsymmetricMzWidthLow
        {
            get { return (this[KeyAsymmetricMzWidthLow] as IDoubleParameter).Value; }
            set { (this[KeyAsymmetricMzWidthLow] as IDoubleParameter).Value = value; }
        }

        public double AsymmetricMzWidthHigh
        {
            get { return (this[KeyAsymmetricMzWidthHigh] as IDoubleParameter).Value; }
            set { (this[KeyAsymmetricMzWidthHigh] as IDoubleParameter).Value = value; }
        }
    }
}
