namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml;

    /// <summary>
    /// Parameterset for PeakSpectrumExtraction
    /// </summary>
    [Serializable]
    public class PSetPeakSpectrumExtraction : ParameterSet, IPSetPeakSpectrumExtraction
    {
        /// <summary>
        /// This constant matches the initial value of m_TofOptionsApplicable and the value
        /// SetToDefault restores.
        /// </summary>
        private const bool DEFAULT_TOF_OPTIONS_APPLICABLE = true;

        /// <summary>
        /// Key for UseApexScan
        /// </summary>
        public static readonly string KeyUseApexScan = "UseApexScan";

        /// <summary>
        /// Key for PeakHeightThreshold
        /// </summary>
        public static readonly string KeyPeakHeightThreshold = "PeakHeightThreshold";

        /// <summary>
        /// Key for UseTofSaturationFilter
        /// </summary>
        public static readonly string KeyUseTofSaturationFilter = "UseTofSaturationFilter";

        /// <summary>
        /// Key for TofSaturationThreshold
        /// </summary>
        public static readonly string KeyTofSaturationThreshold = "TofSaturationThreshold";

        /// <summary>
        /// Key for UseTofSaturationMzRange
        /// </summary>
        public static readonly string KeyUseTofSaturationMzRange = "UseTofSaturationMzRange";

        /// <summary>
        /// Key for TofSaturationMzRange
        /// </summary>
        public static readonly string KeyTofSaturationMzRange = "TofSaturationMzRange"; // This key returns a range collection //

        /// <summary>
        /// Meta data key for MS Background Source//
        /// </summary>
        public static readonly string KeyMsBackgroundSource = "MSBackgroundSource";

        /// <summary>
        /// Key for MS MS Background Source//
        /// </summary>
        public static readonly string KeyMsMsBackgroundSource = "MsMsBackgroundSource";

        /// <summary>
        /// Meta data key for UV Background Source//
        /// </summary>
        public static readonly string KeyUVBackgroundSource = "UVBackgroundSource";

        /// <summary>
        /// key for determining if the tof options are applicable
        /// </summary>
        public static readonly string KeyTofOptionsApplicable = "TofOptionsApplicable";


        /// <summary>
        /// keys of the Designated TimeRange
        /// </summary>
        public static readonly string KeyDesignatedTimeRange = "DesignatedTimeRange";

        /// <summary>
        /// keys of the Designated Min Max TimeRange
        /// </summary>
        public static readonly string KeyDesignatedMinMaxTimeRange = "DesignatedMinMaxTimeRange";

        /// <summary>
        /// Key for EvaluateNoBackground
        /// </summary>
        public static readonly string KeyEvaluateNoBackground = "EvaluateNoBackground";

        /// <summary>
        /// Key for NeverReturnEmptySpectrum
        /// </summary>
        public static readonly string KeyNeverReturnEmptySpectrum = "NeverReturnEmptySpectrum";

        /// <summary>
        /// Indicate which m/z range to compare for TOF saturation
        /// </summary>
        public static readonly string KeyTofSaturationMzRangeOption = "TofSaturationMzRangeOption";

        /// <summary>
        /// The version is 2 because the detector type field was added in that version; see the
        /// OptionalField attribute below.
        /// </summary>
        private readonly int m_version = 2; //3-JUN-2010, Version 2 added for PeakSpectrumType parameter
        private bool m_TofOptionsApplicable = true;

        // 19-May-2010, This key is Designated Range - Time in the SPKE2, changing it to a key of type IRange*//
        private static readonly string m_DesignatedMinMaxTimeRange = "Time range:";

        /// <summary>
        /// OptionalField lets binary streams saved before version 2, which have no detector type,
        /// still deserialize.
        /// </summary>
        [OptionalField(VersionAdded= 2)]     //3-JUN-2010, Version 2 added for PeakSpectrumType parameter
        private Agilent.MassSpectrometry.DataAnalysis.PeakSpectrumDataType m_detectorType = PeakSpectrumDataType.MS;

        private const string XML_KEY_DETECTOR_TYPE = "PeakSpectrumDataType";

        #region Construction and Cloning
        /// <summary>
        /// Initializes a new instance of the <see cref="PSetPeakSpectrumExtraction"/> class.
        /// </summary>
        public PSetPeakSpectrumExtraction()
        {
            #region Population of the parameter set
            // First and foremost creating the required parameters and adding them to the parameter list
            this.AddParametersToPSet();
            #endregion

            this.m_detectorType = PeakSpectrumDataType.MS; //3-JUN-2010, Adding the type of spectra MS/MSMS/UV
            this.UpdateApplicableFags(); //3-JUN-2010
            // Reportable flags read the values and applicable states that UpdateApplicableFags has
            // just set, so this call must come after it.
            this.UpdateReportableFlags();//12-OCT-2010, This need to done immediately after update applicable flags called, as some of the flags are dependent on the value and applicable flags

            // Only the constructors that build parameters from scratch call this; the copy
            // constructors take their state from the source through the base class.
            this.InitializeForAppFeatureConfiguration();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetPeakSpectrumExtraction"/> class.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        public PSetPeakSpectrumExtraction(PSetPeakSpectrumExtraction source)
            : base(source)
        {
            // The detector type is not one of the parameters copied by the base constructor, so it
            // is copied here before the flags that depend on it are computed.
            this.m_detectorType = source.m_detectorType;
            this.UpdateApplicableFags(); //3-JUN-2010
            this.UpdateReportableFlags();//12-OCT-2010, This need to done immediately after update applicable flags called, as some of the flags are dependent on the value and applicable flags
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetPeakSpectrumExtraction"/> class.
        /// </summary>
        /// <param name="detectorType">
        /// The detector type.
        /// </param>
        public PSetPeakSpectrumExtraction(PeakSpectrumDataType detectorType)
        {
            #region Population of the parameter set
            // First and foremost creating the required parameters and adding them to the parameter list
            this.AddParametersToPSet();
            #endregion

            this.m_detectorType = detectorType;
            this.UpdateApplicableFags();
            this.UpdateReportableFlags();//12-OCT-2010, This need to done immediately after update applicable flags called, as some of the flags are dependent on the value and applicable flags

            this.InitializeForAppFeatureConfiguration();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PSetPeakSpectrumExtraction"/> class.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="detectorType">
        /// The detector type.
        /// </param>
        public PSetPeakSpectrumExtraction(PSetPeakSpectrumExtraction source, PeakSpectrumDataType detectorType)
            : base(source)
        {
            this.m_detectorType = detectorType;
            this.UpdateApplicableFags();
            this.UpdateReportableFlags();//12-OCT-2010, This need to done immediately after update applicable flags called, as some of the flags are dependent on the value and applicable flags
        }

        private void AddParametersToPSet()
        {
            // 19-May-2010, UseApexScan parameter performs two functions. Provides option to find a apex and another to add_subtract //
            BoolParameter useApexScanParameter = new BoolParameter();
            // SetParameter may store its own instance, so the parameter is fetched back by key and
            // only that stored object is configured; changing the local instance would not reach
            // the set.
            this.SetParameter(KeyUseApexScan, useApexScanParameter);
            useApexScanParameter = this.GetParameter(KeyUseApexScan) as BoolParameter;
            useApexScanParameter.Value = false;
            useApexScanParameter.DefaultValue = false;
            useApexScanParameter.DisplayName = Resources.PSetPeakSpectrumExtraction_UseApexScan;

            this.CreatePeakHeightThresholdParameter(null);

            // 19-May-2010, Provides option of two scan checks for TOF saturation//
            BoolParameter useTofSaturationFilterParameter = new BoolParameter();
            this.SetParameter(KeyUseTofSaturationFilter, useTofSaturationFilterParameter);
            useTofSaturationFilterParameter = this.GetParameter(KeyUseTofSaturationFilter) as BoolParameter;
            useTofSaturationFilterParameter.Value = true;
            useTofSaturationFilterParameter.DefaultValue = true;
            useTofSaturationFilterParameter.DisplayName = Resources.PSetPeakSpectrumExtraction_ExcludeTofSpec;

            // 19-May-2010, Allows the threshold for TOF saturation to be set//
            DoubleParameter tofSaturationThreshold = new DoubleParameter(10.0, 10.0, DataValueType.Double, DataUnit.SignalCounts, DisplayPrecisionType.Manual, 1);
            tofSaturationThreshold.ConversionSupport = ConversionSupport.None;
            this.SetParameter(KeyTofSaturationThreshold, tofSaturationThreshold);
            tofSaturationThreshold = this.GetParameter(KeyTofSaturationThreshold) as DoubleParameter;
            // The saturation limit ranges from 10 to 100 signal counts; both bounds are soft, so
            // values outside them warn rather than fail.
            Agilent.MassSpectrometry.DataAnalysis.DoubleParameterLimit doubleParameterLimit = new DoubleParameterLimit(10.0, 100.0, LimitType.SoftInclusive, LimitType.SoftInclusive);
            tofSaturationThreshold.SetLimits(doubleParameterLimit);
            tofSaturationThreshold.DisplayName = Resources.PSetPeakSpectrumExtraction_TOFSaturationLimit;

            // 19-May-2010, Option to use m/z range for saturation//
            BoolParameter useTofSaturationMzRangeParameter = new BoolParameter();
            this.SetParameter(KeyUseTofSaturationMzRange, useTofSaturationMzRangeParameter);
            useTofSaturationMzRangeParameter = this.GetParameter(KeyUseTofSaturationMzRange) as BoolParameter;
            useTofSaturationMzRangeParameter.Value = false;
            useTofSaturationMzRangeParameter.DefaultValue = false;
            useTofSaturationMzRangeParameter.DisplayName = Resources.PSetPeakSpectrumExtraction_RestrictMzRange;

            // 19-May-2010, Allows a collection of ranges to be created, but by default creates one with 100 - 2000 m/z range.
            RangeCollection rangeCollection = new RangeCollection();
            rangeCollection.DataValueType = DataValueType.MassToCharge;
            rangeCollection.DataUnit = DataUnit.MassToChargeRatio;
            rangeCollection.PrecisionType = DisplayPrecisionType.Manual;
            rangeCollection.PrecisionDigits = 3;

            // The default saturation window is one range from 100 to 2000 m/z, shown with three
            // decimal places.
            IRange range = new MinMaxRange(100, 2000);
            range.DataValueType = DataValueType.MassToCharge;
            range.DataUnit = DataUnit.MassToChargeRatio;
            range.PrecisionType = DisplayPrecisionType.Manual;
            range.PrecisionDigits = 3;
            rangeCollection.Add(range);

            RangeCollectionParameter mzRangeParameter = new RangeCollectionParameter();
            mzRangeParameter.Value = rangeCollection;
            this.SetParameter(KeyTofSaturationMzRange, mzRangeParameter);
            mzRangeParameter = this.GetParameter(KeyTofSaturationMzRange) as RangeCollectionParameter;
            mzRangeParameter.ConversionSupport = ConversionSupport.Full;
            // The range start is hard-limited at 0 while the top end is soft at 100000; the second
            // limit sets no bounds.
            DoubleParameterLimit doubleParameterLimit1 = new DoubleParameterLimit(0, 100000, LimitType.HardInclusive, LimitType.SoftInclusive);
            DoubleParameterLimit doubleParameterLimit2 = new DoubleParameterLimit(0, 0, LimitType.NotApplicable, LimitType.NotApplicable);
            RangeCollectionParameterLimit rangeCollectionParameterLimit = new RangeCollectionParameterLimit(doubleParameterLimit1, doubleParameterLimit2);
            mzRangeParameter.SetLimits(rangeCollectionParameterLimit);
            mzRangeParameter.DisplayName = Resources.PSetPeakSpectrumExtraction_CheckForSaturation; //"Check for saturation";
            // The value is assigned again after the limits are set, and the same collection
            // becomes the default, so the value and default share one object.
            mzRangeParameter.Value = rangeCollection;
            mzRangeParameter.DefaultValue = rangeCollection;

            // The stored value is passed again so each range it holds carries the m/z type and
            // unit.
            this.SetAppropriateDataUnitAndType(mzRangeParameter.Value);

            //19-May-2010, Adding in choice of the background source - Can be located between minimum and maximum retention time//
            this.CreateMsBackgroundSourceParameter(null);

            //19-May-2010, Adding in choice of the background source that MS/MS MS spectra//
            this.CreateMsMsBackgroundSourceParameter(null);

            //19-May-2010, Adding in choice of the background source that UV spectra//
            this.CreateUVBackgroundSourceParameter();

            // 20-May-2010, Add in Designated Min Max time range which is a range parameter//

            this.CreateMinMaxTimeRangeParameter(null);

            //--------------------------------   ADDITIONAL OPTIONS------------------------------------

            // 20-May-2010, Function to Set KeyEvaluateNoBackground as true or false//
            this.CreateEvaluateNoBackground();


            // 20-May-2010, Function to Set KeyNeverReturnEmptySpectrum as true or false//
            this.CreateReturnEmptySpectrum();

            //13-March-2012, Provide an option for the user to set the M/Z range over which to compare TOF saturation
            this.CreateTofSaturationMzRangeOption();
        }

        /// <summary>
        /// Our VCopyFrom.
        /// </summary>
        /// <param name="source">Source parameterSet</param>
        /// <param name="fireChangedEvent">if true, fires param changed event, otherwise not fire the event.</param>
        protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
        {
            lock (this)
            {
                // Check that PSetPeakSpectrumExtraction was passed
                PSetPeakSpectrumExtraction psetTic =
                    source as PSetPeakSpectrumExtraction;
                // Copying from any other parameter-set type is refused, because the fields read
                // next exist only on this class.
                if (psetTic == null)
                {
                    System.Text.StringBuilder messageBuilder = new System.Text.StringBuilder();
                    messageBuilder.Append("Source parameter was not of type PSetPeakSpectrumExtraction.");
                    throw new ArgumentException(messageBuilder.ToString());
                }

                // Both fields live outside the parameter list, so the base copy does not carry
                // them; they are set first so the source's values are already in place when the
                // base copy runs.
                this.m_TofOptionsApplicable = psetTic.TofOptionsApplicable;
                this.m_detectorType = psetTic.PeakSpectrumType; //3-JUN-2010, Adding the type of spectra MS/MSMS/UV

                // Do standard base class CopyFrom
                base.VCopyFrom(source, fireChangedEvent);
            }
        }

        /// <summary>
        /// Our MakeClone.
        /// </summary>
        /// <returns>A clone of ourself.</returns>
        /// <remarks>
        /// MakeClone is used to make a clone (deep copy) of this object.  It is
        /// protected, unlike the Clone() method, in order to imped transitive
        /// use of this method.
        /// In this class, we define a public Clone() method that returns a typed
        /// clone.
        /// </remarks>
        protected override Agilent.MassSpectrometry.DataAnalysis.IParameter MakeClone()
        {
            // The copy constructor is passed the detector type explicitly so the clone keeps the
            // MS, MS/MS or UV flag states of this instance.
            PSetPeakSpectrumExtraction ret = new PSetPeakSpectrumExtraction(this, this.m_detectorType);
            return ret;
        }

        /// <summary>
        /// Validate the state of this object
        /// </summary>
        /// <returns>
        /// true if validation succeeds, false is is fails
        /// </returns>
        public override bool Validate()
        {
            lock (this)
            {
                // The m/z range checks run only when the base validation passes, so the base
                // class's message is never replaced by one from here.
                bool retVal = base.Validate();

                bool bValid = true;
                if (retVal)
                {
                    RangeCollectionParameter mzRangeFilter = this[KeyTofSaturationMzRange] as RangeCollectionParameter; // We know it's a RangeCollection
                    // The ranges are checked only while the range list is applicable, that is,
                    // while the saturation filter and its m/z restriction are both in use.
                    if (mzRangeFilter.Applicable)
                    {
                        RangeCollection value = mzRangeFilter.Value; // We know it's a RangeCollection
                        System.Text.StringBuilder messageBuilder = null;
                        int count = value.Count;
                        // An empty collection is invalid: with the restriction turned on there
                        // would be no m/z window to test for saturation.
                        if (count == 0)
                        {
                            messageBuilder = new System.Text.StringBuilder();
                            messageBuilder.AppendFormat(Resources.PSetPeakSpectrumExtraction_Validate_Msg_1);
                            bValid = false;
                            mzRangeFilter.IsValid = false;
                        }
                        else
                        {
                            for (int i = 0; i < count; i++)
                            {
                                // Each entry must be a min/max range; the first entry of any other
                                // kind stops the loop with an error.
                                IMinMaxRange minMaxRange = value[i] as IMinMaxRange;
                                if (null == minMaxRange)
                                {
                                    messageBuilder = new System.Text.StringBuilder();
                                    messageBuilder.AppendFormat(Resources.PSetPeakSpectrumExtraction_Validate_Msg_2);
                                    bValid = false;
                                    mzRangeFilter.IsValid = false;
                                    break;
                                }
                                if (!value[i].IsEmpty())
                                {
                                    // A range whose start equals its end, such as 500 to 500,
                                    // covers no width and is rejected.
                                    if (value[i].Start == value[i].End)
                                    {
                                        messageBuilder = new System.Text.StringBuilder();
                                        messageBuilder.AppendFormat(Resources.PSetPeakSpectrumExtraction_Validate_Msg_3);
                                        bValid = false;
                                        mzRangeFilter.IsValid = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    messageBuilder = new System.Text.StringBuilder();
                                    messageBuilder.AppendFormat(Resources.PSetPeakSpectrumExtraction_Validate_Msg_4);
                                    bValid = false;
                                    mzRangeFilter.IsValid = false;
                                    break;
                                }

                            }
                        }

                        // The parameter's message is set only when an error produced text; IsValid
                        // on the parameter was already cleared where the error was found.
                        if (!bValid && (null != messageBuilder))
                        {
                            retVal = false;
                            mzRangeFilter.ValidationMessage = messageBuilder.ToString();
                        }
                    }
                }

                // IsValid property was protected, then within a derived class you could just say
                // this.IsValid = retVal
                this.IsValid = retVal;
                // The flags are recomputed after every validation, so any value changed since the
                // last update shows the right applicable and reportable states.
                this.UpdateApplicableFags(); //3-JUN-2010
                this.UpdateReportableFlags();//12-OCT-2010, This need to done immediately after update applicable flags called, as some of the flags are dependent on the value and applicable flags
                return retVal;
            }
        }

        /// <summary>
        /// This virtual method is called from within WriteXml, which should write any 
        /// subclass-specific XmlElements that will be read by ReadSubClassXml.
        /// </summary>
        /// <param name="writer">
        /// XmlWriter to be written to
        /// </param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            base.WriteSubClassXml(writer);
            // These two values are fields rather than parameters, so the base writer does not save
            // them and ReadSubClassXml must read them back.
            writer.WriteElementString(PSetPeakSpectrumExtraction.KeyTofOptionsApplicable, XmlConvert.ToString(this.m_TofOptionsApplicable));
            writer.WriteElementString(XML_KEY_DETECTOR_TYPE, m_detectorType.ToString());
        }

        /// <summary>
        /// This virtual method is called from within ReadXml, which should read 
        /// any subclass-specific XmlElements written by WriteSubClassXml.
        /// </summary>
        /// <param name="reader">
        /// XmlReader to be written to
        /// </param>
        protected override void ReadSubClassXml(XmlReader reader)
        { // pickup class specific items added in WriteSubClassXml, * version should not us IsEmpty test on start element *//
            base.ReadSubClassXml(reader);

            // The reader is expected to be on the element this class wrote; if it is not on a
            // start element, both fields keep their current values.
            if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
            {
                if (reader.LocalName == PSetPeakSpectrumExtraction.KeyTofOptionsApplicable)
                {
                    this.m_TofOptionsApplicable = XmlConvert.ToBoolean(reader.ReadString());
                }
                // The detector type is checked again after the first element is read, because
                // ReadString may have moved the reader on to the next element.
                if (reader.LocalName == XML_KEY_DETECTOR_TYPE)
                {
                    // Enum.Parse throws if the saved text names no PeakSpectrumDataType member.
                    this.m_detectorType = (PeakSpectrumDataType)Enum.Parse(typeof(PeakSpectrumDataType), reader.ReadString());
                }
            }
        }

        /// <summary>
        /// Gets the parameter for the given key, creating it first if it does not exist yet.
        /// </summary>
        /// <param name="key">The parameter key.</param>
        /// <returns>The parameter.</returns>
        protected override IParameter VGetParameter(string key)
        {
            // Parameters added after older settings were saved are created on first request, so
            // sets read from older XML still return every key.
            if (key == PSetPeakSpectrumExtraction.KeyUVBackgroundSource)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreateUVBackgroundSourceParameter();
                }
            }
            else if (key == PSetPeakSpectrumExtraction.KeyPeakHeightThreshold)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreatePeakHeightThresholdParameter(null);
                }
                else
                {
                    // An existing parameter is passed back through the create method so that its
                    // default value and value choices match the current rules.
                    DoubleParameter peakHeightThresholdParameter = this.GetParameter(PSetPeakSpectrumExtraction.KeyPeakHeightThreshold) as DoubleParameter;
                    this.CreatePeakHeightThresholdParameter(peakHeightThresholdParameter);
                }
            }
            else if (key == PSetPeakSpectrumExtraction.KeyMsBackgroundSource)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreateMsBackgroundSourceParameter(null);
                }
                else
                {
                    EnumParameter<BackgroundSourceType> msbackgroundSourceParameter = this.GetParameter(PSetPeakSpectrumExtraction.KeyMsBackgroundSource) as EnumParameter<BackgroundSourceType>;
                    this.CreateMsBackgroundSourceParameter(msbackgroundSourceParameter);
                }
            }
            else if (key == PSetPeakSpectrumExtraction.KeyMsMsBackgroundSource)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreateMsMsBackgroundSourceParameter(null);
                }
                else
                {
                    EnumParameter<BackgroundSourceType> msmsbackgroundSourceParameter = this.GetParameter(PSetPeakSpectrumExtraction.KeyMsMsBackgroundSource) as EnumParameter<BackgroundSourceType>;
                    this.CreateMsMsBackgroundSourceParameter(msmsbackgroundSourceParameter);
                }
            }
            else if (key == PSetPeakSpectrumExtraction.KeyDesignatedTimeRange)
            {
                // We need this parameter to support the import from a D6.2 method.
                // So if we have the parameter key availabel we should redirect this to our new one.
                if (!this.ContainsKey(key))
                {
                    this.CreateMinMaxTimeRangeParameter(null);
                }
                else
                {
                    // The old designated time range is removed and rebuilt under the min/max key,
                    // so a caller that asks by the old key gets the new parameter.
                    RangeCollectionParameter designatedTimeRangeParameter = this.GetParameter(PSetPeakSpectrumExtraction.KeyDesignatedTimeRange) as RangeCollectionParameter;
                    RangeCollection DesignatedTimeRange = (designatedTimeRangeParameter != null && designatedTimeRangeParameter.Value != null && designatedTimeRangeParameter.Value.Count > 0) ? designatedTimeRangeParameter.Value : null;
                    this.RemoveParameter(PSetPeakSpectrumExtraction.KeyDesignatedTimeRange);
                    this.CreateMinMaxTimeRangeParameter(DesignatedTimeRange);
                }
                // The lookup is redirected, so the base class is always asked for the min/max time
                // range and not the old key.
                key = PSetPeakSpectrumExtraction.KeyDesignatedMinMaxTimeRange;
            }
            else if (key == PSetPeakSpectrumExtraction.KeyDesignatedMinMaxTimeRange)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreateMinMaxTimeRangeParameter(null);
                }
            }
            else if (key == PSetPeakSpectrumExtraction.KeyEvaluateNoBackground)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreateEvaluateNoBackground();
                }
            }
            else if (key == PSetPeakSpectrumExtraction.KeyNeverReturnEmptySpectrum)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreateReturnEmptySpectrum();
                }
            }
            else if (key == PSetPeakSpectrumExtraction.KeyTofSaturationMzRangeOption)
            {
                if (!this.ContainsKey(key))
                {
                    this.CreateTofSaturationMzRangeOption();
                }
            }

            IParameter param = base.VGetParameter(key);
            return param;
        }

        private void UpdateApplicableFags()
        {
            // UseApexScan parameter is Applicable always//
            this[PSetPeakSpectrumExtraction.KeyUseApexScan].Applicable = true;

            // Apex scan and the threshold-based options exclude each other; when apex scan is
            // chosen the threshold and saturation filter are inapplicable.
            if (this.UseApexScan) // 19-May-2010, if UseApexScan is true, mark other parameters as Inapplicable//
            {
                this[PSetPeakSpectrumExtraction.KeyPeakHeightThreshold].Applicable = false;
                this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].Applicable = false;
            }
            else // 19-May-2010, if UseApexScan is false, mark other parameters as Applicable //
            {
                this[PSetPeakSpectrumExtraction.KeyPeakHeightThreshold].Applicable = true;
                this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].Applicable = true;
            }

            // Changes added to setting the state of dependencies of UseSaturationFilter parameter//
            if (this.m_TofOptionsApplicable)
            {
                // When the TOF options are not applicable, the three saturation dependents keep
                // whatever states they already have.
                this.SetStateOfSaturationFilterDependents(this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].Applicable);
            }

            // Initially before choosing any MS,MSMS or UV, Make all as inapplicable//
            this[PSetPeakSpectrumExtraction.KeyMsBackgroundSource].Applicable = false;
            this[PSetPeakSpectrumExtraction.KeyMsMsBackgroundSource].Applicable = false;
            this[PSetPeakSpectrumExtraction.KeyUVBackgroundSource].Applicable = false;

            // Only the background source that matches the detector type is applicable; all three
            // are cleared first so that changing the type leaves no stale flag.
            if (m_detectorType == PeakSpectrumDataType.MS)
            {
                //19-May-2010, Adding in choice of the background source - Can be located between minimum and maximum retention time//
                this[PSetPeakSpectrumExtraction.KeyMsBackgroundSource].Applicable = true;
            }
            else if (m_detectorType == PeakSpectrumDataType.MSMS)
            {
                //19-May-2010, Adding in choice of the background source - Can be located between minimum and maximum retention time//
                this[PSetPeakSpectrumExtraction.KeyMsMsBackgroundSource].Applicable = true;
            }
            else if (m_detectorType == PeakSpectrumDataType.UV)
            {
                //19-May-2010, Adding in choice of the background source - Can be located between minimum and maximum retention time//
                this[PSetPeakSpectrumExtraction.KeyUVBackgroundSource].Applicable = true;
            }

            // 20-May-2010, The designated time range is applicable only for this MS background source//
            if (this.MsBackgroundSource == BackgroundSourceType.CycleRange)
            {
                // The time range is tied only to the MS background source and its CycleRange
                // choice, whatever the detector type.
                this[PSetPeakSpectrumExtraction.KeyDesignatedMinMaxTimeRange].Applicable = true;
            }
            else
            {
                this[PSetPeakSpectrumExtraction.KeyDesignatedMinMaxTimeRange].Applicable = false;
            }
        }

        private void UpdateReportableFlags()
        {
            //19-May-2010, Make it false initially & then later turn them on true as per need//
            this[PSetPeakSpectrumExtraction.KeyUseApexScan].IsReportable = false;
            // 19-May-2010, First two are the ones that will be visible irrespective of  the peakspectrumDataType//
            this[PSetPeakSpectrumExtraction.KeyPeakHeightThreshold].IsReportable = false;
            this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].IsReportable = false;
            this[PSetPeakSpectrumExtraction.KeyTofSaturationThreshold].IsReportable = false;
            this[PSetPeakSpectrumExtraction.KeyTofSaturationMzRange].IsReportable = false;
            this[PSetPeakSpectrumExtraction.KeyUseTofSaturationMzRange].IsReportable = false;
            // The reportable set mirrors what the user sees: apex scan alone, or the threshold and
            // the first saturation option not yet turned on.
            if (this.UseApexScan) // 19-May-2010, If apex scan option is used, then display only those parameters that are dependent on that//
            {
                this[PSetPeakSpectrumExtraction.KeyUseApexScan].IsReportable = true;
            }
            else // if not apex scan then user can visualize the two options used to find blobs in the TIC/Chromatogram//
            {
                this[PSetPeakSpectrumExtraction.KeyPeakHeightThreshold].IsReportable = true;

                if (this.UseTofSaturationFilter)
                {
                    this[PSetPeakSpectrumExtraction.KeyTofSaturationThreshold].IsReportable = true;
                    if (this.UseTofSaturationMzRange)
                    {
                        // When the m/z restriction is on, the range list is reported in place of
                        // the check box.
                        this[PSetPeakSpectrumExtraction.KeyTofSaturationMzRange].IsReportable = true;
                    }
                    else // If this is false then show the check button instead//
                    {
                        this[PSetPeakSpectrumExtraction.KeyUseTofSaturationMzRange].IsReportable = true;
                    }
                }
                else
                {
                    this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].IsReportable = true;
                }
            }

            // Initially before choosing any MS,MSMS or UV, Make all as inapplicable//
            this[PSetPeakSpectrumExtraction.KeyMsBackgroundSource].IsReportable = false;
            this[PSetPeakSpectrumExtraction.KeyMsMsBackgroundSource].IsReportable = false;
            this[PSetPeakSpectrumExtraction.KeyUVBackgroundSource].IsReportable = false;

            if (m_detectorType == PeakSpectrumDataType.MS)
            {
                //19-May-2010, Adding in choice of the background source - Can be located between minimum and maximum retention time//
                this[PSetPeakSpectrumExtraction.KeyMsBackgroundSource].IsReportable = true;
            }
            else
                if (m_detectorType == PeakSpectrumDataType.MSMS)
                {
                    //19-May-2010, Adding in choice of the background source - Can be located between minimum and maximum retention time//
                    this[PSetPeakSpectrumExtraction.KeyMsMsBackgroundSource].IsReportable = true;
                }
                else
                    if (m_detectorType == PeakSpectrumDataType.UV)
                    {
                        //19-May-2010, Adding in choice of the background source - Can be located between minimum and maximum retention time//
                        this[PSetPeakSpectrumExtraction.KeyUVBackgroundSource].IsReportable = true;
                        // For UV data the saturation threshold and m/z check box are cleared again
                        // after the earlier branch may have set them.
                        this[PSetPeakSpectrumExtraction.KeyTofSaturationThreshold].IsReportable = false;
                        this[PSetPeakSpectrumExtraction.KeyUseTofSaturationMzRange].IsReportable = false;
                    }

            // 19-May-2010, Adding the enable or disable of the designated time range option//
            if (this.MsBackgroundSource == BackgroundSourceType.CycleRange)
            {
                this[PSetPeakSpectrumExtraction.KeyDesignatedMinMaxTimeRange].IsReportable = true;
            }
            else
            {
                this[PSetPeakSpectrumExtraction.KeyDesignatedMinMaxTimeRange].IsReportable = false;

            }
            //By default this is always true//
            this[PSetPeakSpectrumExtraction.KeyEvaluateNoBackground].IsReportable = true;
            // These options are reported whatever the detector type or extraction mode.
            this[PSetPeakSpectrumExtraction.KeyNeverReturnEmptySpectrum].IsReportable = true;

            //13-March-2012, Display always
            this[PSetPeakSpectrumExtraction.KeyTofSaturationMzRangeOption].IsReportable = true;
        }

        /// <summary>
        /// Reads parameters which may have been saved in old versions of code,
        /// but are no longer visible as part of the parameter set.
        /// </summary>
        /// <param name="paramUsageKey"></param>
        /// <param name="reader"></param>
        protected override void VReadObsoleteParameter(string paramUsageKey, XmlReader reader)
        {
            // Older saved sets stored a collection of time ranges; only the first range is kept,
            // and an empty collection leaves the current range as it is.
            if (paramUsageKey == KeyDesignatedTimeRange)
            {
                var rcp = new RangeCollectionParameter();
                rcp.ReadXml(reader.ReadSubtree());
                if (rcp.Value.Count > 0)
                {
                    this.DesignatedMinMaxTimeRange = rcp.Value[0];
                }
            }
        }

        /// <summary>
        /// Returns a typed clone of this parameter set.
        /// </summary>
        /// <returns>A clone of ourself.</returns>
        public new IPSetPeakSpectrumExtraction Clone()
        {
            return this.MakeClone() as IPSetPeakSpectrumExtraction;
        }

        /// <summary>
        /// Compares this parameter set with another one.
        /// </summary>
        /// <param name="other">The other parameter set.</param>
        /// <returns>true if both are equal.</returns>
        public bool Equals(IPSetPeakSpectrumExtraction other)
        {
            return base.Equals((IParameterSet)other);
        }

        /// <summary>
        /// Sets all parameters to their default values.
        /// </summary>
        public new void SetToDefault()
        {
            base.SetToDefault();
            // The TOF applicable flag is a field, so the base reset does not touch it and it is
            // set back to true here.
            this.TofOptionsApplicable = true;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Property TofOptionsApplicable.
        /// </summary>
        public bool TofOptionsApplicable
        {
            get
            {
                return this.m_TofOptionsApplicable;
            }
            set
            {
                this.m_TofOptionsApplicable = value;
            }
        }

        /// <summary>
        /// Property to find and Use Apex Scan
        /// </summary>
        public bool UseApexScan
        {
            set
            {
                IBoolParameter useApexScanParameter = this[PSetPeakSpectrumExtraction.KeyUseApexScan] as IBoolParameter;
                useApexScanParameter.Value = value;

                if (value)
                {
                    this[PSetPeakSpectrumExtraction.KeyPeakHeightThreshold].Applicable = false;
                    this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].Applicable = false;
                }
                else
                {
                    this[PSetPeakSpectrumExtraction.KeyPeakHeightThreshold].Applicable = true;
                    this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].Applicable = true;
                }

                // The saturation dependents are refreshed here because apex scan switches the
                // filter's applicability, and so theirs.
                SetStateOfSaturationFilterDependents(this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].Applicable);
                this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyUseApexScan));
            }
            get
            {
                IBoolParameter useApexScanParameter = this[PSetPeakSpectrumExtraction.KeyUseApexScan] as IBoolParameter;
                return (useApexScanParameter.Value);
            }
        }

        /// <summary>
        /// Set correct applicable states of two saturation filter dependents.
        /// </summary>
        private void SetStateOfSaturationFilterDependents(bool applicable)
        {
            IBoolParameter useTofSaturationFilterParameter = this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter] as IBoolParameter;
            // The threshold and m/z option apply only when the filter is both applicable and
            // turned on; the range list also needs the m/z restriction on.
            if (applicable && useTofSaturationFilterParameter.Value)
            {
                // Threshold always applicable when UseTofSaturationFilter is applicable 
                this[PSetPeakSpectrumExtraction.KeyTofSaturationThreshold].Applicable = true;

                // Mz range is always applicable when UseTofSaturationFilter is applicable 
                this[PSetPeakSpectrumExtraction.KeyUseTofSaturationMzRange].Applicable = true;

                IBoolParameter useTofSaturationMzRangeParameter = this[PSetPeakSpectrumExtraction.KeyUseTofSaturationMzRange] as IBoolParameter;
                if (useTofSaturationMzRangeParameter.Value)
                {
                    this[PSetPeakSpectrumExtraction.KeyTofSaturationMzRange].Applicable = true;
                }
                else // If UseTofSaturationMzRange is false then this is false
                {
                    this[PSetPeakSpectrumExtraction.KeyTofSaturationMzRange].Applicable = false;
                }
            }
            else // Dependents are not applicable when UseTofSaturationFilter is not applicable
            {
                this[PSetPeakSpectrumExtraction.KeyTofSaturationThreshold].Applicable = false;
                this[PSetPeakSpectrumExtraction.KeyUseTofSaturationMzRange].Applicable = false;
                this[PSetPeakSpectrumExtraction.KeyTofSaturationMzRange].Applicable = false;
            }
        }

        /// <summary>
        /// Use Two Scans TOF saturation filter
        /// </summary>
        public bool UseTofSaturationFilter
        {
            get
            {
                IBoolParameter useTofSaturationFilterParameter = this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter] as IBoolParameter;
                return useTofSaturationFilterParameter.Value;
            }
            set
            {
                IBoolParameter useTofSaturationFilterParameter = this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter] as IBoolParameter;
                useTofSaturationFilterParameter.Value = value;

                // While the filter itself is inapplicable, its dependents stay inapplicable
                // whatever value is set.
                if (this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].Applicable)
                {
                    this.SetStateOfSaturationFilterDependents(this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].Applicable);
                }

                this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyUseTofSaturationFilter));
            }
        }

        /// <summary>
        /// Use Two scan filter with designated Mass Range option
        /// </summary>
        public bool UseTofSaturationMzRange
        {
            get
            {
                IBoolParameter useTofSaturationMzRangeParameter = this[PSetPeakSpectrumExtraction.KeyUseTofSaturationMzRange] as IBoolParameter;
                return useTofSaturationMzRangeParameter.Value;
            }

            set
            {
                IBoolParameter useTofSaturationMzRangeParameter = this[PSetPeakSpectrumExtraction.KeyUseTofSaturationMzRange] as IBoolParameter;
                useTofSaturationMzRangeParameter.Value = value;

                if (this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].Applicable)
                {
                    this.SetStateOfSaturationFilterDependents(this[PSetPeakSpectrumExtraction.KeyUseTofSaturationFilter].Applicable);
                }

                this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyUseTofSaturationMzRange));
            }
        }

        /// <summary>
        /// Peak height threshold
        /// </summary>
        public double PeakHeightThreshold
        {
            get
            {
                IDoubleParameter peakHeightThresholdParameter = this[PSetPeakSpectrumExtraction.KeyPeakHeightThreshold] as IDoubleParameter;
                return peakHeightThresholdParameter.Value;
            }
            set
            {
                IDoubleParameter peakHeightThresholdParameter = this[PSetPeakSpectrumExtraction.KeyPeakHeightThreshold] as IDoubleParameter;
                peakHeightThresholdParameter.Value = value;

                this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyPeakHeightThreshold));
            }
        }

        /// <summary>
        /// TOF saturation limit
        /// </summary>
        public double TofSaturationThreshold
        {
            get
            {
                IDoubleParameter tofSaturationThresholdParameter = this[PSetPeakSpectrumExtraction.KeyTofSaturationThreshold] as IDoubleParameter;
                return tofSaturationThresholdParameter.Value;
            }
            set
            {
                IDoubleParameter tofSaturationThresholdParameter = this[PSetPeakSpectrumExtraction.KeyTofSaturationThreshold] as IDoubleParameter;
                tofSaturationThresholdParameter.Value = value;

                this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyTofSaturationThreshold));
            }
        }

        /// <summary>
        /// Property TofSaturationMzRanges.
        /// </summary>
        public RangeCollection TofSaturationMzRanges
        {
            get
            {
                IRangeCollectionParameter rangeCollectionParameter = this[PSetPeakSpectrumExtraction.KeyTofSaturationMzRange] as IRangeCollectionParameter;
                return rangeCollectionParameter.Value;
            }
            set
            {
                IRangeCollectionParameter rangeCollectionParameter = this[PSetPeakSpectrumExtraction.KeyTofSaturationMzRange] as IRangeCollectionParameter;
                rangeCollectionParameter.Value = value;

                this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyTofSaturationMzRange));
            }
        }

        /// <summary>
        /// If evaluate no background
        /// </summary>
        public bool EvaluateNoBackground
        {
            get
            {
                IBoolParameter evaluateNoBackgroundParameter = this[PSetPeakSpectrumExtraction.KeyEvaluateNoBackground] as IBoolParameter;
                return evaluateNoBackgroundParameter.Value;
            }
            set
            {
                IBoolParameter evaluateNoBackgroundParameter = this[PSetPeakSpectrumExtraction.KeyEvaluateNoBackground] as IBoolParameter;
                evaluateNoBackgroundParameter.Value = value;
            }
        }

        /// <summary>
        /// If never return empty spectrum
        /// </summary>
        public bool NeverReturnEmptySpectrum
        {
            get
            {
                IBoolParameter neverReturnEmptySpectrumParameter = this[PSetPeakSpectrumExtraction.KeyNeverReturnEmptySpectrum] as IBoolParameter;
                return neverReturnEmptySpectrumParameter.Value;
            }
            set
            {
                IBoolParameter neverReturnEmptySpectrumParameter = this[PSetPeakSpectrumExtraction.KeyNeverReturnEmptySpectrum] as IBoolParameter;
                neverReturnEmptySpectrumParameter.Value = value;
            }
        }

        /// <summary>
        /// Indicate which m/z range to compare for TOF saturation
        /// </summary>
        public MzOperatingRange TofSaturationMzRangeOption
        {
            get
            {
                EnumParameter<MzOperatingRange> param =
                                this[PSetPeakSpectrumExtraction.KeyTofSaturationMzRangeOption] as EnumParameter<MzOperatingRange>;
                return param.Value;
            }
            set
            {
                EnumParameter<MzOperatingRange> param =
                                this[PSetPeakSpectrumExtraction.KeyTofSaturationMzRangeOption] as EnumParameter<MzOperatingRange>;
                param.Value = value;
            }
        }
        #endregion

        void SetAppropriateDataUnitAndType(RangeCollection rangeCol)
        {
            // Null entries are skipped; every other range is given m/z type and unit so it is
            // shown and converted as mass-to-charge.
            for (int i = 0; i < rangeCol.Count; i++)
            {
                IRange range = rangeCol[i];
                if (null != range)
                {
                    range.DataValueType = DataValueType.MassToCharge;
                    range.DataUnit = DataUnit.MassToChargeRatio;
                }
            }
        }

        /// <summary>
        /// Sets the choices of the MS background source.
        /// </summary>
        private void SetMsBackGroundSources()
        {
            EnumParameter<BackgroundSourceType> mSBackgroundSourceParameter = this[PSetPeakSpectrumExtraction.KeyMsBackgroundSource] as EnumParameter<BackgroundSourceType>;
            // Restricting is turned on before the choices are set; the MS list here matches
            // the one the create method sets, including CycleRange.
            mSBackgroundSourceParameter.RestrictValueToChoices = true;

            mSBackgroundSourceParameter.ValueChoices = new BackgroundSourceType[] { BackgroundSourceType.Average, BackgroundSourceType.Minimum, BackgroundSourceType.FirstOfRun, BackgroundSourceType.LastOfRun, BackgroundSourceType.SpecifyTimeRange, BackgroundSourceType.CycleRange };
        }

        /// <summary>
        /// Sets the choices of the MS/MS background source.
        /// </summary>
        private void SetMsMsBackGroundSources()
        {
            EnumParameter<BackgroundSourceType> mSMsBackgroundSourceParameter = this[PSetPeakSpectrumExtraction.KeyMsMsBackgroundSource] as EnumParameter<BackgroundSourceType>;
            mSMsBackgroundSourceParameter.RestrictValueToChoices = true;

            mSMsBackgroundSourceParameter.ValueChoices = new BackgroundSourceType[] { BackgroundSourceType.Average, BackgroundSourceType.FirstOfRun, BackgroundSourceType.LastOfRun, BackgroundSourceType.SpecifyTimeRange, BackgroundSourceType.CycleRange };
        }

        /// <summary>
        /// Sets the choices of the UV background source.
        /// </summary>
        private void SetUVBackGroundSources()
        {
            EnumParameter<BackgroundSourceType> UVBackgroundSourceParameter = this[PSetPeakSpectrumExtraction.KeyUVBackgroundSource] as EnumParameter<BackgroundSourceType>;
            UVBackgroundSourceParameter.RestrictValueToChoices = true;

            UVBackgroundSourceParameter.ValueChoices = new BackgroundSourceType[] { BackgroundSourceType.Average, BackgroundSourceType.FirstOfRun, BackgroundSourceType.LastOfRun, BackgroundSourceType.SpecifyTimeRange };
        }

        private void CreateUVBackgroundSourceParameter()
        {
            EnumParameter<BackgroundSourceType> UVbackgroundSourceParameter = new EnumParameter<BackgroundSourceType>();
            this.SetParameter(PSetPeakSpectrumExtraction.KeyUVBackgroundSource, UVbackgroundSourceParameter);
            UVbackgroundSourceParameter = this.GetParameter(PSetPeakSpectrumExtraction.KeyUVBackgroundSource) as EnumParameter<BackgroundSourceType>;
            UVbackgroundSourceParameter.DisplayName = Resources.PSetPeakSpectrumExtraction_UVBackgroundSource;
            UVbackgroundSourceParameter.ValueChoices = new BackgroundSourceType[] { BackgroundSourceType.Average, BackgroundSourceType.FirstOfRun, BackgroundSourceType.LastOfRun, BackgroundSourceType.SpecifyTimeRange };
            // UV starts on SpecifyTimeRange, while MS and MS/MS start on Average.
            UVbackgroundSourceParameter.Value = BackgroundSourceType.SpecifyTimeRange;
            UVbackgroundSourceParameter.DefaultValue = BackgroundSourceType.SpecifyTimeRange;
            UVbackgroundSourceParameter.RestrictValueToChoices = true;
        }

        private void CreateMsMsBackgroundSourceParameter(EnumParameter<BackgroundSourceType> msmsbackgroundSource)
        {
            if (msmsbackgroundSource == null)
            {
                msmsbackgroundSource = new EnumParameter<BackgroundSourceType>();
                this.SetParameter(PSetPeakSpectrumExtraction.KeyMsMsBackgroundSource, msmsbackgroundSource);
                msmsbackgroundSource = this.GetParameter(PSetPeakSpectrumExtraction.KeyMsMsBackgroundSource) as EnumParameter<BackgroundSourceType>;
                msmsbackgroundSource.DisplayName = Resources.PSetPeakSpectrumExtraction_MSMSBackgroundSource;
                msmsbackgroundSource.Value = BackgroundSourceType.Average;
            }

            // Choices and default are reset for existing parameters too, so sets read from older
            // XML get the current list; the value is set only on a newly made parameter.
            msmsbackgroundSource.ValueChoices = new BackgroundSourceType[] { BackgroundSourceType.Average, BackgroundSourceType.FirstOfRun, BackgroundSourceType.LastOfRun, BackgroundSourceType.SpecifyTimeRange, BackgroundSourceType.CycleRange };
            msmsbackgroundSource.DefaultValue = BackgroundSourceType.Average;
            msmsbackgroundSource.RestrictValueToChoices = true;
        }

        private void CreateMinMaxTimeRangeParameter(RangeCollection rc)
        {
            // With no collection given, the time range starts empty at 0 to 0 minutes.
            IRange range = new MinMaxRange(0.0, 0.0);

            if (rc != null)
            {
                // Only the first range of a given collection is used; an empty collection makes
                // this index fail.
                range = rc[0];
            }

            // The same range object serves as value and default, so the type, unit and precision
            // set next apply to both.
            RangeParameter designatedMinMaxTimeRangeParameter = new RangeParameter(range, range);
            range.DataValueType = DataValueType.AcqTime;
            range.DataUnit = DataUnit.Minutes;
            range.PrecisionType = DisplayPrecisionType.Manual;
            range.PrecisionDigits = 3;
            designatedMinMaxTimeRangeParameter.ConversionSupport = ConversionSupport.Full;
            this.SetParameter(PSetPeakSpectrumExtraction.KeyDesignatedMinMaxTimeRange, designatedMinMaxTimeRangeParameter);
            designatedMinMaxTimeRangeParameter = this.GetParameter(PSetPeakSpectrumExtraction.KeyDesignatedMinMaxTimeRange) as RangeParameter;
            designatedMinMaxTimeRangeParameter.DisplayName = Resources.PSetPeakSpectrumExtraction_TimeRange;

            // Both ends have no limits, so any start and end time is accepted.
            DoubleParameterLimit start = new DoubleParameterLimit(0.0, 0.0, LimitType.NotApplicable, LimitType.NotApplicable);
            DoubleParameterLimit end = new DoubleParameterLimit(0.0, 0.0, LimitType.NotApplicable, LimitType.NotApplicable);

            RangeParameterLimit designatedMinMaxTimeRangeParameterLimit = new RangeParameterLimit(start, end);
            designatedMinMaxTimeRangeParameter.SetLimits(designatedMinMaxTimeRangeParameterLimit);
        }

        private void CreatePeakHeightThresholdParameter(DoubleParameter peakHeightThreshold)
        {
            // 19-May-2010, Allows the threshold for Comparing between neighbouring scans - Peak Height Threshold in SPKE1//
            if (peakHeightThreshold == null)
            {
                peakHeightThreshold = new DoubleParameter(10.0, 10.0, DataValueType.Double, DataUnit.SignalCounts, DisplayPrecisionType.Manual, 0);
                peakHeightThreshold.ConversionSupport = ConversionSupport.None;
                this.SetParameter(PSetPeakSpectrumExtraction.KeyPeakHeightThreshold, peakHeightThreshold);
                peakHeightThreshold = this.GetParameter(PSetPeakSpectrumExtraction.KeyPeakHeightThreshold) as DoubleParameter;
                // The threshold is a percentage from 0 to 100; values above 100 are blocked and
                // values below 0 only warn.
                DoubleParameterLimit doubleParameterLimit = new DoubleParameterLimit(0.0, 100.0, LimitType.SoftInclusive, LimitType.HardInclusive);
                peakHeightThreshold.SetLimits(doubleParameterLimit);
                peakHeightThreshold.DisplayName = Resources.PSetPeakSpectrumExtraction_AvgScansAbovePercent;
            }
            // An existing parameter read from older XML may carry another default; it is forced to
            // 10 without touching the current value.
            if (peakHeightThreshold.DefaultValue != 10.0)
            {
                peakHeightThreshold.DefaultValue = 10.0;
            }
        }

        private void CreateMsBackgroundSourceParameter(EnumParameter<BackgroundSourceType> backgroundSource)
        {
            // 19-May-2010, Adding in choice of the background source - Can be located between minimum and maximum retention time//
            if (backgroundSource == null)
            {
                backgroundSource = new EnumParameter<BackgroundSourceType>();
                this.SetParameter(PSetPeakSpectrumExtraction.KeyMsBackgroundSource, backgroundSource);
                backgroundSource = this.GetParameter(PSetPeakSpectrumExtraction.KeyMsBackgroundSource) as EnumParameter<BackgroundSourceType>;
                backgroundSource.DisplayName = Resources.PSetPeakSpectrumExtraction_MSBackgroundSource;
                backgroundSource.Value = BackgroundSourceType.Average;
            }
            backgroundSource.ValueChoices = new BackgroundSourceType[] { BackgroundSourceType.Average, BackgroundSourceType.Minimum, BackgroundSourceType.FirstOfRun, BackgroundSourceType.LastOfRun, BackgroundSourceType.SpecifyTimeRange, BackgroundSourceType.CycleRange };
            backgroundSource.RestrictValueToChoices = true;
            // The default is forced back to Average for parameters read from older settings,
            // leaving their stored value untouched.
            if (backgroundSource.DefaultValue != BackgroundSourceType.Average)
            {
                backgroundSource.DefaultValue = BackgroundSourceType.Average;
            }
        }

        private void CreateEvaluateNoBackground()
        {
            BoolParameter evaluateNoBackgroundParameter = new BoolParameter();
            this.SetParameter(PSetPeakSpectrumExtraction.KeyEvaluateNoBackground, evaluateNoBackgroundParameter);
            evaluateNoBackgroundParameter = this.GetParameter(PSetPeakSpectrumExtraction.KeyEvaluateNoBackground) as BoolParameter;
            evaluateNoBackgroundParameter.Value = false;
            evaluateNoBackgroundParameter.DefaultValue = false;
            evaluateNoBackgroundParameter.DisplayName = Resources.PSetPeakSpectrumExtraction_Evaluate_No_Background;
        }

        private void CreateReturnEmptySpectrum()
        {
            BoolParameter neverReturnEmptySpectrumParameter = new BoolParameter();
            this.SetParameter(PSetPeakSpectrumExtraction.KeyNeverReturnEmptySpectrum, neverReturnEmptySpectrumParameter);
            neverReturnEmptySpectrumParameter = this.GetParameter(PSetPeakSpectrumExtraction.KeyNeverReturnEmptySpectrum) as BoolParameter;
            neverReturnEmptySpectrumParameter.Value = true;
            neverReturnEmptySpectrumParameter.DefaultValue = true;
            neverReturnEmptySpectrumParameter.DisplayName = Resources.PSetPeakSpectrumExtraction_Return_Empty_Spectrum;
        }

        private void CreateTofSaturationMzRangeOption()
        {
            EnumParameter<MzOperatingRange> tofSaturationMzOption = new EnumParameter<MzOperatingRange>();
            this.SetParameter(PSetPeakSpectrumExtraction.KeyTofSaturationMzRangeOption, tofSaturationMzOption);
            tofSaturationMzOption = this.GetParameter(PSetPeakSpectrumExtraction.KeyTofSaturationMzRangeOption) as EnumParameter<MzOperatingRange>;
            // The default is the manually specified m/z range, which is the range collection built
            // in AddParametersToPSet.
            tofSaturationMzOption.Value = MzOperatingRange.ManualSpecifiedM_ZRange;
            tofSaturationMzOption.DefaultValue = MzOperatingRange.ManualSpecifiedM_ZRange;
            tofSaturationMzOption.DisplayName = Resources.PSetPeakSpectrumExtraction_Tof_Saturation_Mz_Range_Option;
        }

        #region Class specific Properties - 3-JUN-2010, Added the functionality to deal with MS/MSMS
        /// <summary>
        /// Perform peak extraction (user preference) on MS/MSMS
        /// </summary>
        public BackgroundSourceType MsBackgroundSource
        {
            get
            {
                IEnumParameter<BackgroundSourceType> msbackgroundSourceParameter = this[PSetPeakSpectrumExtraction.KeyMsBackgroundSource] as IEnumParameter<BackgroundSourceType>;
                return (msbackgroundSourceParameter.Value);
            }
            set
            {
                IEnumParameter<BackgroundSourceType> msbackgroundSourceParameter = this[PSetPeakSpectrumExtraction.KeyMsBackgroundSource] as IEnumParameter<BackgroundSourceType>;
                BackgroundSourceType currentSel = msbackgroundSourceParameter.Value;
                msbackgroundSourceParameter.Value = value;

                // Each set reapplies the value choices; for MS this list includes CycleRange.
                this.SetMsBackGroundSources();

                this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyMsBackgroundSource));
            }
        }

        /// <summary>
        /// Perform peak extraction (user preference) on MSMS
        /// </summary>
        public BackgroundSourceType MsMsBackgroundSource
        {
            get
            {
                IEnumParameter<BackgroundSourceType> msmsbackgroundSourceParameter = this[PSetPeakSpectrumExtraction.KeyMsMsBackgroundSource] as IEnumParameter<BackgroundSourceType>;
                return (msmsbackgroundSourceParameter.Value);
            }
            set
            {
                IEnumParameter<BackgroundSourceType> msmsbackgroundSourceParameter = this[PSetPeakSpectrumExtraction.KeyMsMsBackgroundSource] as IEnumParameter<BackgroundSourceType>;
                BackgroundSourceType currentSel = msmsbackgroundSourceParameter.Value;
                msmsbackgroundSourceParameter.Value = value;

                this.SetMsMsBackGroundSources();

                this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyMsMsBackgroundSource));
            }
        }

        /// <summary>
        /// Perform peak extraction (user preference) on UV
        /// </summary>
        public BackgroundSourceType UVBackgroundSource
        {
            get
            {
                IEnumParameter<BackgroundSourceType> UVbackgroundSourceParameter = this[PSetPeakSpectrumExtraction.KeyUVBackgroundSource] as IEnumParameter<BackgroundSourceType>;
                return (UVbackgroundSourceParameter.Value);
            }
            set
            {
                IEnumParameter<BackgroundSourceType> UVbackgroundSourceParameter = this[PSetPeakSpectrumExtraction.KeyUVBackgroundSource] as IEnumParameter<BackgroundSourceType>;
                BackgroundSourceType currentSel = UVbackgroundSourceParameter.Value;
                UVbackgroundSourceParameter.Value = value;

                this.SetUVBackGroundSources();

                this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyUVBackgroundSource));
            }
        }

        /// <summary>
        /// Allows the user to restrict the evaluation of a selected backgroundsource to a particular Min-Max time range
        /// </summary>
        public IRange DesignatedMinMaxTimeRange // 22-May-2010, Returns a IRange type if they are not RangeCollection - Single valued//
        {
            get
            {
                IRangeParameter designatedMinMaxTimeRangeParameter = this[PSetPeakSpectrumExtraction.KeyDesignatedMinMaxTimeRange] as IRangeParameter;
                return designatedMinMaxTimeRangeParameter.Value;
            }
            set
            {
                // Only min/max ranges are accepted; any other range type, or null, throws.
                if (value is MinMaxRange)
                {
                    IRangeParameter designatedMinMaxTimeRangeParameter = this[PSetPeakSpectrumExtraction.KeyDesignatedMinMaxTimeRange] as IRangeParameter;
                    designatedMinMaxTimeRangeParameter.Value = value;

                    this.FireParameterChangedEvent(new ParameterChangedEventArgs(KeyDesignatedMinMaxTimeRange));
                }
                else
                {
                    // The message comes from resources and tells the caller that only a min/max
                    // range may be used.
                    throw new SystemException(Resources.Min_Max_Range_Is_Allowed);
                }
            }
        }

        /// <summary>
        /// Type of data MS/MSMS/UV
        /// </summary>
        public Agilent.MassSpectrometry.DataAnalysis.PeakSpectrumDataType PeakSpectrumType
        {
            get
            {
                return this.m_detectorType;
            }
            set
            {
                this.m_detectorType = value;
                // A new detector type changes which background source applies, so both flag sets
                // are rebuilt at once.
                this.UpdateApplicableFags();
                this.UpdateReportableFlags();
            }
        }

        /// <summary>
        /// OnDeserializing is called when our object begins to deserialize, but
        /// before any fields have been set.  It is in this method that we should
        /// apply any defaults in the case of object being read from an earlier
        /// version.
        /// </summary>
        /// <param name="context">
        /// A <see cref="StreamingContext"/>  that provides the serialization context.
        /// </param>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext context)
        {
            // Streams saved before version 2 have no detector type field, so MS is set first and
            // kept when the field is missing.
            this.m_detectorType = PeakSpectrumDataType.MS;
        }  
        #endregion
    }
}
