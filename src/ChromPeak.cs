/*
 * Holds a chromatographic peak's values as ResultAttribute entries in the
 * ResultAttributeValueDictionary inherited from PeakBase. A static AttributeDefinitions table
 * tells that dictionary each attribute's type and DataValueType; it is built once in the static
 * constructor from the PeakBase definitions plus peak-specific entries. Typed IChromPeak
 * properties read and write the dictionary, while fields kept outside it (start/end flags,
 * baseline polynomial coefficients and a width in minutes) drive computed attributes such as the
 * baseline type string and the baseline heights. Unit conversion runs most attributes through the
 * dictionary, but it rebuilds Width from the stored minutes value and rescales the baseline
 * coefficients to the new X axis. Copying, cloning, MakeLwPeak and serialization each carry those
 * extra fields alongside the base state, and deserialization requires the stored version to equal
 * the current one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
    {
    /// <summary>
    /// A peak representing a feature on a chromatogram.
    /// </summary>
    [Serializable]
    public class ChromPeak : PeakBase, IChromPeak, ISerializable
        {
        #region Static fields
        /// <summary>
        /// Attribute value types that count as chromatographic X values for unit changes: AcqTime
        /// and ChromatographicPeakTime, set in the static constructor. VGetUnitChangeTypes hands
        /// back this same array to every instance.
        /// </summary>
        private static readonly DataValueType[] m_s_unitChangeTypes;
        /// <summary>
        /// One definitions table shared by every ChromPeak instance; InitializeInstance points each
        /// peak's value dictionary at it, so any change made here is seen by all peaks.
        /// </summary>
        private static AttributeDefinitions m_s_attrDefs;
        #endregion

        #region Static properties
        /// <summary>
        /// Gets the AttributeDefinitions for the ChromPeak class.
        /// </summary>
        public static AttributeDefinitions ChromPeakAttributeDefinitions
            {
            // Returns the same object as PeakAttributeDefs, typed as the concrete class.
            get { return m_s_attrDefs; }
            }


        // make sure interface member name here is different from static property name above
        // or there will be collision for static member name. 
        public static IResultAttributeDefinitions PeakAttributeDefs
            {
            // Returns the same shared table as ChromPeakAttributeDefinitions, typed as the
            // interface.
            get { return m_s_attrDefs; }
            }
        #endregion

        #region Static methods
        // Map from ChromPeak ResultAttribute to AttributeDefinition values.
        private static void CreateAttributeDefinitions()
            {
            // Create the attribute definitions using the base class attributes.
            m_s_attrDefs = new AttributeDefinitions("ChromPeak");

            // Copy the definitions for base class.
            AttributeDefinitions baseAttDefs = PeakBaseAttributeDefinitions;
            // Each PeakBase definition is re-added with String.Empty as its second argument,
            // keeping its type, value type and flags, so the ChromPeak table starts as a superset
            // of the base table before the peak-specific entries below are added.
            foreach (var kvp in baseAttDefs.Dictionary)
                {
                ResultAttributeInfo info = kvp.Value;
                m_s_attrDefs.Add(kvp.Key, String.Empty, info.Type, info.DataValueType, info.SuitableForObjectLabel, info.IsAKey, info.SuitableForTable, info.IsComputed);
                }


            // CenterX is declared with DataValueType.AcqTime, so it is rewritten by unit
            // conversion and shifted by AdjustPeakDelay along with StartX and EndX.
            m_s_attrDefs.Add(ResultAttribute.CenterX, typeof(Double), DataValueType.AcqTime, true, false);
            m_s_attrDefs.Add(ResultAttribute.Area, typeof(Double), DataValueType.AreaCounts, true, false);
            m_s_attrDefs.Add(ResultAttribute.AreaPercent, typeof(Double), DataValueType.Percent, true, false);
            m_s_attrDefs.Add(ResultAttribute.AreaSumPercent, typeof(Double), DataValueType.Percent, true, false);
            m_s_attrDefs.Add(ResultAttribute.BaselineType, typeof(String), DataValueType.Unspecified, false, false);
            // BaselineType, EndBaseline and StartBaseline are marked IsComputed right after being
            // added. They are exactly the three attributes handled by VCalculatedAttributeValues
            // and VCalculatedAttributeHasValue, which derive them from the start/end flags and the
            // baseline coefficients.
            m_s_attrDefs.Dictionary[ResultAttribute.BaselineType].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.BasePeakMz, typeof(Double), DataValueType.MzPos, true, false);
            m_s_attrDefs.Add(ResultAttribute.CapacityFactor, typeof(Double), DataValueType.Unspecified, false, false);
            m_s_attrDefs.Add(ResultAttribute.CompoundName, typeof(String), DataValueType.Unspecified, true, false);
            m_s_attrDefs.Add(ResultAttribute.CompoundNumber, typeof(Int32), DataValueType.Unspecified, true, true);
            m_s_attrDefs.Add(ResultAttribute.EndBaseline, typeof(Double), DataValueType.Abundance, false, false);
            m_s_attrDefs.Dictionary[ResultAttribute.EndBaseline].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.EndX, typeof(Double), DataValueType.AcqTime, false, false);
            m_s_attrDefs.Add(ResultAttribute.EndY, typeof(Double), DataValueType.Abundance, false, false);
            m_s_attrDefs.Add(ResultAttribute.Flags, typeof(PeakFlags), DataValueType.Unspecified, false, false);
            m_s_attrDefs.Add(ResultAttribute.Plates, typeof(Double), DataValueType.Unspecified, false, false);
            m_s_attrDefs.Add(ResultAttribute.PlatesPerMeter, typeof(Double), DataValueType.Unspecified, false, false);
            m_s_attrDefs.Add(ResultAttribute.Resolution, typeof(Double), DataValueType.Unspecified, false, false);
            m_s_attrDefs.Add(ResultAttribute.SaturationWarning, typeof(Boolean), DataValueType.Unspecified, false, false);
            m_s_attrDefs.Add(ResultAttribute.SignalToNoise, typeof(Double), DataValueType.Decibel, true, false);
            m_s_attrDefs.Add(ResultAttribute.StartBaseline, typeof(Double), DataValueType.Abundance, false, false);
            m_s_attrDefs.Dictionary[ResultAttribute.StartBaseline].IsComputed = true;
            m_s_attrDefs.Add(ResultAttribute.StartX, typeof(Double), DataValueType.AcqTime, false, false);
            m_s_attrDefs.Add(ResultAttribute.StartY, typeof(Double), DataValueType.Abundance, false, false);
            m_s_attrDefs.Add(ResultAttribute.Symmetry, typeof(Double), DataValueType.Ratio, false, false);
            m_s_attrDefs.Add(ResultAttribute.TailingFactor, typeof(Double), DataValueType.Unspecified, false, false);
            // Width and FullWidthAtHalfMaximum are AcqTime-typed like the time points, but both
            // VConvertPeakUnits and AdjustPeakDelay exclude them by name, because a width is a
            // span rather than a position on the time axis.
            m_s_attrDefs.Add(ResultAttribute.Width, typeof(Double), DataValueType.AcqTime, true, false);
            m_s_attrDefs.Add(ResultAttribute.FullWidthAtHalfMaximum, typeof(Double), DataValueType.AcqTime, true, false);
            m_s_attrDefs.Add(ResultAttribute.Notes, typeof(String), DataValueType.Unspecified, false, false, true);
			// RetentionIndex is defined only when AppFeatureConfig.IsBioconfirm() returns false.
			// Its DataValueType.IndexValue gets DataUnit.Index as its default unit in
			// VInitializeUnitDictionary.
			bool isBC = AppFeatureConfig.IsBioconfirm();
			if (isBC == false)
				{ 
				m_s_attrDefs.Add(ResultAttribute.RetentionIndex, typeof(Double), DataValueType.IndexValue, true, false);
				}

            }


        #endregion

        #region Static ctor
        /// <summary>
        /// Runs once, before the first instance or static member is used. It fills the unit change
        /// types and the shared definitions, so ChromPeakAttributeDefinitions is already built when
        /// any instance constructor reaches InitializeInstance.
        /// </summary>
        static ChromPeak()
            {
            m_s_unitChangeTypes = new DataValueType[] {DataValueType.AcqTime, DataValueType.ChromatographicPeakTime};
            CreateAttributeDefinitions();
            }
        #endregion

        #region Instance ctors
        /// <summary>
        /// Initializes a new instance of the <c>ChromPeak</c> class
        /// using default values.
        /// </summary>
        public ChromPeak()
            {
            // A null list means only the default units from VInitializeUnitDictionary are used.
            InitializeInstance(null);
            }

        /// <summary>
        /// Initializes a new instance of the <c>ChromPeak</c> class
        /// using the specified parameter to identify the UnitDictionary.
        /// </summary>
        /// <param name="upList">A IList of IUnitsAndPrecision instances that 
        /// defines the UnitsDictionary for the new <c>ChromPeak</c> instance.</param>
        public ChromPeak(List<IUnitsAndPrecision> upList)
            {
            InitializeInstance(upList);
            }

        /// <summary>
        /// The order matters. The value dictionary is first given the shared definitions, then the
        /// virtual VInitializeUnitDictionary adds default units, and only then are caller-supplied
        /// units applied on top. For example, an entry of AcqTime with Seconds replaces the Minutes
        /// default. The deserialization path also calls this, passing null.
        /// </summary>
        private void InitializeInstance(List<IUnitsAndPrecision> upList)
            {
            // AttributeDefs for ChromPeak are defined.
            ResultAttributeValueDictionary.AttrDefDictionary = ChromPeakAttributeDefinitions;

            // Now set units for ResultAttributes.
            VInitializeUnitDictionary();

            // If user supplied units, use that info.
            if (upList != null)
                {
                // Only the DataValueType and DataUnit of each supplied entry are read here.
                IUnitDictionary unitDict = this.UnitsDictionary;
                foreach (IUnitsAndPrecision uap in upList)
                    {
                    // These are already in the dictionary, so use UpdateDictionaryUnits instead of AddToDictionary.
                    UnitDictionary.UpdateDictionaryUnits(unitDict, uap.DataValueType, uap.DataUnit, true);
                    }
                }
            }

        /// <summary>
        /// Adds the default units of the ChromPeak attributes to the unit dictionary.
        /// </summary>
        protected override void VInitializeUnitDictionary()
            {
            // The base defaults go in first, and then the chromatographic defaults are added.
            // AcqTime in Minutes matches the units of m_widthInMinutes, so WidthInNewUnits returns
            // the stored width unchanged for a minutes axis.
            base.VInitializeUnitDictionary();
            IUnitDictionary unitDict = UnitsDictionary;
            UnitDictionary.AddToDictionary(unitDict, DataValueType.AcqTime, DataUnit.Minutes, true);
            UnitDictionary.AddToDictionary(unitDict, DataValueType.AreaCounts, DataUnit.Counts, true);
            UnitDictionary.AddToDictionary(unitDict, DataValueType.Percent, DataUnit.Counts, true);
            UnitDictionary.AddToDictionary(unitDict, DataValueType.MzPos, DataUnit.Thomsons, true);
            UnitDictionary.AddToDictionary(unitDict, DataValueType.Abundance, DataUnit.Counts, true);
            // IndexValue is the value type of RetentionIndex.
            UnitDictionary.AddToDictionary(unitDict, DataValueType.IndexValue, DataUnit.Index, true);
            }

        /// <summary>
        /// Initializes a new peak as a copy of the specified peak.
        /// </summary>
        /// <param name="source">Source peak to clone.</param>
        /// <exception cref="ArgumentNullException">Source is null.</exception>
        public ChromPeak(ChromPeak source)
            : base(source)
            {
            }

        #endregion

        #region IChromPeak Members

        /// <summary>
        /// Builds a lightweight LwChromPeak. Every read is guarded by HasValue because the typed
        /// getters unbox the stored object and have no way to report a missing value; attributes
        /// this peak lacks therefore stay unset on the copy.
        /// </summary>
        public ILwChromPeak MakeLwPeak()
            {
            ILwChromPeak cp = new LwChromPeak();
            var attrs = this as IResultAttributes;
            var pk = this as IChromPeak;
            if (attrs.HasValue(ResultAttribute.MaximumY))
                cp.ApexY = pk.MaxY;
            if (attrs.HasValue(ResultAttribute.Area))
                cp.Area = pk.Area;
            var baseEndFlag = this.EndFlags;
            // Only flag values numerically below 100 are cast to LwPeakEndFlags; any other value
            // leaves BaseEndFlag at its default on the new peak.
            if ((int)baseEndFlag < 100)
                cp.BaseEndFlag = (LwPeakEndFlags)baseEndFlag;
            if (attrs.HasValue(ResultAttribute.EndX))
                {
                cp.EndX = pk.EndX;
                // The baseline height comes from the polynomial rather than a stored attribute.
                // For example, coefficients {10, 2} with StartX 1.0 and EndX 1.5 give an offset of
                // 0.5, so BaseEndY = 10 + 0.5 × 2 = 11.
                cp.BaseEndY = pk.BaselineYAtX(cp.EndX);
                }
            var baseStartFlags = this.StartFlags;
            if ((int)baseStartFlags < 100)
                cp.BaseStartFlag = (LwPeakEndFlags)baseStartFlags;
            if (attrs.HasValue(ResultAttribute.StartX))
                {
                cp.StartX = pk.StartX;
                cp.BaseStartY = pk.BaselineYAtX(cp.StartX);
                }
            if (attrs.HasValue(ResultAttribute.CenterX))
                cp.CenterX = pk.CenterX;
            if (attrs.HasValue(ResultAttribute.EndIndex))
                cp.EndIndex = pk.EndIndex;
            // EndY, like StartY below, is narrowed from double to float on the lightweight peak.
            if (attrs.HasValue(ResultAttribute.EndY))
                cp.EndY = (float)pk.EndY;
            // Fwhm prefers FullWidthAtHalfMaximum and falls back to Width only when no full width
            // at half maximum is stored.
            if (attrs.HasValue(ResultAttribute.FullWidthAtHalfMaximum))
                cp.Fwhm = pk.FullWidthAtHalfMaximum;
            else if (attrs.HasValue(ResultAttribute.Width))
                cp.Fwhm = pk.Width;
            if (attrs.HasValue(ResultAttribute.Height))
                cp.Height = pk.Height;
            if (attrs.HasValue(ResultAttribute.StartIndex))
                cp.StartIndex = pk.StartIndex;
            if (attrs.HasValue(ResultAttribute.StartY))
                cp.StartY = (float)pk.StartY;
            // Saturation is ORed into any warning already present on the lightweight peak;
            // otherwise the warning is set to Saturation alone.
            if ((attrs.HasValue(ResultAttribute.SaturationWarning)) && ((bool)attrs.Value(ResultAttribute.SaturationWarning)))
                {
                if (cp.HasValue(LwPeakAttribute.Warning))
                    cp.Warning |= LwPeakWarning.Saturation;
                else
                    cp.Warning = LwPeakWarning.Saturation;
                }
            // The secondary baseline X values have no typed property here, so they are read
            // through Value and unboxed as double.
            if (attrs.HasValue(ResultAttribute.BaseEndX1))
                cp.Base1EndX = (double)attrs.Value(ResultAttribute.BaseEndX1);
            if (attrs.HasValue(ResultAttribute.BaseStartX1))
                cp.Base1StartX = (double)attrs.Value(ResultAttribute.BaseStartX1);
            if (attrs.HasValue(ResultAttribute.BaseEndX2))
                cp.Base2EndX = (double)attrs.Value(ResultAttribute.BaseEndX2);
            if (attrs.HasValue(ResultAttribute.BaseStartX2))
                cp.Base2StartX = (double)attrs.Value(ResultAttribute.BaseStartX2);
            return cp;
            }
        #endregion

        #region PeakBase abstract members implementation

        ///<summary>
        ///Performs DeSerialization cleanup activities.
        ///</summary>
        /// <remarks>This method is a placebo included in case derived classed wish to perform cleanup following
        /// the deserialization constructor.</remarks>
        protected virtual void VDoDeserializationCleanup()
            {
            }

        /// <summary>
        /// Gets the dictionary of result attributes for the peak.
        /// </summary>
        protected Dictionary<ResultAttribute, ResultAttributeInfo> PeakAttributeDictionary
            {
            // Returns the dictionary of the static definitions table, so it is the same object for
            // every instance.
            get { return m_s_attrDefs.Dictionary; }
            }

        /// <summary>
        /// Sets the chromatographic width of the peak in minutes.
        /// </summary>
        /// <value>The width of the peak in minutes.</value>
        /// <remarks>This value need not be precise. This method will generally be called
        /// by a detection algorithm, so precise values need not be specified. In this
        /// implementation, this value is used to calculate conversions from AcqTime/CPT units
        /// to/from DeltaTime units.</remarks>
        public double InitialWidthInMinutes
            {
            // Write-only. Apart from copying and deserialization, this is the only place
            // m_widthInMinutes is set. The value feeds WidthInNewUnits whenever units change and
            // is returned by IChromPeak.WidthInMinutes.
            set { m_widthInMinutes = value; }
            }

        #region Implementation of IChromPeak
        // StartFlags/EndFlags - indicate detection status of peak
        private StartEndFlags m_startFlags;

        /// <summary>
        /// Gets or sets the flag that describes how the peak begins.
        /// </summary>
        /// <value>The start flag of the peak.</value>
        public StartEndFlags StartFlags
            {
            get { return this.m_startFlags; }
            set { this.m_startFlags = value; }
            }


        /// <summary>
        /// Both flag fields live outside the attribute dictionary. BaselineType turns them into
        /// letters, VCopyFromSource copies them, and VGetObjectData serializes them.
        /// </summary>
        private StartEndFlags m_endFlags;

		/// <summary>
		/// Gets or sets the flag that describes how the peak ends.
		/// </summary>
		/// <value>The end flag of the peak.</value>
		public StartEndFlags EndFlags
            {
            get { return this.m_endFlags; }
            set { this.m_endFlags = value; }
            }

		/// <summary>
		/// Copies the state of the source <c>IPeak</c> instance into this peak.
		/// </summary>
		/// <param name="source">Source peak to copy from.</param>
		/// <exception cref="ArgumentException">Source is not a ChromPeak.</exception>
		protected override void VCopyFromSource(IPeak source)
            {
            // The base copy runs before the type check, so the base state has already been copied
            // by the time a non-ChromPeak source raises the ArgumentException.
            base.VCopyFromSource(source);
            ChromPeak cp = source as ChromPeak;
            if (cp == null)
                {
                const String kMsg = "Parameter_Is_Not_ChromPeak";
                throw new ArgumentException(BaseUtilities.GetResourceString(kMsg, true), "source");
                }
            if (cp.m_baselineCoefficients != null)
                {
                // The array is cloned so that the two peaks do not share coefficients;
                // VConvertPeakUnits scales the array elements in place.
                m_baselineCoefficients = (double[])cp.m_baselineCoefficients.Clone();
                }
			else
				{
				m_baselineCoefficients = null;
				}
			m_endFlags = cp.m_endFlags;
            m_startFlags = cp.m_startFlags;
            // The width in minutes is carried over so that a copy converts its Width between units
            // the same way as its source.
            m_widthInMinutes = cp.m_widthInMinutes;
            }


        protected override DataValueType[] VGetUnitChangeTypes()
            {
            // Returns the shared static array rather than a new one.
            return m_s_unitChangeTypes;
            }

        /// <summary>
        /// Maps each attribute to its typed property, casting to IChromPeak or IPeak because those
        /// members are implemented explicitly. Any attribute not listed yields null. Typed getters
        /// that unbox a missing value do not return null for it.
        /// </summary>
        protected override object VAttributeValue(ResultAttribute attribute)
            {
            // Note - large switch statement poor OO but prefer performance to encapsulation.
            switch (attribute)
                {
                case ResultAttribute.CenterX:
                    return ((IPeak)this).CenterX;
                case ResultAttribute.CompoundName:
                    return ((IChromPeak)this).CompoundName;
                case ResultAttribute.CompoundNumber:
                    return ((IChromPeak)this).CompoundNumber;
                case ResultAttribute.StartX:
                    return ((IChromPeak)this).StartX;
                case ResultAttribute.EndX:
                    return ((IChromPeak)this).EndX;
                case ResultAttribute.Width:
                    return ((IChromPeak)this).Width;
                case ResultAttribute.Height:
                    return ((IPeak)this).Height;
                case ResultAttribute.Area:
                    return ((IChromPeak)this).Area;
                case ResultAttribute.StartY:
                    return ((IChromPeak)this).StartY;
                case ResultAttribute.EndY:
                    return ((IChromPeak)this).EndY;
                // MaximumY is served by IPeak.MaxY; no separate MaximumY property exists on this
                // class.
                case ResultAttribute.MaximumY:
                    return ((IPeak)this).MaxY;
                case ResultAttribute.StartBaseline:
                    return ((IChromPeak)this).StartBaselineY;
                case ResultAttribute.EndBaseline:
                    return ((IChromPeak)this).EndBaselineY;
                case ResultAttribute.AreaPercent:
                    return ((IChromPeak)this).AreaPercent;
                case ResultAttribute.AreaSumPercent:
                    return ((IChromPeak)this).AreaSumPercent;
                case ResultAttribute.HeightPercent:
                    return ((IPeak)this).HeightPercent;
                case ResultAttribute.BasePeakMz:
                    return ((IChromPeak)this).BasePeakMz;
                case ResultAttribute.SaturationWarning:
                    return SaturationWarning;
                case ResultAttribute.SignalToNoise:
                    return ((IChromPeak)this).SignalToNoise;
                case ResultAttribute.NormalizedHeightPercent:
                    return ((IChromPeak)this).NormalizedHeightPct;
                // This case, like StartBaseline and EndBaseline above, returns a value computed
                // from the flags or coefficients rather than one stored in the dictionary.
                case  ResultAttribute.BaselineType:
                    return ((IChromPeak)this).BaselineType;
                case ResultAttribute.Notes:
                    return ((IChromPeak)this).Notes;
                // The Flags attribute is exposed through the PeakType property.
                case ResultAttribute.Flags:
                    return ((IChromPeak)this).PeakType;
                case ResultAttribute.CapacityFactor:
                    return ((IChromPeak)this).CapacityFactor;
                case ResultAttribute.Plates:
                    return ((IChromPeak)this).Plates;
                case ResultAttribute.PlatesPerMeter:
                    return ((IChromPeak)this).PlatesPerMeter;
                case ResultAttribute.Resolution:
                    return ((IChromPeak)this).Resolution;
                case ResultAttribute.Symmetry:
                    return ((IChromPeak)this).Symmetry;
                case ResultAttribute.TailingFactor:
                    return ((IChromPeak)this).TailingFactor;
                case ResultAttribute.FullWidthAtHalfMaximum:
                    return ((IChromPeak)this).FullWidthAtHalfMaximum;
                case ResultAttribute.RetentionIndex:
                    return RetentionIndex;
                default:
                    return null;
                }
            }

        protected override PeakBase VClone()
            {
            return new ChromPeak(this);
            }

        #endregion
        #region Computed peak attributes
        /// <summary>
        /// Serves only the three attributes marked IsComputed in CreateAttributeDefinitions. Any
        /// other attribute raises ArgumentOutOfRangeException with a resource message.
        /// </summary>
        protected override object VCalculatedAttributeValues(ResultAttribute attribute)
            {
            switch (attribute)
                {
                case ResultAttribute.BaselineType:
                    return ((IChromPeak)this).BaselineType;

                case ResultAttribute.StartBaseline:
                    return ((IChromPeak)this).StartBaselineY;

                case ResultAttribute.EndBaseline:
                    return ((IChromPeak)this).EndBaselineY;

                default:
                    {
                    string msg = Resources.Not_Supported_Computed_Attribute_For_Compound_Class;
                    
                    throw new ArgumentOutOfRangeException("attribute", attribute, msg);
                    }
                }
            }

        /// <summary>
        /// BaselineType always has a value because it is built from the two flags. The baseline
        /// heights need at least two coefficients plus the matching X endpoint in the dictionary.
        /// Every other attribute counts as present when its dictionary entry is non-null.
        /// </summary>
        protected override bool VCalculatedAttributeHasValue(ResultAttribute attribute)
            {
            switch (attribute)
                {
                case ResultAttribute.BaselineType:
                    // These occur regardless.
                    return true;

                // For example, coefficients {5} alone give false here, even though BaselineYAtX
                // would return 5 for any X.
                case ResultAttribute.StartBaseline:
                    return (m_baselineCoefficients != null &&
                        m_baselineCoefficients.Length >= 2 &&
                        ResultAttributeValueDictionary[ResultAttribute.StartX] != null);

                case ResultAttribute.EndBaseline:
                    return (m_baselineCoefficients != null &&
                        m_baselineCoefficients.Length >= 2 &&
                        ResultAttributeValueDictionary[ResultAttribute.EndX] != null);

                default:
                    return ResultAttributeValueDictionary[attribute] != null;
                }
            }

        /// <summary>
        /// Uses the value dictionary's unit dictionary when it has one, and otherwise a new
        /// UnitDictionary that is only returned to the caller. Either way, AcqTime in Minutes and
        /// MzPos in Thomsons are added only when missing, so units already present are never
        /// replaced. In the first case the peak's own dictionary gains the entries.
        /// </summary>
        protected override IUnitDictionary VGetPeakUnits()
            {
            IUnitDictionary unitDict = this.ResultAttributeValueDictionary.UnitDictionary;
            if (unitDict == null)
                {
                unitDict = new UnitDictionary();
                }
            if (!unitDict.ContainsKey(DataValueType.AcqTime))
                {
                unitDict.Add(DataValueType.AcqTime, DataUnit.Minutes);
                }
            if (!unitDict.ContainsKey(DataValueType.MzPos))
                {
                unitDict.Add(DataValueType.MzPos, DataUnit.Thomsons);
                }
            return unitDict;
            }

        protected override AttributeDefinitions VGetAttributeDefinitions()
            {
            return m_s_attrDefs;
            }

        /// <summary>
        /// The steps run in a fixed order. The old StartX and EndX are captured first, then every
        /// attribute except the widths is converted, then Width is rebuilt for the new X unit, and
        /// finally the baseline coefficients are rescaled using both the old and the new span. The
        /// valuesOnly flag is passed through to the dictionary conversion.
        /// </summary>
        protected override bool VConvertPeakUnits(IPSetUnits newUnits, IUnitsConverter converter,
            bool valuesOnly)
            {
            var peak = this as IResultAttributes;
            var peakValue = this as IConvertibleValueContainer;

            ResultAttributeValueDictionary rdic = this.ResultAttributeValueDictionary;

            // Width and FullWidthAtHalfMaximum are left out of the general conversion. Width is
            // rebuilt below from m_widthInMinutes; FullWidthAtHalfMaximum is not rewritten by this
            // method.
            List<ResultAttribute> exceptions = new List<ResultAttribute>();
            exceptions.Add(ResultAttribute.Width);
            exceptions.Add(ResultAttribute.FullWidthAtHalfMaximum);

            // Remember these.
            double startX = ((IChromPeak)this).StartX;
            // These old endpoints must be read before ConvertUnitsWithExceptions rewrites them;
            // without them the ratio of spans below could not be formed.
            double endX = ((IChromPeak)this).EndX;

            // This result is what the method returns; the width and coefficient updates that
            // follow do not change it.
            bool isConverted = rdic.ConvertUnitsWithExceptions(newUnits, converter, valuesOnly, exceptions);

            // Support Width attribute.
            DataUnit dataUnitsX = newUnits.ChromXValueUnitType;
            double centerX = ((IPeak)this).CenterX;
            // The width is computed at the peak centre in the new units because, for a scan axis,
            // the number of scans covering a given time span depends on where that span sits.
            double newWidth = WidthInNewUnits(centerX, dataUnitsX, converter);
            ((IChromPeak)this).Width = newWidth;

            // Update coefficients if present. 
            if (m_baselineCoefficients != null && m_baselineCoefficients.Length > 1)
                {
                double newStartX = ((IChromPeak)this).StartX;
                double newEndX = ((IChromPeak)this).EndX;
                double chromXChange = 1.0; // No change.
                // When the new span is zero, chromXChange stays 1.0 to avoid dividing by zero,
                // which leaves the coefficients unchanged.
                if (newEndX != newStartX)
                    {
                    // For example, StartX 2.0 and EndX 2.5 minutes becoming 120 and 150 seconds
                    // gives 0.5 / 30 = 1/60, so a slope of 60 counts per minute becomes 1 count
                    // per second. The intercept is left alone because the baseline is measured
                    // from StartX in either unit.
                    chromXChange = (endX - startX) / (newEndX - newStartX);
                    }
                m_baselineCoefficients[1] = m_baselineCoefficients[1] * chromXChange;
                if (m_baselineCoefficients.Length > 2)
                    {
                    // The quadratic term scales with the square of the ratio; with the
                    // minutes-to-seconds example above, it is multiplied by 1/3600.
                    m_baselineCoefficients[2] = m_baselineCoefficients[2] * chromXChange * chromXChange;
                    }
                }
            return isConverted;
            }


        /// <summary>
        /// Minutes returns the stored width, and Seconds multiplies it by 60, so 0.2 minutes
        /// becomes 12. For scans, the centre is converted to minutes, half the width is added and
        /// subtracted, and both ends are converted back and subtracted. For example, centre 5.0
        /// minutes with width 0.2 gives ends 5.1 and 4.9, and ends at scans 310 and 290 give 20.
        /// Any other unit throws, and the exception propagates out of VConvertPeakUnits.
        /// </summary>
        private double WidthInNewUnits(double rtInNewUnits, DataUnit newUnit, IUnitsConverter converter)
            {
            // If we are now seconds or minutes, there is a direct conversion.
            switch (newUnit)
                {
                case DataUnit.Minutes:
                    return m_widthInMinutes;
                case DataUnit.Seconds:
                    return 60.0 * m_widthInMinutes;
                case DataUnit.Scans:
                    // The converter is called in both directions with the same unit pair, so the
                    // result depends on that converter's mapping near this retention time.
                    double rt = converter.Interpolate(newUnit, DataUnit.Minutes, rtInNewUnits);
                    double rt1 = rt + 0.5 * m_widthInMinutes;
                    double rt2 = rt - 0.5 * m_widthInMinutes;
                    double scan1 = converter.Interpolate(DataUnit.Minutes, newUnit, rt1);
                    double scan2 = converter.Interpolate(DataUnit.Minutes, newUnit, rt2);
                    return scan1 - scan2;
                default:
                    throw new InvalidOperationException("Invalid DataUnits for ChromPeak width");
                }
            }


        /// <summary>
        /// Modifies values of attributes with DataValueType.AcqTime to accommodate
        /// an instrument set delay change.
        /// </summary>
        /// <param name="oldDelay">Old delay.</param>
        /// <param name="newDelay">New delay.</param>
        /// <exception cref="System.InvalidOperationException">If this data container doesn't contain
        /// AcqTime attributes.</exception>
        void IChromPeak.AdjustPeakDelay(double oldDelay, double newDelay)
            {
            // First check that we have attributes to modify, i.e. that the
            // UnitDictionary contains an entry with AcqTime.
            if (!UnitsDictionary.ContainsKey(DataValueType.AcqTime))
                {
                // The check uses the unit dictionary, not the attribute values. Without an AcqTime
                // unit there is no DataUnit to pass to DelayCalculator.Adjust.
                const String s = "ChromPeak doesn't contain attributes with DataValueType AcqTime.";
                throw new InvalidOperationException(s);
                }

            // Now execute adjustment.
            DataUnit dataUnit = this.UnitsDictionary[DataValueType.AcqTime];
            // Walks the shared definitions rather than only the stored values. An attribute is
            // adjusted only when it is AcqTime-typed, is not one of the two widths, has a value,
            // and is declared as double; any other AcqTime attribute is left as it is.
            foreach (var kvp in this.ResultAttributeValueDictionary.AttrDefDictionary.Dictionary)
                {
                ResultAttribute attrib = kvp.Key;
                ResultAttributeInfo info = kvp.Value;
                if ((info.DataValueType == DataValueType.AcqTime) &&
                    (attrib != ResultAttribute.Width) &&
                    (attrib != ResultAttribute.FullWidthAtHalfMaximum))
                    {
                    // Have an AcqTime, so do the adjustment.
                    bool hasValue = ((IResultAttributes)this).HasValue(attrib);
                    if (hasValue)
                        {
                        var oldValue = ((IResultAttributes)this).Value(attrib);
                        object newValue = oldValue; 
                        if (info.Type == typeof(double))
                            {
                            double oldValueAsDouble = (double)oldValue;
                            // The adjusted value is computed in the current AcqTime unit read
                            // above and written straight back into the dictionary.
                            double adjustedValue = DelayCalculator.Adjust(oldDelay, newDelay, dataUnit, oldValueAsDouble);
                            newValue = adjustedValue;
                            this.ResultAttributeValueDictionary[attrib] = newValue;
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Gets the width of the peak in minutes.
        /// </summary>
        /// <value>The width of the peak in minutes.</value>
        /// <remarks>The accuracy of this number can be no better than the value set
        /// from the InitialWidthInMinutes setter.</remarks>
        double IChromPeak.WidthInMinutes
            {
            // This is the field, not the Width attribute, so it stays in minutes after Width has
            // been converted to seconds or scans.
            get { return this.m_widthInMinutes; }
            }

        double IChromPeak.Area
            {
            // Like the other typed getters below, this unboxes the stored object, so a missing
            // value cannot come back as a number; MakeLwPeak checks HasValue before reading for
            // this reason.
            get { return (double)this.ResultAttributeValueDictionary[ResultAttribute.Area]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.Area] = value; }
            }

        double IChromPeak.AreaPercent
            {
            get { return (double)this.ResultAttributeValueDictionary[ResultAttribute.AreaPercent]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.AreaPercent] = value; }
            }

        /// <summary>
        /// Gets or sets the area sum percent value of the peak.
        /// </summary>
        /// <value>The area sum percent value of the peak.</value>
        double IChromPeak.AreaSumPercent
            {
            get { return (double)this.ResultAttributeValueDictionary[ResultAttribute.AreaSumPercent]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.AreaSumPercent] = value; }
            }
        
        /// <summary>
        /// Coefficients of a baseline polynomial in the offset from StartX: c0 + c1·dx + c2·dx².
        /// The setter limits it to at most three terms, and null or empty means a zero baseline.
        /// VConvertPeakUnits rescales it in place.
        /// </summary>
        private double[] m_baselineCoefficients;

        double[] IChromPeak.BaselineCoefficients
            {
            // Never returns null. When coefficients exist, the live array itself is returned, so a
            // caller who edits it changes this peak's baseline.
            get
                {
                if (m_baselineCoefficients != null)
                    {
                    return m_baselineCoefficients;
                    }
                return new double[0];
                }
            set
                {
                if (value == null)
                    {
                    m_baselineCoefficients = new double[0];
                    }
                else
                    {
                    // More than three coefficients are rejected. A shorter array is stored as
                    // given, without copying, while null is stored as an empty array.
                    if (value.Length > 3)
                        {
                        throw new ArgumentException(BaseUtilities.GetResourceString("IChromPeak_BaselineCoefficients_Be_No_More_Than_Three_Values", true));
                        }
                    m_baselineCoefficients = value;
                    }
                }
            }

        bool IChromPeak.BaselineIsLinear
            {
            get
                {
                // True for a null array and for zero, one or two coefficients; only a third
                // (quadratic) term makes the baseline non-linear.
                return (m_baselineCoefficients == null || m_baselineCoefficients.Length <= 2);
                }

            }

        /// <summary>
        /// Produces a two-character code, start flag first. For example, Baseline start with Valley
        /// end gives "BV", and any flag other than Baseline, Valley or Manual becomes a space, so
        /// two such flags give two spaces.
        /// </summary>
        string IChromPeak.BaselineType
            {
            get
                {
				StringBuilder builder = new StringBuilder();
				// These are only one character each according to the spec.
				StartEndFlags sef = this.m_startFlags;
				switch (sef)
					{
					case StartEndFlags.Baseline:
						builder.Append("B");
						break;
					case StartEndFlags.Valley:
						builder.Append("V");
						break;
					case StartEndFlags.Manual:
						builder.Append("M");
						break;
					default:
						builder.Append(" ");
						break;
					}
				sef = this.m_endFlags;
				switch (sef)
					{
					case StartEndFlags.Baseline:
						builder.Append("B");
						break;
					case StartEndFlags.Valley:
						builder.Append("V");
						break;
					case StartEndFlags.Manual:
						builder.Append("M");
						break;
					default:
						builder.Append(" ");
						break;
					}
                return builder.ToString();
                }
            }

        /// <summary>
        /// X is shifted to an offset from StartX before the polynomial is evaluated, and NaN linear
        /// or quadratic terms are skipped. For example, coefficients {100, -4, 0.5} with StartX 2
        /// and x = 4 give dx = 2 and 100 - 8 + 2 = 94. StartX is read through its typed getter even
        /// when there are no coefficients.
        /// </summary>
        double IChromPeak.BaselineYAtX(double x)
            {
            x = x - ((IChromPeak)this).StartX;
            double yval = 0;
            if (m_baselineCoefficients != null)
                {
                if (m_baselineCoefficients.Length > 0)
                    {
                    yval += m_baselineCoefficients[0];
                    }
                if ((m_baselineCoefficients.Length > 1) && (!double.IsNaN(m_baselineCoefficients[1])))
                    {
                    yval += x * m_baselineCoefficients[1];
                    }
                if ((m_baselineCoefficients.Length > 2) && (!double.IsNaN(m_baselineCoefficients[2])))
                    {
                    yval += x * x * m_baselineCoefficients[2];
                    }
                }
            return yval;
            }

        double IChromPeak.BasePeakMz
            {
            get { return (double)this.ResultAttributeValueDictionary[ResultAttribute.BasePeakMz]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.BasePeakMz] = value; }
            }

        double IChromPeak.CapacityFactor
            {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.CapacityFactor]; }
            set { ResultAttributeValueDictionary[ResultAttribute.CapacityFactor] = value; }
            }

        string IChromPeak.CompoundName
            {
            get { return (string)ResultAttributeValueDictionary[ResultAttribute.CompoundName]; }
            set { ResultAttributeValueDictionary[ResultAttribute.CompoundName] = value; }
            }

        int IChromPeak.CompoundNumber
            {
            get { return (int)ResultAttributeValueDictionary[ResultAttribute.CompoundNumber]; }
            set { ResultAttributeValueDictionary[ResultAttribute.CompoundNumber] = value; }
            }

        /// <summary>
        /// Evaluates the baseline at the stored EndX, so it depends on both StartX and EndX being
        /// present.
        /// </summary>
        double IChromPeak.EndBaselineY
            {
            get
                {
                var pk = ((IChromPeak)this);
                return pk.BaselineYAtX(pk.EndX);
                }
            }

        double IChromPeak.EndX
            {
            get { return (double)this.ResultAttributeValueDictionary[ResultAttribute.EndX]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.EndX] = value; }
            }

        double IChromPeak.EndY
            {
            get { return (double)this.ResultAttributeValueDictionary[ResultAttribute.EndY]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.EndY] = value; }
            }

        double IChromPeak.NormalizedHeightPct
            {
            get { return (double)this.ResultAttributeValueDictionary[ResultAttribute.NormalizedHeightPercent]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.NormalizedHeightPercent] = value; }
            }

        string IChromPeak.Notes
            {
            get { return (string)ResultAttributeValueDictionary[ResultAttribute.Notes]; }
            set { ResultAttributeValueDictionary[ResultAttribute.Notes] = value; }
            }

        /// <summary>
        /// The peak type is stored under the Flags attribute, whose definition declares the
        /// PeakFlags type.
        /// </summary>
        PeakFlags IChromPeak.PeakType
            {
            get { return (PeakFlags)ResultAttributeValueDictionary[ResultAttribute.Flags]; }
            set { ResultAttributeValueDictionary[ResultAttribute.Flags] = value; }
            }

        double IChromPeak.Plates
            {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.Plates]; }
            set { ResultAttributeValueDictionary[ResultAttribute.Plates] = value; }
            }

        double IChromPeak.PlatesPerMeter
            {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.PlatesPerMeter]; }
            set { ResultAttributeValueDictionary[ResultAttribute.PlatesPerMeter] = value; }
            }

        double IChromPeak.Resolution
            {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.Resolution]; }
            set { ResultAttributeValueDictionary[ResultAttribute.Resolution] = value; }
            }

        /// <summary>
        /// Gets or sets a flag indicating that the peak has saturation warning.
        /// </summary>
        /// <value>If set, flag indicating that the peak has a saturation warning.
        /// The flag is not set otherwise.</value>
        public bool SaturationWarning
            {
            // Public rather than explicit, so VAttributeValue and callers reach it without an
            // interface cast.
            get { return (bool)ResultAttributeValueDictionary[ResultAttribute.SaturationWarning]; }
            set { ResultAttributeValueDictionary[ResultAttribute.SaturationWarning] = value; }
            }

        double IChromPeak.SignalToNoise
            {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.SignalToNoise]; }
            set { ResultAttributeValueDictionary[ResultAttribute.SignalToNoise] = value; }
            }

        double IChromPeak.StartBaselineY
            {
            get {
                // The offset from StartX is zero here, so the result is the first coefficient, or
                // 0 when there are no coefficients.
                var pk = ((IChromPeak)this);
                return pk.BaselineYAtX(pk.StartX);
                }
            }

        double IChromPeak.StartX
            {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.StartX]; }
            set { ResultAttributeValueDictionary[ResultAttribute.StartX] = value; }
            }

        double IChromPeak.StartY
            {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.StartY]; }
            set { ResultAttributeValueDictionary[ResultAttribute.StartY] = value; }
            }
        double IChromPeak.Symmetry
            {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.Symmetry]; }
            set { ResultAttributeValueDictionary[ResultAttribute.Symmetry] = value; }
            }

        double IChromPeak.TailingFactor
            {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.TailingFactor]; }
            set { ResultAttributeValueDictionary[ResultAttribute.TailingFactor] = value; }
            }

        double IChromPeak.Width
            {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.Width]; }
            set { ResultAttributeValueDictionary[ResultAttribute.Width] = value; }
            }

        double IChromPeak.FullWidthAtHalfMaximum
            {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.FullWidthAtHalfMaximum]; }
            set { ResultAttributeValueDictionary[ResultAttribute.FullWidthAtHalfMaximum] = value; }
            }
		
		/// <summary>
		/// Gets or sets the retention index value of the peak.
		/// </summary>
		/// <value>The retention index value of the peak.</value>
		public double RetentionIndex
            {
            // Public, and read by VAttributeValue without a cast. Its definition exists only when
            // the IsBioconfirm check in CreateAttributeDefinitions returned false.
            get { return (double)this.ResultAttributeValueDictionary[ResultAttribute.RetentionIndex]; }
            set { this.ResultAttributeValueDictionary[ResultAttribute.RetentionIndex] = value; }
            }

		#endregion
		#endregion

		#region ISerializable Members
		/// <summary>
		/// Forwards to the virtual VGetObjectData so that derived classes can extend what gets
		/// written.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
            {
            this.VGetObjectData(info, context);
            }
        // Version of object below.
        private int m_version = 3;

		/// <summary>
		/// The base data is written first, and every key here carries the "ChromPeak+" prefix so it
		/// cannot collide with keys written by the base class. The coefficient array is stored as
		/// it is, including null.
		/// </summary>
		protected override void VGetObjectData(SerializationInfo info, StreamingContext context)
			{
			string s = "ChromPeak+";
			base.VGetObjectData(info, context);
			info.AddValue(s + "m_version", m_version);
			info.AddValue(s + "m_baselineCoefficients", m_baselineCoefficients);
			info.AddValue(s + "m_endFlags", m_endFlags);
			info.AddValue(s + "m_startFlags", m_startFlags);
			info.AddValue(s + "m_widthInMinutes", m_widthInMinutes);
			}

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Info</param>
        /// <param name="context">Context</param>
        protected ChromPeak(SerializationInfo info, StreamingContext context)
            {
            // The instance constructors do not run on this path, so VDeserializeData itself calls
            // InitializeInstance to restore the definitions and default units.
            VDeserializeData(info, context);
            }

        /// <summary>
        /// Directly called from the deserializing constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        /// <remarks>This function is called through the deserialization constructor (hence "protected").</remarks>
		protected override void VDeserializeData(SerializationInfo info, StreamingContext context)
			{
			try
				{
				// Need to call "base" method directly here since we're in the DeserializeData() method.
				base.VDeserializeData(info, context);
				string s = "ChromPeak+";
				// The field initializer has already set m_version to 3 before this constructor
				// body runs, so any other stored version raises a SerializationException.
				int version = info.GetInt32(s + "m_version");
				if (version != m_version)
					{
					var msg = "Unrecognized m_version for ChromPeak deserialization: " + version.ToString(CultureInfo.CurrentUICulture);
					throw new SerializationException(msg);
					}
				// Runs after the base data and before the fields are restored, so the value
				// dictionary has the ChromPeak definitions and default units when this peak's own
				// fields are read back.
				this.InitializeInstance(null);
				// The coefficients may be restored as null, which BaselineYAtX, BaselineIsLinear
				// and the computed-attribute checks all handle.
				m_baselineCoefficients = (double[])info.GetValue(s + "m_baselineCoefficients", typeof(double[]));
				m_endFlags = (StartEndFlags)info.GetValue(s + "m_endFlags", typeof(StartEndFlags));
				m_startFlags = (StartEndFlags)info.GetValue(s + "m_startFlags", typeof(StartEndFlags));
				m_widthInMinutes = (double)info.GetDouble(s + "m_widthInMinutes");
				}
			catch
				{
				throw;
				}
			}
		#endregion

		/// <summary>
		/// Stays 0 until InitialWidthInMinutes, a copy or deserialization sets it; with 0,
		/// WidthInNewUnits yields a width of 0 in every supported unit.
		/// </summary>
		private double m_widthInMinutes;
        }
    }
