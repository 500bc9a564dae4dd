/*
 * Holds chromatogram peak-filter settings as a named parameter set: which filter type is chosen,
 * its height, area, percentage and count thresholds, and flags for formula annotation. Typed
 * properties look each value up by key in the base set and cast it. Three plain bool fields live
 * outside that set, so copying, XML writing and reading, and binary deserialization handle them
 * separately. After construction and after each Validate, UpdateReportableFlags marks only the
 * thresholds that fit the current filter and height/area choice as reportable. VGetParameter adds
 * any of the three bool parameters a set lacks on first lookup.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Binary serialization tolerates streams that lack the OptionalField members below;
	/// OnDeserializing supplies their values in that case.
	/// </summary>
	[Serializable]
	public class PSetChromPeakFilter : ParameterSet, IPSetPeakFilter
	{
		public static readonly string KeyPeakFilter = "PeakFilter";

		public static readonly string KeyMaximumPeakCount = "MaximumPeakCount";

		public static readonly string KeyDisplayThreshold = "DisplayThreshold";

		public static readonly string KeySnrThreshold = "SNRThreshold";

		public static readonly string KeyPeakHeightAbsThreshold = "PeakHeightAbsThreshold";

		public static readonly string KeyPeakHeightPctThreshold = "PeakHeightPctThreshold";

		public static readonly string KeyPeakAreaAbsThreshold = "PeakAreaAbsThreshold";

		/// <summary>
		/// The stored key text is "PeakAreaPctUnits", not the property name, so anything that reads
		/// or writes this setting by key must use that text.
		/// </summary>
		public static readonly string KeyPeakAreaPctThreshold = "PeakAreaPctUnits";

		public static readonly string KeyInterimSumObjectCount = "InterimSumObjectCount";

		public static readonly string KeyfilterOnHeight = "FilterOnHeight";

		public static readonly string KeyPerformFragmentAnnotation = "PerformFragmentAnnotation";

		public static readonly string KeyPerformFormulaAnnotationForNonFrags = "PerformFormulaAnnotationForNonFragments";

		private readonly int m_version = 3;

		private const bool DEFAULT_ALLOW_HEIGHT_FILTERS = true;

		/// <summary>
		/// Marked as added in version 2, so streams without it keep the true value that
		/// OnDeserializing sets.
		/// </summary>
		[OptionalField(VersionAdded = 2)]
		private bool m_AllowHeightFilters = true;

		private const bool DEFAULT_ALLOW_AREA_FILTERS = true;

		[OptionalField(VersionAdded = 2)]
		private bool m_AllowAreaFilters = true;

		private const bool DEFAULT_USED_FOR_FRAGMENT_FORMULA_ANNOTATION = false;

		/// <summary>
		/// Marked as added in version 3; streams without it keep the false value that
		/// OnDeserializing sets.
		/// </summary>
		[OptionalField(VersionAdded = 3)]
		private bool m_UsedForFragmentFormulaAnnotation = false;

		/// <summary>
		/// Element names for the three fields, which WriteSubClassXml emits after the base set's
		/// XML and ReadSubClassXml recognises.
		/// </summary>
		private const string XML_KEY_HEIGHT_FILTER = "AllowHeightFilters";

		private const string XML_KEY_AREA_FILTER = "AllowAreaFilters";

		private const string XML_KEY_USED_FOR_FFA = "UsedForFragmentFormulaAnnotation";

		public PeakFilterType PeakFilter
		{
			get
			{
				// The key must hold an enum parameter of this type; otherwise the as-cast yields
				// null and reading Value throws.
				IEnumParameter<PeakFilterType> obj = base[KeyPeakFilter] as IEnumParameter<PeakFilterType>;
				return obj.Value;
			}
			set
			{
				IEnumParameter<PeakFilterType> obj = base[KeyPeakFilter] as IEnumParameter<PeakFilterType>;
				obj.Value = value;
			}
		}

		public long MaximumPeakCount
		{
			get
			{
				ILongParameter obj = base[KeyMaximumPeakCount] as ILongParameter;
				return obj.Value;
			}
			set
			{
				ILongParameter obj = base[KeyMaximumPeakCount] as ILongParameter;
				obj.Value = value;
			}
		}

		public double DisplayThreshold
		{
			get
			{
				IDoubleParameter obj = base[KeyDisplayThreshold] as IDoubleParameter;
				return obj.Value;
			}
			set
			{
				IDoubleParameter obj = base[KeyDisplayThreshold] as IDoubleParameter;
				// Negative values are clamped, so setting -5 stores 0; the other setters here pass
				// values straight through.
				if (value < 0.0)
				{
					obj.Value = 0.0;
				}
				else
				{
					obj.Value = value;
				}
			}
		}

		public double SignalToNoiseThreshold
		{
			get
			{
				IDoubleParameter obj = base[KeySnrThreshold] as IDoubleParameter;
				return obj.Value;
			}
			set
			{
				IDoubleParameter obj = base[KeySnrThreshold] as IDoubleParameter;
				obj.Value = value;
			}
		}

		public double PeakHeightAbsThreshold
		{
			get
			{
				IDoubleParameter obj = base[KeyPeakHeightAbsThreshold] as IDoubleParameter;
				return obj.Value;
			}
			set
			{
				IDoubleParameter obj = base[KeyPeakHeightAbsThreshold] as IDoubleParameter;
				obj.Value = value;
			}
		}

		public double PeakHeightPctThreshold
		{
			get
			{
				IDoubleParameter obj = base[KeyPeakHeightPctThreshold] as IDoubleParameter;
				return obj.Value;
			}
			set
			{
				IDoubleParameter obj = base[KeyPeakHeightPctThreshold] as IDoubleParameter;
				obj.Value = value;
			}
		}

		public double PeakAreaAbsThreshold
		{
			get
			{
				IDoubleParameter obj = base[KeyPeakAreaAbsThreshold] as IDoubleParameter;
				return obj.Value;
			}
			set
			{
				IDoubleParameter obj = base[KeyPeakAreaAbsThreshold] as IDoubleParameter;
				obj.Value = value;
			}
		}

		public double PeakAreaPctThreshold
		{
			get
			{
				IDoubleParameter obj = base[KeyPeakAreaPctThreshold] as IDoubleParameter;
				return obj.Value;
			}
			set
			{
				IDoubleParameter obj = base[KeyPeakAreaPctThreshold] as IDoubleParameter;
				obj.Value = value;
			}
		}

		public long InterimSumObjectCount
		{
			get
			{
				ILongParameter obj = base[KeyInterimSumObjectCount] as ILongParameter;
				return obj.Value;
			}
			set
			{
				ILongParameter obj = base[KeyInterimSumObjectCount] as ILongParameter;
				obj.Value = value;
			}
		}

		public bool FilterOnHeight
		{
			get
			{
				// The getter casts to the concrete BoolParameter while the setter uses
				// IBoolParameter, so reads need the stored object to be a BoolParameter.
				IBoolParameter obj = base[KeyfilterOnHeight] as BoolParameter;
				return obj.Value;
			}
			set
			{
				IBoolParameter obj = base[KeyfilterOnHeight] as IBoolParameter;
				obj.Value = value;
			}
		}

		/// <summary>
		/// Area types count as enabled only when FilterOnHeight is false, and height types only
		/// when it is true. Other types need every bit of filterType set in PeakFilter. Example:
		/// PeakFilter is AreaPercent and FilterOnHeight is true, so asking for AreaPercent masks to
		/// AreaPercent and returns false. The area test runs first, and each test compares the
		/// masked value to a single flag. A filterType whose masked value has both an area and a
		/// height bit matches neither and falls through to the all-bits test.
		/// </summary>
		public bool FilterTypeIsEnabled(PeakFilterType filterType)
		{
			if (((PeakFilter & filterType) == PeakFilterType.AbsoluteArea) || (PeakFilter & filterType) == PeakFilterType.AreaPercent)
			{
				return !FilterOnHeight;
			}
			if (((PeakFilter & filterType) == PeakFilterType.AbsoluteHeight) || (PeakFilter & filterType) == PeakFilterType.HeightPercent)
			{
				return FilterOnHeight;
			}
			if ((PeakFilter & filterType) == filterType)
			{
				return true;
			}
			return false;
		}

		public bool PerformFragmentAnnotation
		{
			get
			{
				IBoolParameter obj = base[KeyPerformFragmentAnnotation] as BoolParameter;
				return obj.Value;
			}
			set
			{
				IBoolParameter obj = base[KeyPerformFragmentAnnotation] as IBoolParameter;
				obj.Value = value;
			}
		}

		public bool PerformFormulaAnnotationForNonFragments
		{
			get
			{
				IBoolParameter obj = base[KeyPerformFormulaAnnotationForNonFrags] as BoolParameter;
				return obj.Value;
			}
			set
			{
				IBoolParameter obj = base[KeyPerformFormulaAnnotationForNonFrags] as IBoolParameter;
				obj.Value = value;
			}
		}

		/// <summary>
		/// Kept in a field, not the parameter set, so VCopyFrom, Equals, SetToDefault and the XML
		/// overrides must handle it explicitly.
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

		public bool UsedForFragmentFormulaAnnotation
		{
			get
			{
				return m_UsedForFragmentFormulaAnnotation;
			}
			set
			{
				m_UsedForFragmentFormulaAnnotation = value;
			}
		}

		/// <summary>
		/// Field initializers do not run during binary deserialization, so this sets the defaults
		/// before stored fields are applied. A stream that has the fields overwrites them; one that
		/// lacks them keeps these values.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			m_AllowHeightFilters = true;
			m_AllowAreaFilters = true;
			m_UsedForFragmentFormulaAnnotation = false;
		}

		/// <summary>
		/// Each parameter is created, registered with SetParameter and fetched back, and further
		/// settings go to the instance the set now holds. Display names come from a resource key
		/// built by formatting the class name with the parameter key.
		/// </summary>
		public PSetChromPeakFilter()
		{
			string text = string.Empty;
			string @default = string.Format(CultureInfo.InvariantCulture, "PSetChromPeakFilter");
			EnumParameter<PeakFilterType> enumParameter = new EnumParameter<PeakFilterType>();
			SetParameter(KeyPeakFilter, enumParameter);
			enumParameter = (base.GetParameter(KeyPeakFilter) as EnumParameter<PeakFilterType>);
			enumParameter.RestrictValueToChoices = true;
			// The value is restricted to these seven single choices, with AreaPercent as both the
			// starting value and the default.
			enumParameter.ValueChoices = new PeakFilterType[7]
			{
				PeakFilterType.None,
				PeakFilterType.MaximumPeakCount,
				PeakFilterType.AbsoluteHeight,
				PeakFilterType.HeightPercent,
				PeakFilterType.AbsoluteArea,
				PeakFilterType.AreaPercent,
				PeakFilterType.InterimSum
			};
			enumParameter.Value = PeakFilterType.AreaPercent;
			enumParameter.DefaultValue = PeakFilterType.AreaPercent;
			// The absolute area threshold starts at 10000. Its limit has an inclusive lower bound
			// of 0 and no upper bound.
			DoubleParameter doubleParameter = new DoubleParameter(10000.0, 10000.0, DataValueType.Auto, DataUnit.Uncategorized, DisplayPrecisionType.FixedDigits, 0);
			doubleParameter.ConversionSupport = ConversionSupport.Other;
			SetParameter(KeyPeakAreaAbsThreshold, doubleParameter);
			doubleParameter = (base.GetParameter(KeyPeakAreaAbsThreshold) as DoubleParameter);
			text = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, (object)@default, (object)KeyPeakAreaAbsThreshold);
			doubleParameter.DisplayName = BaseUtilities.GetResourceString(text, true);
			DoubleParameterLimit limits = new DoubleParameterLimit(0.0, 0.0, LimitType.Inclusive, LimitType.Unlimited);
			doubleParameter.SetLimits(limits);
			// The area percentage starts at 1, with limits of 0 to 100 inclusive at both ends.
			DoubleParameter doubleParameter2 = new DoubleParameter(1.0, 1.0, DataValueType.Auto, DataUnit.Uncategorized, DisplayPrecisionType.FixedDigits, 3);
			doubleParameter2.ConversionSupport = ConversionSupport.Other;
			SetParameter(KeyPeakAreaPctThreshold, doubleParameter2);
			doubleParameter2 = (base.GetParameter(KeyPeakAreaPctThreshold) as DoubleParameter);
			text = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, (object)@default, (object)KeyPeakAreaPctThreshold);
			doubleParameter2.DisplayName = BaseUtilities.GetResourceString(text, true);
			limits = new DoubleParameterLimit(0.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
			doubleParameter2.SetLimits(limits);
			// The absolute height threshold mirrors the area one: it starts at 10000, has a
			// minimum of 0 and no maximum.
			DoubleParameter doubleParameter3 = new DoubleParameter(10000.0, 10000.0, DataValueType.Auto, DataUnit.Uncategorized, DisplayPrecisionType.FixedDigits, 0);
			doubleParameter3.ConversionSupport = ConversionSupport.Other;
			SetParameter(KeyPeakHeightAbsThreshold, doubleParameter3);
			doubleParameter3 = (base.GetParameter(KeyPeakHeightAbsThreshold) as DoubleParameter);
			text = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, (object)@default, (object)KeyPeakHeightAbsThreshold);
			doubleParameter3.DisplayName = BaseUtilities.GetResourceString(text, true);
			limits = new DoubleParameterLimit(0.0, 0.0, LimitType.Inclusive, LimitType.Unlimited);
			doubleParameter3.SetLimits(limits);
			// The height percentage starts at 5, within an inclusive range of 0 to 100.
			DoubleParameter doubleParameter4 = new DoubleParameter(5.0, 5.0, DataValueType.Auto, DataUnit.Uncategorized, DisplayPrecisionType.FixedDigits, 3);
			doubleParameter4.ConversionSupport = ConversionSupport.Other;
			SetParameter(KeyPeakHeightPctThreshold, doubleParameter4);
			doubleParameter4 = (base.GetParameter(KeyPeakHeightPctThreshold) as DoubleParameter);
			text = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, (object)@default, (object)KeyPeakHeightPctThreshold);
			doubleParameter4.DisplayName = BaseUtilities.GetResourceString(text, true);
			limits = new DoubleParameterLimit(0.0, 100.0, LimitType.Inclusive, LimitType.Inclusive);
			doubleParameter4.SetLimits(limits);
			// The maximum peak count starts at 100. An exclusive lower bound of 0 means valid
			// counts start at 1.
			LongParameter longParameter = new LongParameter(100L, 100L, DataValueType.Default, DataUnit.None, DisplayPrecisionType.FixedDigits, 0);
			longParameter.ConversionSupport = ConversionSupport.Other;
			SetParameter(KeyMaximumPeakCount, longParameter);
			longParameter = (base.GetParameter(KeyMaximumPeakCount) as LongParameter);
			text = string.Format(CultureInfo.InvariantCulture, Resources.StringFormat_0_1, (object)@default, (object)KeyMaximumPeakCount);
			longParameter.DisplayName = BaseUtilities.GetResourceString(text, true);
			LongParameterLimit limits2 = new LongParameterLimit(0L, 0L, LimitType.Exclusive, LimitType.Unlimited);
			longParameter.SetLimits(limits2);
			// The display threshold starts at 0 with no upper bound and gets no display name here.
			DoubleParameter doubleParameter5 = new DoubleParameter(0.0, 0.0, DataValueType.Auto, DataUnit.Uncategorized, DisplayPrecisionType.FixedDigits, 2);
			doubleParameter5.ConversionSupport = ConversionSupport.Other;
			SetParameter(KeyDisplayThreshold, doubleParameter5);
			doubleParameter5 = (base.GetParameter(KeyDisplayThreshold) as DoubleParameter);
			limits = new DoubleParameterLimit(0.0, 0.0, LimitType.Inclusive, LimitType.Unlimited);
			doubleParameter5.SetLimits(limits);
			// The signal-to-noise threshold starts at 30, with no upper bound.
			DoubleParameter doubleParameter6 = new DoubleParameter(30.0, 30.0, DataValueType.Default, DataUnit.None, DisplayPrecisionType.FixedDigits, 1);
			doubleParameter6.ConversionSupport = ConversionSupport.Other;
			SetParameter(KeySnrThreshold, doubleParameter6);
			doubleParameter6 = (base.GetParameter(KeySnrThreshold) as DoubleParameter);
			limits = new DoubleParameterLimit(0.0, 0.0, LimitType.Inclusive, LimitType.Unlimited);
			doubleParameter6.SetLimits(limits);
			LongParameter longParameter2 = new LongParameter(1L, 1L, DataValueType.Default, DataUnit.None, DisplayPrecisionType.FixedDigits, 0);
			longParameter2.ConversionSupport = ConversionSupport.Other;
			SetParameter(KeyInterimSumObjectCount, longParameter2);
			longParameter2 = (base.GetParameter(KeyInterimSumObjectCount) as LongParameter);
			// The interim-sum count has an inclusive minimum of 1 and no maximum.
			LongParameterLimit limits3 = new LongParameterLimit(1L, 0L, LimitType.Inclusive, LimitType.Unlimited);
			longParameter2.SetLimits(limits3);
			// The bool parameters are built by the same helpers VGetParameter uses, so both paths
			// give identical parameters.
			AddFilterOnHeightParameter();
			AddPerformFragmentAnnotation();
			AddPerformFAForNonFragments();
			// Runs last because it indexes every key registered above.
			UpdateReportableFlags();
		}

		/// <summary>
		/// The base constructor copies the parameters from source; reportable flags are then
		/// recomputed from the copied values.
		/// </summary>
		public PSetChromPeakFilter(PSetChromPeakFilter source)
			: base(source)
		{
			UpdateReportableFlags();
		}

		/// <summary>
		/// Accepts only another PSetChromPeakFilter and throws ArgumentException otherwise. The
		/// three fields are copied before the base copy, so if the base copy raises a change event,
		/// listeners already see the new field values.
		/// </summary>
		protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
		{
			PSetChromPeakFilter pSetChromPeakFilter = source as PSetChromPeakFilter;
			if (pSetChromPeakFilter == null)
			{
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				stringBuilder.AppendFormat(CultureInfo.CurrentUICulture, Resources.Exp_IncorrectType, GetType().ToString());
				throw new ArgumentException(stringBuilder.ToString());
			}
			m_AllowHeightFilters = pSetChromPeakFilter.AllowHeightFilters;
			m_AllowAreaFilters = pSetChromPeakFilter.AllowAreaFilters;
			m_UsedForFragmentFormulaAnnotation = pSetChromPeakFilter.m_UsedForFragmentFormulaAnnotation;
			base.VCopyFrom(source, fireChangedEvent);
		}

		protected override IParameter MakeClone()
		{
			return new PSetChromPeakFilter(this);
		}

		/// <summary>
		/// Locks the instance so the validity flag and reportable flags are updated together. The
		/// flags are recomputed each time so reporting follows the current filter choice.
		/// </summary>
		public override bool Validate()
		{
			lock (this)
			{
				bool flag = base.Validate();
				base.IsValid = flag;
				UpdateReportableFlags();
				return flag;
			}
		}

		/// <summary>
		/// Base elements come first, then the three fields as XmlConvert boolean text.
		/// </summary>
		protected override void WriteSubClassXml(XmlWriter writer)
		{
			base.WriteSubClassXml(writer);
			writer.WriteElementString(XML_KEY_HEIGHT_FILTER, XmlConvert.ToString(m_AllowHeightFilters));
			writer.WriteElementString(XML_KEY_AREA_FILTER, XmlConvert.ToString(m_AllowAreaFilters));
			writer.WriteElementString(XML_KEY_USED_FOR_FFA, XmlConvert.ToString(m_UsedForFragmentFormulaAnnotation));
		}

		/// <summary>
		/// Each call handles at most one of the three elements, chosen by the name at the reader's
		/// current position; any other name is left unread. XmlConvert.ToBoolean accepts "true",
		/// "false", "1" or "0" and throws FormatException on anything else.
		/// </summary>
		protected override void ReadSubClassXml(XmlReader reader)
		{
			base.ReadSubClassXml(reader);
			if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
			{
				string localName = reader.LocalName;
				if (!(localName == XML_KEY_HEIGHT_FILTER))
				{
					if (!(localName == XML_KEY_AREA_FILTER))
					{
						if (localName != XML_KEY_USED_FOR_FFA)
						{
							return;
						}
					}
					else
					{
						m_AllowAreaFilters = XmlConvert.ToBoolean(reader.ReadString());
						return;
					}
				}
				else
				{
					m_AllowHeightFilters = XmlConvert.ToBoolean(reader.ReadString());
					return;
				}
				m_UsedForFragmentFormulaAnnotation = XmlConvert.ToBoolean(reader.ReadString());
			}
		}

		/// <summary>
		/// Every threshold, plus the filter, display, interim-sum, SNR and height-choice
		/// parameters, is first made non-reportable. Then only the family picked by FilterOnHeight
		/// is reopened, bit by bit. Example: PeakFilter AreaPercent with FilterOnHeight false
		/// leaves only the area percentage reportable. The maximum peak count follows its own bit
		/// whatever the height choice; the two annotation flags are not touched.
		/// </summary>
		private void UpdateReportableFlags()
		{
			base[KeyPeakFilter].IsReportable = false;
			base[KeyDisplayThreshold].IsReportable = false;
			base[KeyInterimSumObjectCount].IsReportable = false;
			base[KeySnrThreshold].IsReportable = false;
			base[KeyfilterOnHeight].IsReportable = false;
			base[KeyPeakHeightAbsThreshold].IsReportable = false;
			base[KeyPeakHeightPctThreshold].IsReportable = false;
			base[KeyPeakAreaAbsThreshold].IsReportable = false;
			base[KeyPeakAreaPctThreshold].IsReportable = false;
			PeakFilterType peakFilter = PeakFilter;
			if (FilterOnHeight)
			{
				base[KeyPeakHeightAbsThreshold].IsReportable = ((peakFilter & PeakFilterType.AbsoluteHeight) > PeakFilterType.None);
				base[KeyPeakHeightPctThreshold].IsReportable = ((peakFilter & PeakFilterType.HeightPercent) > PeakFilterType.None);
			}
			else
			{
				base[KeyPeakAreaAbsThreshold].IsReportable = ((peakFilter & PeakFilterType.AbsoluteArea) > PeakFilterType.None);
				base[KeyPeakAreaPctThreshold].IsReportable = ((peakFilter & PeakFilterType.AreaPercent) > PeakFilterType.None);
			}
			base[KeyMaximumPeakCount].IsReportable = ((peakFilter & PeakFilterType.MaximumPeakCount) > PeakFilterType.None);
		}

		/// <summary>
		/// Resets the parameters through the base class, then restores the two allow fields;
		/// UsedForFragmentFormulaAnnotation keeps its current value.
		/// </summary>
		public override void SetToDefault()
		{
			base.SetToDefault();
			AllowHeightFilters = true;
			AllowAreaFilters = true;
		}

		/// <summary>
		/// Adds a missing FilterOnHeight, PerformFragmentAnnotation or
		/// PerformFormulaAnnotationForNonFragments parameter on first lookup, so sets built without
		/// them still answer these keys.
		/// </summary>
		protected override IParameter VGetParameter(string key)
		{
			if (key == KeyfilterOnHeight)
			{
				if (!ContainsKey(key))
				{
					AddFilterOnHeightParameter();
					BoolParameter obj = base.GetParameter(KeyfilterOnHeight) as BoolParameter;
					PeakFilterType peakFilter = PeakFilter;
					// FilterOnHeight is inferred from the filter bits. Any height bit gives true,
					// otherwise any area bit gives false, and with neither it stays at the
					// helper's false. Height is tested first, so a value carrying both kinds of
					// bit gives true.
					if ((peakFilter & PeakFilterType.AbsoluteHeight) == PeakFilterType.AbsoluteHeight || (peakFilter & PeakFilterType.HeightPercent) == PeakFilterType.HeightPercent)
					{
						obj.Value = true;
					}
					else if ((peakFilter & PeakFilterType.AbsoluteArea) == PeakFilterType.AbsoluteArea || (peakFilter & PeakFilterType.AreaPercent) == PeakFilterType.AreaPercent)
					{
						obj.Value = false;
					}
				}
			}
			else if (key == KeyPerformFragmentAnnotation)
			{
				if (!ContainsKey(key))
				{
					AddPerformFragmentAnnotation();
				}
			}
			else if (key == KeyPerformFormulaAnnotationForNonFrags && !ContainsKey(key))
			{
				AddPerformFAForNonFragments();
			}
			return base.VGetParameter(key);
		}

		/// <summary>
		/// Goes through MakeClone, and so through the copy constructor.
		/// </summary>
		public IPSetPeakFilter Clone()
		{
			return MakeClone() as IPSetPeakFilter;
		}

		/// <summary>
		/// Compares the two allow fields and the base set's contents;
		/// UsedForFragmentFormulaAnnotation is not compared, and other must not be null.
		/// </summary>
		public bool Equals(IPSetPeakFilter other)
		{
			return AllowHeightFilters == other.AllowHeightFilters && AllowAreaFilters == other.AllowAreaFilters && base.Equals((IParameterSet)other);
		}

		/// <summary>
		/// Defaults to false, meaning area filtering; unlike the two annotation flags, this
		/// parameter gets no display name.
		/// </summary>
		private void AddFilterOnHeightParameter()
		{
			BoolParameter boolParameter = new BoolParameter(false);
			SetParameter(KeyfilterOnHeight, boolParameter);
			boolParameter = (base.GetParameter(KeyfilterOnHeight) as BoolParameter);
			boolParameter.Value = false;
			boolParameter.DefaultValue = false;
		}

		/// <summary>
		/// The parameter is off by default, and its display name comes from a fixed resource key.
		/// </summary>
		private void AddPerformFragmentAnnotation()
		{
			BoolParameter boolParameter = new BoolParameter(false);
			SetParameter(KeyPerformFragmentAnnotation, boolParameter);
			boolParameter = (base.GetParameter(KeyPerformFragmentAnnotation) as BoolParameter);
			boolParameter.Value = false;
			boolParameter.DefaultValue = false;
			boolParameter.DisplayName = BaseUtilities.GetResourceString("AnnotateFragmentSpectrumPeaksWithFormulas", true);
		}

		/// <summary>
		/// Built the same way as the fragment annotation flag, with its own key and resource
		/// string.
		/// </summary>
		private void AddPerformFAForNonFragments()
		{
			BoolParameter boolParameter = new BoolParameter(false);
			SetParameter(KeyPerformFormulaAnnotationForNonFrags, boolParameter);
			boolParameter = (base.GetParameter(KeyPerformFormulaAnnotationForNonFrags) as BoolParameter);
			boolParameter.Value = false;
			boolParameter.DefaultValue = false;
			boolParameter.DisplayName = BaseUtilities.GetResourceString("AnnotateNonFragmentsWithFormulas", true);
		}
	}
}
