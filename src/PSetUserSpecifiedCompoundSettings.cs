using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// PSetUserSpecifiedCompoundSettings.
    /// </summary>
    [Serializable]
    public class PSetUserSpecifiedCompoundSettings : ParameterSet, IPSetUserSpecifiedCompoundSettings
    {

        /// <summary>
        /// Ensures internal version consistency.
        /// </summary>
        private readonly int m_version;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetUserSpecifiedCompoundSettings"/> class with default
        /// values.
        /// </summary>
        public PSetUserSpecifiedCompoundSettings()
        {
            //DoubleParameter Mass
            DoubleParameter dp = new DoubleParameter(0, 0, DataValueType.Mass, DataUnit.Dalton, DisplayPrecisionType.DigitsAfterDecimal, 1);
            SetParameter(KeyMass, dp);

            // The parameter is read back from the set and configured there rather than through the
            // local instance, so the settings land on whatever object the set now holds under this
            // key.
            dp = GetParameter(KeyMass) as DoubleParameter;
            // ConvertAll lets this mass follow unit conversion, unlike the retention time and
            // charge parameters below, which use ConvertNone.
            dp.ConversionSupport = ConversionSupport.ConvertAll;
            // Only a lower bound of 0.0 is applied; the maximum slot is ignored because its limit
            // type is None, so any non-negative mass is accepted.
            DoubleParameterLimit dpLimit = new DoubleParameterLimit(0.0, 0.0, LimitType.Minimum, LimitType.None);
            dp.SetLimits(dpLimit);
            dp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetUSerSpecifiedCompoundSettings_Mass;

            //DoubleParameter NeutralMass
            dp = new DoubleParameter(0, 0, DataValueType.Mass, DataUnit.Dalton, DisplayPrecisionType.DigitsAfterDecimal, 1);
            SetParameter(KeyNeutralMass, dp);

            // Same read-back pattern as Mass: configure the instance the set holds, not the one
            // just passed in.
            dp = GetParameter(KeyNeutralMass) as DoubleParameter;
            dp.ConversionSupport = ConversionSupport.ConvertAll;
            dpLimit = new DoubleParameterLimit(0.0, 0.0, LimitType.Minimum, LimitType.None);
            dp.SetLimits(dpLimit);
            dp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetUSerSpecifiedCompoundSettings_NeutralMass;

            //DoubleParameter RetTime
            dp = new DoubleParameter(0, 0, DataValueType.Double, DataUnit.Unspecified, DisplayPrecisionType.DigitsAfterDecimal, 1);
            SetParameter(KeyRetTime, dp);

            // Retention time uses DataValueType.Double with no unit, so no conversion applies to
            // it, and it is limited to values of 0.0 or more.
            dp = GetParameter(KeyRetTime) as DoubleParameter;
            dp.ConversionSupport = ConversionSupport.ConvertNone;
            dpLimit = new DoubleParameterLimit(0.0, 0.0, LimitType.Minimum, LimitType.None);
            dp.SetLimits(dpLimit);
            dp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetUSerSpecifiedCompoundSettings_RetTime;

            //DoubleParameter RTStart
            dp = new DoubleParameter(0, 0, DataValueType.Double, DataUnit.Unspecified, DisplayPrecisionType.DigitsAfterDecimal, 1);
            SetParameter(KeyRTStart, dp);

            // RTStart and RTEnd are bounded independently at 0.0; nothing here requires RTStart to
            // be less than or equal to RTEnd or to bracket RetTime.
            dp = GetParameter(KeyRTStart) as DoubleParameter;
            dp.ConversionSupport = ConversionSupport.ConvertNone;
            dpLimit = new DoubleParameterLimit(0.0, 0.0, LimitType.Minimum, LimitType.None);
            dp.SetLimits(dpLimit);
            dp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetUSerSpecifiedCompoundSettings_RTStart;

            //DoubleParameter RTEnd
            dp = new DoubleParameter(0, 0, DataValueType.Double, DataUnit.Unspecified, DisplayPrecisionType.DigitsAfterDecimal, 1);
            SetParameter(KeyRTEnd, dp);

            dp = GetParameter(KeyRTEnd) as DoubleParameter;
            dp.ConversionSupport = ConversionSupport.ConvertNone;
            dpLimit = new DoubleParameterLimit(0.0, 0.0, LimitType.Minimum, LimitType.None);
            dp.SetLimits(dpLimit);
            dp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetUSerSpecifiedCompoundSettings_RTEnd;


            //EnumParameter Algorithm
            EnumParameter<AlgorithmType> ep = new EnumParameter<AlgorithmType>();
            SetParameter(KeyAlgorithm, ep);
            ep = GetParameter(KeyAlgorithm) as EnumParameter<AlgorithmType>;
            // None is not among the offered choices, yet it is the initial and default value, so a
            // new set starts with no algorithm selected.
            ep.ValueChoices = new AlgorithmType[] { AlgorithmType.Cluster, AlgorithmType.Base, AlgorithmType.ChromPeak, AlgorithmType.MassSpectrum };
            ep.Value = AlgorithmType.None;
            ep.DefaultValue = AlgorithmType.None;
            ep.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetUSerSpecifiedCompoundSettings_Algorithm;

            //EnumParameter Adduct
            CreateAdduct(null);

            //DoubleParameter ChargeState
            dp = new DoubleParameter(0, 0, DataValueType.Double, DataUnit.Unspecified, DisplayPrecisionType.DigitsAfterDecimal, 1);
            SetParameter(KeyChargeState, dp);

            dp = GetParameter(KeyChargeState) as DoubleParameter;
            dp.ConversionSupport = ConversionSupport.ConvertNone;
            // Charge state has no lower or upper bound, so negative values, such as those for
            // negative ions, are accepted; zero is the default.
            dpLimit = new DoubleParameterLimit(0.0, 0.0, LimitType.None, LimitType.None);
            dp.SetLimits(dpLimit);
            dp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetUSerSpecifiedCompoundSettings_ChargeState;

            //StringParameter Notes
            StringParameter sp = new StringParameter();
            SetParameter(KeyNotes, sp);
            sp = GetParameter(KeyNotes) as StringParameter;
            // Notes start as an empty string rather than null, so readers of Notes on a new set
            // get an empty value.
            sp.DefaultValue = "";
            sp.Value = "";
            sp.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetUSerSpecifiedCompoundSettings_Notes;

            // This must run after every key is registered, because it indexes each key and would
            // fail on any key not yet set.
            UpdateReportableFlags();
        }

        /// <summary>
        /// When given null, this builds and registers the default adduct list; when given an
        /// existing parameter, it only refreshes the display name.
        /// </summary>
        private void CreateAdduct(SpeciesDefinitionListParameter adduct)
        {
            if (null == adduct)
            {
                adduct = new SpeciesDefinitionListParameter();

                ICoreList<ISpeciesDefinition> hCoreList = new CoreList<ISpeciesDefinition>();
                // The default adduct list holds a single "H" species entry, built with the
                // arguments shown.
                ISpeciesDefinition sd0 = new SpeciesDefinition(1, -1, 1, "H", true);
                hCoreList.Add(sd0);

                // The same list instance serves as both Value and DefaultValue, so changing the
                // list's contents in place also changes the default.
                adduct.Value = hCoreList;
                adduct.DefaultValue= hCoreList;
                SetParameter(KeyAdduct, adduct);
                // The read-back takes the registered instance, so the display name below is set on
                // the parameter the set holds.
                adduct = GetParameter(KeyAdduct) as SpeciesDefinitionListParameter;
            }

            adduct.DisplayName = Agilent.MassSpectrometry.DataAnalysis.Resources.PSetUSerSpecifiedCompoundSettings_Adduct;

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetUserSpecifiedCompoundSettings"/> class by copying
        /// properties from the giving <paramref name="source"/> object.
        /// </summary>
        /// <param name="source">
        /// The source object from which to copy properties.
        /// </param>
        public PSetUserSpecifiedCompoundSettings(PSetUserSpecifiedCompoundSettings source)
            : base(source)
        {
            // The base copy is followed by setting the reportable flags again, so a clone always
            // reports every parameter whatever the source held.
            UpdateReportableFlags();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Mass
        /// </summary>
        public double Mass
        {
            // Each accessor casts the stored parameter by key; if the key is missing or holds
            // another type, the cast gives null and the access throws.
            get { IDoubleParameter dparam = this[KeyMass] as IDoubleParameter; return dparam.Value; }
            set { IDoubleParameter dparam = this[KeyMass] as IDoubleParameter; dparam.Value = value; }
        }
        /// <summary>
        /// NeutralMass
        /// </summary>
        public double NeutralMass
        {
            get { IDoubleParameter dparam = this[KeyNeutralMass] as IDoubleParameter; return dparam.Value; }
            set { IDoubleParameter dparam = this[KeyNeutralMass] as IDoubleParameter; dparam.Value = value; }
        }

        /// <summary>
        /// RetTime
        /// </summary>
        public double RetTime
        {
            get { IDoubleParameter dparam = this[KeyRetTime] as IDoubleParameter; return dparam.Value; }
            set { IDoubleParameter dparam = this[KeyRetTime] as IDoubleParameter; dparam.Value = value; }
        }

        /// <summary>
        /// RT start
        /// </summary>
        public double RTStart
        {
            get { IDoubleParameter dparam = this[KeyRTStart] as IDoubleParameter; return dparam.Value; }
            set { IDoubleParameter dparam = this[KeyRTStart] as IDoubleParameter; dparam.Value = value; }
        }

        /// <summary>
        /// RT end
        /// </summary>
        public double RTEnd
        {
            get { IDoubleParameter dparam = this[KeyRTEnd] as IDoubleParameter; return dparam.Value; }
            set { IDoubleParameter dparam = this[KeyRTEnd] as IDoubleParameter; dparam.Value = value; }
        }

        /// <summary>
        /// Algorithm
        /// </summary>
        public AlgorithmType Algorithm
        {
            get { IEnumParameter<AlgorithmType> eparam = this[KeyAlgorithm] as IEnumParameter<AlgorithmType>; return eparam.Value; }
            set { IEnumParameter<AlgorithmType> eparam = this[KeyAlgorithm] as IEnumParameter<AlgorithmType>; eparam.Value = value; }
        }

        /// <summary>
        /// Charge State
        /// </summary>
        public double ChargeState
        {
            get { IDoubleParameter dparam = this[KeyChargeState] as IDoubleParameter; return dparam.Value; }
            set { IDoubleParameter dparam = this[KeyChargeState] as IDoubleParameter; dparam.Value = value; }
        }

        /// <summary>
        /// Notes
        /// </summary>
        public string Notes
        {
            get { IStringParameter sparam = this[KeyNotes] as IStringParameter; return sparam.Value; }
            set { IStringParameter sparam = this[KeyNotes] as IStringParameter; sparam.Value = value; }
        }

        /// <summary>
        /// MassSpectrum SET_Adduct
        /// </summary>
        public ICoreList<ISpeciesDefinition> Adduct
        {
            // Returns the stored list itself, so a caller that edits it changes this set.
            get { ISpeciesDefinitionListParameter iparam = this[KeyAdduct] as ISpeciesDefinitionListParameter; return iparam.Value; }
            set { ISpeciesDefinitionListParameter iparam = this[KeyAdduct] as ISpeciesDefinitionListParameter; iparam.Value = value; }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Creates a new object that is a copy of this instance.
        /// </summary>
        /// <remarks>
        /// All parameters that are implementations of ParameterSet
        /// should override MakeClone to return its own type.
        /// In case this method is not overridden,
        /// its default implementation in ParameterSet is used.
        /// This method is supposed to be used only from
        /// the "public IParameter Clone()" methods
        /// in the derived classes.
        /// </remarks>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        protected override IParameter MakeClone()
        {
            // Copies go through the copy constructor, so the reportable flags are restored on
            // every clone.
            return new PSetUserSpecifiedCompoundSettings(this);
        }

        /// <summary>
        /// Determines whether all required criteria have been met.
        /// </summary>
        /// <remarks>
        /// If there aren't parameters that would make this
        /// parameter set invalid, do not override!
        /// </remarks>
        /// <returns>
        /// True - all required criteria have been met.
        /// False - all required criteria have not been met.
        /// </returns>
        public override bool Validate()
        {
            // The lock keeps the base validation and the IsValid update together, so another
            // thread locking this instance cannot see IsValid out of step with the result.
            lock (this)
            {
                bool isValid = base.Validate();
                IsValid = isValid;
                return isValid;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Updates all reportable flags.
        /// </summary>
        /// <remarks>
        /// This is methods should be called 
        /// after every deserialization of a parameter set.
        /// </remarks>
        private void UpdateReportableFlags()
        {
            // Every key is marked reportable, so all nine parameters appear in reports.
            this[KeyMass].IsReportable = true;
            this[KeyNeutralMass].IsReportable = true;
            this[KeyRetTime].IsReportable = true;
            this[KeyRTStart].IsReportable = true;
            this[KeyRTEnd].IsReportable = true;
            this[KeyAlgorithm].IsReportable = true;
            this[KeyAdduct].IsReportable = true;
            this[KeyChargeState].IsReportable = true;
            this[KeyNotes].IsReportable = true;
        }

        #endregion

        #region IPSetUserSpecifiedCompoundSettings Members

        /// <summary>
        /// Clones parameter by using MakeClone
        /// </summary>
        /// <returns>Cloned IPSetUserSpecifiedCompoundSettings</returns>
        public IPSetUserSpecifiedCompoundSettings Clone()
        {
            // MakeClone always returns this type here, so the cast does not give null.
            return MakeClone() as IPSetUserSpecifiedCompoundSettings;
        }

        /// <summary>
        /// Compares PSetUserSpecifiedCompoundSettings.
        /// </summary>
        /// <param name="other">
        /// Another PSetUserSpecifiedCompoundSettings.
        /// </param>
        /// <returns>
        /// True - PSetUserSpecifiedCompoundSettings objects have the same values.
        /// False - PSetUserSpecifiedCompoundSettings objects have different values.
        /// </returns>
        public bool Equals(IPSetUserSpecifiedCompoundSettings other)
        {
            // Equality is decided entirely by the base parameter-set comparison.
            return base.Equals(other);
        }
        #endregion

        #region Parameter Keys

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyMass = "Mass";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyNeutralMass = "NeutralMass";
        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyRetTime = "RetTime";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyRTStart = "RTStart";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyRTEnd = "RTEnd";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyAlgorithm = "Algorithm";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyAdduct = "Adduct";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyChargeState = "ChargeState";

        /// <summary>
        /// Key to ParameterSet
        /// </summary>
        public static readonly string KeyNotes = "Notes";

        #endregion
    }
}
