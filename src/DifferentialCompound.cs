/*
 * Pairs a reference compound with a sample compound and, when constructed, derives comparison
 * values into a ResultAttributeValueDictionary: which side was found, the abundance ratio, the
 * fold-change direction, retention-time and mass differences, the averages, and a mass@rt label. A
 * static constructor builds one attribute-definition table that every instance's dictionary
 * shares, including instances rebuilt by deserialization. The IResultAttributes and
 * IResultAttributeDefinitions members forward to the value dictionary or to that shared table. The
 * CompoundId value is not derived here; the owning list writes it later through the internal Id
 * setter, and can also swap the unit dictionary.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	/// <summary>
	/// Stores attributes of a pair of compounds that were differentially related.
	/// </summary>
	[Serializable]
	public class DifferentialCompound : IDifferentialCompound, ICloneable, ISerializable
	{
		/// <summary>
		/// Written to and read back from the serialization stream under the prefixed key
		/// "m_version".
		/// </summary>
		private int m_version = 1;
		private ICompound m_referenceCpd;
		private ICompound m_sampleCpd;
		private ResultAttributeValueDictionary m_valueDict;
		/// <summary>
		/// Attribute read from both compounds to form the abundance ratio; every constructor
		/// overwrites this Ht default.
		/// </summary>
		private ResultAttribute m_intensityAttr = ResultAttribute.Ht;
		/// <summary>
		/// One table for all instances, filled by the static constructor; each value dictionary
		/// refers to it, and deserialized dictionaries are reattached to it.
		/// </summary>
		private static AttributeDefinitions m_s_attrDefs;

		/// <summary>
		/// Constructs a differential compound from a reference compound and a sample compound.
		/// </summary>
		public DifferentialCompound(ICompound reference, ICompound sample, ResultAttribute intensityAttr,
			IUnitDictionary unitDictionary)
		{
			m_referenceCpd = reference;
			m_sampleCpd = sample;
			m_intensityAttr = intensityAttr;
			// The shared definitions are available here because the static constructor has already
			// filled m_s_attrDefs.
			m_valueDict = new ResultAttributeValueDictionary(m_s_attrDefs, unitDictionary);
			m_valueDict.LastPrecisionUpdate = DateTime.MinValue;

			// ComputeAttributes reads m_valueDict and m_intensityAttr, so it must run after both
			// are set; CompoundId stays empty until the owning list's Add assigns it.
			ComputeAttributes();
		}

		/// <summary>
		/// Copy-constructor.
		/// </summary>
		private DifferentialCompound(DifferentialCompound diffcmpd)
		{
			// Each present compound is cloned through ICompound.Clone, and a missing one stays
			// null.
			if (diffcmpd.m_referenceCpd != null)
				m_referenceCpd = diffcmpd.m_referenceCpd.Clone();
			else
				m_referenceCpd = null;
			if (diffcmpd.m_sampleCpd != null)
				m_sampleCpd = diffcmpd.m_sampleCpd.Clone();
			else
				m_sampleCpd = null;

			m_intensityAttr = diffcmpd.m_intensityAttr;
			// The dictionary is built from the source's dictionary through its copy constructor
			// rather than by calling ComputeAttributes, so nothing is derived again.
			m_valueDict = new ResultAttributeValueDictionary(diffcmpd.m_valueDict);
		}

		/// <summary>
		/// Runs before any instance is created, so the constructors can rely on m_s_attrDefs being
		/// filled.
		/// </summary>
		static DifferentialCompound()
		{
			InitializeAttributeDefinitions();
		}

		#region Serialization Support

		/// <summary>
		/// Each stream entry is named this prefix plus the field name; m_s_unitDictKey names the
		/// entry for the unit dictionary.
		/// </summary>
		static string m_s_prefix = "DifferentialCompound_";
		static string m_s_unitDictKey = "m_s_unitDictKey";

		/// <summary>
		/// Reads back the entries GetObjectData writes, under the same prefixed keys; the compounds
		/// are cast to Compound because that is the declared type they were written with.
		/// </summary>
		private DifferentialCompound(SerializationInfo info, StreamingContext context)
		{
			m_version = info.GetInt32(m_s_prefix + "m_version");
			m_referenceCpd = (Compound)info.GetValue(m_s_prefix + "m_referenceCpd", typeof(Compound));
			m_sampleCpd = (Compound)info.GetValue(m_s_prefix + "m_sampleCpd", typeof(Compound));
			var unitDict = (IUnitDictionary)info.GetValue(m_s_prefix + m_s_unitDictKey, typeof(IUnitDictionary));

			m_intensityAttr = (ResultAttribute)info.GetValue(m_s_prefix + "m_intensityAttr", typeof(ResultAttribute));
			m_valueDict = (ResultAttributeValueDictionary)info.GetValue(m_s_prefix + "m_valueDict",
				typeof(ResultAttributeValueDictionary));

			// The shared definitions and the unit dictionary are attached to the restored
			// dictionary here, in the same way the public constructor passes them in.
			m_valueDict.AttrDefDictionary = m_s_attrDefs;
			m_valueDict.UnitDictionary = unitDict;
			m_valueDict.LastPrecisionUpdate = DateTime.MinValue;
		}

		/// <summary>
		/// Returns data needed to serialize the DifferentialCompound object.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(m_s_prefix + "m_version", m_version);
			// Both compounds are recorded with the declared type Compound, which the deserializing
			// constructor's casts expect.
			info.AddValue(m_s_prefix + "m_referenceCpd", m_referenceCpd, typeof(Compound));
			info.AddValue(m_s_prefix + "m_sampleCpd", m_sampleCpd, typeof(Compound));
			info.AddValue(m_s_prefix + "m_intensityAttr", m_intensityAttr, typeof(ResultAttribute));
			info.AddValue(m_s_prefix + "m_valueDict", m_valueDict, typeof(ResultAttributeValueDictionary));
			// The unit dictionary is stored as its own entry so the deserializing constructor can
			// reattach it to m_valueDict.
			info.AddValue(m_s_prefix + m_s_unitDictKey, m_valueDict.UnitDictionary, typeof(IUnitDictionary));
		}

		#endregion

		#region Attribute Support

		/// <summary>
		/// Gets the resource accessor that contains information about result attributes.
		/// </summary>
		public static IResultAttributeDefinitions ResultAttributeDefinitions
		{
			get { return m_s_attrDefs; }
		}

		/// <summary>
		/// Registers the ten attributes this class can hold under the "Cpd" prefix; each entry
		/// gives the attribute, its value type and the DataValueType that picks its unit.
		/// </summary>
		static void InitializeAttributeDefinitions()
		{
			string prefix = "Cpd";
			m_s_attrDefs = new AttributeDefinitions(prefix);
			m_s_attrDefs.Add(ResultAttribute.CompoundId, typeof(Int32), DataValueType.None, false, true, false);
			m_s_attrDefs.Add(ResultAttribute.Found, typeof(Found), DataValueType.None, false, false, true);
			m_s_attrDefs.Add(ResultAttribute.AbundanceRatio, typeof(Double), DataValueType.None, false, false, true);
			m_s_attrDefs.Add(ResultAttribute.AvgMass, typeof(Double), DataValueType.Mass, false, false, true);
			m_s_attrDefs.Add(ResultAttribute.AvgRt, typeof(Double), DataValueType.Time, false, false, true);
			m_s_attrDefs.Add(ResultAttribute.DiffDirection, typeof(FoldChangeDirection), DataValueType.None, false, false, true);
			m_s_attrDefs.Add(ResultAttribute.Label, typeof(string), DataValueType.None, true, false, true);
			// ExactMassMilli matches the multiplication by 1000 in ComputeAttributes and the
			// millidalton unit the owning list maps to this type.
			m_s_attrDefs.Add(ResultAttribute.MzDifference, typeof(Double), DataValueType.ExactMassMilli, false, false, true);
			m_s_attrDefs.Add(ResultAttribute.RtDifference, typeof(Double), DataValueType.TimeMinutes, false, false, true);
			m_s_attrDefs.Add(ResultAttribute.PpmDifference, typeof(Double), DataValueType.ExactMassPpm, false, false, true);
		}

		/// <summary>
		/// Clears every value first, so a rerun leaves no stale result from earlier compounds.
		/// </summary>
		void ComputeAttributes()
		{
			((IResultAttributes)this).ClearAllValues();

			if (m_sampleCpd != null && m_referenceCpd != null)
			{
				m_valueDict[ResultAttribute.Found] = Found.Both;

				// A ratio is stored only when both compounds hold the intensity attribute;
				// otherwise neither AbundanceRatio nor DiffDirection is set.
				if (((IResultAttributes)m_sampleCpd).HasValue(m_intensityAttr) &&
					((IResultAttributes)m_referenceCpd).HasValue(m_intensityAttr))
				{
					// A zero reference intensity yields NaN instead of dividing; for example,
					// sample 500 over reference 200 stores 2.5.
					if ((double)((IResultAttributes)m_referenceCpd).Value(m_intensityAttr) == 0.0)
						m_valueDict[ResultAttribute.AbundanceRatio] = double.NaN;
					else
					{
						m_valueDict[ResultAttribute.AbundanceRatio] =
							(double)((IResultAttributes)m_sampleCpd).Value(m_intensityAttr) /
							(double)((IResultAttributes)m_referenceCpd).Value(m_intensityAttr);
					}
				}

				// An unset attribute reads back as null, so this skips the direction when no ratio
				// was stored; the casting getters such as AbundanceRatio and UpDownRegulation need
				// HasValue checked first, because null cannot be unboxed.
				if (m_valueDict[ResultAttribute.AbundanceRatio] != null)
				{
					double ratio = (double)m_valueDict[ResultAttribute.AbundanceRatio];

					// NaN is tested first because every comparison with NaN is false, so none of
					// the later branches would match it; a ratio of 2.5 gives Up and 0.4 gives
					// Down.
					if (Double.IsNaN(ratio))
						m_valueDict[ResultAttribute.DiffDirection] = FoldChangeDirection.Undetermined;
					else if (ratio == 1.0)
						m_valueDict[ResultAttribute.DiffDirection] = FoldChangeDirection.Equal;
					else if (ratio > 1.0)
						m_valueDict[ResultAttribute.DiffDirection] = FoldChangeDirection.Up;
					else if (ratio < 1.0)
						m_valueDict[ResultAttribute.DiffDirection] = FoldChangeDirection.Down;
				}

				if (((IResultAttributes)m_sampleCpd).HasValue(ResultAttribute.RetentionTime) &&
					((IResultAttributes)m_referenceCpd).HasValue(ResultAttribute.RetentionTime))
				{
					// The difference is sample minus reference; for example, 5.2 and 5.0 give 0.2
					// and an average of 5.1.
					m_valueDict[ResultAttribute.RtDifference] =
						m_sampleCpd.RetentionTime - m_referenceCpd.RetentionTime;
					m_valueDict[ResultAttribute.AvgRt] =
						(m_sampleCpd.RetentionTime + m_referenceCpd.RetentionTime) / 2.0;
				}

				if (((IResultAttributes)m_sampleCpd).HasValue(ResultAttribute.Mass) &&
					((IResultAttributes)m_referenceCpd).HasValue(ResultAttribute.Mass))
				{
					// The difference is stored in millidaltons; for example, sample 300.005 and
					// reference 300.000 give 5, a ppm difference of 0.005 / 300 * 1e6 ≈ 16.7, and
					// an average mass of 300.0025.
					m_valueDict[ResultAttribute.MzDifference] = (m_sampleCpd.Mass - m_referenceCpd.Mass) * 1000;
					m_valueDict[ResultAttribute.PpmDifference] =
						(m_sampleCpd.Mass - m_referenceCpd.Mass) / m_referenceCpd.Mass * 1e6;
					m_valueDict[ResultAttribute.AvgMass] = (m_sampleCpd.Mass + m_referenceCpd.Mass) / 2.0;

					// The label reads the AvgMass and AvgRt already stored, so it must follow
					// them; a pair where either side lacks a mass gets no label, even when
					// retention times exist.
					SetDiffCpdLabel();
				}
			}
			else // one of the two compounds is missing, choose the found one 
			{
				// The reference compound takes precedence if present; when both are null, Found is
				// recorded as Sample and no other attribute is set.
				ICompound found = m_sampleCpd;
				if (m_referenceCpd != null)
				{
					found = m_referenceCpd;
					m_valueDict[ResultAttribute.Found] = Found.Reference;
				}
				else
				{
					m_valueDict[ResultAttribute.Found] = Found.Sample;
				}

				if (found != null)
				{
					// The lone compound's mass and retention time become the averages, and no
					// ratio, direction or difference is stored.
					if (((IResultAttributes)found).HasValue(ResultAttribute.Mass))
						m_valueDict[ResultAttribute.AvgMass] = found.Mass;
					if (((IResultAttributes)found).HasValue(ResultAttribute.RetentionTime))
						m_valueDict[ResultAttribute.AvgRt] = found.RetentionTime;

					SetDiffCpdLabel();
				}
			}
		}

		/// <summary>
		/// Builds "mass@rt" from the dictionary's formatted strings, so it follows the dictionary's
		/// units and precision; a missing part is left empty beside the "@" separator.
		/// </summary>
		void SetDiffCpdLabel()
		{
			string mass = string.Empty;
			string rt = string.Empty;

			IResultAttributes values = this;
			if (values.HasValue(ResultAttribute.AvgMass))
				mass = values.ValueString(ResultAttribute.AvgMass);
			if (values.HasValue(ResultAttribute.AvgRt))
				rt = values.ValueString(ResultAttribute.AvgRt);

			m_valueDict[ResultAttribute.Label] = mass + "@" + rt;
		}
		#endregion

		#region IDifferentialCompound public members
		/// <summary>
		/// Gets the reference (sample) copy of the compound that this object tracks differentially.  Returns null if the reference compound wasn't found.
		/// </summary>
		public ICompound ReferencedCompound { get { return m_referenceCpd; } }
		/// <summary>
		/// Gets the sample (target) copy of the compound that this object tracks differentially.  Returns null if the sample compound wasn't found.
		/// </summary>
		public ICompound SampleCompound { get { return m_sampleCpd; } }

		/// <summary>
		/// An integer identifier of the differential compound.
		/// </summary>
		public Int32 CompoundID { get { return (int)m_valueDict[ResultAttribute.CompoundId]; } }
		/// <summary>
		/// A character code denoting the name of the differential compound.
		/// </summary>
		public string CompoundLabel { get { return (string)m_valueDict[ResultAttribute.Label]; } }
		/// <summary>
		/// A unitless ratio of intensities of sample to reference compounds.
		/// </summary>
		public double AbundanceRatio { get { return (double)m_valueDict[ResultAttribute.AbundanceRatio]; } }
		/// <summary>
		/// An arithmetic mean of masses of reference and sample compounds.
		/// </summary>
		public double AverageMass { get { return (double)m_valueDict[ResultAttribute.AvgMass]; } }
		/// <summary>
		/// An arithmetic mean of retention times of compounds.
		/// </summary>
		public double AverageRetentionTime { get { return (double)m_valueDict[ResultAttribute.AvgRt]; } }
		/// <summary>
		/// The direction of fold change of compound intensity (up or down).
		/// </summary>
		public FoldChangeDirection UpDownRegulation { get { return (FoldChangeDirection)m_valueDict[ResultAttribute.DiffDirection]; } }
		/// <summary>
		/// Indicates if the differential compound was found in one or both of the compounds.
		/// </summary>
		public Found Found { get { return (Found)m_valueDict[ResultAttribute.Found]; } }
		#endregion

		#region IResultAttributeDefinitions interface implementation
		/// <summary>
		/// Each definition query is answered by the shared static table, so every instance answers
		/// the same way.
		/// </summary>
		string IResultAttributeDefinitions.AbbreviatedName(ResultAttribute attribute)
		{
			return ResultAttributeDefinitions.AbbreviatedName(attribute);
		}
		ResultAttribute IResultAttributeDefinitions.AttributeFromDisplayName(string name)
		{
			return ResultAttributeDefinitions.AttributeFromDisplayName(name);
		}
		ResultAttribute IResultAttributeDefinitions.AttributeFromAbbreviatedName(string name)
		{
			return ResultAttributeDefinitions.AttributeFromAbbreviatedName(name);
		}
		string IResultAttributeDefinitions.Category(ResultAttribute attribute)
		{
			return ResultAttributeDefinitions.Category(attribute);
		}
		DataValueType IResultAttributeDefinitions.DataValueType(ResultAttribute attribute)
		{
			return ResultAttributeDefinitions.DataValueType(attribute);
		}
		string IResultAttributeDefinitions.Description(ResultAttribute attribute)
		{
			return ResultAttributeDefinitions.Description(attribute);
		}
		string IResultAttributeDefinitions.DisplayName(ResultAttribute attribute, StringCasing casing)
		{
			return ResultAttributeDefinitions.DisplayName(attribute, casing);
		}
		bool IResultAttributeDefinitions.IsSupported(ResultAttribute attribute)
		{
			return ResultAttributeDefinitions.IsSupported(attribute);
		}
		IResultAttributeDefinitions IResultAttributeDefinitions.NextLevel
		{
			get { return ResultAttributeDefinitions.NextLevel; }
		}
		bool IResultAttributeDefinitions.SuitableForObjectLabel(ResultAttribute attribute)
		{
			return ResultAttributeDefinitions.SuitableForObjectLabel(attribute);
		}
		bool IResultAttributeDefinitions.SuitableForTable(ResultAttribute attribute)
		{
			return ResultAttributeDefinitions.SuitableForTable(attribute);
		}
		List<ResultAttribute> IResultAttributeDefinitions.SupportedAttributes
		{
			get { return ResultAttributeDefinitions.SupportedAttributes; }
		}
		Type IResultAttributeDefinitions.Type(ResultAttribute attribute)
		{
			return ResultAttributeDefinitions.Type(attribute);
		}
		string IResultAttributeDefinitions.ResourceAssembly(ResultAttribute attribute, StringType stringType)
		{
			return ResultAttributeDefinitions.ResourceAssembly(attribute, stringType);
		}
		#endregion

		#region IResultAttributesInterface
		/// <summary>
		/// Value queries and clears go to m_valueDict, the same dictionary ComputeAttributes fills.
		/// </summary>
		List<ResultAttribute> IResultAttributes.ValuedAttributes
		{
			get { return ((IResultAttributes)m_valueDict).ValuedAttributes; }
		}

		IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
		{
			return ((IResultAttributes)m_valueDict).UnitsAndPrecision(dvType);
		}

		bool IResultAttributes.HasValue(ResultAttribute attribute)
		{
			return ((IResultAttributes)m_valueDict).HasValue(attribute);
		}

		void IResultAttributes.ClearValues(ResultAttribute attribute)
		{
			((IResultAttributes)m_valueDict).ClearValues(attribute);
		}

		void IResultAttributes.ClearAllValues()
		{
			((IResultAttributes)m_valueDict).ClearAllValues();
		}

		object IResultAttributes.Value(ResultAttribute attribute)
		{
			return ((IResultAttributes)m_valueDict).Value(attribute);
		}

		string IResultAttributes.ValueString(ResultAttribute attribute)
		{
			return ((IResultAttributes)m_valueDict).ValueString(attribute);
		}

		object IResultAttributes.RoundedValue(ResultAttribute attribute)
		{
			return ((IResultAttributes)m_valueDict).RoundedValue(attribute);
		}
		#endregion

		#region Public Methods and Properties

		object ICloneable.Clone()
		{
			// Uses the private copy constructor, which clones both compounds and copies the stored
			// values.
			return new DifferentialCompound(this);
		}

		/// <summary>
		/// Converts units used for representing attribute values.
		/// </summary>
		/// <exception cref="ArgumentException">
		/// A unit converter for specified 
		/// <see cref="Agilent.MassSpectrometry.DataAnalysis.IPSetUnits"/> was not found. 
		/// It does not contain a condition that defines units 
		/// for specified <see cref="Agilent.MassSpectrometry.DataAnalysis.IPSetUnits"/>.
		/// </exception>
		public bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
		{
			double timeInMinutes = 0;
			// Whatever UnitConverterDelayChange returns is handed to UnitConverterDelayRestore in
			// the finally block, so the restore runs even when the conversion throws.
			double prevTimeDelay = FXDataBase.UnitConverterDelayChange(ref converter, timeInMinutes);
			try
			{
				return ((IConvertibleValueContainer)m_valueDict).ConvertUnits(units, converter);
			}
			finally
			{
				FXDataBase.UnitConverterDelayRestore(converter, prevTimeDelay);
			}
		}

		/// <summary>
		/// Actual update happens on every ResultAttribute value retrieval.
		/// </summary>
		public bool UpdatePrecision()
		{
			return false;
		}

		/// <summary>
		/// Used by the owning list to point a cloned or deserialized compound at the list's unit
		/// dictionary.
		/// </summary>
		internal IUnitDictionary UnitDictionary
		{
			set
			{
				m_valueDict.UnitDictionary = value;
			}
		}

		/// <summary>
		/// Written by the owning list's Add; until then CompoundId has no value.
		/// </summary>
		internal int Id
		{
			set
			{
				m_valueDict[ResultAttribute.CompoundId] = value;
			}
		}

		#endregion
	}
}
