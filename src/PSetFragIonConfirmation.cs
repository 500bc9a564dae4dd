/*
 * Holds the fragment-ion confirmation settings as a keyed parameter set of thirteen named
 * parameters. Each parameter is made by a private Create method. Given null, the method builds the
 * parameter with its start value and limits, stores it under its key and then applies presentation
 * settings such as the display name. Given an existing parameter, it reapplies only those
 * presentation settings, if it has any. The constructor calls every Create method and then marks
 * all keys reportable, and VGetParameter runs the matching Create method before each lookup so a
 * missing key is built on demand. Typed properties read and write the stored parameters through
 * the indexer, and Validate adds one cross-parameter check on top of the base validation.
 */
using System;
using System.Text;
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    ///  PSetFragIonConfirmation - A parameter set to define FragIonConfirmation setting at the SearchingCategorys level  
    /// </summary>
    [Serializable]
    public class PSetFragIonConfirmation : ParameterSet, IPSetFragIonConfirmation
    {
        private readonly int m_version;
        #region Keys
        /// <summary>
        /// Key strings under which each parameter is stored and looked up. VGetParameter compares
        /// requested keys against these by string value, so a key changed here no longer matches
        /// entries stored under the old string.
        /// </summary>
        public static readonly string KeyDoFragIonConfirm = "DoFragIonConfirm";
        public static readonly string KeyMolecularIsOptional = "MolecularIsOptional";
        public static readonly string KeyEnergyType = "EnergyType";
        public static readonly string KeybLibraryAsIonSource = "bLibraryAsIonSource";
        public static readonly string KeyNumOfIonsFromLibrary = "NumOfIonsFromLibrary";
        public static readonly string KeyNumOfIonsFromSpectrum = "NumOfIonsFromSpectrum";
        public static readonly string KeyRTDifference = "RTDifference";
        public static readonly string KeyIsSNRatioDefined = "IsSNRatioDefined";
        public static readonly string KeySNRatio = "SNRatio";
        public static readonly string KeyCoelutionScore = "CoelutionScore";
        /// <summary>
        /// Switch for count-based confirmation; Validate reads it to decide whether to run its
        /// fragment-count check.
        /// </summary>
        public static readonly string KeybConfirmBasedOnAbsNum = "bConfirmBasedOnAbsNum";
        public static readonly string KeyNumOfConfirmedFragments = "NumOfConfirmedFragments";
        public static readonly string KeyPercentOfConfirmedFragments = "PercentOfConfirmedFragments";
        #endregion Keys
        #region Constructors
        /// <summary>
        /// Create a new instance of a fragion confirmation parameter-set
        /// </summary>
        public PSetFragIonConfirmation()
        {
            // Each Create call with null builds its parameter with start value and limits and
            // stores it under its key. The thirteen calls cover every key declared above.
            CreateEnergyType(null);
            CreateFragIonConfirm(null);
            CreateMolecularIsOptional(null);
            CreateCoelutionScore(null);
            CreateLibraryAsIonSource(null);
            CreateNumOfIonsFromLibrary(null);
            CreateNumOfIonsFromSpectrum(null);
            CreateRTDifference(null);
            CreateIsSNRatioDefined(null);
            CreateSNRatio(null);

            CreateConfirmBasedOnAbsNum(null);
            CreateNumOfConfirmedFragments(null);
            CreatePercentOfConfirmedFragments(null);

            // Runs last because it indexes all thirteen keys to set their IsReportable flag.
            UpdateReportableFlags();
        }
        /// <summary>
        /// Create a new instance of a FragIonConfirmation parameter-set based on a given source parameter-set
        /// </summary>
        /// <param name="source">A reference to an existing PSetFragIonConfirmation from which the new object will be based.</param>
        public PSetFragIonConfirmation(PSetFragIonConfirmation source)
            : base(source)
        {
            // No Create method runs here; this constructor only marks all thirteen keys reportable
            // on top of what the base constructor set up from source.
            UpdateReportableFlags();
        }
        protected override IParameter MakeClone()
        {
            // Clone relies on this, and it goes through the copy constructor so the copy also gets
            // its reportable flags set.
            return new PSetFragIonConfirmation(this);
        }
        #endregion Constructors
        #region Private Methods
        /// <summary>
        /// Extends base validation with one rule. When confirmation is by absolute count, the
        /// required number of confirmed fragments may not exceed the ion count from the chosen
        /// source. For example, with the library as source, 5 library ions and 6 required
        /// fragments, the check fails, marks the NumOfConfirmedFragments parameter invalid with a
        /// message and returns false; with 5 and 5 it passes.
        /// </summary>
        public override bool Validate()
        {
            // Locking on the instance keeps the checks and the IsValid update from interleaving
            // with other code that locks the same set.
            lock(this)
            {
                bool bValid = base.Validate();

                // The cross check runs only when base validation passed, so a set that is already
                // invalid gets no extra message.
                if ( bValid )
                {
                    // When this flag is false, nothing beyond base validation is checked and the
                    // percentage value is not compared against anything.
                    IBoolParameter param = this[KeybConfirmBasedOnAbsNum] as IBoolParameter;
                    if ( param.Value )
                    {
                        // The interface properties re-read each value from the stored parameters
                        // on every access; both counts and the required number are long.
                        IPSetFragIonConfirmation pset = this;
                        // Library as source: the required count is compared with the library ion
                        // count, whose start value is 5.
                        if ( pset.bLibraryAsIonSource &&
                            pset.NumOfIonsFromLibrary < pset.NumOfConfirmedFragments )
                        {
                            bValid = false;
                            StringBuilder sb = new StringBuilder();
                            sb.Append(Resources.PSetFragIonConfirmation_InvalidNumConfirmIons);
                            // The failure is set on the confirmed-fragments parameter, not on the
                            // ion count, so that entry carries the message.
                            this[KeyNumOfConfirmedFragments].IsValid = false;
                            this[KeyNumOfConfirmedFragments].ValidationMessage = sb.ToString();
                        }
                        else if ( !pset.bLibraryAsIonSource &&
                            pset.NumOfIonsFromSpectrum < pset.NumOfConfirmedFragments )
                        {
                            // Spectrum as source: same rule against the spectrum ion count, whose
                            // start value is 7, so the start value of 1 required fragment passes.
                            bValid = false;
                            StringBuilder sb = new StringBuilder();
                            sb.Append(Resources.PSetFragIonConfirmation_InvalidNumConfirmIons);
                            this[KeyNumOfConfirmedFragments].IsValid = false;
                            this[KeyNumOfConfirmedFragments].ValidationMessage = sb.ToString();
                        }
                    }
                }

                // The set-level flag reflects both base and cross checks.
                IsValid = bValid;
                return bValid;
            }
        }
        /// <summary>
        /// Marks every parameter reportable. Both constructors call it, so a set made either way
        /// reports all thirteen keys.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyEnergyType].IsReportable = true;
            this[KeyDoFragIonConfirm].IsReportable = true;
            this[KeyMolecularIsOptional].IsReportable = true;
            this[KeybLibraryAsIonSource].IsReportable = true;
            this[KeyNumOfIonsFromLibrary].IsReportable = true;
            this[KeyNumOfIonsFromSpectrum].IsReportable = true;
            this[KeyRTDifference].IsReportable = true;
            this[KeyIsSNRatioDefined].IsReportable = true;
            this[KeySNRatio].IsReportable = true;
            this[KeyCoelutionScore].IsReportable = true;
            this[KeybConfirmBasedOnAbsNum].IsReportable = true;
            this[KeyNumOfConfirmedFragments].IsReportable = true;
            this[KeyPercentOfConfirmedFragments].IsReportable = true;
        }
        #endregion Private Methods
        #region Interface implementation
        /// <summary>
        /// Given null, builds the enum parameter with the two choices Low and High and value Low.
        /// In both paths the default is then set to High and the display name is reapplied, so a
        /// new parameter starts at Low while its default is High.
        /// </summary>
        private void CreateEnergyType(EnumParameter<SearchPrecursionIon> lowEnergyType)
        {
            if (lowEnergyType == null)
            {
                // not retrieved from Table; create one from scratch
                lowEnergyType = new EnumParameter<SearchPrecursionIon>();
                SetParameter(KeyEnergyType, lowEnergyType);
                // Settings after storing go to the object GetParameter returns for the key, not to
                // the local one created above; every Create method follows this pattern.
                lowEnergyType = GetParameter(KeyEnergyType) as EnumParameter<SearchPrecursionIon>;
                lowEnergyType.ValueChoices = new SearchPrecursionIon[] {
                    SearchPrecursionIon.Low,
                    SearchPrecursionIon.High
                        };
                lowEnergyType.Value = SearchPrecursionIon.Low;
            }
            // configure the parameter
            lowEnergyType.DefaultValue = SearchPrecursionIon.High;
            lowEnergyType.DisplayName = Resources.PSetFragIonConfirmation_LowEnergy;
        }
        /// <summary>
        /// Both the start value and the default are true. The default and display name are
        /// reapplied even to an existing parameter.
        /// </summary>
        private void CreateFragIonConfirm(BoolParameter doFragIonconfirm)
        {
            if (doFragIonconfirm == null)
            {
                doFragIonconfirm = new BoolParameter();
                SetParameter(KeyDoFragIonConfirm, doFragIonconfirm);
                doFragIonconfirm = GetParameter(KeyDoFragIonConfirm) as BoolParameter;
                doFragIonconfirm.Value = true;
            }
            doFragIonconfirm.DefaultValue = true;
            doFragIonconfirm.DisplayName = Resources.PSetFragIonConfirmation_ExtractFragIons;
        }
        /// <summary>
        /// Unlike most of the other booleans, the default false is set only on creation. An
        /// existing parameter keeps its own default and only has its display name refreshed.
        /// </summary>
        private void CreateMolecularIsOptional(BoolParameter molecularIsOptional)
        {
            if (molecularIsOptional == null)
            {
                molecularIsOptional = new BoolParameter();
                SetParameter(KeyMolecularIsOptional, molecularIsOptional);
                molecularIsOptional = GetParameter(KeyMolecularIsOptional) as BoolParameter;
                molecularIsOptional.Value = false;
                molecularIsOptional.DefaultValue = false;
            }
            molecularIsOptional.DisplayName = Resources.PSetFragIonConfirmation_MolecularIsOptional;
        }
        /// <summary>
        /// Score limited to 0.0 through 100.0, both ends allowed. Limits and conversion support are
        /// set only on creation, while the display name is refreshed on every call.
        /// </summary>
        private void CreateCoelutionScore(DoubleParameter coelutionScore)
        {
            if (coelutionScore == null)
            {
                coelutionScore = new DoubleParameter(90, 90, DataValueType.Ordinal, DataUnit.Absolute, DisplayPrecisionType.FieldWidth, 0);
                SetParameter(KeyCoelutionScore, coelutionScore);
                coelutionScore = GetParameter(KeyCoelutionScore) as DoubleParameter;
                // ConversionSupport.None is set on this and on each of the other six numeric
                // parameters in the set.
                coelutionScore.ConversionSupport = ConversionSupport.None;
                DoubleParameterLimit limit = new DoubleParameterLimit(0.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
                coelutionScore.SetLimits(limit);
            }
            coelutionScore.DisplayName = Resources.PSetFragIonConfirmation_CoelutionScore;
        }

        /// <summary>
        /// The library is the ion source by default. Validate compares the required fragment count
        /// against the library count when this is true and against the spectrum count when it is
        /// false.
        /// </summary>
        private void CreateLibraryAsIonSource(BoolParameter bLibraryAsIonSource)
        {
            if (bLibraryAsIonSource == null)
            {
                bLibraryAsIonSource = new BoolParameter();
                SetParameter(KeybLibraryAsIonSource, bLibraryAsIonSource);
                bLibraryAsIonSource = GetParameter(KeybLibraryAsIonSource) as BoolParameter;
                bLibraryAsIonSource.Value = true;
            }
            bLibraryAsIonSource.DefaultValue = true;
            bLibraryAsIonSource.DisplayName = Resources.PSetFragIonConfirmation_IonSourceLibrary;
        }
        /// <summary>
        /// Library ion count limited to 1 through 100 inclusive, so zero or a negative count falls
        /// outside the limit.
        /// </summary>
        private void CreateNumOfIonsFromLibrary(LongParameter numOfIonsFromLibrary)
        {
            if (numOfIonsFromLibrary == null)
            {
                numOfIonsFromLibrary = new LongParameter(5, 5, DataValueType.Ordinal, DataUnit.Absolute);
                SetParameter(KeyNumOfIonsFromLibrary, numOfIonsFromLibrary);
                numOfIonsFromLibrary = GetParameter(KeyNumOfIonsFromLibrary) as LongParameter;
                numOfIonsFromLibrary.ConversionSupport = ConversionSupport.None;
                LongParameterLimit limit = new LongParameterLimit(1, 100, LimitType.Inclusive, LimitType.Inclusive);
                numOfIonsFromLibrary.SetLimits(limit);
            }
            numOfIonsFromLibrary.DisplayName = Resources.PSetFragIonConfirmation_NumOfIonsFromLibrary;
        }
        /// <summary>
        /// Same 1 through 100 range as the library count, but 7 is passed where the library count
        /// passes 5.
        /// </summary>
        private void CreateNumOfIonsFromSpectrum(LongParameter numOfIonsFromSpectrum)
        {
            if (numOfIonsFromSpectrum == null)
            {
                numOfIonsFromSpectrum = new LongParameter(7, 7, DataValueType.Ordinal, DataUnit.Absolute);
                SetParameter(KeyNumOfIonsFromSpectrum, numOfIonsFromSpectrum);
                numOfIonsFromSpectrum = GetParameter(KeyNumOfIonsFromSpectrum) as LongParameter;
                numOfIonsFromSpectrum.ConversionSupport = ConversionSupport.None;
                LongParameterLimit limit = new LongParameterLimit(1, 100, LimitType.Inclusive, LimitType.Inclusive);
                numOfIonsFromSpectrum.SetLimits(limit);
            }
            numOfIonsFromSpectrum.DisplayName = Resources.PSetFragIonConfirmation_NumOfIonsFromSpectrum;
        }

        /// <summary>
        /// Retention-time difference limited to 0.0 through 1.0 inclusive; a value such as 1.5
        /// falls outside the limit.
        /// </summary>
        private void CreateRTDifference( DoubleParameter rTDifference )
        {
            if ( rTDifference == null )
            {
                rTDifference = new DoubleParameter( 0.1, 0.1, DataValueType.Ordinal, DataUnit.Absolute );
                SetParameter( KeyRTDifference, rTDifference );
                rTDifference = GetParameter( KeyRTDifference ) as DoubleParameter;
                rTDifference.ConversionSupport = ConversionSupport.None;
                DoubleParameterLimit limit = new DoubleParameterLimit(0.0, 1.0, LimitType.Inclusive, LimitType.Inclusive);
                rTDifference.SetLimits(limit);
            }
            rTDifference.DisplayName = Resources.PSetFragIonConfirmation_RTDifference;
        }

        /// <summary>
        /// Switch paired with SNRatio. The display name set here is the only one for that pair,
        /// because CreateSNRatio sets none.
        /// </summary>
        private void CreateIsSNRatioDefined( BoolParameter isSNRatioDefined )
        {
            if ( isSNRatioDefined == null )
            {
                isSNRatioDefined = new BoolParameter();
                SetParameter( KeyIsSNRatioDefined, isSNRatioDefined );
                isSNRatioDefined = GetParameter( KeyIsSNRatioDefined ) as BoolParameter;
                isSNRatioDefined.Value = true;
            }
            isSNRatioDefined.DefaultValue = true;
            isSNRatioDefined.DisplayName = Resources.PSetFragIonConfirmation_SNRatio;
        }
        /// <summary>
        /// Ratio limited to 2.0 through 100.0 inclusive. When an existing parameter is passed in,
        /// this method changes nothing.
        /// </summary>
        private void CreateSNRatio( DoubleParameter sNRatio )
        {
            if ( sNRatio == null )
            {
                sNRatio = new DoubleParameter( 5.0, 5.0, DataValueType.Ordinal, DataUnit.Absolute, DisplayPrecisionType.FieldWidth, 2 );
                SetParameter( KeySNRatio, sNRatio );
                sNRatio = GetParameter( KeySNRatio ) as DoubleParameter;
                sNRatio.ConversionSupport = ConversionSupport.None;
                DoubleParameterLimit limit = new DoubleParameterLimit(2.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
                sNRatio.SetLimits(limit);
            }
        }

        /// <summary>
        /// True selects the absolute-count rule that Validate enforces. The default true is
        /// reapplied on every call.
        /// </summary>
        private void CreateConfirmBasedOnAbsNum(BoolParameter bConfirmBasedOnAbsNum)
        {
            if (bConfirmBasedOnAbsNum == null)
            {
                bConfirmBasedOnAbsNum = new BoolParameter();
                SetParameter(KeybConfirmBasedOnAbsNum, bConfirmBasedOnAbsNum);
                bConfirmBasedOnAbsNum = GetParameter(KeybConfirmBasedOnAbsNum) as BoolParameter;
                bConfirmBasedOnAbsNum.Value = true;
            }
            bConfirmBasedOnAbsNum.DefaultValue = true;
            bConfirmBasedOnAbsNum.DisplayName = Resources.PSetFragIonConfirmation_NumOfConfirmedFrag;
        }
        /// <summary>
        /// Required fragment count limited to 1 through 100 and started at 1. Validate can further
        /// cap it by the active source's ion count. No display name is set, and an existing
        /// parameter is left untouched.
        /// </summary>
        private void CreateNumOfConfirmedFragments( LongParameter numOfConfirmedFragments )
        {
            if ( numOfConfirmedFragments == null )
            {
                numOfConfirmedFragments = new LongParameter( 1, 1, DataValueType.Ordinal, DataUnit.Absolute );
                SetParameter( KeyNumOfConfirmedFragments, numOfConfirmedFragments );
                numOfConfirmedFragments = GetParameter( KeyNumOfConfirmedFragments ) as LongParameter;
                numOfConfirmedFragments.ConversionSupport = ConversionSupport.None;
                LongParameterLimit limit = new LongParameterLimit(1, 100, LimitType.Inclusive, LimitType.Inclusive);
                numOfConfirmedFragments.SetLimits(limit);
            }
        }
        /// <summary>
        /// Lower bound 0.0 is exclusive and upper bound 100.0 is inclusive, so 0 is outside the
        /// limit while 0.5 and 100 are inside.
        /// </summary>
        private void CreatePercentOfConfirmedFragments( DoubleParameter percentOfConfirmedFragments )
        {
            if ( percentOfConfirmedFragments == null )
            {
                percentOfConfirmedFragments = new DoubleParameter( 75, 75, DataValueType.Ordinal, DataUnit.Absolute, DisplayPrecisionType.FieldWidth, 0 );
                SetParameter( KeyPercentOfConfirmedFragments, percentOfConfirmedFragments );
                percentOfConfirmedFragments = GetParameter( KeyPercentOfConfirmedFragments ) as DoubleParameter;
                percentOfConfirmedFragments.ConversionSupport = ConversionSupport.None;
                DoubleParameterLimit limit = new DoubleParameterLimit(0.0, 100.0, LimitType.Exclusive, LimitType.Inclusive);
                percentOfConfirmedFragments.SetLimits(limit);
            }
            percentOfConfirmedFragments.DisplayName = Resources.PSetFragIonConfirmation_PercentOfConfirmedFrag;
        }

        #region IPSetFragIonConfirmation interface Members

        /// <summary>
        /// Each property below casts the stored parameter with as and reads or writes its Value. A
        /// parameter of another type under the key yields null, and the access then throws
        /// NullReferenceException.
        /// </summary>
        public SearchPrecursionIon EnergyType
        {
            get {
                IEnumParameter<SearchPrecursionIon> pm =
                    this[ KeyEnergyType ] as IEnumParameter<SearchPrecursionIon>;
                return pm.Value;
            }
            set {
                IEnumParameter<SearchPrecursionIon> pm =
                    this[ KeyEnergyType ] as IEnumParameter<SearchPrecursionIon>;
                pm.Value = value;
            }
        }
        
        public bool DoFragIonConfirm
        {
            get
            {
                IBoolParameter param = this[KeyDoFragIonConfirm] as IBoolParameter;
                return param.Value;
            }
            set
            {
                IBoolParameter param = this[KeyDoFragIonConfirm] as IBoolParameter;
                param.Value = value;
            }
        }

        public bool MolecularIsOptional
        {
            get
            {
                IBoolParameter param = this[KeyMolecularIsOptional] as IBoolParameter;
                return param.Value;
            }
            set
            {
                IBoolParameter param = this[KeyMolecularIsOptional] as IBoolParameter;
                param.Value = value;
            }
        }

        public double CoelutionScore
        {
            get
            {
                IDoubleParameter param = this[KeyCoelutionScore] as IDoubleParameter;
                return param.Value;
            }
            set
            {
                IDoubleParameter param = this[KeyCoelutionScore] as IDoubleParameter;
                param.Value = value;
            }
        }

        /// <summary>
        /// Validate reads this to pick which ion count the confirmed-fragment count is compared
        /// against.
        /// </summary>
        public bool bLibraryAsIonSource
        {
            get
            {
                IBoolParameter param = this[KeybLibraryAsIonSource] as IBoolParameter;
                return param.Value;
            }
            set
            {
                IBoolParameter param = this[KeybLibraryAsIonSource] as IBoolParameter;
                param.Value = value;
            }
        }

        public long NumOfIonsFromLibrary
        {
            get
            {
                ILongParameter param = this[KeyNumOfIonsFromLibrary] as ILongParameter;
                return param.Value;
            }
            set
            {
                ILongParameter param = this[KeyNumOfIonsFromLibrary] as ILongParameter;
                param.Value = value;
            }
        }

        public long NumOfIonsFromSpectrum
        {
            get
            {
                ILongParameter param = this[KeyNumOfIonsFromSpectrum] as ILongParameter;
                return param.Value;
            }
            set
            {
                ILongParameter param = this[KeyNumOfIonsFromSpectrum] as ILongParameter;
                param.Value = value;
            }
        }

        public double RTDifference
        {
            get {
                IDoubleParameter pm = this[ KeyRTDifference ] as IDoubleParameter;
                return pm.Value;
            }
            set {
                IDoubleParameter pm = this[ KeyRTDifference ] as IDoubleParameter;
                pm.Value = value;
            }
        }

        public bool IsSNRatioDefined
        {
            get {
                IBoolParameter pm = this[ KeyIsSNRatioDefined ] as IBoolParameter;
                return pm.Value;
            }
            set {
                IBoolParameter pm = this[ KeyIsSNRatioDefined ] as IBoolParameter;
                pm.Value = value;
            }
        }

        public double SNRatio
        {
            get {
                IDoubleParameter pm = this[ KeySNRatio ] as IDoubleParameter;
                return pm.Value;
            }
            set {
                IDoubleParameter pm = this[ KeySNRatio ] as IDoubleParameter;
                pm.Value = value;
            }
        }

        public bool bConfirmBasedOnAbsNum
        {
            get {
                IBoolParameter pm = this[ KeybConfirmBasedOnAbsNum ] as IBoolParameter;
                return pm.Value;
            }
            set {
                IBoolParameter pm = this[ KeybConfirmBasedOnAbsNum ] as IBoolParameter;
                pm.Value = value;
            }
        }
        /// <summary>
        /// Validate checks this against NumOfIonsFromLibrary or NumOfIonsFromSpectrum, depending on
        /// bLibraryAsIonSource, and only while bConfirmBasedOnAbsNum is true.
        /// </summary>
        public long NumOfConfirmedFragments
        {
            get {
                ILongParameter pm =
                    this[ KeyNumOfConfirmedFragments ] as ILongParameter;
                return pm.Value;
            }
            set {
                ILongParameter pm =
                    this[ KeyNumOfConfirmedFragments ] as ILongParameter;
                pm.Value = value;
            }
        }

        public double PercentOfConfirmedFragments
        {
            get {
                IDoubleParameter pm =
                    this[ KeyPercentOfConfirmedFragments ] as IDoubleParameter;
                return pm.Value;
            }
            set {
                IDoubleParameter pm =
                    this[ KeyPercentOfConfirmedFragments ] as IDoubleParameter;
                pm.Value = value;
            }
        }

        /// <summary>
        /// Copies through MakeClone and the copy constructor; the as cast returns the copy typed as
        /// the interface.
        /// </summary>
        public IPSetFragIonConfirmation Clone()
        {
            return MakeClone() as IPSetFragIonConfirmation;
        }

        /// <summary>
        /// Delegates to the base class comparison, with other passed as is.
        /// </summary>
        public bool Equals(IPSetFragIonConfirmation other)
        {
            return base.Equals(other);
        }
        #endregion

        #endregion Interface implementation
        #region Overrides
        /// <summary>
        /// Gets a <see cref="IParameter"/> with a specified key.
        /// </summary>
        /// <param name="key">The key of the parameter.</param>
        /// <returns>A parameter object. If a parameter with specified key does
        /// not exist in the collection, null/Nothing is returned.</returns>
        protected override IParameter VGetParameter(string key)
        {
            // Before every lookup, the requested key is matched against the thirteen known keys. A
            // missing key is created with its start values, and an existing one is passed to its
            // Create method to refresh presentation settings. Then the base lookup returns the
            // stored parameter, and keys not listed here go straight to it.
            if (key == KeyEnergyType)
            {
                // ContainsKey decides between building from scratch and refreshing. Refreshing
                // never changes a stored value or its limits, only defaults and display names
                // where the Create method sets them.
                if ( !ContainsKey( key ) )
                {
                    CreateEnergyType( null );
                }
                else
                {
                    EnumParameter<SearchPrecursionIon> pm = GetParameter( KeyEnergyType )
                        as EnumParameter<SearchPrecursionIon>;
                    CreateEnergyType( pm );
                }
            }
            else if ( key == KeyDoFragIonConfirm )
            {
                if ( !ContainsKey( key ) )
                {
                    CreateFragIonConfirm( null );
                }
                else
                {
                    BoolParameter pm = GetParameter( KeyDoFragIonConfirm ) as BoolParameter;
                    CreateFragIonConfirm( pm );
                }
            }
            else if ( key == KeyMolecularIsOptional )
            {
                if ( !ContainsKey( key ) )
                {
                    CreateMolecularIsOptional( null );
                }
                else
                {
                    // For this key the refresh sets only the display name, because its default is
                    // set only on creation.
                    BoolParameter pm = GetParameter( KeyMolecularIsOptional ) as BoolParameter;
                    CreateMolecularIsOptional( pm );
                }
            }
            else if ( key == KeybLibraryAsIonSource)
            {
                if ( !ContainsKey( key ) )
                {
                    CreateLibraryAsIonSource( null );
                }
                else
                {
                    BoolParameter pm = GetParameter( KeybLibraryAsIonSource) as BoolParameter;
                    CreateLibraryAsIonSource( pm);
                }
            }
            else if ( key == KeyNumOfIonsFromLibrary )
            {
                if ( !ContainsKey( key ) )
                {
                    CreateNumOfIonsFromLibrary( null );
                }
                else
                {
                    LongParameter pm = GetParameter( KeyNumOfIonsFromLibrary ) as LongParameter;
                    CreateNumOfIonsFromLibrary( pm );
                }
            }
            else if ( key == KeyNumOfIonsFromSpectrum )
            {
                if ( !ContainsKey( key ) )
                {
                    CreateNumOfIonsFromSpectrum( null );
                }
                else
                {
                    LongParameter pm = GetParameter( KeyNumOfIonsFromSpectrum ) as LongParameter;
                    CreateNumOfIonsFromSpectrum( pm );
                }
            }
            else if ( key == KeyRTDifference )
            {
                if ( !ContainsKey( key ) )
                {
                    CreateRTDifference( null );
                }
                else
                {
                    DoubleParameter pm =
                        GetParameter( KeyRTDifference ) as DoubleParameter;
                    CreateRTDifference( pm );
                }
            }
            else if ( key == KeyIsSNRatioDefined )
            {
                if ( !ContainsKey( key ) )
                {
                    CreateIsSNRatioDefined( null );
                }
                else
                {
                    BoolParameter pm =
                        GetParameter( KeyIsSNRatioDefined ) as BoolParameter;
                    CreateIsSNRatioDefined( pm );
                }
            }
            else if ( key == KeySNRatio )
            {
                if ( !ContainsKey( key ) )
                {
                    CreateSNRatio( null );
                }
                else
                {
                    // CreateSNRatio sets nothing on an existing parameter, so this branch has
                    // effect only when the key was missing.
                    DoubleParameter pm =
                        GetParameter( KeySNRatio ) as DoubleParameter;
                    CreateSNRatio( pm );
                }
            }
            else if ( key == KeyCoelutionScore )
            {
                if ( !ContainsKey( key ) )
                {
                    CreateCoelutionScore( null );
                }
                else
                {
                    DoubleParameter pm = GetParameter( KeyCoelutionScore ) as
                        DoubleParameter;
                    CreateCoelutionScore( pm );
                }
            }
            else if (key == KeybConfirmBasedOnAbsNum)
            {
                if (!ContainsKey(key))
                {
                    CreateConfirmBasedOnAbsNum(null);
                }
                else
                {
                    BoolParameter pm = GetParameter(KeybConfirmBasedOnAbsNum) as BoolParameter;
                    CreateConfirmBasedOnAbsNum(pm);
                }
            }
            else if (key == KeyNumOfConfirmedFragments)
            {
                if (!ContainsKey(key))
                {
                    CreateNumOfConfirmedFragments(null);
                }
                else
                {
                    // Like SNRatio, an existing confirmed-fragments parameter has no display name
                    // or default to refresh, so this call leaves it as it is.
                    LongParameter pm = GetParameter(KeyNumOfConfirmedFragments) as LongParameter;
                    CreateNumOfConfirmedFragments(pm);
                }
            }
            else if (key == KeyPercentOfConfirmedFragments)
            {
                if (!ContainsKey(key))
                {
                    CreatePercentOfConfirmedFragments(null);
                }
                else
                {
                    DoubleParameter pm = GetParameter(KeyPercentOfConfirmedFragments) as DoubleParameter;
                    CreatePercentOfConfirmedFragments(pm);
                }
            }
            // Returns what the base lookup finds for the key, which the branches above have
            // created if it was missing.
            return base.VGetParameter(key);
        }
        #endregion Overrides
    }
}
