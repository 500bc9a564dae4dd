/*
 * Gives chromatographic peaks a common base that keeps every peak attribute in one
 * ResultAttributeValueDictionary, keyed by ResultAttribute. The typed IPeak, IPeakInternals and
 * IResultAttributes members read and write entries in that dictionary. The exception is
 * IResultAttributes.Value, which goes through the abstract VAttributeValue so that derived peaks
 * decide the value. Each of the three constructors (default, copy and deserialization) builds or
 * restores the dictionary and then points its calculated-value, has-value and bool-text delegates
 * back at this instance. Unit conversion and precision updates are forwarded to the dictionary,
 * and a static helper rescales peak widths between units.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// This is the abstract base class for managing attributes of peaks.
  /// </summary>
  /// <remarks>
  /// is the abstract base class for specific peak types such as SparsePeak. 
  /// <br/><br/>Category: Chromatographic type classes</remarks>
  [Serializable]
  public abstract class PeakBase : IPeak, ICloneable, IPeakInternals, IResultAttributes, System.Runtime.Serialization.ISerializable, IConvertibleValueContainer
  {
    /// <summary>
    /// Copied into the dictionary's LastPrecisionUpdate just before each precision update.
    /// InitializeResultValueDictionary sets it to DateTime.MinValue, which is also its default on
    /// the copy and deserialization paths.
    /// </summary>
    private DateTime m_lastPrecisionUpdate;

    /// <summary>
    /// Derived peaks supply these hooks: cloning, the attribute definitions the dictionary
    /// validates against, attribute values, and the data value types whose units can change.
    /// </summary>
    protected abstract PeakBase VClone();
    protected abstract AttributeDefinitions VGetAttributeDefinitions();
    protected abstract object VAttributeValue(ResultAttribute attribute);
    protected abstract DataValueType[] VGetUnitChangeTypes();
          
    /// <summary>
    /// Holds all of this peak's attribute values and units. Every constructor path sets it before
    /// any attribute access.
    /// </summary>
    private ResultAttributeValueDictionary m_valueDict;
    public ResultAttributeValueDictionary ResultAttributeValueDictionary
    {
      get
      {
        // Guards the typed accessors. Members that use m_valueDict directly skip this check and
        // would fail with a NullReferenceException instead.
        if (m_valueDict == null)
        {
          throw new ApplicationException("m_valueDict should not be null!!!");
        }
        return m_valueDict;
      }
    }

    /// <summary>
    /// Filled once per AppDomain by the static constructor and shared by every PeakBase instance,
    /// whatever the derived type.
    /// </summary>
    private static AttributeDefinitions m_s_attrDefs;
    public static AttributeDefinitions PeakBaseAttributeDefinitions
    {
      get { return m_s_attrDefs; }
    }
    /// <summary>
    /// Registers the base attributes with their CLR type and the DataValueType that selects their
    /// unit. Height and MaxY use Abundance; HeightPercent and MaxYPercent use AbundanceFraction.
    /// The meaning of the extra boolean flags belongs to AttributeDefinitions.Add.
    /// </summary>
    private static void CreateAttributeDefinitions()
    {
      m_s_attrDefs = new AttributeDefinitions("PeakBase");
      m_s_attrDefs.Add(ResultAttribute.Index, string.Empty, typeof(int), DataValueType.None, true);
      m_s_attrDefs.Add(ResultAttribute.EndIndex, string.Empty, typeof(int), DataValueType.None, true);
      m_s_attrDefs.Add(ResultAttribute.Highlight, typeof(bool), DataValueType.None, true);
      m_s_attrDefs.Add(ResultAttribute.IsSpecial, typeof(bool), DataValueType.None, false);
      m_s_attrDefs.Add(ResultAttribute.ID, typeof(int), DataValueType.None, true, true, true);        
      m_s_attrDefs.Add(ResultAttribute.Label, typeof(string), DataValueType.None, false);
      m_s_attrDefs.Add(ResultAttribute.Visible, typeof(bool), DataValueType.None, false);
      m_s_attrDefs.Add(ResultAttribute.Height, typeof(double), DataValueType.Abundance, true);
      m_s_attrDefs.Add(ResultAttribute.HeightPercent, typeof(double), DataValueType.AbundanceFraction, true);
      m_s_attrDefs.Add(ResultAttribute.MaxYPercent, typeof(double), DataValueType.AbundanceFraction, true);
      m_s_attrDefs.Add(ResultAttribute.MaxY, typeof(double), DataValueType.Abundance, true);
      m_s_attrDefs.Add(ResultAttribute.Color, typeof(Color), DataValueType.None, false);
    }  

    #region Class creation
    /// <summary>
    /// Set by the field initializer before any constructor body runs, so the deserialization
    /// constructor can already compare against 5.
    /// </summary>
    private readonly int m_version = 5;

    /// <summary>
    /// Construct the IPeak
    /// </summary>
    protected PeakBase()
      : base()
    {
      // Runs inside the base constructor, before any derived constructor body. Overrides of
      // VGetAttributeDefinitions and of the calculated-value hooks therefore must not depend on
      // derived instance fields. The four assignments after it seed defaults so that these getters
      // find values on a new peak.
      InitializeResultValueDictionary();
      ((IPeak)this).Highlighted = false;
      ((IPeak)this).StartIndex = 0;
      ((IPeak)this).EndIndex = 0;
      ((IPeak)this).IsSpecial = false;
    }
    /// <summary>
    /// Construct the IPeak by copying another peak
    /// </summary>
    /// <param name="source">The source IPeak object.</param>
    protected PeakBase(PeakBase source)
    {
      // An ArgumentNullException with no parameter name. Any other non-PeakBase source is rejected
      // inside VCopyFromSource.
      if (source == null)
      {
        throw new ArgumentNullException();
      }

      VCopyFromSource(source);
    }

    /// <summary>
    /// Conctruct the IPeak using serialized information.
    /// </summary>
    /// <param name="info"> the serialization info</param>
    /// <param name="context">the streaming context.</param>
    protected PeakBase(System.Runtime.Serialization.SerializationInfo info,
      StreamingContext context)
    {
      // Runs in place of the default initialisation, so the attribute values come only from the
      // serialized dictionary.
      VDeserializeData(info, context);
    }

    /// <summary>
    /// Implementation of the deserialization. 
    /// This virtual method is used to aid overridden deserialization in the derived classes.
    /// </summary>
    /// <param name="info"> the serialization info</param>
    /// <param name="context">the streaming context.</param>
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
    protected virtual void VDeserializeData(System.Runtime.Serialization.SerializationInfo info,
      StreamingContext context)
    {
     // restore IPeak data
      String prefix = String.Empty;
      // ReadVersion also yields the key prefix used for the dictionary lookup below. Keys are
      // built with that prefix, not with the literal "PeakBase+" written by VGetObjectData.
      int version = SerializationUtilities.ReadVersion(info, "PeakBase", out prefix);
      try
      {
        // Only version 5 is accepted. The exception thrown here is caught below and rethrown as
        // the inner exception of "Error deserializing PeakBase".
        if (version != m_version)
        {
          throw new SerializationException("Unrecognized m_version for PeakBase deserialization");
        }
        m_valueDict = (ResultAttributeValueDictionary)info.GetValue(prefix + "m_valueDict", typeof(ResultAttributeValueDictionary));
        // The definitions and delegates are reattached after reading, so the restored dictionary
        // validates against this type's definitions and calls back into this new instance.
        m_valueDict.AttrDefDictionary = VGetAttributeDefinitions();
        m_valueDict.ComputedResultAttributeValueDelegate = new ComputedResultAttributeValueDelegate(VCalculatedAttributeValues);
        m_valueDict.ComputedHasValueDelgate = VCalculatedAttributeHasValue;
        m_valueDict.BoolValueStringDelegate = new BoolValueStringDelegate(BoolValueString);
        m_valueDict.OwningClass = GetType().Name;
      }
      catch (Exception x)
      {
        throw new SerializationException("Error deserializing PeakBase", x);
      }
    }

    /// <summary>
    /// Serializes the object by calling the virtual VGetObjectData method.
    /// </summary>
    /// <param name="info"> the serialization info</param>
    /// <param name="context">the streaming context.</param>      
    [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
    void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // Routes the explicit ISerializable entry point into the virtual chain, so derived overrides
      // can add their own fields and call the base method.
      VGetObjectData(info, context);
    }
    /// <summary>
    /// Virtual method that serializes the object inheritance stack.
    /// </summary>
    /// <param name="info"> the serialization info</param>
    /// <param name="context">the streaming context.</param>      
    protected virtual void VGetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                  StreamingContext context)
    {
      // The key names and the version written here must match what VDeserializeData reads back.
      const String kPrefix = "PeakBase+";
      info.AddValue(kPrefix + "m_version", m_version);
      info.AddValue(kPrefix + "m_valueDict", m_valueDict, typeof(ResultAttributeValueDictionary));
    }
    #endregion
    /// <summary>
    /// Builds the shared attribute definitions once, before the first PeakBase member or instance
    /// is used.
    /// </summary>
    static PeakBase()
    {
      CreateAttributeDefinitions();
    }
   
    /// <summary>
    /// Adds Abundance and AbundanceFraction, both in Counts, to the existing unit dictionary, or to
    /// a new one if none is set. It then stores the result back so the value dictionary uses it.
    /// </summary>
    protected virtual void VInitializeUnitDictionary ()
    {
      IUnitDictionary uDict = this.UnitsDictionary;
      if (uDict == null)
      {
        uDict = new UnitDictionary();
      }

      UnitDictionary.AddToDictionary(uDict, DataValueType.Abundance, DataUnit.Counts, true);
      UnitDictionary.AddToDictionary(uDict, DataValueType.AbundanceFraction, DataUnit.Counts, true);

      this.UnitsDictionary = uDict;
    }

    #region Class helpers    
    /// <summary>
    /// Copy all data/objects from the source object.
    /// </summary>
    /// <param name="source">The source IPeak object.</param>
    protected virtual void VCopyFromSource(IPeak source)
    {
      // The source must be a PeakBase, because its private dictionary is copied. The public copy
      // constructor always passes one, so the else branch is reached only through derived calls
      // with another IPeak.
      PeakBase sourcePeak = source as PeakBase;
      if (sourcePeak != null)
      {
        m_valueDict = new ResultAttributeValueDictionary(sourcePeak.m_valueDict);
        // The delegates are repointed after the copy so that calculated values and bool text refer
        // to this peak and not to the source.
        m_valueDict.ComputedResultAttributeValueDelegate = new ComputedResultAttributeValueDelegate(VCalculatedAttributeValues);
        m_valueDict.ComputedHasValueDelgate = VCalculatedAttributeHasValue;
        m_valueDict.BoolValueStringDelegate = new BoolValueStringDelegate(BoolValueString);
        m_valueDict.OwningClass = GetType().Name;
      }
      else
      {
        throw new ArgumentException("Parameteris not a BasePeak", "source");
      }
    }

    /// <summary>
    /// Initialize the result value dictionary for the peak.
    /// </summary>
    private void InitializeResultValueDictionary()
    {
      // A dictionary that already exists is kept; only its delegates, owning class name and the
      // precision timestamp are reset.
      if (m_valueDict == null)
      {
        m_valueDict = new ResultAttributeValueDictionary(VGetAttributeDefinitions(), new UnitDictionary());
      }
      m_valueDict.ComputedResultAttributeValueDelegate = new ComputedResultAttributeValueDelegate(VCalculatedAttributeValues);
      m_valueDict.ComputedHasValueDelgate = VCalculatedAttributeHasValue;
      m_valueDict.BoolValueStringDelegate = new BoolValueStringDelegate(BoolValueString);
      m_valueDict.OwningClass = GetType().Name;
      this.LastPrecisionUpdate = DateTime.MinValue;
    }

    /// <summary>
    /// Returns the static base definitions. These can differ from the definitions the dictionary
    /// uses, which come from VGetAttributeDefinitions.
    /// </summary>
    protected IResultAttributeDefinitions AttrDefs
    {
      get { return m_s_attrDefs; }
    }
    protected IUnitDictionary UnitsDictionary
    {
      get { return m_valueDict.UnitDictionary; }
      set { m_valueDict.UnitDictionary = value; }
    }
    /// <summary>
    /// Gets the current unit of the specified DataValueType.
    /// </summary>
    /// <param name="dvType">The specified DataValueType.</param>
    /// <returns>The current unit for the specified DataValueType</returns>
    protected DataUnit CurrentUnit(DataValueType dvType)
    {
      if (UnitsDictionary.ContainsKey(dvType))
      {
        return UnitsDictionary[dvType];
      }
      else
      {
        return DataUnit.NoUnits;
      }
    }
    protected virtual bool VHasValue(ResultAttribute attribute)
    {
      return m_valueDict.ContainsKey(attribute);
    }
    /// <summary>
    /// Formats whatever VAttributeValue returns. A null value makes the ToString call throw.
    /// </summary>
    protected virtual string VEnumValueString(ResultAttribute attribute)
    {
      object attrValue = ((IResultAttributes)this).Value(attribute);
      return attrValue.ToString();
    }
    /// <summary>
    /// This method will be called when the result attribute dictionary need to calculate result attribute
    /// values based on the requested addribute. For example, if the attribute is about the width of the peak, 
    /// you can override this function in your derived class and calculate its value. Then rerturn the value of that width.
    /// </summary>
    /// <param name="attribute">result attribute</param>
    /// <returns>The requested attribute value by calculations.</returns>
    protected virtual object VCalculatedAttributeValues(ResultAttribute attribute)
    {
      // The default returns a bare object, which stands for no calculated result. Derived peaks
      // override this together with VCalculatedAttributeHasValue.
      return new object();
    }
    /// <summary>
    /// This method will be called when the result attribute dictionary wants to know if it is able to calculate result attribute values.
    /// If you derived class supports result calculation based on result attributes (e.g. width of peak), you can override 
    /// this method to return whether it is able to return the result value.
    /// </summary>
    /// <param name="attribute">The requested result attribute</param>
    /// <returns>True if the result attribute can be calculated from the partially avaliable result attribute values.</returns>
    protected virtual bool VCalculatedAttributeHasValue(ResultAttribute attribute)
    {
      // The default tells the dictionary that no attribute can be calculated for this peak.
      return false;
    }
    protected virtual bool VConvertPeakUnits(IPSetUnits newUnits, IUnitsConverter converter, bool valuesOnly)
    {
      ResultAttributeValueDictionary resultsDictionary = this.ResultAttributeValueDictionary;

      // The null fourth argument and the meaning of valuesOnly are interpreted by
      // ConvertUnitsWithExceptions. The returned bool is passed through unchanged.
      return resultsDictionary.ConvertUnitsWithExceptions(newUnits, converter, valuesOnly, null);
    }
    #endregion

    #region Protected helpers

    private DateTime LastPrecisionUpdate
    {
      get { return m_lastPrecisionUpdate; }
      set { m_lastPrecisionUpdate = value; }
    }
    protected IPeak WriteableObject
    {
      get { return this; }
    }

    /// <summary>
    /// A write-only shortcut that has the same effect as the IPeak.Highlighted setter.
    /// </summary>
    public bool PeakHighlighted
    {
      set
      {
        this.ResultAttributeValueDictionary[ResultAttribute.Highlight] = value;
      }
    }

    public string PeakLabel
    {
      set
      {
        // Writes m_valueDict directly and skips the null guard in the
        // ResultAttributeValueDictionary property, as does IPeak.Label's setter.
        m_valueDict[ResultAttribute.Label] = value;
      }
    }

    /// <summary>
    /// Looks up the DataValueType in the dictionary's definitions, for example Abundance for
    /// Height. The attribute must be defined there.
    /// </summary>
    protected DataValueType AttributeDataValueType(ResultAttribute attribute)
    {
      return this.ResultAttributeValueDictionary.AttrDefDictionary.Dictionary[attribute].DataValueType;
    }
    #endregion


    #region IPeakInternals Members

    IUnitDictionary IPeakInternals.UnitDictionary
    {
      get
      {
        return this.UnitsDictionary;
      }
      set
      {
        this.UnitsDictionary = value;
      }
    }

    int IPeakInternals.ID
    {
      set
      {
        this.ResultAttributeValueDictionary[ResultAttribute.ID] = value;
      }
    }

    IPeakList IPeakInternals.PeakList
    {
      // Always throws, so assigning a peak list through IPeakInternals is not possible.
      set
      { throw new NotSupportedException("Reference to peak list no longer supported"); }
    }

    bool IPeakInternals.Visible
    {
      set
      {
        this.ResultAttributeValueDictionary[ResultAttribute.Visible] = value;
      }
    }

    #endregion

    #region IResultAttributes Members

    void IResultAttributes.ClearAllValues()
    {
      ((IResultAttributes)m_valueDict).ClearAllValues();
    }

    void IResultAttributes.ClearValues(ResultAttribute attribute)
    {
      ((IResultAttributes)m_valueDict).ClearValues(attribute);
    }

    bool IResultAttributes.HasValue(ResultAttribute attribute)
    {
      return ((IResultAttributes)m_valueDict).HasValue(attribute);
    }

    object IResultAttributes.RoundedValue(ResultAttribute attribute)
    {
      return ((IResultAttributes)m_valueDict).RoundedValue(attribute);
    }

    IUnitsAndPrecision IResultAttributes.UnitsAndPrecision(DataValueType dvType)
    {
      return ((IResultAttributes)m_valueDict).UnitsAndPrecision(dvType);
    }

    /// <summary>
    /// The only IResultAttributes member that does not forward to m_valueDict. It lets derived
    /// peaks compute or override values.
    /// </summary>
    object IResultAttributes.Value(ResultAttribute attribute)
    {
      return VAttributeValue(attribute);
    }

    string IResultAttributes.ValueString(ResultAttribute attribute)
    {
      return ((IResultAttributes)m_valueDict).ValueString(attribute);
    }

    List<ResultAttribute> IResultAttributes.ValuedAttributes
    {
      get
      {
        return ((IResultAttributes)m_valueDict).ValuedAttributes;
      }
    }

    private string BoolValueString(ResultAttribute attribute, bool boolValue)
    {
      // Saturated shows "S" and Flagged shows "Rejected" when true. Both show an empty string when
      // false. Every other bool attribute uses bool.ToString, which gives "True" or "False".
      if (attribute == ResultAttribute.Saturated)
      {
        return boolValue ? "S" : string.Empty;
      }
      else if (attribute == ResultAttribute.Flagged)
      {
        return boolValue ? "Rejected" : string.Empty;
      }
      else
      {
        return boolValue.ToString();
      }
    }
    #endregion

    #region IPeak Members

    bool IPeak.HasValue(ResultAttribute attribute)
    {
      return ((IResultAttributes)this).HasValue(attribute);
    }

    bool IPeak.IsSpecial
    {
      get
      {
        // Unboxes directly to bool. The default constructor seeds IsSpecial as false, but a stored
        // value of another type would fail this cast.
        return (bool)m_valueDict[ResultAttribute.IsSpecial];
      }
      set
      {
        m_valueDict[ResultAttribute.IsSpecial] = value;
      }
    }

    double IPeak.BaselineAtCenterX
    {
      get
      {
        // All five entries must be present; otherwise the result is 0.0. The two equality checks
        // return 0.0 instead of dividing by zero or handling a centre that coincides with the
        // start.
        if (m_valueDict.ContainsKey(ResultAttribute.BaselineStartX) &&
            m_valueDict.ContainsKey(ResultAttribute.BaselineEndX) &&
            m_valueDict.ContainsKey(ResultAttribute.BaselineStartY) &&
            m_valueDict.ContainsKey(ResultAttribute.BaselineEndY) &&
            m_valueDict.ContainsKey(ResultAttribute.CenterX))
        {
          IResultAttributes attributes = this;
          double centerX = ((IPeak)this).CenterX;
          double startX = (double)attributes.Value(ResultAttribute.BaselineStartX);
          double endX = (double)attributes.Value(ResultAttribute.BaselineEndX);
          if (startX == centerX || startX == endX)
          {
            return 0.0;
          }
          double startY = (double)attributes.Value(ResultAttribute.BaselineStartY);
          double endY = (double)attributes.Value(ResultAttribute.BaselineEndY);
          // Linear interpolation along the baseline. For example, start (1, 10), end (3, 20) and
          // CenterX 2 give 10 / 2 * 1 + 10 = 15.
          return (endY - startY) / (endX - startX) * (centerX - startX) + startY;
        }
        return 0.0;
      }
    }

    double IPeak.CenterX
    {
      get
      {
        return (double)this.ResultAttributeValueDictionary[ResultAttribute.CenterX];
      }
      set
      {
        this.ResultAttributeValueDictionary[ResultAttribute.CenterX] = value;
      }
    }

    int IPeak.EndIndex
    {
      get
      {
        return (int)this.ResultAttributeValueDictionary[ResultAttribute.EndIndex];
      }
      set
      {
        this.ResultAttributeValueDictionary[ResultAttribute.EndIndex] = value;
      }
    }

    double IPeak.Height
    {
      get
      {
        return (double)this.ResultAttributeValueDictionary[ResultAttribute.Height];
      }
      set
      {
        this.ResultAttributeValueDictionary[ResultAttribute.Height] = value;
      }
    }

    double IPeak.HeightPercent
    {
      get
      {
        return (double)this.ResultAttributeValueDictionary[ResultAttribute.HeightPercent];
      }
      set
      {
        this.ResultAttributeValueDictionary[ResultAttribute.HeightPercent] = value;
      }
    }

    bool IPeak.Highlighted
    {
      get
      {
        object highlight = this.ResultAttributeValueDictionary[ResultAttribute.Highlight];
        // Convert.ToBoolean turns a null entry into false, where a direct cast would throw.
        return Convert.ToBoolean(highlight);
      }
      set
      {
        this.ResultAttributeValueDictionary[ResultAttribute.Highlight] = value;
      }
    }

    int IPeak.ID
    {
      get
      {
        return (int)this.ResultAttributeValueDictionary[ResultAttribute.ID];
      }
    }

    string IPeak.Label
    {
      get
      {
        return (string)this.ResultAttributeValueDictionary[ResultAttribute.Label];
      }
      set
      {
        m_valueDict[ResultAttribute.Label] = value;
      }
    }

    double IPeak.MaxY
    {
      get
      {
        return (double)this.ResultAttributeValueDictionary[ResultAttribute.MaxY];
      }
      set
      {
        this.ResultAttributeValueDictionary[ResultAttribute.MaxY] = value;
      }
    }

    IResultAttributeDefinitions IPeak.ResultAttributeDefinitions
    {
      get
      {
        return m_valueDict.AttrDefDictionary;
      }
    }

    int IPeak.StartIndex
    {
      get
      {
        return (int)this.ResultAttributeValueDictionary[ResultAttribute.Index];
      }
      set
      {
        this.ResultAttributeValueDictionary[ResultAttribute.Index] = value;
      }
    }

    bool IPeak.ValidIndices
    {
      get
      {
        // Checks only that both index entries are present, not that their values are ordered. The
        // setter ignores its value.
        return m_valueDict.ContainsKey(ResultAttribute.Index) && m_valueDict.ContainsKey(ResultAttribute.EndIndex);
      }
      set
      {
      }
    }

    bool IPeak.Visible
    {
      get
      {
        // Read-only on IPeak; the value is written through IPeakInternals.Visible.
        return (bool)this.ResultAttributeValueDictionary[ResultAttribute.Visible];
      }
    }

    IUnitsAndPrecision IPeak.UnitsAndPrecision(DataValueType dvType)
    {
      return ((IResultAttributes)this).UnitsAndPrecision(dvType);
    }

    DataValueType[] IPeak.UnitChangeTypes
    {
      get
      {
        return VGetUnitChangeTypes();
      }
    }

    Color IPeak.Color
    {
      get
      {
        return (Color)this.ResultAttributeValueDictionary[ResultAttribute.Color];
      }
      set
      {
        this.ResultAttributeValueDictionary[ResultAttribute.Color] = value;
      }
    }

    /// <summary>
    /// Both Clone entry points delegate to the derived VClone.
    /// </summary>
    IPeak IPeak.Clone()
    {
      return VClone();
    }

    IUnitDictionary IPeak.GetPeakUnits()
    {
      return VGetPeakUnits();
    }

    /// <summary>
    /// By default returns the live unit dictionary from the value dictionary, not a copy made here.
    /// </summary>
    protected virtual IUnitDictionary VGetPeakUnits()
    {
      return this.UnitsDictionary;
    }

    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
      return VClone();
    }

    #endregion

		/// <summary>
		/// Get the unit's precision information.
		/// </summary>
		/// <param name="attribute">The attribute with units.</param>
		/// <param name="pType">Returns the unit's precision type.</param>
		/// <param name="pDigits">Returns the number of units for precision.</param>
		private void PrecisionValues(ResultAttribute attribute, out DisplayPrecisionType pType, out long pDigits)
		{
			// The attribute is resolved to its data value type, then to the current unit for that
			// type, and then to the precision registered for that pair.
			DataValueType dvType = AttributeDataValueType(attribute);
			DataUnit dataUnit = CurrentUnit(dvType);
			IPrecisionInfo precision = PrecisionLibrary.GetPrecision(dvType, dataUnit);

			if (precision == null)
			{
				// Used when no precision is registered. Float and double attributes get one
				// decimal place; other supported types, such as the int Index, get zero.
				pDigits = 1;   // practically, we will want more precision in most cases.

				// but for integers, let's use zero decimal places.
				if (((IPeak)this).ResultAttributeDefinitions.IsSupported(attribute) == true)
				{
					Type atype = ((IPeak)this).ResultAttributeDefinitions.Type(attribute);
					if (atype != typeof(System.Single) && atype != typeof(double)) { pDigits = 0; }
				}
				pType = DisplayPrecisionType.DecimalPlaces;
			}
			else
			{
				pDigits = precision.Digits;
				pType = precision.PrecisionType;
			}
		}

		/// <summary>
		/// Converts a peak width between units. Time widths ignore oldWidth: Minutes returns
		/// originalWidthInMinutes, Seconds converts that value, and any other time unit leaves the
		/// width unchanged.
		/// </summary>
		public static double ConvertUnitsForWidth(double oldWidth, double originalWidthInMinutes,
			double peakCenterX, DataUnit dvUnit, DataUnit newUnit, IUnitsConverter converter)
		{
			double newWidth = oldWidth;
			if (dvUnit == DataUnit.Time)
			{
				if (newUnit == DataUnit.Minutes)
				{
					newWidth = originalWidthInMinutes;
				}
				else if (newUnit == DataUnit.Seconds)
				{
					double value = originalWidthInMinutes;
					newWidth = converter.Convert(DataUnit.Minutes, DataUnit.Seconds, value);
				}
			}
			else
			{
				// Other units are handled by converting both edges, because the axis mapping may
				// be nonlinear. For example, centre 10 and width 2 give edges 9 and 11; if these
				// map to 100 and 130, the new width is 30.
				double rightValue = peakCenterX + 0.5 * oldWidth;
				double leftValue = peakCenterX - 0.5 * oldWidth;
				double newRightValue = converter.Interpolate(dvUnit, newUnit, rightValue);
				double newLeftValue = converter.Interpolate(dvUnit, newUnit, leftValue);
				newWidth = newRightValue - newLeftValue;
			}
			return newWidth;
		}


		bool IConvertibleValueContainer.UpdatePrecision()
		{
			// The dictionary's timestamp is synchronised from this peak first, so the precision
			// update inside the dictionary compares against the peak's own value.
			this.ResultAttributeValueDictionary.LastPrecisionUpdate = m_lastPrecisionUpdate;
			return ((IConvertibleValueContainer)this.ResultAttributeValueDictionary).UpdatePrecision();
		}

		/// <summary>
		/// Public path that converts with valuesOnly true. The explicit
		/// IConvertibleValueContainer.ConvertUnits path below passes false instead. What that flag
		/// changes is decided by the dictionary.
		/// </summary>
		public bool ConvertPeakUnitValues(IPSetUnits newUnits, IUnitsConverter converter)
		{
			bool valuesOnly = true;
			return this.VConvertPeakUnits(newUnits, converter, valuesOnly);
		}

		bool IConvertibleValueContainer.ConvertUnits(IPSetUnits newUnits, IUnitsConverter converter)
		{
			bool valuesOnly = false;
			return this.VConvertPeakUnits(newUnits, converter, valuesOnly);
		}
	}
}
