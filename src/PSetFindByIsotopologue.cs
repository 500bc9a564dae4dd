using System;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Holds all the parameters necessary for Find By Isotopologue.
    /// </summary>
    [Serializable]
    public partial class PSetFindByIsotopologue : ParameterSet, IPSetFindByIsotopologue
    {
        /// <summary>
        /// Target compound database file.
        /// </summary>
        public static readonly string KeyTargetSource = "TargetSource";
        /// <summary>
        /// Default positive ion species.
        /// </summary>
        public static readonly string KeyDefaultIonSpeciesPos = "DefaultIonSpeciesPos";
        /// <summary>
        /// Default negative ion species.
        /// </summary>
        public static readonly string KeyDefaultIonSpeciesNeg = "DefaultIonSpeciesNeg";
        /// <summary>
        /// Isotope label atom, e.g. [13C].
        /// </summary>
        public static readonly string KeyLabelAtom = "LabelAtom";
        /// <summary>
        /// Stable isotope incorporation, in %
        /// </summary>
        public static readonly string KeyLabelIsotopePurity = "LabelIsotopePurity";
        /// <summary>
        /// Desired mass matching tolerance in ppm.
        /// </summary>
        public static readonly string KeyMzMatchTolerancePpm = "MzMatchTolerancePpm";
        /// <summary>
        /// Desired mass matching tolerance in mDa.
        /// </summary>
        public static readonly string KeyMzMatchToleranceMDa = "MzMatchToleranceMDa";
        /// <summary>
        /// Desired mass chromatogram matching tolerance for anchor and sum candidate search in minutes.
        /// </summary>
        public static readonly string KeyRtMatchTolerance = "RtMatchTolerance";
        /// <summary>
        /// % Score threshold for the Coelution Score between the best isotope and the other compound isotopes.
        /// </summary>
        public static readonly string KeyCoelutionThreshold = "CoelutionThreshold";
        /// <summary>
        /// Z (charge state) range.
        /// </summary>
        public static readonly string KeyChargeState = "ChargeState";
        /// <summary>
        /// Abundance threshold of the highest abundance of the isotope in the +-IsoMatchToleranceMDa scan, in the Mass Chromatogram
        /// defined by the the compound ion and +-Rt tolerance.
        /// </summary>
        public static readonly string KeyAnchorIonThreshold = "AnchorIonThreshold";
        /// <summary>
        /// Abundance threshold of the sum of all the intensities of the isotope in the +-IsoMatchTolerancePpm scan, in the Mass Chromatogram
        /// defined by the the compound ion and +-Rt tolerance.
        /// </summary>
        public static readonly string KeySumIonThreshold = "SumIonThreshold";
        /// <summary>
        /// Determines how the sum and core isotopologue abundance for extracted isotopologue peaks are calculated.
        /// </summary>
        public static readonly string KeyIsotopologueAbundanceMetric = "IsotopologueAbundanceMetric";
        /// <summary>
        /// Determines how to determine the baseline for summed/core ion peak areas.
        /// </summary>
        public static readonly string KeyIsotopologueEicBaselineType = "IsotopologueEicBaselineType";
        /// <summary>
        /// Core EIC area must be at least this % of the sum EIC area.
        /// </summary>
        public static readonly string KeyEicCoreAreaThresholdPct = "EicCoreAreaThresholdPct";
        
        #region Retrieval of parameters added in version 12.1.188.0  (7.6)
        /// <summary>
        /// The version number assigned to the parameters added in 12.1.188.0 (7.6).
        /// </summary>
        private readonly int m_version;

        #endregion

        #region Retrieval of parameters added in version 12.1.197.0  (7.6 SP1)

        /// <summary>
        /// Prefer profile data, if available.
        /// </summary>
        public static readonly string KeyPreferProfile = "PreferProfile";

        /// <summary>
        /// Prefer raw spectrum display, if available.
        /// </summary>
        public static readonly string KeyPreferRawSpectrumDisplay = "PreferRawSpectrumDisplay";

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetFindByIsotopologue"/>
        /// class.
        /// </summary>
        public PSetFindByIsotopologue()
        {
            // Fields held outside the parameter table start cleared, so a new set does no manual
            // extraction and no detail logging until a caller sets them.
            m_manualExtractCompound = null;
            m_manualExtractRtRange = null;
            m_doDetailLogging = false;

            // Each Create call with null adds its parameter with its default value, limits and
            // display name, so every typed property below finds its entry.
            CreateLabelIsotopePurity(null);
            CreateMzMatchTolerancePpm(null);
            CreateMzMatchToleranceMDa(null);
            CreateRtMatchTolerance(null);
            CreateCoelutionThreshold(null);
            CreateAnchorIonThreshold(null);
            CreateSumIonThreshold(null);
            CreateChargeState(null);
            CreateDefaultIonSpeciesPos(null);
            CreateDefaultIonSpeciesNeg(null);
            CreateLabelAtom(null);
            CreateTargetSource(null);
            CreateIsotopologueAbundanceMetric(null);
            CreateIsotopologueEicBaselineType(null);
            CreateEicCoreAreaThreshold(null);
            CreatePreferProfile(null);
            CreateRawSpectrumDisplay(null);
            // This must come after every Create call, because it reads each key through the
            // indexer and sets the reporting flag on the entry that now exists.
            UpdateReportableFlags();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetFindByIsotopologue" />
        /// class using the supplied parameters.
        /// </summary>
        /// <param name="source"> Source object from which to create copy. </param>
        public PSetFindByIsotopologue(PSetFindByIsotopologue source)
            : base(source)
        {
            // The base constructor copies the parameter table. These three fields are not in that
            // table, so they are copied here. The compound and range are assigned by reference,
            // not cloned, so the copy and the source share them.
            m_manualExtractCompound = source.m_manualExtractCompound;
            m_manualExtractRtRange = source.m_manualExtractRtRange;
            m_doDetailLogging = source.m_doDetailLogging;
        }
        #region Properties

        /// <summary>
        /// Gets or sets the manual extraction compound, overriding any extraction of all compounds in the sample processing.
        /// </summary>
        /// <value>The manual extract compound.</value>
        public ICompound ManualExtractCompound
        {
            // This value is kept outside the parameter table. It is not serialized as a parameter,
            // and it is not part of parameter comparison or validation.
            get { return m_manualExtractCompound; }
            set { m_manualExtractCompound = value; }
        }

        /// <summary>
        /// Gets or sets a manual extraction RT range, overriding any RT ranges specified for extracted compounds in the compound list or autotarget.
        /// </summary>
        /// <value>The manual extract RT range.</value>
        public IRange ManualExtractRtRange
        {
            // A null value means no manual RT range.
            get { return m_manualExtractRtRange; }
            set { m_manualExtractRtRange = value; }
        }

        /// <summary>
        /// Gets or sets boolean to indicate if logs with all details for each compound should be written out.
        /// </summary>
        /// <value>If true, detailed logs for each compound should be written out..</value>
        public bool DoDetailLogging
        {
            get { return m_doDetailLogging; }
            set { m_doDetailLogging = value; }
        }

        /// <summary>
        /// Gets or sets stable isotope incorporation, in %.
        /// </summary>
        public double LabelIsotopePurity
        {
            get
            {
                // The "as" cast gives null if the stored entry has another type, and the next line
                // would then throw. The same applies to every property below.
                IDoubleParameter paramDouble = this[KeyLabelIsotopePurity] as IDoubleParameter;
                return paramDouble.Value;
            }
            set
            {
                IDoubleParameter paramDouble = this[KeyLabelIsotopePurity] as IDoubleParameter;
                paramDouble.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the mz matching tolerance in ppm.
        /// </summary>
        public double MzMatchTolerancePpm
        {
            get
            {
                IDoubleParameter paramDouble = this[KeyMzMatchTolerancePpm] as IDoubleParameter;
                return paramDouble.Value;
            }
            set
            {
                IDoubleParameter paramDouble = this[KeyMzMatchTolerancePpm] as IDoubleParameter;
                paramDouble.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the mz matching tolerance in mDa.
        /// </summary>
        public double MzMatchToleranceMDa
        {
            get
            {
                IDoubleParameter paramDouble = this[KeyMzMatchToleranceMDa] as IDoubleParameter;
                return paramDouble.Value;
            }
            set
            {
                IDoubleParameter paramDouble = this[KeyMzMatchToleranceMDa] as IDoubleParameter;
                paramDouble.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the isotopologue abundance metric.
        /// </summary>
        public IsotopologueAbundanceMetric IsotopologueAbundanceMetric
        {
            get
            {
                IEnumParameter<IsotopologueAbundanceMetric> parameter = this[KeyIsotopologueAbundanceMetric] as IEnumParameter<IsotopologueAbundanceMetric>;
                return parameter.Value;
            }
            set
            {
                IEnumParameter<IsotopologueAbundanceMetric> parameter = this[KeyIsotopologueAbundanceMetric] as IEnumParameter<IsotopologueAbundanceMetric>;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the isotopologue EIC baseline type.
        /// </summary>
        public IsotopologueEicBaselineType IsotopologueEicBaselineType
        {
            get
            {
                IEnumParameter<IsotopologueEicBaselineType> parameter = this[KeyIsotopologueEicBaselineType] as IEnumParameter<IsotopologueEicBaselineType>;
                return parameter.Value;
            }
            set
            {
                IEnumParameter<IsotopologueEicBaselineType> parameter = this[KeyIsotopologueEicBaselineType] as IEnumParameter<IsotopologueEicBaselineType>;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the core EIC area threshold, in % of the sum EIC area.
        /// </summary>
        public double EicCoreAreaThresholdPct
        {
            get
            {
                IDoubleParameter parameter = this[KeyEicCoreAreaThresholdPct] as IDoubleParameter;
                return parameter.Value;
            }
            set
            {
                IDoubleParameter parameter = this[KeyEicCoreAreaThresholdPct] as IDoubleParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the rt matching tolerance.
        /// </summary>
        public double RtMatchTolerance
        {
            get
            {
                IDoubleParameter paramDouble = this[KeyRtMatchTolerance] as IDoubleParameter;
                return paramDouble.Value;
            }
            set
            {
                IDoubleParameter paramDouble = this[KeyRtMatchTolerance] as IDoubleParameter;
                paramDouble.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the coelution threshold.
        /// </summary>
        public double CoelutionThreshold
        {
            get
            {
                // The value is a fraction, not a percent. The default 0.5 stands for 50%, and the
                // limits allow 0.1 to 1.
                IDoubleParameter paramDouble = this[KeyCoelutionThreshold] as IDoubleParameter;
                return paramDouble.Value;
            }
            set
            {
                IDoubleParameter paramDouble = this[KeyCoelutionThreshold] as IDoubleParameter;
                paramDouble.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the anchorIon threshold.
        /// </summary>
        public int AnchorIonThreshold
        {
            get
            {
                ILongParameter longParam = this[KeyAnchorIonThreshold] as ILongParameter;
                // The stored value is a long but is returned as int. The limits keep it below
                // int.MaxValue, so a value within limits fits.
                return (int)longParam.Value;
            }
            set
            {
                ILongParameter longParam = this[KeyAnchorIonThreshold] as ILongParameter;
                longParam.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the sumIon threshold.
        /// </summary>
        public int SumIonThreshold
        {
            get
            {
                ILongParameter longParam = this[KeySumIonThreshold] as ILongParameter;
                // The same narrowing applies here: the limit excludes int.MaxValue, so a value
                // within limits fits in an int.
                return (int)longParam.Value;
            }
            set
            {
                ILongParameter longParam = this[KeySumIonThreshold] as ILongParameter;
                longParam.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the Z (charge state) range.
        /// </summary>
        public int ChargeState
        {
            get
            {
                ILongParameter longParam = this[KeyChargeState] as ILongParameter;
                // The limits allow 1 to 9, because the upper bound of 10 is exclusive.
                return (int)longParam.Value;
            }
            set
            {
                ILongParameter longParam = this[KeyChargeState] as ILongParameter;
                longParam.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the default positive ion species.
        /// </summary>
        public string DefaultIonSpeciesPos
        {
            get
            {
                IStringParameter stringParam = this[KeyDefaultIonSpeciesPos] as IStringParameter;
                return stringParam.Value;
            }
            set
            {
                IStringParameter stringParam = this[KeyDefaultIonSpeciesPos] as IStringParameter;
                stringParam.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the default negative ion species.
        /// </summary>
        public string DefaultIonSpeciesNeg
        {
            get
            {
                IStringParameter stringParam = this[KeyDefaultIonSpeciesNeg] as IStringParameter;
                return stringParam.Value;
            }
            set
            {
                IStringParameter stringParam = this[KeyDefaultIonSpeciesNeg] as IStringParameter;
                stringParam.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the isotope label atom.
        /// </summary>
        public string LabelAtom
        {
            get
            {
                IStringParameter stringParam = this[KeyLabelAtom] as IStringParameter;
                return stringParam.Value;
            }
            set
            {
                IStringParameter stringParam = this[KeyLabelAtom] as IStringParameter;
                stringParam.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the target data file.
        /// </summary>
        public string TargetSource
        {
            get
            {
                IStringParameter stringParam = this[KeyTargetSource] as IStringParameter;
                return stringParam.Value;
            }
            set
            {
                IStringParameter stringParam = this[KeyTargetSource] as IStringParameter;
                stringParam.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the preferred data type to load (if a lock mass has been applied).
        /// </summary>
        public bool PreferProfile
        {
            get
            {
                IBoolParameter paramBool = this[KeyPreferProfile] as IBoolParameter;
                return paramBool.Value;
            }
            set
            {
                IBoolParameter paramBool = this[KeyPreferProfile] as IBoolParameter;
                paramBool.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the preferred data type to display in the Raw Spectrum window.
        /// </summary>
        public bool PreferRawSpectrumDisplay
        {
            get
            {
                IBoolParameter paramBool = this[KeyPreferRawSpectrumDisplay] as IBoolParameter;
                return paramBool.Value;
            }
            set
            {
                IBoolParameter paramBool = this[KeyPreferRawSpectrumDisplay] as IBoolParameter;
                paramBool.Value = value;
            }
        }

        #endregion

        #region ParameterSet Members

        /// <summary>
        /// Get the parameter associated with the key.
        /// </summary>
        /// <remarks>
        /// This function will retrieve the parameter and manipulate
        /// it in support of backwards compatibility.
        /// <para>The key is to detect the deerialization of a parameter
        /// set prior to the point where its version number was remembered 
        /// within it.  In this instance, the parameter set is serialized
        /// from something where the version number is zero.</para>
        /// <para> We will examine the serialized version number and pre-set
        /// the parameters with appropriate limits and rules.</para>
        /// <para> Thus, we capture a range of cases where some number of 
        /// parameters have been created at serialization, and then setting (creating)
        /// all the other parameters that are expected.</para>
        /// <para>
        /// This methods appears heavy-handed, but the temporal window of reading a
        /// serialized version of the parameter set is very short.  Initialization
        /// reduces to examining the version number, a check to be sure we have a
        /// parameter, and then retrieval of the parameter.  This is expected to 
        /// incur a minor performance impact.
        /// </para>
        /// </remarks>
        /// <param name="key">Key by which to retrieve parameters.</param>
        /// <returns>Parameter unless none are found, then null.</returns>
        protected override IParameter VGetParameter(string key)
        {
            // For every key this class knows, the parameter is ensured before the base lookup. A
            // set read from an older serialized form that lacks a key gets the parameter created
            // with its defaults. A key that is present is passed back to its Create method, which
            // only refreshes DefaultValue and keeps the stored Value and limits.
            if (key == KeyAnchorIonThreshold)
            {
                if (!ContainsKey(key))
                    CreateAnchorIonThreshold(null);
                else
                {
                    LongParameter param = GetParameter(KeyAnchorIonThreshold)
                        as LongParameter;
                    CreateAnchorIonThreshold(param);
                }
            }
            else if (key == KeyChargeState)
            {
                if (!ContainsKey(key))
                    CreateChargeState(null);
                else
                {
                    LongParameter param = GetParameter(KeyChargeState)
                        as LongParameter;
                    CreateChargeState(param);
                }
            }
            else if (key == KeyCoelutionThreshold)
            {
                if (!ContainsKey(key))
                    CreateCoelutionThreshold(null);
                else
                {
                    DoubleParameter param = GetParameter(KeyCoelutionThreshold)
                        as DoubleParameter;
                    CreateCoelutionThreshold(param);
                }
            }
            else if (key == KeyDefaultIonSpeciesNeg)
            {
                if (!ContainsKey(key))
                    CreateDefaultIonSpeciesNeg(null);
                else
                {
                    StringParameter param = GetParameter(KeyDefaultIonSpeciesNeg)
                        as StringParameter;
                    CreateDefaultIonSpeciesNeg(param);
                }
            }
            else if (key == KeyDefaultIonSpeciesPos)
            {
                if (!ContainsKey(key))
                    CreateDefaultIonSpeciesPos(null);
                else
                {
                    StringParameter param = GetParameter(KeyDefaultIonSpeciesPos)
                        as StringParameter;
                    CreateDefaultIonSpeciesPos(param);
                }
            }
            else if (key == KeyLabelAtom)
            {
                if (!ContainsKey(key))
                    CreateLabelAtom(null);
                else
                {
                    StringParameter param = GetParameter(KeyLabelAtom)
                        as StringParameter;
                    CreateLabelAtom(param);
                }
            }
            else if (key == KeyLabelIsotopePurity)
            {
                if (!ContainsKey(key))
                    CreateLabelIsotopePurity(null);
                else
                {
                    DoubleParameter param = GetParameter(KeyLabelIsotopePurity)
                        as DoubleParameter;
                    CreateLabelIsotopePurity(param);
                }
            }
            else if (key == KeyMzMatchTolerancePpm)
            {
                if (!ContainsKey(key))
                    CreateMzMatchTolerancePpm(null);
                else
                {
                    DoubleParameter param = GetParameter(KeyMzMatchTolerancePpm)
                        as DoubleParameter;
                    CreateMzMatchTolerancePpm(param);
                }
            }
            else if (key == KeyMzMatchToleranceMDa)
            {
                if (!ContainsKey(key))
                    CreateMzMatchToleranceMDa(null);
                else
                {
                    DoubleParameter param = GetParameter(KeyMzMatchToleranceMDa)
                        as DoubleParameter;
                    CreateMzMatchToleranceMDa(param);
                }
            }
            else if (key == KeyIsotopologueAbundanceMetric)
            {
                if (!ContainsKey(key))
                    CreateIsotopologueAbundanceMetric(null);
                else
                {
                    EnumParameter<IsotopologueAbundanceMetric> param = GetParameter(KeyIsotopologueAbundanceMetric)
                        as EnumParameter<IsotopologueAbundanceMetric>;
                    CreateIsotopologueAbundanceMetric(param);
                }
            }
            else if (key == KeyIsotopologueEicBaselineType)
            {
                if (!ContainsKey(key))
                    CreateIsotopologueEicBaselineType(null);
                else
                {
                    EnumParameter<IsotopologueEicBaselineType> param = GetParameter(KeyIsotopologueEicBaselineType)
                        as EnumParameter<IsotopologueEicBaselineType>;
                    CreateIsotopologueEicBaselineType(param);
                }
            }
            else if (key == KeyEicCoreAreaThresholdPct)
            {
                if (!ContainsKey(key))
                    CreateEicCoreAreaThreshold(null);
                else
                {
                    DoubleParameter param = GetParameter(KeyEicCoreAreaThresholdPct)
                        as DoubleParameter;
                    CreateEicCoreAreaThreshold(param);
                }
            }
            else if (key == KeyRtMatchTolerance)
            {
                if (!ContainsKey(key))
                    CreateRtMatchTolerance(null);
                else
                {
                    DoubleParameter param = GetParameter(KeyRtMatchTolerance)
                        as DoubleParameter;
                    CreateRtMatchTolerance(param);
                }
            }
            else if (key == KeySumIonThreshold)
            {
                if (!ContainsKey(key))
                    CreateSumIonThreshold(null);
                else
                {
                    LongParameter param = GetParameter(KeySumIonThreshold)
                        as LongParameter;
                    CreateSumIonThreshold(param);
                }
            }
            else if (key == KeyTargetSource)
            {
                if (!ContainsKey(key))
                    CreateTargetSource(null);
                else
                {
                    StringParameter param = GetParameter(KeyTargetSource)
                        as StringParameter;
                    CreateTargetSource(param);
                }
            }
            else if (key == KeyPreferProfile)
            {
                if (!ContainsKey(key))
                    CreatePreferProfile(null);
                else
                {
                    BoolParameter param = GetParameter(KeyPreferProfile)
                        as BoolParameter;
                    CreatePreferProfile(param);
                }
            }
            else if (key == KeyPreferRawSpectrumDisplay)
            {
                if (!ContainsKey(key))
                    CreateRawSpectrumDisplay(null);
                else
                {
                    BoolParameter param = GetParameter(KeyPreferRawSpectrumDisplay)
                        as BoolParameter;
                    CreateRawSpectrumDisplay(param);
                }
            }

            // Keys this class does not handle, and all handled keys after the step above, are
            // resolved by the base class.
            return base.VGetParameter(key);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clone interface method
        /// </summary>
        /// <returns> cloned object </returns>
        protected override IParameter MakeClone()
        {
            // The copy constructor copies both the parameter table and the fields held outside it.
            return new PSetFindByIsotopologue(this);
        }

        #endregion

        #region IPSetFindByIsotopologue Members

        /// <summary>
        /// Returns a deep copy of the object.
        /// </summary>
        /// <returns>A deep copy of the object.</returns>
        public IPSetFindByIsotopologue Clone()
        {
            return MakeClone() as IPSetFindByIsotopologue;
        }

        /// <summary>
        /// (Client calls this explicitly!) Validates entire parameter set.
        /// </summary>
        /// <returns>True if parameter set is valid, false otherwise.</returns>
        public override bool Validate()
        {
            // The lock makes validation and the write to IsValid one step for callers that also
            // lock on this instance.
            lock (this)
            {
                bool isValid = base.Validate();

                // The target file is checked only if the base parameters are valid. If the base
                // check fails, the target source keeps its earlier validation state.
                if (isValid)
                {
                    // Validate the target data file.
                    StringParameter paramTargetSource = this[KeyTargetSource] as StringParameter;
                    string target = paramTargetSource.Value;

                    if (string.IsNullOrWhiteSpace(target))
                    {
                        isValid = false;
                        paramTargetSource.IsValid = false;
                        paramTargetSource.ValidationMessage = "Invalid database file name.";
                    }

                    // The extension is read only after the blank check has passed, because ToLower
                    // on a null extension would throw. The comparison ignores case:
                    // "C:\db\lib.CDB" gives ".cdb" and is accepted.
                    string targetExtension = isValid ? Path.GetExtension(target).ToLower() : null;

                    if (isValid && targetExtension != ".cdb" && targetExtension != ".csv")
                    {
                        isValid = false;
                        paramTargetSource.IsValid = false;
                        paramTargetSource.ValidationMessage = "Invalid database file type.";
                    }

                    // Whether the file exists is checked last, so a name with the wrong type is
                    // reported as a type error even if the file is missing.
                    if (isValid && !File.Exists(target))
                    {
                        isValid = false;
                        paramTargetSource.IsValid = false;
                        paramTargetSource.ValidationMessage = "Invalid database file name.";
                    }
                }

                IsValid = isValid;
                return isValid;
            }
        }

        /// <summary>
        /// Determine if two IPSetFindByIsotopologue are equivalent.
        /// </summary>
        /// <param name="other">The other IPSetFindByIsotopologue object.</param>
        /// <returns></returns>
        public bool Equals(IPSetFindByIsotopologue other)
        {
            // Equality is left entirely to the base class. The manual compound, RT range and
            // logging flag do not affect it.
            return base.Equals(other);
        }

        #endregion

        private void UpdateReportableFlags()
        {
            // Anchor threshold, charge state, coelution threshold and negative ion species are
            // marked not reportable. All other parameters are marked reportable.
            this[KeyAnchorIonThreshold].IsReportable = false;
            this[KeyChargeState].IsReportable = false;
            this[KeyCoelutionThreshold].IsReportable = false;
            this[KeyDefaultIonSpeciesNeg].IsReportable = false;
            this[KeyDefaultIonSpeciesPos].IsReportable = true;
            this[KeyLabelAtom].IsReportable = true;
            this[KeyLabelIsotopePurity].IsReportable = true;
            this[KeyMzMatchTolerancePpm].IsReportable = true;
            this[KeyMzMatchToleranceMDa].IsReportable = true;
            this[KeyIsotopologueAbundanceMetric].IsReportable = true;
            this[KeyIsotopologueEicBaselineType].IsReportable = true;
            this[KeyEicCoreAreaThresholdPct].IsReportable = true;
            this[KeyRtMatchTolerance].IsReportable = true;
            this[KeySumIonThreshold].IsReportable = true;
            this[KeyPreferProfile].IsReportable = true;
            this[KeyPreferRawSpectrumDisplay].IsReportable = true;
            this[KeyTargetSource].IsReportable = true;
        }

        /// <summary>
        /// This is called with null to add a new parameter, or with an existing one (for example,
        /// after deserialization) to refresh only its DefaultValue. Value, limits and display name
        /// are set only when the parameter is new. The other Create methods follow the same rule.
        /// </summary>
        private void CreateLabelIsotopePurity(DoubleParameter labelIsotopePurity)
        {
            // Stable isotope incorporation, (min of 0%, max of 100%; default of 99%).

            if (labelIsotopePurity == null)
            {
                labelIsotopePurity = new DoubleParameter(
                    0.00, 99.00,
                      Agilent.MassSpectrometry.DataAnalysis.DataValueType.TypeDouble,
                    Agilent.MassSpectrometry.DataAnalysis.DataUnit.Percent,
                    Agilent.MassSpectrometry.DataAnalysis.DisplayPrecisionType.Decimal,
                        2);
                SetParameter(KeyLabelIsotopePurity, labelIsotopePurity);

                // The parameter is fetched back after SetParameter, so the value and limits are
                // applied to the instance the table holds.
                labelIsotopePurity = this.GetParameter(KeyLabelIsotopePurity)
                    as DoubleParameter;
                labelIsotopePurity.Value = 99.00;
                // The limits allow 0 to 100 %, with both ends inclusive.
                DoubleParameterLimit dpl
                    = new DoubleParameterLimit(0, 100,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Inclusive,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Inclusive);
                labelIsotopePurity.SetLimits(dpl);

                labelIsotopePurity.DisplayName = Resources.PSetChargeState_IsotopeModel;
            }

            // This runs on both paths, so deserialized sets also get the current default.
            labelIsotopePurity.DefaultValue = 99.00;
        }

        private void CreatePreferProfile(BoolParameter preferProfile)
        {
            if (preferProfile == null)
            {
                preferProfile = new BoolParameter();
                SetParameter(KeyPreferProfile, preferProfile);

                preferProfile = this.GetParameter(KeyPreferProfile)
                    as BoolParameter;
                preferProfile.Value = true;

                preferProfile.DisplayName = ("Prefer profile data");
            }

            preferProfile.DefaultValue = true;
        }

        private void CreateRawSpectrumDisplay(BoolParameter preferRawSpectrumDisplay)
        {
            if (preferRawSpectrumDisplay == null)
            {
                preferRawSpectrumDisplay = new BoolParameter();
                SetParameter(KeyPreferRawSpectrumDisplay, preferRawSpectrumDisplay);

                preferRawSpectrumDisplay = this.GetParameter(KeyPreferRawSpectrumDisplay)
                    as BoolParameter;
                preferRawSpectrumDisplay.Value = true;

                preferRawSpectrumDisplay.DisplayName = ("Prefer raw spectrum display");
            }

            preferRawSpectrumDisplay.DefaultValue = true;
        }

        private void CreateMzMatchTolerancePpm(DoubleParameter mzMatchTolerancePpm)
        {
            // Desired mass matching tolerance in ppm, (min of 0ppm, default of +-15ppm).

            if (mzMatchTolerancePpm == null)
            {
                mzMatchTolerancePpm = new DoubleParameter(0.0, 15.0);
                SetParameter(KeyMzMatchTolerancePpm, mzMatchTolerancePpm);

                mzMatchTolerancePpm = this.GetParameter(KeyMzMatchTolerancePpm)
                    as DoubleParameter;
                mzMatchTolerancePpm.Value = 15.0;
                // The limits allow zero. The upper bound of double.MaxValue is exclusive.
                DoubleParameterLimit dpl
                    = new DoubleParameterLimit(0.0, double.MaxValue,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Inclusive,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Exclusive);
                mzMatchTolerancePpm.SetLimits(dpl);

                mzMatchTolerancePpm.DisplayName = "Mass match tolerance (ppm)";
            }

            mzMatchTolerancePpm.DefaultValue = 15.0;
        }

        private void CreateMzMatchToleranceMDa(DoubleParameter mzMatchToleranceMDa)
        {
            // Desired mass matching tolerance in mDa, (min of 0mDa, default of +-2mDa).

            if (mzMatchToleranceMDa == null)
            {
                mzMatchToleranceMDa = new DoubleParameter(0.0, 2);
                SetParameter(KeyMzMatchToleranceMDa, mzMatchToleranceMDa);

                mzMatchToleranceMDa = this.GetParameter(KeyMzMatchToleranceMDa)
                    as DoubleParameter;
                mzMatchToleranceMDa.Value = 2.0;
                DoubleParameterLimit dpl
                    = new DoubleParameterLimit(0.0, double.MaxValue,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Inclusive,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Exclusive);
                mzMatchToleranceMDa.SetLimits(dpl);

                mzMatchToleranceMDa.DisplayName = "Mass match tolerance (mDa)";
            }

            mzMatchToleranceMDa.DefaultValue = 2.0;
        }

        private void CreateRtMatchTolerance(DoubleParameter rtMatchTolerance)
        {
            // Desired mass chromatogram matching tolerance for anchor and sum candidate search in minutes,
            // (min of 0 min, max unbounded, default of 0.20 min).

            if (rtMatchTolerance == null)
            {
                // The tolerance is in minutes: the default 0.20 means ±0.20 min around the
                // compound RT.
                rtMatchTolerance = new DoubleParameter(0.0, 0.20);
                SetParameter(KeyRtMatchTolerance, rtMatchTolerance);

                rtMatchTolerance = this.GetParameter(KeyRtMatchTolerance)
                    as DoubleParameter;
                rtMatchTolerance.Value = 0.20;
                DoubleParameterLimit dpl
                    = new DoubleParameterLimit(0.0, double.MaxValue,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Inclusive,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Exclusive);
                rtMatchTolerance.SetLimits(dpl);

                rtMatchTolerance.DisplayName = Resources.PSetIdentityScoring_RtScoreWeight;
            }

            rtMatchTolerance.DefaultValue = 0.20;
        }

        private void CreateCoelutionThreshold(DoubleParameter coelutionThreshold)
        {
            // % Coelution score threshold for isotope overlaps, (range of 10 -> 100%, default of 50%).

            if (coelutionThreshold == null)
            {
                // The default is 50% stored as the fraction 0.5.
                coelutionThreshold = new DoubleParameter(0, 50.0d / 100.0);
                SetParameter(KeyCoelutionThreshold, coelutionThreshold);

                coelutionThreshold = this.GetParameter(KeyCoelutionThreshold)
                    as DoubleParameter;
                coelutionThreshold.Value = 50.0d / 100.0;
                DoubleParameterLimit dpl
                    = new DoubleParameterLimit(0.1, 1,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Inclusive,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Inclusive);
                coelutionThreshold.SetLimits(dpl);

                coelutionThreshold.DisplayName = Resources.PSetFragIonConfirmation_CoelutionScore;
            }

            coelutionThreshold.DefaultValue = 50.0d / 100.0;
        }

        private void CreateAnchorIonThreshold(LongParameter anchorIonThreshold)
        {
            // Abundance threshold of the highest abundance of the isotope in the +-IsoMatchToleranceMDa scan, in the Mass Chromatogram 
            // defined by the the compound ion and +-Rt tolerance; (min of 0 ctsec, default of 250 ctsec).

            if (anchorIonThreshold == null)
            {
                anchorIonThreshold = new LongParameter(0, 250);
                SetParameter(KeyAnchorIonThreshold, anchorIonThreshold);

                anchorIonThreshold = this.GetParameter(KeyAnchorIonThreshold)
                    as LongParameter;
                anchorIonThreshold.Value = 250;
                // The count must be at least 0 and below int.MaxValue, which keeps the int
                // property from overflowing.
                anchorIonThreshold.SetLimits(
                    new LongParameterLimit(0, int.MaxValue,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Inclusive,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Exclusive));

                anchorIonThreshold.DisplayName = Resources.CpdGroup_ResultAttribute_HeightMax_A;
            }

            anchorIonThreshold.DefaultValue = 250;
        }

        private void CreateIsotopologueAbundanceMetric(EnumParameter<IsotopologueAbundanceMetric> isoAbundMetric)
        {
            // Determines how the sum and core isotopologue abundance for extracted isotopologue peaks are calculated.

            if (isoAbundMetric == null)
            {
                isoAbundMetric = new EnumParameter<IsotopologueAbundanceMetric>();
                SetParameter(KeyIsotopologueAbundanceMetric, isoAbundMetric);

                isoAbundMetric = this.GetParameter(KeyIsotopologueAbundanceMetric)
                    as EnumParameter<IsotopologueAbundanceMetric>;

                // Only Area and Height are offered as choices, and Area is the default.
                var enumChoices = new IsotopologueAbundanceMetric[]
                {
                    IsotopologueAbundanceMetric.Area,
                    IsotopologueAbundanceMetric.Height
                };
                isoAbundMetric.ValueChoices = enumChoices;
                isoAbundMetric.Value = IsotopologueAbundanceMetric.Area;

                isoAbundMetric.DisplayName = "Isotopologue ion abundance metric";
            }

            isoAbundMetric.DefaultValue = IsotopologueAbundanceMetric.Area;
        }

        private void CreateIsotopologueEicBaselineType(EnumParameter<IsotopologueEicBaselineType> baselineType)
        {
            // Determines the baseline of the summed/core ion peak areas.
            if (baselineType == null)
            {
                SetParameter(KeyIsotopologueEicBaselineType, new EnumParameter<IsotopologueEicBaselineType>());
                baselineType = this.GetParameter(KeyIsotopologueEicBaselineType)
                    as EnumParameter<IsotopologueEicBaselineType>;
                baselineType.DisplayName = "Isotopologue EIC baseline";
            }

            baselineType.DefaultValue = IsotopologueEicBaselineType.None;
        }

        private void CreateEicCoreAreaThreshold(DoubleParameter coreAreaThreshold)
        {
            // % Core area threshold to accept flagging as Label+, (range of 0 -> 100%, default of 20%).

            if (coreAreaThreshold == null)
            {
                coreAreaThreshold = new DoubleParameter(0, 20.0);
                SetParameter(KeyEicCoreAreaThresholdPct, coreAreaThreshold);

                coreAreaThreshold = this.GetParameter(KeyEicCoreAreaThresholdPct)
                    as DoubleParameter;
                coreAreaThreshold.Value = 20.0;
                // The lower bound is 0, inclusive. The upper bound of 100 has limit type None.
                DoubleParameterLimit dpl
                    = new DoubleParameterLimit(0, 100,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Inclusive,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.None);
                coreAreaThreshold.SetLimits(dpl);

                coreAreaThreshold.DisplayName = Resources.PSetFragIonConfirmation_CoelutionScore;
            }

            coreAreaThreshold.DefaultValue = 20.0;
        }

        private void CreateSumIonThreshold(LongParameter sumIonThreshold)
        {
            // Abundance threshold of the sum of all the intensities of the isotope in the +-IsoMatchTolerancePpm scan,
            // in the Mass Chromatogram defined by the the compound ion and +-Rt tolerance; (min of 0 ctsec, default of 1000 ctsec).

            if (sumIonThreshold == null)
            {
                sumIonThreshold = new LongParameter(0, 1000);
                SetParameter(KeySumIonThreshold, sumIonThreshold);

                sumIonThreshold = this.GetParameter(KeySumIonThreshold)
                    as LongParameter;
                sumIonThreshold.Value = 1000;
                // The count must be at least 0 and below int.MaxValue, so the int property can
                // hold it.
                sumIonThreshold.SetLimits(
                    new LongParameterLimit(0, int.MaxValue,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Inclusive,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Exclusive));

                sumIonThreshold.DisplayName = Resources.PSetChargeState_SumAbundance;
            }

            sumIonThreshold.DefaultValue = 1000;
        }

        private void CreateChargeState(LongParameter chargeState)
        {
            // Z (charge state) range, (range of 1 -> 10, default of Z=1).

            if (chargeState == null)
            {
                // Value and DefaultValue are set to 1 below, and the limits allow 1 to 9.
                chargeState = new LongParameter(1, 4);
                SetParameter(KeyChargeState, chargeState);

                chargeState = this.GetParameter(KeyChargeState)
                    as LongParameter;
                chargeState.Value = 1;
                chargeState.SetLimits(
                    new LongParameterLimit(1, 10,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Inclusive,
                    Agilent.MassSpectrometry.DataAnalysis.LimitType.Exclusive));

                chargeState.DisplayName = Resources.PSetChargeState_ChargeStateRange;
            }

            chargeState.DefaultValue = 1;
        }

        private void CreateDefaultIonSpeciesPos(StringParameter defaultIonSpeciesPos)
        {
            // Default positive ion species; (default is "+H").

            if (defaultIonSpeciesPos == null)
            {
                defaultIonSpeciesPos = new StringParameter();
                SetParameter(KeyDefaultIonSpeciesPos, defaultIonSpeciesPos);

                defaultIonSpeciesPos = this.GetParameter(KeyDefaultIonSpeciesPos)
                    as StringParameter;
                defaultIonSpeciesPos.Value = "+H";

                defaultIonSpeciesPos.DisplayName = Resources.PSetFormulaCalculator_PositiveIons;
            }

            defaultIonSpeciesPos.DefaultValue = "+H";
        }

        private void CreateDefaultIonSpeciesNeg(StringParameter defaultIonSpeciesNeg)
        {
            // Default negative ion species; (default is "-H").

            if (defaultIonSpeciesNeg == null)
            {
                defaultIonSpeciesNeg = new StringParameter();
                SetParameter(KeyDefaultIonSpeciesNeg, defaultIonSpeciesNeg);

                defaultIonSpeciesNeg = this.GetParameter(KeyDefaultIonSpeciesNeg)
                    as StringParameter;
                defaultIonSpeciesNeg.Value = "-H";

                defaultIonSpeciesNeg.DisplayName = Resources.PSetFormulaCalculator_NegativeIons;
            }

            defaultIonSpeciesNeg.DefaultValue = "-H";
        }

        private void CreateLabelAtom(StringParameter labelAtom)
        {
            // isotope label atom, e.g. "13C"

            if (labelAtom == null)
            {
                labelAtom = new StringParameter();
                SetParameter(KeyLabelAtom, labelAtom);

                labelAtom = this.GetParameter(KeyLabelAtom)
                    as StringParameter;
                labelAtom.Value = "[13C]";

                labelAtom.DisplayName = Resources.Cpd_ResultAttribute_Label;
            }

            labelAtom.DefaultValue = "[13C]";
        }

        private void CreateTargetSource(StringParameter targetSource)
        {
            if (targetSource == null)
            {
                targetSource = new StringParameter();
                SetParameter(KeyTargetSource, targetSource);

                targetSource = this.GetParameter(KeyTargetSource)
                    as StringParameter;

                // The default path is built from CoreUtilities at creation time, so it follows the
                // install database location.
                targetSource.Value = Path.Combine(CoreUtilities.AMRTDatabasePath(), CoreUtilities.DefaultCpdDatabaseName());

                targetSource.DisplayName = Resources.Cpd_ResultAttribute_DataFileName;
            }

            // The default is recomputed on every call, including for deserialized sets, while a
            // stored Value is left as it is.
            targetSource.DefaultValue = Path.Combine(CoreUtilities.AMRTDatabasePath(), CoreUtilities.DefaultCpdDatabaseName());
        }

        #region Members that are not part of PSet, but held at PSetFindByIsotopologue level for convenience.

        /// <summary>
        /// Gets or sets the manual extraction compound, as we need to apply it directly to each sample and
        /// bypass the overall list! (and autotarget, if any)
        /// </summary>
        private ICompound m_manualExtractCompound;
        /// <summary>
        /// Gets or sets the Rt range of a manually specified compound
        /// </summary>
        private IRange m_manualExtractRtRange;
        /// <summary>
        /// Gets or sets if detail logs should also be written, if specified in the PSet. Useful fo debugging single compounds.
        /// </summary>
        private bool m_doDetailLogging;

        #endregion

    }
}
