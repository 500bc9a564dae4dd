/*
 * Holds the m/z values computed for an ion formula (calculated, monoisotopic and reference m/z,
 * mass defect) and a species string, and derives mass error in mDa and ppm from the calculated and
 * reference m/z. Each stored attribute has its own "has value" flag: setters raise the flag, the
 * Clear methods lower it, and the typed getters throw until it is raised. A lazily built static
 * table gives each of the seven attributes a CLR type, a DataValueType and resource-backed names,
 * and every generic accessor and definition lookup reads from that table. A per-instance unit
 * dictionary, together with PrecisionLibrary, decides how values are formatted and rounded;
 * ConvertUnits rewrites stored values when units change and then calls UpdatePrecision. The
 * interface members are explicit implementations, so the class casts this to an interface wherever
 * it calls one of them.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// CalculatedMass is a class that has values associated with the Calculated Mass of 
  /// an ion formula. Note that your implementation of an ICompoundResult object could contain a
  /// CalculatedMass object as one of its attributes.
  /// </summary>
  [Serializable()]
  public class CalculatedMass : ICalculatedMass, IConvertibleValueContainer, ICloneable, IResultAttributes, IResultAttributeDefinitions
  {
    #region Private fields

    /// <summary>
    /// Built once by DefaultAttributes and shared by every instance: the seven supported attributes
    /// with their CLR type, DataValueType and resource-backed names. PrecisionValues reads it
    /// directly, so DefaultAttributes must have run before that happens.
    /// </summary>
    private static Dictionary<ResultAttribute, ResultAttributeInfo> m_staticAttrs;
    /// <summary>
    /// Static list of the supported attributes, sorted by display name, filled on first
    /// construction and reused by UpdatePrecision.
    /// </summary>
    private static List<ResultAttribute> m_supportedAttrs;
    /// <summary>
    /// One flag per key of the static table. Difference and RelativeDifference keep false here
    /// because HasValue derives them from the Mz and ReferenceMz flags instead.
    /// </summary>
    private Dictionary<ResultAttribute, bool> m_hasValues;
    /// <summary>
    /// Display unit per DataValueType for this instance: Da for m/z, ppm for relative error and mDa
    /// for delta mass until ConvertUnits replaces a unit.
    /// </summary>
    private Dictionary<DataValueType, IUnitsAndPrecision> m_unitDict;

    private double m_calculatedMz;
    private double m_massDefect;
    private double m_referenceMz;
    private string m_species;
    /// <summary>
    /// Marked optional so a stream without this field still deserializes; OnDeserializing presets
    /// it to 0.0 for that case.
    /// </summary>
    [OptionalField(VersionAdded = 2)]
    private double m_monoIsotopicMz;
    /// <summary>
    /// Time of the last precision refresh seen by UpdatePrecision. It starts at DateTime.MinValue,
    /// so the first comparison treats any change recorded by the library as newer; copies reset it.
    /// </summary>
    private DateTime m_lastPrecisionUpdate;
    #endregion

    #region Private attribute and unit methods

    /// <summary>
    /// Builds one table entry from the resource key "ResultAttribute_" plus the enum name, for
    /// example "ResultAttribute_Mz", looked up three times for the abbreviation, description and
    /// display name in title case. A lookup that yields null is stored as an empty string, so later
    /// name comparisons never see null. Dictionary.Add throws on a repeated attribute, so each
    /// attribute can be registered only once.
    /// </summary>
    private static void AddNewAttributeInfo(ResultAttribute attribute, Type attrType, DataValueType dataValueType)
    {
      var newAttr = new ResultAttributeInfo();

      newAttr.Type = attrType;

      // grab the resource string to use as the default display name
      //
      string resourceAssembly = "CalculatedMass";
      string resourceKey = string.Format("ResultAttribute_{0}", attribute.ToString());

      newAttr.AbbreviatedName = BaseUtilities.GetResourceString(resourceKey, resourceAssembly, StringType.Abbreviation, StringCasing.TitleCase, true);
      newAttr.Description = BaseUtilities.GetResourceString(resourceKey, resourceAssembly, StringType.Description, StringCasing.TitleCase, true);
      newAttr.DisplayName = BaseUtilities.GetResourceString(resourceKey, resourceAssembly, StringType.DisplayName, StringCasing.TitleCase, true);

      newAttr.DataValueType = dataValueType;


      if (null == newAttr.AbbreviatedName)
      {
        newAttr.AbbreviatedName = string.Empty;
      }
      if (null == newAttr.Description)
      {
        newAttr.Description = string.Empty;
      }
      if (null == newAttr.DisplayName)
      {
        newAttr.DisplayName = string.Empty;
      }

      m_staticAttrs.Add(attribute, newAttr);
    }


    /// <summary>
    /// Fills the static table on the first call and returns the same dictionary afterwards.
    /// Difference is typed DeltaMass, RelativeDifference RelativeMassError, the four m/z-type
    /// values MzCoordinate, and Species is a string with no DataValueType.
    /// </summary>
    private static Dictionary<ResultAttribute, ResultAttributeInfo> DefaultAttributes()
    {
      if (null != m_staticAttrs)
      {
        return m_staticAttrs;
      }
      m_staticAttrs = new Dictionary<ResultAttribute, ResultAttributeInfo>();

      AddNewAttributeInfo(ResultAttribute.Difference, typeof(double), DataValueType.DeltaMass);
      AddNewAttributeInfo(ResultAttribute.RelativeDifference, typeof(double), DataValueType.RelativeMassError);
      AddNewAttributeInfo(ResultAttribute.MassDefect, typeof(double), DataValueType.MzCoordinate);
      AddNewAttributeInfo(ResultAttribute.ReferenceMz, typeof(double), DataValueType.MzCoordinate);
      AddNewAttributeInfo(ResultAttribute.Mz, typeof(double), DataValueType.MzCoordinate);
      AddNewAttributeInfo(ResultAttribute.Species, typeof(string), DataValueType.NotSpecified);
      AddNewAttributeInfo(ResultAttribute.MonoisotopicMz, typeof(double), DataValueType.MzCoordinate);

      return m_staticAttrs;
    }

    #endregion

    /// <summary>
    /// Runs before the serialized fields are assigned, so a stream lacking the optional field
    /// leaves m_monoIsotopicMz at 0.0.
    /// </summary>
    [OnDeserializing]
    private void OnDeserializing(StreamingContext context)
    {
      m_monoIsotopicMz = 0.0;
    }

    readonly int m_version = 2;

    /// <summary>
    /// Constructs a CalculatedMass with no values for each attribute.
    /// </summary>
    public CalculatedMass()
    {
      // first set all result attributes to not defined
      m_hasValues = new Dictionary<ResultAttribute, bool>();
      // Every attribute in the static table, including the derived Difference and
      // RelativeDifference, gets a false flag, so indexer lookups on m_hasValues never miss a
      // supported key.
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in defaultAttrs)
      {
        m_hasValues.Add(kvp.Key, false);
      }
      InitializeUnitDictionary();

      // now instruct this object what attributes it's supposed to represent
      //
      if (null == m_supportedAttrs)
      {
        // Goes through the private property, which sorts the list and caches it in the static
        // field on first use; later instances reuse that list.
        m_supportedAttrs = this.SupportedAttributes;
      }
      m_calculatedMz = 0.0;
      m_referenceMz = 0.0;
      m_massDefect = 0.0;
      m_monoIsotopicMz = 0.0;
      m_species = string.Empty;
      m_lastPrecisionUpdate = DateTime.MinValue;
    }

    /// <summary>
    /// Only three DataValueTypes get an entry. Species (NotSpecified) has none, so CurrentUnit
    /// returns NotASupportedUnit for it.
    /// </summary>
    private void InitializeUnitDictionary()
    {
      m_unitDict = new Dictionary<DataValueType, IUnitsAndPrecision>();

      // initialize this object's unit dictionary for all the supported ResultAttributes in use
      //
      m_unitDict.Add(DataValueType.MzCoordinate, new DvTypeAndUnits(DataValueType.MzCoordinate, DataUnit.da));
      m_unitDict.Add(DataValueType.RelativeMassError, new DvTypeAndUnits(DataValueType.RelativeMassError, DataUnit.PartPerMillion));
      m_unitDict.Add(DataValueType.DeltaMass, new DvTypeAndUnits(DataValueType.DeltaMass, DataUnit.Millidalton));
    }

    /// <summary>
    /// Copy constructor. Constructs a copy of the passed CalculatedMass object
    /// </summary>
    /// <param name="source">The CalculatedMass that is copied </param>
    public CalculatedMass(CalculatedMass source)
    {
      // With a null source nothing is assigned: m_hasValues and m_unitDict stay null, and any
      // later call that indexes them throws NullReferenceException.
      if (null != source)
      {
        // the source was itself constructed only from an empty constructor,
        //    so can safely access its contained reference variables

        // first set all result attributes to not defined
        m_hasValues = new Dictionary<ResultAttribute, bool>();
        // Flags are copied entry by entry into a new dictionary, so clearing values on one object
        // leaves the other's flags unchanged.
        foreach (KeyValuePair<ResultAttribute, bool> kvp in source.m_hasValues)
        {
          m_hasValues.Add(kvp.Key, kvp.Value);
        }

        m_unitDict = new Dictionary<DataValueType, IUnitsAndPrecision>();
        // Reads through UnitsDictionary, which builds the default units if the source has none,
        // and constructs a new DvTypeAndUnits from each source entry instead of sharing the
        // dictionary.
        foreach (KeyValuePair<DataValueType, IUnitsAndPrecision> kvp in source.UnitsDictionary)
        {
          m_unitDict.Add(kvp.Key, new DvTypeAndUnits(kvp.Value));
        }
        // now instruct this object what attributes it's supposed to represent

        if (null == m_supportedAttrs)
        {
          m_supportedAttrs = this.SupportedAttributes;
        }
        m_calculatedMz = source.m_calculatedMz;
        m_referenceMz = source.m_referenceMz;
        m_massDefect = source.m_massDefect;
        m_species = source.m_species;
        m_monoIsotopicMz = source.m_monoIsotopicMz;
        // The precision timestamp is not copied, so the copy's first UpdatePrecision compares from
        // DateTime.MinValue.
        m_lastPrecisionUpdate = DateTime.MinValue;
      }
    }


    #region ICalculatedMass interface implementation

    /// <summary>
    /// The getter throws InvalidOperationException until the setter has run. Setting any value,
    /// including 0.0, marks Mz as valued.
    /// </summary>
    double ICalculatedMass.CalculatedMz
    {
      get
      {
        if (!m_hasValues[ResultAttribute.Mz])
        {
          throw new InvalidOperationException("Cannot return a value for Mz; no value has been set");
        }
        return m_calculatedMz;
      }
      set
      {
        m_calculatedMz = value;
        m_hasValues[ResultAttribute.Mz] = true;
      }
    }

    double ICalculatedMass.MonoisotopicMz
    {
      get
      {
        if (!m_hasValues[ResultAttribute.MonoisotopicMz])
        {
          throw new InvalidOperationException("Cannot return a value for MonoisotopicMz; no value has been set");
        }
        return m_monoIsotopicMz;
      }
      set
      {
        m_monoIsotopicMz = value;
        m_hasValues[ResultAttribute.MonoisotopicMz] = true;
      }
    }

    double ICalculatedMass.MassDefect
    {
      get
      {
        if (!m_hasValues[ResultAttribute.MassDefect])
        {
          throw new InvalidOperationException("Cannot return a value for MassDefect; no value has been set");
        }
        return m_massDefect;
      }
      set
      {
        m_massDefect = value;
        m_hasValues[ResultAttribute.MassDefect] = true;
      }
    }

    /// <summary>
    /// Setting this together with Mz is what lets HasValue report Difference and
    /// RelativeDifference.
    /// </summary>
    double ICalculatedMass.ReferenceMz
    {
      get
      {
        if (!m_hasValues[ResultAttribute.ReferenceMz])
        {
          throw new InvalidOperationException("Cannot return a value for ReferenceMz; no value has been set");
        }
        return m_referenceMz;
      }
      set
      {
        m_referenceMz = value;
        m_hasValues[ResultAttribute.ReferenceMz] = true;
      }
    }

    /// <summary>
    /// Read-only. It is recomputed in mDa from Mz and ReferenceMz on every read, so it follows
    /// whatever mass-error direction MassErrorCalcConfig returns at that moment.
    /// </summary>
    double ICalculatedMass.Difference
    {
      get
      {
        // Fails when either m/z is unset or the two differ by more than 1.0, the same rule
        // HasValue applies.
        if (!((IResultAttributes)this).HasValue(ResultAttribute.Difference))
        {
          throw new InvalidOperationException(BaseUtilities.GetResourceString("Invalid_Value_For_Difference", true) +
                            BaseUtilities.GetResourceString("InvalidMz_ReferenceMz", true));
        }
        // Example: Mz 500.2510 and ReferenceMz 500.2500 give +1.0 mDa under Absolute and -1.0 mDa
        // under Reverse; any other setting returns NaN.
        MassErrorCalculation calcType = MassErrorCalcConfig.GetMassErrorCalConfig();
        if (calcType == MassErrorCalculation.Absolute)
        {
          return (m_calculatedMz - m_referenceMz) * 1000.0; // Convert da to mda
        }
        if (calcType == MassErrorCalculation.Reverse)
        {
          return (m_referenceMz - m_calculatedMz) * 1000.0; // Convert da to mda
        }
        return System.Double.NaN;
      }
    }

    /// <summary>
    /// Uses the same availability rule as Difference but returns ppm. The denominator is the
    /// reference m/z for Absolute and the calculated m/z for Reverse.
    /// </summary>
    double ICalculatedMass.RelativeDifference
    {
      get
      {
        if (!((IResultAttributes)this).HasValue(ResultAttribute.RelativeDifference))
        {
          throw new InvalidOperationException(BaseUtilities.GetResourceString("Invalid_Value_For_RelativeDifference", true) +
                            BaseUtilities.GetResourceString("InvalidMz_ReferenceMz", true));
        }
        MassErrorCalculation calcType = MassErrorCalcConfig.GetMassErrorCalConfig();
        
        // Example: Mz 500.2510 and ReferenceMz 500.2500 give 1e6 × 0.0010 / 500.25 ≈ 2.0 ppm. A
        // zero denominator falls through to NaN instead of dividing.
        if (calcType == MassErrorCalculation.Absolute && (m_referenceMz != 0))
        {
          return 1e6 * (m_calculatedMz - m_referenceMz) / m_referenceMz;
        }
        
        if (calcType == MassErrorCalculation.Reverse && (m_calculatedMz != 0))
        {
          return 1e6 * (m_referenceMz - m_calculatedMz) / m_calculatedMz;
        }
        return System.Double.NaN;
      }
    }

    /// <summary>
    /// Null is accepted and still marks Species as valued; Value and ValueString then return null
    /// for it.
    /// </summary>
    string ICalculatedMass.IonSpecies
    {
      get
      {
        if (!m_hasValues[ResultAttribute.Species])
        {
          throw new InvalidOperationException("Cannot return a value for Species; no value has been set");
        }
        return m_species;
      }
      set
      {
        m_species = value;
        m_hasValues[ResultAttribute.Species] = true;
      }
    }
    #endregion

    #region IResultAttributes interface implementation

    /// <summary>
    /// Only the flags change and the stored numbers stay in their fields, yet every getter throws
    /// afterwards. The keys are copied into a new list so the loop enumerates a snapshot rather
    /// than the dictionary it writes to.
    /// </summary>
    void IResultAttributes.ClearAllValues()
    {
      foreach (ResultAttribute key in new List<ResultAttribute>(m_hasValues.Keys))
      {
        switch (key)
        {
          case ResultAttribute.Difference:
          case ResultAttribute.RelativeDifference:
            // can't clear these attributes - they are derivative attributes
            break;
          default:
            m_hasValues[key] = false;
            break;
        }
      }
    }

    /// <summary>
    /// Unknown attributes and the two derived attributes are ignored without an exception. Clearing
    /// Mz or ReferenceMz is what makes the derived attributes unavailable.
    /// </summary>
    void IResultAttributes.ClearValues(ResultAttribute attribute)
    {
      if ((m_hasValues.ContainsKey(attribute)) &&
          (attribute != ResultAttribute.Difference) &&
          (attribute != ResultAttribute.RelativeDifference))
      {
        m_hasValues[attribute] = false;
      }
    }

    /// <summary>
    /// Derived attributes are answered from the Mz and ReferenceMz flags. Any other attribute needs
    /// a key in m_hasValues with a true flag, so an unsupported attribute returns false instead of
    /// throwing.
    /// </summary>
    bool IResultAttributes.HasValue(ResultAttribute attribute)
    {
      if ((attribute == ResultAttribute.Difference) ||
          (attribute == ResultAttribute.RelativeDifference))
      {
        // in order to have a value for Difference, this object needs to have a value
        //   for both the CalculatedMass and for the ReferenceMass
        //
        bool hasValue = m_hasValues[ResultAttribute.Mz] && m_hasValues[ResultAttribute.ReferenceMz];
        // Example: Mz 500.30 and ReferenceMz 501.40 differ by 1.10 Da, so neither Difference nor
        // RelativeDifference is reported. At a gap of exactly 1.0 both still are.
        if (hasValue && (Math.Abs(m_calculatedMz - m_referenceMz) > 1.0))
        {
          hasValue = false;
        }
        return hasValue;
      }
      return (m_hasValues.ContainsKey(attribute) && m_hasValues[attribute]);
    }

    /// <summary>
    /// Rounds a numeric value to its display precision by formatting it through ValueString and
    /// parsing the text back with the invariant culture. String and bool attributes are returned as
    /// stored, and types other than double, int and long yield null.
    /// </summary>
    object IResultAttributes.RoundedValue(ResultAttribute attribute)
    {
      // Throws ArgumentOutOfRangeException for an unsupported or unset attribute before any
      // formatting happens.
      ResultAttributeInfo info = ValidateHasValue(attribute);

      if ((info.Type == typeof(string)) || (info.Type == typeof(bool)))
      {
        return ((IResultAttributes)this).Value(attribute);
      }
     
      string valueStr = ((IResultAttributes)this).ValueString(attribute);

      object retObj;
      
      if (info.Type == typeof(double))
      {
          double dValue = System.Convert.ToDouble(valueStr, CultureInfo.InvariantCulture);
          retObj = dValue;
      }
      else if (info.Type == typeof(int))
      {
          int iValue = System.Convert.ToInt32(valueStr, CultureInfo.InvariantCulture);
          retObj = iValue;
      }
      else if (info.Type == typeof(long))
      {
          long lValue = System.Convert.ToInt64(valueStr, CultureInfo.InvariantCulture);
          retObj = lValue;
      }
      else
      {
          retObj = null;
      }

      return retObj;
    }

    /// <summary>
    /// Builds a new descriptor from this object's current unit for the type. When PrecisionLibrary
    /// has no entry it falls back to DisplayDecimalDigits with one digit, and a type missing from
    /// the unit dictionary is passed on as NotASupportedUnit.
    /// </summary>
    IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
    {
      DataUnit currentUnit = CurrentUnit(dvType);
      IPrecisionInfo precInfo = PrecisionLibrary.GetPrecision(dvType, currentUnit);
      DisplayPrecisionType digType = DisplayPrecisionType.DisplayDecimalDigits;
      long digits = 1;
      if ((precInfo != null))
      {
        digType = precInfo.PrecisionType;
        digits = precInfo.Digits;
      }

      return new UnitsAndPrecision(dvType, currentUnit, digType, digits);
    }

    /// <summary>
    /// Validates first, so unset attributes throw ArgumentOutOfRangeException. The derived
    /// attributes are recomputed through the ICalculatedMass getters on every call, so they may
    /// come back as NaN.
    /// </summary>
    object IResultAttributes.Value(ResultAttribute attribute)
    {
      ResultAttributeInfo attrInfo = ValidateHasValue(attribute);

      switch (attribute)
      {
        case ResultAttribute.Mz:
          return m_calculatedMz;
        case ResultAttribute.MonoisotopicMz:
          return m_monoIsotopicMz;
        case ResultAttribute.Species:
          return m_species;
        case ResultAttribute.MassDefect:
          return m_massDefect;
        case ResultAttribute.ReferenceMz:
          return m_referenceMz;
        case ResultAttribute.RelativeDifference:
          return ((ICalculatedMass)this).RelativeDifference;
        case ResultAttribute.Difference:
          return ((ICalculatedMass)this).Difference;
        default:
          return null;
      }
    }

    /// <summary>
    /// Formats Value(attribute) with the digits from PrecisionValues, which depend on the current
    /// unit for the attribute's DataValueType; for example, Difference is looked up as DeltaMass in
    /// mDa. Strings pass through unchanged, and types other than double, int and string give null.
    /// </summary>
    string IResultAttributes.ValueString(ResultAttribute attribute)
    {
      ResultAttributeInfo attrInfo = ValidateHasValue(attribute);
      DisplayPrecisionType dType;
      long digits;
      PrecisionValues(attribute, out dType, out digits);

      object objValue = ((IResultAttributes)this).Value(attribute);
      string returnString = string.Empty;
      if (attrInfo.Type == typeof(double))
      {
        double dValue = (double)objValue;
        returnString = BaseUtilities.FormatDouble(dValue, dType, digits, false);
      }
      else if (attrInfo.Type == typeof(int))
      {
        // The int is widened to long because FormatLong takes a long.
        long iValue = (int)objValue;
        returnString = BaseUtilities.FormatLong(iValue, dType, digits);
      }
      else if (attrInfo.Type == typeof(string))
      {
        returnString = (string)objValue;
      }
      else
      {
        returnString = null;
      }
      return returnString;
    }

    /// <summary>
    /// Lists only attributes whose stored flag is true, in dictionary order. This class never
    /// raises the Difference or RelativeDifference flags, so those two are absent here even when
    /// HasValue reports them.
    /// </summary>
    List<ResultAttribute> IResultAttributes.ValuedAttributes
    {
      get
      {
        var subset = new List<ResultAttribute>();

        foreach (KeyValuePair<ResultAttribute, bool> kvp in m_hasValues)
        {
          if (kvp.Value)
          {
            subset.Add(kvp.Key);
          }
        }
        return subset;
      }
    }
    #endregion // IResultAttributes

    #region IConvertibleValueContainer interface implementation

    /// <summary>
    /// Returns true, and stamps the current time, only when PrecisionLibrary records a change newer
    /// than the stamp for the (DataValueType, current unit) pair of some supported attribute. A
    /// change to a pair this object does not use leaves the stamp alone, so later calls repeat the
    /// per-attribute scan.
    /// </summary>
    bool IConvertibleValueContainer.UpdatePrecision()
    {
      bool bLocUpdate = false;
      int dtCompare;

      // update m_lastPrecisionUpdate to the most recent change in the precision dictionary
      dtCompare = System.DateTime.Compare(m_lastPrecisionUpdate, PrecisionLibrary.LastChangeOfAny);
      // Cheap check first: if LastChangeOfAny is not newer than the stamp, no relevant pair can
      // have changed.
      if (dtCompare < 0)
      {
        foreach (ResultAttribute currResult in SupportedAttributes)
        {
          DataValueType objDVType = AttributeDataValueType(currResult);
          DataUnit objDataUnits = CurrentUnit(objDVType);

          dtCompare = System.DateTime.Compare(m_lastPrecisionUpdate, PrecisionLibrary.LastChange(objDVType, objDataUnits));
          if (dtCompare < 0)
          {
            bLocUpdate = true;
            m_lastPrecisionUpdate = System.DateTime.Now;
            // One newer pair is enough, because the single stamp covers all attributes.
            break;
          }
        }
      }
      return bLocUpdate;
    }

    /// <summary>
    /// Rewrites stored values into the units that units reports, using converter, and records the
    /// new unit so later formatting and precision lookups follow it. Both arguments must be
    /// non-null, otherwise ArgumentNullException is thrown. Returns true when a stored value was
    /// converted or when the UpdatePrecision call that follows reports a change.
    /// </summary>
    bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
    {
      if ((null == units) || (null == converter))
      {
        throw new System.ArgumentNullException();
      }

      // if any unit conversion takes place, set this flag to true for return to caller
      
      bool bRet = false;
      foreach (KeyValuePair<DataValueType, IUnitsAndPrecision> kvp in m_unitDict)
      {
        DataValueType dvType = kvp.Key;
        IUnitsAndPrecision curr = kvp.Value;
        DataUnit oldUnit = curr.DataUnit;
        bool bLocRet = false;

        // Only concern ourselves with physical values
        //
        if ((dvType == DataValueType.PhysicalValue) && (oldUnit != DataUnit.NotSpecified))
        {
          // since the UoM is a physical value, we need to check all our attributes
          // whose value is expressed in some physical units ...

          // now get the new units for that DataValueType if we're monitoring that category of value
          //
          DataUnit newUnit = units.GetUnits(dvType);
          
          // ... so here we handle all the supported attributes that have some physical unit
          //
          Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
          // Walks the static table and converts every valued attribute whose DataValueType matches
          // this entry.
          foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp1 in defaultAttrs)
          {
            ResultAttribute attr = kvp1.Key;
            ResultAttributeInfo attrInfo = kvp1.Value;
            if (attrInfo.DataValueType == dvType)
            {
              // if this object has the attribute, convert to the new units
              if (m_hasValues[attr])
              {
                // When the old and new units are equal, no arithmetic is done and the stored value
                // is kept as it is.
                if (oldUnit != newUnit)
                {
                  bLocRet = true;
                  // need to get both the new value and convert it
                  object currentValue = ((IResultAttributes)this).Value(attr);
                  object newValue = currentValue;
                  if (attrInfo.Type == typeof(double))
                  {
                    double dCurrentValue = (double)currentValue;
                    double dNewValue = converter.Convert(oldUnit, newUnit, dCurrentValue);
                    newValue = dNewValue;
                  }
                  else if (attrInfo.Type == typeof(int))
                  {
                    long iCurrentValue = (int)currentValue;
                    long iNewValue = converter.Convert(oldUnit, newUnit, iCurrentValue);
                    newValue = iNewValue;
                  }
                  else if (attrInfo.Type == typeof(long))
                  {
                    long longCurrentValue = (long)currentValue;
                    long longNewValue = converter.Convert(oldUnit, newUnit, longCurrentValue);
                    newValue = longNewValue;
                  }


                  // Writes through SetValueForAttribute, which ignores the derived attributes;
                  // their values follow from the converted m/z fields on the next read.
                  SetValueForAttribute(newValue, attr);
                  bRet = true;
                }
              }   // end if HasValue is true
            }   // end if attribute IS of the required DataValueType
          }   // end foreach supported attribute
          
          // if any unit conversion took place, reset the unit
          //
          if (bLocRet || (oldUnit != newUnit))
          {
            // set the internal unit to match PSetUnits
            curr.DataUnit = newUnit;
          } // if values were converted
        }   // if this attribute uses physical units
      } // foreach DataValueType found in unit dictionary

      if (bRet)
      {
        // if we converted the units, check to see if the precision for
        // any of the units changed and update accordingly
        IConvertibleValueContainer p = this;
        // The new units may carry a different precision, so UpdatePrecision is consulted and its
        // result is OR-ed into the return value.
        bRet |= p.UpdatePrecision();
      } // end if the PSETUnits object had some values to handle

      return bRet;
    }
    #endregion // IConvertibleValueContainer

    #region ICloneable interface implementation
    /// <summary>
    ///  Clone method to support the ICloneable interface.
    /// </summary>
    /// <returns>A System.Object that is a clone of this object.</returns>
    object ICloneable.Clone()
    {
      // Uses the copy constructor, so the clone gets new flag and unit dictionaries and a reset
      // precision timestamp.
      return new CalculatedMass(this);
    }
    #endregion

    #region IResultAttributeDefinitions interface implementation

    /// <summary>
    /// This and the definition lookups below answer from the shared static table and throw
    /// ArgumentOutOfRangeException for an attribute that is not in it.
    /// </summary>
    string IResultAttributeDefinitions.AbbreviatedName(ResultAttribute attribute)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      if (defaultAttrs.ContainsKey(attribute))
      {
        return defaultAttrs[attribute].AbbreviatedName;
      }
      throw new System.ArgumentOutOfRangeException("attribute", attribute, "Not a supported attribute for the CalculatedMass class");
    }

    /// <summary>
    /// Does an exact, case-sensitive match on display name, the first match in table order wins,
    /// and no match throws ArgumentException. Because missing resources become empty strings, an
    /// empty name can match.
    /// </summary>
    ResultAttribute IResultAttributeDefinitions.AttributeFromDisplayName(string name)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in defaultAttrs)
      {
        if (kvp.Value.DisplayName == name)
        {
          return kvp.Key;
        }
      }
      throw new System.ArgumentException("No supported attribute in Compound has the DisplayName '" + name + "'.");
    }

    string IResultAttributeDefinitions.Description(ResultAttribute attribute)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      if (defaultAttrs.ContainsKey(attribute))
      {
        return defaultAttrs[attribute].Description;
      }
      throw new System.ArgumentOutOfRangeException("attribute", attribute, "Not a supported attribute for the CalculatedMass class");
    }

    string IResultAttributeDefinitions.DisplayName(ResultAttribute attribute, StringCasing casing)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      if (defaultAttrs.ContainsKey(attribute))
      {
        return defaultAttrs[attribute].DisplayName;
      }
      throw new System.ArgumentOutOfRangeException("attribute", attribute, "Not a supported attribute for the CalculatedMass class");
    }

    bool IResultAttributeDefinitions.IsSupported(ResultAttribute attribute)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      return defaultAttrs.ContainsKey(attribute);
    }

    IResultAttributeDefinitions IResultAttributeDefinitions.NextLevel
    {
      // There is no nested level of definitions below this object.
      get { return null; }
    }

    /// <summary>
    /// Rebuilds the list on each read, ordered by display name with List.Sort's default string
    /// comparison.
    /// </summary>
    List<ResultAttribute> IResultAttributeDefinitions.SupportedAttributes
    {
      get
      {
        Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
        var supportedAttrSet = new List<ResultAttribute>();
        foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in defaultAttrs)
        {
          supportedAttrSet.Add(kvp.Key);
        }

        // sort the supported attribute set by Display Name
        //
        var ResultMap = new Dictionary<string, ResultAttribute>();
        var displayNames = new List<string>();
        for (int index = 0; index < supportedAttrSet.Count; ++index)
        {
          ResultAttribute attribute = supportedAttrSet[index];
          string displayName = defaultAttrs[attribute].DisplayName;
          displayNames.Add(displayName);
          // Display names are the map keys, so two attributes with the same display name,
          // including two empty ones from missing resources, make Add throw ArgumentException.
          ResultMap.Add(displayName, attribute);
        }
        displayNames.Sort();

        var sortedAttributes = new List<ResultAttribute>();
        for (int i = 0; i < displayNames.Count; ++i)
        {
          sortedAttributes.Add(ResultMap[displayNames[i]]);
        }
        return sortedAttributes;
      }
    }

    System.Type IResultAttributeDefinitions.Type(ResultAttribute attribute)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      if (defaultAttrs.ContainsKey(attribute))
      {
        return defaultAttrs[attribute].Type;
      }
      throw new System.ArgumentOutOfRangeException("attribute", attribute, "Not a supported attribute for the CalculatedMass class");
    }

    ResultAttribute IResultAttributeDefinitions.AttributeFromAbbreviatedName(string name)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in defaultAttrs)
      {
        // This compares against AbbreviatedName and returns Empty instead of throwing when
        // nothing matches.
        if (kvp.Value.AbbreviatedName == name)
        {
          return kvp.Key;
        }
      }

      return ResultAttribute.Empty;
    }

    string IResultAttributeDefinitions.Category(ResultAttribute attribute)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      if (defaultAttrs.ContainsKey(attribute))
      {
        // AddNewAttributeInfo never assigns Category, so this returns whatever value the
        // ResultAttributeInfo construction leaves.
        return defaultAttrs[attribute].Category;
      }

      throw new System.ArgumentOutOfRangeException("attribute", attribute, "Not a supported attribute for the CalculatedMass class");
    }

    DataValueType IResultAttributeDefinitions.DataValueType(ResultAttribute attribute)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      if (defaultAttrs.ContainsKey(attribute))
      {
        return defaultAttrs[attribute].DataValueType;
      }

      throw new System.ArgumentOutOfRangeException("attribute", attribute, "Not a supported attribute for the CalculatedMass class");
    }

    bool IResultAttributeDefinitions.SuitableForObjectLabel(ResultAttribute attribute)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      if (defaultAttrs.ContainsKey(attribute))
      {
        // AddNewAttributeInfo never assigns this flag or SuitableForTable, so both lookups return
        // the values the ResultAttributeInfo construction leaves.
        return defaultAttrs[attribute].SuitableForObjectLabel;
      }
      throw new System.ArgumentOutOfRangeException("attribute", attribute, "Not a supported attribute for the CalculatedMass class");
    }

    bool IResultAttributeDefinitions.SuitableForTable(ResultAttribute attribute)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      if (defaultAttrs.ContainsKey(attribute))
      {
        return defaultAttrs[attribute].SuitableForTable;
      }
      throw new System.ArgumentOutOfRangeException("attribute", attribute, "Not a supported attribute for the CalculatedMass class");
    }

    /// <summary>
    /// Asks BaseUtilities which resource assembly supplies the attribute's string and discards the
    /// string itself in val. The static table is indexed directly, so an unsupported attribute
    /// throws KeyNotFoundException rather than ArgumentOutOfRangeException.
    /// </summary>
    string IResultAttributeDefinitions.ResourceAssembly(ResultAttribute attribute, StringType stringType)
    {
      string val = string.Empty;
      string retAssembly = string.Empty;

      DataValueType dataValueType = DefaultAttributes()[attribute].DataValueType;

      BaseUtilities.GetEnumStringEx(attribute,
                            dataValueType,
                            stringType,
                            StringCasing.NaturalCase,
                            false,
                            ref val,
                            ref retAssembly);
      return retAssembly;
    }
    #endregion // IResultAttributeDefinitions

    #region private members

    /// <summary>
    /// Caches the sorted list from the interface property in the shared static field, so the
    /// ordering is computed once and then reused by every instance.
    /// </summary>
    private List<ResultAttribute> SupportedAttributes
    {
      get
      {
        if (null == m_supportedAttrs)
        {
          m_supportedAttrs = (this as IResultAttributeDefinitions).SupportedAttributes;
        }

        return m_supportedAttrs;
      }
    }


    /// <summary>
    /// Shared guard for Value, ValueString and RoundedValue. An attribute outside the table and an
    /// unset attribute both throw ArgumentOutOfRangeException, told apart only by the message; for
    /// Difference, "unset" includes m/z values more than 1.0 apart.
    /// </summary>
    private ResultAttributeInfo ValidateHasValue(ResultAttribute attribute)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> defaultAttrs = DefaultAttributes();
      if (!defaultAttrs.ContainsKey(attribute))
      {
        throw new System.ArgumentOutOfRangeException("attribute", attribute, "Not a supported attribute for the CalculatedMass class");
      }

      bool hasValue = ((IResultAttributes)this).HasValue(attribute);
      if (!hasValue)
      {
        throw new System.ArgumentOutOfRangeException("attribute", attribute, "Attribute does not have a value");
      }
      return defaultAttrs[attribute];
    }


    private DataValueType AttributeDataValueType(ResultAttribute attribute)
    {
      Dictionary<ResultAttribute, ResultAttributeInfo> attrs = DefaultAttributes();

      // The indexer throws KeyNotFoundException for an attribute not in the table, so the
      // NotSpecified fallback applies only to a null entry.
      ResultAttributeInfo info = attrs[attribute];
      if (null != info)
      {
        return info.DataValueType;
      }

      return DataValueType.NotSpecified;
    }

    /// <summary>
    /// Species' NotSpecified, and any other type without an entry, gets NotASupportedUnit instead
    /// of an exception.
    /// </summary>
    private DataUnit CurrentUnit(DataValueType dvType)
    {
      if (m_unitDict.ContainsKey(dvType))
      {
        return m_unitDict[dvType].DataUnit;
      }
      return DataUnit.NotASupportedUnit;
    }

    /// <summary>
    /// Looks up the digits for the attribute's type in its current unit. With no library entry it
    /// falls back to DisplayDecimalDigits, with 1 digit for float or double attributes and 0 for
    /// others; for example, a double m/z gets one decimal digit.
    /// </summary>
    private void PrecisionValues(ResultAttribute attribute, out DisplayPrecisionType pType, out long pDigits)
    {
      DataValueType dvType = AttributeDataValueType(attribute);
      DataUnit curUnit = CurrentUnit(dvType);
      IPrecisionInfo precInfo = PrecisionLibrary.GetPrecision(dvType, curUnit);

      if (null == precInfo)
      {
        // if no information is in the precision library, use the numeric type to determine
        // the number of decimal digits and the type of formatting - currently the default
        // type is DisplayDecimalDigits
        pDigits = 1;

        // The static table is already built at this point because AttributeDataValueType called
        // DefaultAttributes above.
        if (m_staticAttrs.ContainsKey(attribute))
        {
          ResultAttributeInfo attrInfo = m_staticAttrs[attribute];

          Type t = attrInfo.Type;

          if ((t != typeof(float)) && (t != typeof(double)))
          {
            pDigits = 0;
          }
        }
        // use the default precision type
        pType = DisplayPrecisionType.DisplayDecimalDigits;
      }
      else
      {
        pDigits = precInfo.Digits;
        pType = precInfo.PrecisionType;
      }
    }

    /// <summary>
    /// Stores a value without touching m_hasValues, so it only replaces attributes the caller
    /// already treats as valued. The casts throw InvalidCastException when the boxed type differs
    /// from the field's type, and attributes not listed are ignored.
    /// </summary>
    private void SetValueForAttribute(object value, ResultAttribute attribute)
    {
      switch (attribute)
      {              
        case ResultAttribute.Mz:
          m_calculatedMz = (double)value;
          break;

        case ResultAttribute.MonoisotopicMz:
          m_monoIsotopicMz = (double)value;
          break;

        case ResultAttribute.MassDefect:
          m_massDefect = (double)value;
          break;


        case ResultAttribute.ReferenceMz:
          m_referenceMz = (double)value;
          break;
   

        case ResultAttribute.Species:
          m_species = (string)value;
          break;
 
        case ResultAttribute.Difference:
        case ResultAttribute.RelativeDifference:
          // these attributes are not settable here - they are derivative
          // attributes
          break;

      }
    }

    /// <summary>
    /// Builds the default units when the dictionary is null, so the copy constructor can read a
    /// source whose dictionary is missing.
    /// </summary>
    private Dictionary<DataValueType, IUnitsAndPrecision> UnitsDictionary
    {
      get
      {
        if (null == m_unitDict)
        {
          InitializeUnitDictionary();
        }
        return m_unitDict;
      }
    }
    #endregion
  }   // end class CalculatedMass
} // end namespace
