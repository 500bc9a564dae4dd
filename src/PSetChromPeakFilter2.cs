using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// PSetChromPeakFilter2 references the subset of the peak filter parameters related to a chromatogram peak filter.
    /// It gives the caller access to the parameters currently in the parameter set.
    /// PSetChromPeakFilter2 provides members to help maintain the default values of the parameters.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A peak filter determines what peaks to add to a chromatogram interim sum result.
    /// The peak filter is applied after detection, peak detail calculation and peak 
    /// purity calculations are complete.
    /// </para>
    /// <para>PSetChromPeakFilter2 is used to configure the parameters for a chromatogram peak filter.</para>
    /// </remarks>
    [System.Serializable]
    public class PSetChromPeakFilter2 : ParameterSet, IPSetPeakFilter
    {
        /// <summary>
        /// Constructs a new PSetChromPeakFilter2.
        /// </summary>
        public PSetChromPeakFilter2()
        {
            String descriptionKey = String.Empty;
            String prefix = String.Format(CultureInfo.InvariantCulture, "PSetChromPeakFilter2", Array.Empty<object>());

            // Each parameter follows the same pattern: create it, store it, then fetch it back and
            // configure the fetched instance. The settings then land on whatever object the set
            // actually holds, whether or not SetParameter keeps the object it was given.
            EnumParameter<PeakFilterType> epPeakFilter = new EnumParameter<PeakFilterType>();
            SetParameter(KeyPeakFilter, epPeakFilter);
            epPeakFilter = this.GetParameter(KeyPeakFilter) as EnumParameter<PeakFilterType>;
            // Only the listed filter types can be assigned. Any other PeakFilterType value is
            // refused by the parameter rather than stored.
            epPeakFilter.RestrictValueToChoices = true;
            epPeakFilter.ValueChoices = new PeakFilterType[] { PeakFilterType.None, PeakFilterType.MaximumPeakCount, PeakFilterType.HeightAbsolute, PeakFilterType.HeightPercentBase, PeakFilterType.AreaAbsolute, PeakFilterType.AreaPercentTotal, PeakFilterType.WidthAtBase };
            // The default filter is area percent. m_LastPeakFilter is set to the same value below,
            // so toggling between filter kinds starts from this value.
            epPeakFilter.Value = PeakFilterType.AreaPercentTotal;
            epPeakFilter.DefaultValue = PeakFilterType.AreaPercentTotal;

            BoolParameter bpFilterOnHeight = new BoolParameter(false);
            SetParameter(KeyIsPeakFilterHeight, bpFilterOnHeight);
            bpFilterOnHeight = this.GetParameter(KeyIsPeakFilterHeight) as BoolParameter;
            bpFilterOnHeight.Value = false;
            bpFilterOnHeight.DefaultValue = false;
            // This flag only records which kind of filter the user chose. It is kept out of
            // reports here, and UpdateReportableFlags clears it again every time it runs.
            bpFilterOnHeight.IsReportable = false;
            m_LastPeakFilter = PeakFilterType.AreaPercentTotal;

            DoubleParameter dpPeakAreaAbsolute = new DoubleParameter(10000.0, 10000.0,
                DataValueType.ArbitraryInteger, DataUnit.None, DisplayPrecisionType.FormattedValue, 0);
            dpPeakAreaAbsolute.ConversionSupport = ConversionSupport.DataOnly;
            SetParameter(KeyPeakAreaAbsThreshold, dpPeakAreaAbsolute);
            dpPeakAreaAbsolute = this.GetParameter(KeyPeakAreaAbsThreshold) as DoubleParameter;
            descriptionKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, prefix, KeyPeakAreaAbsThreshold);
            dpPeakAreaAbsolute.DisplayName = BaseUtilities.GetResourceString(descriptionKey, true);
            // The lower bound 0 is included and there is no upper bound, so any non-negative area
            // is accepted.
            DoubleParameterLimit dplPeakAreaAbsolute = new DoubleParameterLimit(0, 0, LimitType.IncludedInRange, LimitType.NoMaximumValue);
            dpPeakAreaAbsolute.SetLimits(dplPeakAreaAbsolute);

            DoubleParameter dpPeakAreaPct = new DoubleParameter(1.0, 1.0,
                DataValueType.ArbitraryInteger, DataUnit.None, DisplayPrecisionType.FormattedValue, 3);
            dpPeakAreaPct.ConversionSupport = ConversionSupport.DataOnly;
            SetParameter(KeyPeakAreaPctThreshold, dpPeakAreaPct);
            dpPeakAreaPct = this.GetParameter(KeyPeakAreaPctThreshold) as DoubleParameter;
            descriptionKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, prefix, KeyPeakAreaPctThreshold);
            dpPeakAreaPct.DisplayName = BaseUtilities.GetResourceString(descriptionKey, true);
            // Percent of total area is limited to 0 through 100, with both ends allowed.
            DoubleParameterLimit dplPeakAreaPct = new DoubleParameterLimit(0, 100, LimitType.IncludedInRange, LimitType.IncludedInRange);
            dpPeakAreaPct.SetLimits(dplPeakAreaPct);

            DoubleParameter dpPeakHeightAbsolute = new DoubleParameter(10000.0, 10000.0,
                DataValueType.ArbitraryInteger, DataUnit.None, DisplayPrecisionType.FormattedValue, 0);
            dpPeakHeightAbsolute.ConversionSupport = ConversionSupport.DataOnly;
            SetParameter(KeyPeakHeightAbsThreshold, dpPeakHeightAbsolute);
            dpPeakHeightAbsolute = this.GetParameter(KeyPeakHeightAbsThreshold) as DoubleParameter;
            descriptionKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, prefix, KeyPeakHeightAbsThreshold);
            dpPeakHeightAbsolute.DisplayName = BaseUtilities.GetResourceString(descriptionKey, true);
            // As with area, any non-negative absolute height is accepted.
            DoubleParameterLimit dplPeakHeightAbsolute = new DoubleParameterLimit(0, 0, LimitType.IncludedInRange, LimitType.NoMaximumValue);
            dpPeakHeightAbsolute.SetLimits(dplPeakHeightAbsolute);

            DoubleParameter dpPeakHeightPct = new DoubleParameter(5.0, 5.0,
                DataValueType.ArbitraryInteger, DataUnit.None, DisplayPrecisionType.FormattedValue, 3);
            dpPeakHeightPct.ConversionSupport = ConversionSupport.DataOnly;
            SetParameter(KeyPeakHeightPctThreshold, dpPeakHeightPct);
            dpPeakHeightPct = this.GetParameter(KeyPeakHeightPctThreshold) as DoubleParameter;
            descriptionKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, prefix, KeyPeakHeightPctThreshold);
            dpPeakHeightPct.DisplayName = BaseUtilities.GetResourceString(descriptionKey, true);
            // Percent of base peak height is limited to 0 through 100, both ends included.
            DoubleParameterLimit dplPeakHeightPct = new DoubleParameterLimit(0, 100, LimitType.IncludedInRange, LimitType.IncludedInRange);
            dpPeakHeightPct.SetLimits(dplPeakHeightPct);

            LongParameter lpMaximumPeakCount = new LongParameter(100L, 100L,
                DataValueType.Integer, DataUnit.Unspecified, DisplayPrecisionType.FormattedValue, 0);
            lpMaximumPeakCount.ConversionSupport = ConversionSupport.DataOnly;
            SetParameter(KeyMaximumPeakCount, lpMaximumPeakCount);
            lpMaximumPeakCount = this.GetParameter(KeyMaximumPeakCount) as LongParameter;
            descriptionKey = String.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, prefix, KeyMaximumPeakCount);
            lpMaximumPeakCount.DisplayName = BaseUtilities.GetResourceString(descriptionKey, true);
            // The lower bound 0 is excluded, so the peak count must be at least 1. A count of 0
            // would otherwise report no peaks at all.
            LongParameterLimit lplMaximumPeakCount = new LongParameterLimit(0, 0, LimitType.ExcludedFromRange, LimitType.NoMaximumValue);
            lpMaximumPeakCount.SetLimits(lplMaximumPeakCount);

            DoubleParameter dpDisplayThreshold = new DoubleParameter(0.0, 0.0,
                DataValueType.ArbitraryInteger, DataUnit.None, DisplayPrecisionType.FormattedValue, 2);
            dpDisplayThreshold.ConversionSupport = ConversionSupport.DataOnly;
            SetParameter(KeyDisplayThreshold, dpDisplayThreshold);
            dpDisplayThreshold = this.GetParameter(KeyDisplayThreshold) as DoubleParameter;
            // The display threshold accepts any non-negative value. Its default of 0 lets every
            // signal through.
            DoubleParameterLimit dplDisplayThreshold = new DoubleParameterLimit(0, 0, LimitType.IncludedInRange, LimitType.NoMaximumValue);
            dpDisplayThreshold.SetLimits(dplDisplayThreshold);

            DoubleParameter dpSnrThreshold = new DoubleParameter(5.0, 5.0,
                DataValueType.Integer, DataUnit.Unspecified, DisplayPrecisionType.FormattedValue, 1);
            dpSnrThreshold.ConversionSupport = ConversionSupport.DataOnly;
            SetParameter(KeySnrThreshold, dpSnrThreshold);
            dpSnrThreshold = this.GetParameter(KeySnrThreshold) as DoubleParameter;
            // The signal-to-noise threshold accepts any non-negative value. It defaults to 5.
            DoubleParameterLimit dplSnrThreshold = new DoubleParameterLimit(0, 0, LimitType.IncludedInRange, LimitType.NoMaximumValue);
            dpSnrThreshold.SetLimits(dplSnrThreshold);

            LongParameter lpInterimSumObjectCount = new LongParameter(1, 1,
                DataValueType.Integer, DataUnit.Unspecified, DisplayPrecisionType.FormattedValue, 0);
            lpInterimSumObjectCount.ConversionSupport = ConversionSupport.DataOnly;
            SetParameter(KeyInterimSumObjectCount, lpInterimSumObjectCount);
            lpInterimSumObjectCount = this.GetParameter(KeyInterimSumObjectCount) as LongParameter;
            // The minimum here is 1 and is included, so each interim sum entry combines at least
            // one peak. The maximum argument of 0 is ignored because there is no maximum.
            LongParameterLimit lplInterimSumObjectCount = new LongParameterLimit(1, 0, LimitType.IncludedInRange, LimitType.NoMaximumValue);
            lpInterimSumObjectCount.SetLimits(lplInterimSumObjectCount);

            // This is a separate flag from KeyIsPeakFilterHeight. FilterTypeIsEnabled reads this
            // one to choose between area filters and height filters.
            BoolParameter filterOnHeight = new BoolParameter(false);
            SetParameter(KeyfilterOnHeight, filterOnHeight);
            filterOnHeight = this.GetParameter(KeyfilterOnHeight) as BoolParameter;
            filterOnHeight.Value = false;
            filterOnHeight.DefaultValue = false;

            // These two annotation flags are created through helpers because VGetParameter reuses
            // the same helpers to add them lazily when a loaded set lacks them.
            AddPerformFragmentAnnotation();
            AddPerformFAForNonFragments();

            // This must run last, after every key it touches exists, because it indexes each
            // parameter by key.
            UpdateReportableFlags();
        }

        /// <summary>
        /// Constructs a new PSetChromPeakFilter2 as a copy of an existing 
        /// PSetChromPeakFilter2.
        /// </summary>
        /// <param name="source">
        /// Source PSetChromPeakFilter2.
        /// </param>
        public PSetChromPeakFilter2(PSetChromPeakFilter2 source)
            : base(source)
        {
            // The base copy brings the parameters across, but reportable flags are recomputed from
            // this copy's PeakFilter so they always agree with it.
            UpdateReportableFlags();
        }


        /// <summary>
        /// Checks that two peak filters are not set.
        /// </summary>
        /// <param name="pkFilter1">Peak filter 1.</param>
        /// <param name="pkFilter2">Peak filter 2.</param>
        private bool CheckPeakFilterType(PeakFilterType pkFilter1, PeakFilterType pkFilter2)
        {
            // This returns false only when both flags are present in PeakFilter at the same time.
            // For example, HeightAbsolute | AreaAbsolute fails, while HeightAbsolute alone passes.
            if (((this.PeakFilter & pkFilter1) == pkFilter1) && ((this.PeakFilter & pkFilter2) == pkFilter2))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates an array containing the keys of all the contained parameters.
        /// This is done to make it easier to write generic tests that examine the
        /// PSetChromPeakFilter2.
        /// </summary>
        /// <returns>String array of parameter keys.</returns>
        private string[] MakeKeyArray()
        {
            string[] keyArray = new string[]{KeyPeakHeightAbsThreshold, KeyPeakHeightPctThreshold,
                                             KeyPeakAreaAbsThreshold, KeyPeakAreaPctThreshold,
                                             KeyMaximumPeakCount
                                            };
            return keyArray;
        }

        /// <summary>
        /// This adds the fragment formula annotation switch, off by default. It is called from both
        /// the constructor and VGetParameter.
        /// </summary>
        private void AddPerformFragmentAnnotation()
        {
            BoolParameter bpPerformFragAnnotation = new BoolParameter(false);
            SetParameter(KeyPerformFragmentAnnotation, bpPerformFragAnnotation);
            bpPerformFragAnnotation = GetParameter(KeyPerformFragmentAnnotation) as BoolParameter;
            bpPerformFragAnnotation.Value = false;
            bpPerformFragAnnotation.DefaultValue = false;
            bpPerformFragAnnotation.DisplayName = BaseUtilities.GetResourceString("AnnotateFragmentSpectrumPeaksWithFormulas", true);
        }

        /// <summary>
        /// This adds the non-fragment formula annotation switch, off by default. It is called from
        /// both the constructor and VGetParameter.
        /// </summary>
        private void AddPerformFAForNonFragments()
        {
            BoolParameter bpPerformFAForNonFragments = new BoolParameter(false);
            SetParameter(KeyPerformFormulaAnnotationForNonFrags, bpPerformFAForNonFragments);
            bpPerformFAForNonFragments = GetParameter(KeyPerformFormulaAnnotationForNonFrags) as BoolParameter;
            bpPerformFAForNonFragments.Value = false;
            bpPerformFAForNonFragments.DefaultValue = false;
            bpPerformFAForNonFragments.DisplayName = BaseUtilities.GetResourceString("AnnotateNonFragmentsWithFormulas", true);
        }

        /// <summary>
        /// This method makes a deep copy of the contents of a PSetChromPeakFilter2.
        /// </summary>
        /// <remarks>
        /// The copy this method makes does not copy complex parameters that are
        /// dependent on data in a data file.
        /// </remarks>       
        /// <returns>
        /// A clone of the current PSetChromPeakFilter2, as a new ParameterSet.
        /// </returns>
        protected override IParameter MakeClone()
        {
            // Copying goes through the copy constructor, so reportable flags are recomputed on the
            // clone.
            return new PSetChromPeakFilter2(this);
        }

        /// <summary>
        /// Validates this instance of PSetChromPeakFilter2.
        /// </summary>
        /// <returns>
        /// True if the parameter set is valid.  
        /// False if the parameter set is not valid.
        /// </returns>
        public override bool Validate()
        {
            // The lock keeps the checks, IsValid and the reportable flags consistent while other
            // threads copy into or validate the same set.
            lock(this)
            {
                // The base checks run first. The filter-combination checks run only if each
                // parameter is valid on its own.
                bool ok = base.Validate();

                if (ok)
                {
                    // These four checks forbid mixing any height filter with any area filter.
                    // Maximum peak count may be combined with either kind.
                    ok = CheckPeakFilterType(PeakFilterType.HeightAbsolute, PeakFilterType.AreaAbsolute);
                    if (ok)
                    {
                        ok = CheckPeakFilterType(PeakFilterType.HeightAbsolute, PeakFilterType.AreaPercentTotal);
                    }
                    if (ok)
                    {
                        ok = CheckPeakFilterType(PeakFilterType.HeightPercentBase, PeakFilterType.AreaAbsolute);
                    }
                    if (ok)
                    {
                        ok = CheckPeakFilterType(PeakFilterType.HeightPercentBase, PeakFilterType.AreaPercentTotal);
                    }
                }
                // IsValid is stored for both outcomes, so an earlier failure is cleared once the
                // combination becomes valid.
                this.IsValid = ok;

                // Build a custom message about which parameters is causing
                // the validation error.
                if (!ok)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(Resources.Exp_IncorrectPeakFilter);
                    // The error is attached to the PeakFilter parameter, because the combination
                    // of flags is at fault rather than any single threshold.
                    this[KeyPeakFilter].IsValid = false;
                    this[KeyPeakFilter].ValidationMessage = sb.ToString();
                }

                // This runs even when the set is invalid, so reportable flags always follow the
                // current PeakFilter.
                UpdateReportableFlags();
                return ok;
           }
        }

        /// <summary>
        /// Copies PSetChromPeakFilter2 properties from the source IParameterSet. It provides
        /// a way for a derived class to copy its specific properties after the
        /// base class has done its work.
        /// </summary>
        /// <param name="source"> Source IParameterSet whose contained parameters are being copied.</param>
        /// <param name="fireChangedEvent"> Flag indicates whether or not to fire the changed event.</param>
        protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
        {
            lock(this)
            {
                // Copying is allowed only from another PSetChromPeakFilter2. Any other
                // IParameterSet, including null, raises ArgumentException.
                PSetChromPeakFilter2 psCpeakFilter = source as PSetChromPeakFilter2;

                if (psCpeakFilter == null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(CultureInfo.CurrentUICulture, Resources.Exp_IncorrectType, this.GetType().ToString());
                    throw new System.ArgumentException(sb.ToString());
                }
                // These fields are not parameters, so the base copy would not carry them. They are
                // copied before the base copy runs.
                m_AllowHeightFilters = psCpeakFilter.AllowHeightFilters;
                m_AllowAreaFilters = psCpeakFilter.AllowAreaFilters;
                m_UsedForFragmentFormulaAnnotation = psCpeakFilter.m_UsedForFragmentFormulaAnnotation;
                // Store these here in case the user needs/wants to alternate between filtering on the two types of filter
                m_LastPeakFilter = psCpeakFilter.m_LastPeakFilter;

                base.VCopyFrom(source, fireChangedEvent);
            }
        }

        /// <summary>
        /// Writes out an XmlReader representation of all the contained parameters.
        /// </summary>
        /// <param name="writer"> An XmlWriter to hold the representation.</param>
        /// <remarks>
        /// This differs from the standard serialization scheme in that it serializes
        /// the contents of all parameters into a single data stream. Deserialization
        /// is handled by the ReadXml method call.
        ///   If additional parameters are added in future, they can be ignored when
        /// reading the earlier version of the serialized parameter set.
        /// </remarks>
        public override void WriteXml(XmlWriter writer)
        {
            // Save out the base info. Any subclass of this, should also override this
            // method, and call the base class, so that base class data is serialized.            
            base.WriteXml(writer);

            // Writing also records the current filter as the last one used, so a saved set and its
            // in-memory toggle state agree.
            m_LastPeakFilter = this.PeakFilter;
        }

        /// <summary>
        /// Reads in an XmlReader representation of all the contained parameters.
        /// </summary>
        /// <param name="reader">An XmlReader to read the representation from.</param>
        /// <remarks>
        /// This differs from the standard serialization scheme in that it sets
        /// the contents of all parameters from a single data stream. Serialization
        /// is handled by the WriteXml method call.
        ///   If additional parameters are added in future, the XmlReader parameters
        /// retain their default value in the instance when reading the earlier version of the
        /// serialized parameter set.
        /// </remarks>
        public override void ReadXml(XmlReader reader)
        {
            // Read in the base info. Any subclass of this, should also override this
            // method, and call the base class, so that base class data is deserialized.            
            base.ReadXml(reader);

            // The flag is read with the other subclass elements, or here if the reader stops on this
            // element after the base read. Data saved without it leaves the current value unchanged.
            if (reader.LocalName.Equals(XML_KEY_USED_FOR_FFA))
            {
                this.m_UsedForFragmentFormulaAnnotation = System.Xml.XmlConvert.ToBoolean(reader.ReadString());
            }

            // After loading, the last filter is taken from the loaded PeakFilter value, not from
            // any earlier toggling.
            m_LastPeakFilter = this.PeakFilter;
        }

        /// <summary>
        /// Writes out the xml of the current entity, but without the &lt;ParamSetTypeName&gt; element.
        /// </summary>
        /// <param name="writer"> Writer to use when writing Xml elements.</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            base.WriteSubClassXml(writer);

            // These flags are fields rather than parameters, so the base class does not write
            // them. They are written as their own elements, inside the parameter set's element.
            writer.WriteElementString(XML_KEY_HEIGHT_FILTER, System.Xml.XmlConvert.ToString(m_AllowHeightFilters));
            writer.WriteElementString(XML_KEY_AREA_FILTER, System.Xml.XmlConvert.ToString(m_AllowAreaFilters));
            writer.WriteElementString(XML_KEY_USED_FOR_FFA, System.Xml.XmlConvert.ToString(this.m_UsedForFragmentFormulaAnnotation));
        }

        /// <summary>
        /// Reads Xml data into the parameter, but with no ParamSetTypeName attribute.
        /// </summary>
        /// <param name="reader"> Reader to use when reading Xml elements.</param>
        protected override void ReadSubClassXml(XmlReader reader)
        {
            base.ReadSubClassXml(reader);

            // Only the element the reader is currently on is looked at. An unknown element, or a
            // missing one, leaves the flags as they were.
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        case XML_KEY_HEIGHT_FILTER:
                            m_AllowHeightFilters = XmlConvert.ToBoolean(reader.ReadString());
                            break;
                        case XML_KEY_AREA_FILTER:
                            m_AllowAreaFilters = XmlConvert.ToBoolean(reader.ReadString());
                            break;
                        case XML_KEY_USED_FOR_FFA:
                            m_UsedForFragmentFormulaAnnotation = XmlConvert.ToBoolean(reader.ReadString());
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Sets the Reportable status for the individual values based upon the PeakFilterType.
        /// </summary>
        private void UpdateReportableFlags()
        {
            // These parameters are never reported, whatever the filter is.
            this[KeyPeakFilter].IsReportable = false;
            this[KeyDisplayThreshold].IsReportable = false;
            this[KeyInterimSumObjectCount].IsReportable = false;
            this[KeySnrThreshold].IsReportable = false;
            this[KeyIsPeakFilterHeight].IsReportable = false;

            // Some of the parameters are used based upon the PeakFilterType
            PeakFilterType currentFilter = PeakFilter;
            // Each threshold is reported only while its flag is part of PeakFilter. For example,
            // AreaPercentTotal | MaximumPeakCount reports the area percent value and the peak
            // count, but neither height threshold.
            this[KeyPeakAreaAbsThreshold].IsReportable = ((currentFilter & PeakFilterType.AreaAbsolute) > 0);
            this[KeyPeakAreaPctThreshold].IsReportable = ((currentFilter & PeakFilterType.AreaPercentTotal) > 0);
            this[KeyPeakHeightAbsThreshold].IsReportable = ((currentFilter & PeakFilterType.HeightAbsolute) > 0);
            this[KeyPeakHeightPctThreshold].IsReportable = ((currentFilter & PeakFilterType.HeightPercentBase) > 0);
            this[KeyMaximumPeakCount].IsReportable = ((currentFilter & PeakFilterType.MaximumPeakCount) > 0);
        }

        /// <summary>
        /// Sets all the values to their defaults.
        /// </summary>
        public override void SetToDefault()
        {
            // The base reset restores parameter values only. The two allow flags are fields, so
            // they are set back to true here. UsedForFragmentFormulaAnnotation is left as it is.
            base.SetToDefault();

            AllowHeightFilters = true;
            AllowAreaFilters = true;
        }

        /// <summary>
        /// Get a paramater based on key name.
        /// </summary>
        /// <returns>
        /// Returned parameter.
        /// </returns>
        /// <param name="key">
        /// Key name of the NamedParameter.
        /// </param>
        protected override IParameter VGetParameter(string key)
        {
            // Sets stored without these keys get them added, with a value of false, on first
            // lookup. The getters below therefore never find the key missing.
            if (key == KeyfilterOnHeight)
            {
                if (!this.ContainsKey(key))
                {
                    BoolParameter filterOnHeight = new BoolParameter(false);
                    SetParameter(KeyfilterOnHeight, filterOnHeight);
                    filterOnHeight = GetParameter(KeyfilterOnHeight) as BoolParameter;
                    filterOnHeight.Value = false;
                    filterOnHeight.DefaultValue = false;
                }
            }
            else if (key == KeyPerformFragmentAnnotation)
            {
                if (!this.ContainsKey(key))
                {
                    AddPerformFragmentAnnotation();
                }
            }
            else if (key == KeyPerformFormulaAnnotationForNonFrags)
            {
                if (!this.ContainsKey(key))
                {
                    AddPerformFAForNonFragments();
                }
            }

            return base.VGetParameter(key);
        }
        #region IPSetPeakFilter Members

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>Cloned set.</returns>
        public new IPSetPeakFilter Clone()
        {
            // This returns the typed interface for callers of IPSetPeakFilter. The copy still goes
            // through the copy constructor.
            return this.MakeClone() as IPSetPeakFilter;
        }

        /// <summary>
        /// Determines if the specified parameter matches the current instance.
        /// </summary>
        /// <returns>True if parameters and values are identical</returns>
        /// <param name="other">Peak filter set to compare.</param>
        public bool Equals(IPSetPeakFilter other)
        {
            // Equality is decided entirely by the base parameter comparison. Fields such as the
            // allow flags and m_LastPeakFilter take no part in it.
            return base.Equals(other);
        }

        /// <summary>
        /// Gets or sets the peak filter type for this parameter set.
        /// </summary>
        /// <remarks>
        /// The peak filter type determines the type of filter applied to the peaks within
        /// the algorithm(s) which consume this parameter set.  For a more complete
        /// discussion of filtering see the description of this class.
        /// </remarks>
        public PeakFilterType PeakFilter
        {
            get
            {
                // PeakFilter is a flags value. The checks elsewhere test individual bits with &,
                // so one value can hold several filter types.
                IEnumParameter<PeakFilterType> parameter = this[PSetChromPeakFilter2.KeyPeakFilter] as IEnumParameter<PeakFilterType>;
                return parameter.Value;
            }

            set
            {
                IEnumParameter<PeakFilterType> parameter = this[PSetChromPeakFilter2.KeyPeakFilter] as IEnumParameter<PeakFilterType>;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of peaks to report in an integrated result.
        /// </summary>
        /// <remarks>
        /// The algorithms which consume this parameter set need access to this value to
        /// ensure that no more than the specified number of peaks are reported in any given
        /// integrated result.
        /// </remarks>
        public long MaximumPeakCount
        {
            get
            {
                ILongParameter parameter = this[PSetChromPeakFilter2.KeyMaximumPeakCount] as ILongParameter;
                return parameter.Value;
            }
            set
            {
                ILongParameter parameter = this[PSetChromPeakFilter2.KeyMaximumPeakCount] as ILongParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value for the display threshold.
        /// </summary>
        public double DisplayThreshold
        {
            get
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeyDisplayThreshold] as IDoubleParameter;
                return parameter.Value;
            }
            set
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeyDisplayThreshold] as IDoubleParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the value for the signal to noise threshold.
        /// </summary>
        public double SignalToNoiseThreshold
        {
            get
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeySnrThreshold] as IDoubleParameter;
                return parameter.Value;
            }
            set
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeySnrThreshold] as IDoubleParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the absolute height threshold.
        /// </summary>
        public double PeakHeightAbsThreshold
        {
            get
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeyPeakHeightAbsThreshold] as IDoubleParameter;
                return parameter.Value;
            }
            set
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeyPeakHeightAbsThreshold] as IDoubleParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the percent height threshold.
        /// </summary>
        public double PeakHeightPctThreshold
        {
            get
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeyPeakHeightPctThreshold] as IDoubleParameter;
                return parameter.Value;
            }
            set
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeyPeakHeightPctThreshold] as IDoubleParameter;
                parameter.Value = value;
            }

        }

        /// <summary>
        /// Gets or sets the absolute area threshold.
        /// </summary>
        public double PeakAreaAbsThreshold
        {
            get
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeyPeakAreaAbsThreshold] as IDoubleParameter;
                return parameter.Value;
            }
            set
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeyPeakAreaAbsThreshold] as IDoubleParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the percent area threshold.
        /// </summary>
        public double PeakAreaPctThreshold
        {
            get
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeyPeakAreaPctThreshold] as IDoubleParameter;
                return parameter.Value;
            }
            set
            {
                IDoubleParameter parameter = this[PSetChromPeakFilter2.KeyPeakAreaPctThreshold] as IDoubleParameter;
                parameter.Value = value;
            }

        }

        /// <summary>
        /// Gets or sets the number of peaks to sum together for each entry in the interim summation list.
        /// </summary>
        public long InterimSumObjectCount
        {
            get
            {
                ILongParameter parameter = this[KeyInterimSumObjectCount] as ILongParameter;
                return parameter.Value;
            }
            set
            {
                ILongParameter parameter = this[KeyInterimSumObjectCount] as ILongParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the FilterOnHeight flag.
        /// </summary>
        public bool FilterOnHeight
        {
            get
            {
                IBoolParameter parameter = this[KeyfilterOnHeight] as BoolParameter;
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = this[KeyfilterOnHeight] as IBoolParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Checks whether the filter is valid for all contained parameters.
        /// This is a more readable approach, rather than testing a mask.
        /// </summary>
        /// <param name="filterType">Filter type.</param>
        public bool FilterTypeIsEnabled(PeakFilterType filterType)
        {
            // Area filters count as enabled only when FilterOnHeight is false, and height filters
            // only when it is true. For example, with PeakFilter = AreaAbsolute and FilterOnHeight
            // = true, asking about AreaAbsolute returns false.
            if ( ((this.PeakFilter & filterType) == PeakFilterType.AreaAbsolute) 
                     ||
                 ((this.PeakFilter & filterType) == PeakFilterType.AreaPercentTotal)
                )
            {
                if (this.FilterOnHeight == true)
                {
                    return false;
                }
                return true;
            }
            else if ( ((this.PeakFilter & filterType) == PeakFilterType.HeightAbsolute) 
                          || 
                      ((this.PeakFilter & filterType) == PeakFilterType.HeightPercentBase)
                     )
            {
                if (this.FilterOnHeight == true)
                {
                    return true;
                }
                return false;
            }

            // Otherwise ..
            if ((this.PeakFilter & filterType) == filterType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This reads and writes the fragment annotation switch. VGetParameter creates the
        /// parameter if it is missing.
        /// </summary>
        public bool PerformFragmentAnnotation
        {
            get
            {
                IBoolParameter parameter = this[KeyPerformFragmentAnnotation] as BoolParameter;
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = this[KeyPerformFragmentAnnotation] as IBoolParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// This reads and writes the annotation switch for non-fragments. VGetParameter creates the
        /// parameter if it is missing.
        /// </summary>
        public bool PerformFormulaAnnotationForNonFragments
        {
            get
            {
                IBoolParameter parameter = this[KeyPerformFormulaAnnotationForNonFrags] as BoolParameter;
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = this[KeyPerformFormulaAnnotationForNonFrags] as IBoolParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// If true, the height filters (if initialized) will be included when the 
        /// Clone() function is called.
        /// </summary>        
        public bool AllowHeightFilters
        {
            get
            {
                return m_AllowHeightFilters;
            }

            set
            {
                m_AllowHeightFilters = value;
            }
        }

        /// <summary>
        /// If true, the area filters (if initialized) will be included when the 
        /// Clone() function is called.
        /// </summary>      
        public bool AllowAreaFilters
        {
            get
            {
                return m_AllowAreaFilters;
            }

            set
            {
                m_AllowAreaFilters = value;
            }
        }

        /// <summary>
        /// When enabled, half the total peaks found in an integration 
        /// are flagged as fragment peaks, and eligible for fragment 
        /// formula annotation.  By default this flag is set to false.
        /// </summary>
        public bool UsedForFragmentFormulaAnnotation
        {
            get
            {
                return this.m_UsedForFragmentFormulaAnnotation;
            }

            set
            {
                this.m_UsedForFragmentFormulaAnnotation = value;
            }
        }

        /// <summary>
        /// This parameter may be missing in sets loaded from older data. The getter adds it, with a
        /// value of false and not reportable, before reading it.
        /// </summary>
        public bool PeakFilterHeight
        {
            get
            {
                if (!this.ContainsKey(KeyIsPeakFilterHeight))
                {
                    BoolParameter filterOnHeight = new BoolParameter(false);
                    SetParameter(KeyIsPeakFilterHeight, filterOnHeight);
                    filterOnHeight = GetParameter(KeyIsPeakFilterHeight) as BoolParameter;
                    filterOnHeight.Value = false;
                    filterOnHeight.DefaultValue = false;
                    filterOnHeight.IsReportable = false;
                }
                IBoolParameter parameter = this[KeyIsPeakFilterHeight] as IBoolParameter;
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = this[KeyIsPeakFilterHeight] as IBoolParameter;
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Necessary in order to preserve the same PeakFilter value in between toggling the 
        /// IsPeakFilterHeight parameter.
        /// </summary>
        public PeakFilterType LastPeakFilter
        {
            get
            {
                return m_LastPeakFilter;
            }
            set
            {
                m_LastPeakFilter = value;
            }
        }
        #endregion

        #region Constants

        /// <summary>
        /// This matches the highest VersionAdded used on the optional fields below.
        /// </summary>
        private readonly int m_version = 3;

        /// <summary>
        /// Flags whether or not this property should be exported to file.
        /// </summary>
        [OptionalField(VersionAdded = 3)]
        private bool m_UsedForFragmentFormulaAnnotation;

        private const bool DEFAULT_ALLOW_HEIGHT_FILTERS = true;
        private const bool DEFAULT_ALLOW_AREA_FILTERS = true;
        private const bool DEFAULT_USED_FOR_FRAGMENT_FORMULA_ANNOTATION = false;

        // XML keys
        private const String XML_KEY_HEIGHT_FILTER = "AllowHeightFilters";
        private const String XML_KEY_AREA_FILTER = "AllowAreaFilters";
        private const String XML_KEY_USED_FOR_FFA = "UsedForFragmentFormulaAnnotation";

        /// <summary>
        /// Reset default values if m_UsedForFragmentFormulaAnnotation is not found during deserialisation.
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing]
        private void OnDeserialising(StreamingContext context)
        {            
            // Field initializers do not run when the object is built by serialization. Setting the
            // defaults before the data is read means that optional fields missing from older
            // streams keep these values instead of false.
            this.m_AllowHeightFilters = DEFAULT_ALLOW_HEIGHT_FILTERS;
            this.m_AllowAreaFilters = DEFAULT_ALLOW_AREA_FILTERS;   
            this.m_UsedForFragmentFormulaAnnotation = DEFAULT_USED_FOR_FRAGMENT_FORMULA_ANNOTATION;
        }

        /// <summary>
        /// Version 2 streams and later carry these flags. Older streams get the defaults from
        /// OnDeserialising.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private bool m_AllowHeightFilters = DEFAULT_ALLOW_HEIGHT_FILTERS;
        [OptionalField(VersionAdded = 2)]
        private bool m_AllowAreaFilters = DEFAULT_ALLOW_AREA_FILTERS;

        /// <summary>
        /// This is not a parameter, so it is neither compared nor saved as one. The constructor,
        /// copying and XML reads or writes keep it in step with PeakFilter.
        /// </summary>
        private PeakFilterType m_LastPeakFilter;

        /// <summary>
        /// Enumerates the key value for how peak intensities are collapsed for points
        /// within the base retention window.
        /// </summary>
        /// <remarks>
        /// This is the key for the parameter named "PeakFilter".  It specifies the
        /// method by which the intensity values of multiple points within a bin are
        /// collapsed into a single intensity value to be output within the data at the
        /// interim description level. For information about the allowed values of this
        /// key see the documentation for the PeakFilterType class.
        /// </remarks>
        public static readonly string KeyPeakFilter = "PeakFilter";

        /// <summary>
        /// Enumerates the key value for the maximum number of peaks to include in the
        /// interim summary result.
        /// </summary>
        /// <remarks>
        /// This is the key for the parameter named "MaximumPeakCount".  It controls 
        /// how many of the maximum peaks are reported in an interim result.  This value
        /// is enforced at the essential integration output level and the peak finder
        /// level.  It may be used as an output constraint for the collapsed interim 
        /// description data.
        /// </remarks>
        public static readonly string KeyMaximumPeakCount = "MaximumPeakCount";

        /// <summary>
        /// Enumerates the key value for the display threshold included in the
        /// interim summary result.
        /// </summary>
        /// <remarks>
        /// This is the key for the parameter named "DisplayThreshold".  It controls 
        /// controls a point at which the display does not consider signals as
        /// a peak, if their maximum intensity value is below this threshold.  This 
        /// is different than a signal to noise (S/N) threshold in that no local baseline 
        /// is applied to the signal when determining whether to output it or not.
        /// </remarks>
        public static readonly string KeyDisplayThreshold = "DisplayThreshold";

        /// <summary>
        /// Enumerates the key value for the signal to noise threshold.
        /// </summary>
        /// <remarks>
        /// This is the key for the parameter named "SNRThreshold".  It controls 
        /// what S/N threshold is used for filtering the peaks.
        /// </remarks>
        public static readonly string KeySnrThreshold = "SNRThreshold";

        /// <summary>
        /// Enumerates the key value for the absolute height threshold.
        /// </summary>
        /// <remarks>
        /// This is the key for the height filter parameter named 
        /// "PeakHeightAbsThreshold".  It controls what absolute height 
        /// threshold is used for filtering the peaks.
        /// </remarks>
        public static readonly string KeyPeakHeightAbsThreshold = "PeakHeightAbsThreshold";

        /// <summary>
        /// Enumerates the key value for the percent height threshold.
        /// </summary>
        /// <remarks>
        /// This is the key for the height filter parameter named 
        /// "PeakHeightPctThreshold".  It controls what percent height 
        /// threshold is used for filtering the peaks.  
        /// </remarks>
        public static readonly string KeyPeakHeightPctThreshold = "PeakHeightPctThreshold";

        /// <summary>
        /// Enumerates the key value for the absolute area threshold.
        /// </summary>
        /// <remarks>
        /// This is the key for the area filter parameter named 
        /// "PeakAreaAbsThreshold".  It controls what absolute area 
        /// threshold is used for filtering the peaks.
        /// </remarks>
        public static readonly string KeyPeakAreaAbsThreshold = "PeakAreaAbsThreshold";

        /// <summary>
        /// Enumerates the key value for the percent area threshold.
        /// </summary>
        /// <remarks>
        /// This is the key for the height area parameter named 
        /// "PeakAreaPctUnits".  It controls what percent area 
        /// threshold is used for filtering the peaks.  
        /// </remarks>
        public static readonly string KeyPeakAreaPctThreshold = "PeakAreaPctUnits";

        /// <summary>
        /// Enumerates the key value for the number of peaks to sum together for each entry 
        /// in the data array when the retention time bin size is large.
        /// </summary>
        /// <remarks>
        /// This is the key for the parameter named "InterimSumObjectCount".
        /// </remarks>
        public static readonly string KeyInterimSumObjectCount = "InterimSumObjectCount";

        /// <summary>
        /// Enumerates the key value for the parameter used to signify which parameter is being used to filter peaks.
        /// </summary>
        /// <remarks>
        /// This is the key for the parameter named "IsPeakFilterHeight".
        /// </remarks>
        public static readonly string KeyIsPeakFilterHeight = "IsPeakFilterHeight";

        /// <summary>
        /// Enumerates the key value for "NonSpecific Analysis FilterOnHeight" parameter.
        /// </summary>
        /// <remarks>
        /// This is the key for the parameter named "FilterOnHeight".
        /// </remarks>
        public static readonly string KeyfilterOnHeight = "FilterOnHeight";

        /// <summary>
        /// Enumerates the key value for "Perform Formula Annotation for larger Fragments".
        /// </summary>
        public static readonly string KeyPerformFragmentAnnotation = "PerformFragmentAnnotation";

        /// <summary>
        /// Enumerates the key value for "Perform Formula Annotation for non-Fragments".
        /// </summary>
        public static readonly string KeyPerformFormulaAnnotationForNonFrags = "PerformFormulaAnnotationForNonFragments";

        #endregion
    }
}
