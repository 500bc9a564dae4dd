/*
 * Holds a collection of ranges as one parameter value, with a separate default collection and
 * limits that bound each range's position and width. The Value and DefaultValue setters, Validate,
 * IsValueValid and IsCollectionValid all go through CheckCollection. CheckCollection tests each
 * non-empty range with a temporary RangeParameter whose limits depend on the range kind. XML
 * persistence writes the default and current collections, the limits and the conversion-support
 * setting, and reads them back by element name, rebuilding each range's concrete type from which
 * width element appears. Unit conversion converts the default collection and limits first, then
 * the current value, then refreshes display precision from PrecisionLibrary.
 */
using System;
using System.Text;
using System.Xml;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// Defines a parameter with one or more range values
  /// </summary>
  [Serializable]
  public class RangeCollectionParameter : Parameter, IRangeCollectionParameter
  {

    private readonly int m_version;
    /// <summary>
    /// Current collection, stored as the result of Clone() on whatever the Value setter, CopyFrom
    /// or SetToDefault supplies.
    /// </summary>
    private RangeCollection m_value;
    /// <summary>
    /// Default collection; SetToDefault puts its clone into m_value, and ConvertUnits reads its
    /// unit and value type to decide whether any conversion happens.
    /// </summary>
    private RangeCollection m_defaultValue;
    /// <summary>
    /// Overall limits bound a range's position, Width limits bound its width; CopyFrom and
    /// SetLimits replace this with a clone.
    /// </summary>
    private RangeCollectionParameterLimit m_limits;

    #region Private internal class
    /// <summary>
    /// Result of CheckRange; CheckCollection stops at the first non-Ok result and builds a limit
    /// message or an ordering message from it.
    /// </summary>
    enum ValidationResult
    {
      Ok,
      ExceedsLimits,
      IncorrectOrder
    } 
    #endregion

    /// <summary>
    /// Called when the limit type changes.
    /// </summary>
    protected void OnLimitTypeChanged()
    {
    }

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the RangeCollection Parameter class.
    /// </summary>
    public RangeCollectionParameter()
      : base(LimitType.Unlimited, LimitType.Unlimited)
    {
      // Starts with empty collections, fresh limits and both base limit types Unlimited, so every
      // range passes until limits are set.
      m_defaultValue = new RangeCollection();
      m_value = new RangeCollection();
      m_limits = new RangeCollectionParameterLimit();
    }

    /// <summary>
    /// Initialize a new instance of a RangeCollectionParameter class.
    /// </summary>
    /// <param name="source"></param>
    public RangeCollectionParameter(RangeCollectionParameter source)
    {
      // All state comes from CopyFrom, which clones value, default and limits and then copies base
      // state; a null source makes the 'as' cast yield null and throws ArgumentException.
      CopyFrom(source);
    }

    #endregion

    #region Helpers

    // search the value in the RangeCollection to see whether it meets the criteria.
    private bool CheckCollection(RangeCollection value, bool checkForOrder, out string message)
    {
      // An empty message with a true result means every range passed; an empty collection passes
      // trivially.
      message = String.Empty;
      bool result = true;
      // The loop breaks at the first failing range, so the message describes only that range.
      foreach (IRange curValue in value)
      {
        ValidationResult curResult = CheckRange(curValue, checkForOrder);
        if (curResult == ValidationResult.ExceedsLimits)
        {
          result = false;
          // The limit message is the ValueMustBe resource followed by LimitString(true), for
          // example the resource text plus the overall and width limit descriptions.
          StringBuilder sb = new StringBuilder(Resources.ValueMustBe);
          sb.Append(LimitString(true));
          message = sb.ToString();
          break;
        }
        else if (curResult == ValidationResult.IncorrectOrder) 
        {
          result = false;
          message = Resources.PSetRangeColl_RangesMustBeOrdered;
          break;
        }
      }
      return result;
    }

    // check whether the given range meets the limits
    private ValidationResult CheckRange(IRange value, bool checkOrder)
    {
      // Empty ranges count as Ok whatever the limits are.
      if (!value.IsEmpty())
      {  //if it is empty, no need to check
        // The numeric test is delegated to a fresh RangeParameter whose two limit slots are filled
        // from this parameter's limits.
        RangeParameter curRangeParam = new RangeParameter();
        //first set the proper limits
        //if the input are min/max (blank), then no need to check width
        if (value is IMinMaxRange)
        {
          // A min/max range gets the Overall limits in both slots, so no width limit applies to
          // it.
          curRangeParam.Limits.First = this.m_limits.Overall;
          curRangeParam.Limits.Second = this.m_limits.Overall;
        }
        else
        {
          // Every other range kind gets the Overall limits in the first slot and the Width limits
          // in the second.
          curRangeParam.Limits.First = this.m_limits.Overall;
          curRangeParam.Limits.Second = this.m_limits.Width;
        }

        // The limit-only test runs first, so a range that both exceeds limits and is out of order
        // reports ExceedsLimits.
        if (!curRangeParam.IsValueValid(value, false))
        {
          return ValidationResult.ExceedsLimits;
        }
        //if only check whether it exceeds limit, don't check for order
        if (checkOrder == true)
          if (!curRangeParam.IsValueValid(value, true))
            return ValidationResult.IncorrectOrder;
      }
      // Reached for empty ranges and for ranges that passed every test requested.
      return ValidationResult.Ok;
    }

    #endregion

    #region Helper virtual functions

    /// <summary>
    /// A string representation of the Value
    /// </summary>
    /// <param name="maxValues"></param>
    /// <param name="withUnits"></param>
    /// <returns></returns>
    public string ValueString(int maxValues, bool withUnits)
    {
      // Returns an empty string when the collection is null or empty; otherwise maxValues and
      // withUnits pass straight to the collection.
      string result = "";
      if (m_value != null)
      {
        if (!m_value.IsEmpty())
          result = m_value.ValueString(maxValues, withUnits);
      }
      return result;
    }

    /// <summary>
    /// Returns a string representation of the Value
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // Same as ValueString(0, true), with the same empty-string cases.
      if (m_value != null)
      {
        if (!m_value.IsEmpty())
          return m_value.ValueString(0, true);
      }
      return string.Empty;
    }

    #endregion

    #region XML read/write

    /// <summary>
    /// Internal XML writer
    /// </summary>
    /// <param name="writer"></param>
    protected override void WriteSubClassXml(XmlWriter writer)
    {
      // The reader matches elements by name inside a loop, so this write order is not needed for
      // reading back.
      WriteRangeCollection(writer, m_defaultValue, "DefaultValue");
      WriteRangeCollection(writer, m_value, "Value");
      m_limits.WriteXml(null, writer);
      writer.WriteElementString("ConversionSupport", m_conversionSupport.ToString());
    }

    private void WriteRangeCollection(XmlWriter writer, RangeCollection rngCol, string elemTag)
    {
      // The collection-level unit and precision are written before its ranges, with
      // PrecisionDigits in invariant culture.
      writer.WriteStartElement(elemTag);    //<Default>
      writer.WriteElementString("DataUnit", rngCol.DataUnit.ToString());
      writer.WriteElementString("DataValueType", rngCol.DataValueType.ToString());
      writer.WriteElementString("PrecisionType", rngCol.PrecisionType.ToString());
      writer.WriteElementString("PrecisionDigits", rngCol.PrecisionDigits.ToString(CultureInfo.InvariantCulture));
      for (int i = 0; i < rngCol.Count; i++)
      {
        // Empty ranges are skipped, so a collection read back from this XML has no entries for
        // them and can have a lower Count.
        if (!rngCol[i].IsEmpty())
        {
          WriteARange(writer, rngCol[i], "Range");
        }
      }
      writer.WriteEndElement();           //</Default>
    }

    private void WriteARange(XmlWriter writer, IRange rangeValue, string elemTag)
    {
      // An empty range writes nothing at all, not even an empty element.
      if (rangeValue.IsEmpty()) return;
      //Double.ToString() method uses local machine's culture, but we need to generate invariant xml
      NumberFormatInfo curNumInfo = NumberFormatInfo.InvariantInfo;

      writer.WriteStartElement(elemTag);
      //the check order is important
      string typeName = rangeValue.GetType().ToString();

      #region Write the internal
      // Dispatch is on the exact runtime type name. An IRange of any other type, including a
      // subclass of these, gets an empty Range element.
      switch (typeName)
      {
        case "Agilent.MassSpectrometry.DataAnalysis.MinMaxRange":
          // The "R" round-trip format with invariant number info lets ReadXmlDouble re-parse the
          // exact same double on any machine culture.
          writer.WriteElementString("Minimum", ((IMinMaxRange)rangeValue).Min.ToString("R", curNumInfo));
          writer.WriteElementString("Maximum", ((IMinMaxRange)rangeValue).Max.ToString("R", curNumInfo));
          writer.WriteElementString("DataUnit", ((IUnitsAndPrecision)rangeValue).DataUnit.ToString());
          writer.WriteElementString("DataValueType", ((IUnitsAndPrecision)rangeValue).DataValueType.ToString());
          writer.WriteElementString("PrecisionType", ((IUnitsAndPrecision)rangeValue).PrecisionType.ToString());
          writer.WriteElementString("PrecisionDigits", ((IUnitsAndPrecision)rangeValue).PrecisionDigits.ToString(CultureInfo.InvariantCulture));
          break;

        case "Agilent.MassSpectrometry.DataAnalysis.CenterWidthRange":
          // The center and width element names written here are the ones ReadOneRange uses to
          // choose CenterWidthRange.
          writer.WriteElementString("Center", ((ICenterWidthRange)rangeValue).Center.ToString("R", curNumInfo));
          writer.WriteElementString("Width", ((ICenterWidthRange)rangeValue).Width.ToString("R", curNumInfo));
          writer.WriteElementString("DataUnit", ((IUnitsAndPrecision)rangeValue).DataUnit.ToString());
          writer.WriteElementString("DataValueType", ((IUnitsAndPrecision)rangeValue).DataValueType.ToString());
          writer.WriteElementString("PrecisionType", ((IUnitsAndPrecision)rangeValue).PrecisionType.ToString());
          writer.WriteElementString("PrecisionDigits", ((IUnitsAndPrecision)rangeValue).PrecisionDigits.ToString(CultureInfo.InvariantCulture));
          break;

        case "Agilent.MassSpectrometry.DataAnalysis.CenterWidthPctRange":
          // WidthPct, not Width, is what makes the reader build a CenterWidthPctRange.
          writer.WriteElementString("Center", ((ICenterWidthPctRange)rangeValue).Center.ToString("R", curNumInfo));
          writer.WriteElementString("WidthPct", ((ICenterWidthPctRange)rangeValue).WidthPct.ToString("R", curNumInfo));
          writer.WriteElementString("DataUnit", ((IUnitsAndPrecision)rangeValue).DataUnit.ToString());
          writer.WriteElementString("DataValueType", ((IUnitsAndPrecision)rangeValue).DataValueType.ToString());
          writer.WriteElementString("PrecisionType", ((IUnitsAndPrecision)rangeValue).PrecisionType.ToString());
          writer.WriteElementString("PrecisionDigits", ((IUnitsAndPrecision)rangeValue).PrecisionDigits.ToString(CultureInfo.InvariantCulture));
          break;

        case "Agilent.MassSpectrometry.DataAnalysis.CenterWidthPpmRange":
          // WidthPpm is what makes the reader build a CenterWidthPpmRange.
          writer.WriteElementString("Center", ((ICenterWidthPpmRange)rangeValue).Center.ToString("R", curNumInfo));
          writer.WriteElementString("WidthPpm", ((ICenterWidthPpmRange)rangeValue).WidthPpm.ToString("R", curNumInfo));
          writer.WriteElementString("DataUnit", ((IUnitsAndPrecision)rangeValue).DataUnit.ToString());
          writer.WriteElementString("DataValueType", ((IUnitsAndPrecision)rangeValue).DataValueType.ToString());
          writer.WriteElementString("PrecisionType", ((IUnitsAndPrecision)rangeValue).PrecisionType.ToString());
          writer.WriteElementString("PrecisionDigits", ((IUnitsAndPrecision)rangeValue).PrecisionDigits.ToString(CultureInfo.InvariantCulture));
          break;

        case "Agilent.MassSpectrometry.DataAnalysis.AsymmetricRange":
          // Three numbers are written here, and the reader only assigns them when HighSpan is
          // present.
          writer.WriteElementString("Center", ((IAsymmetricRange)rangeValue).Center.ToString("R", curNumInfo));
          writer.WriteElementString("LowSpan", ((IAsymmetricRange)rangeValue).LowSpan.ToString("R", curNumInfo));
          writer.WriteElementString("HighSpan", ((IAsymmetricRange)rangeValue).HighSpan.ToString("R", curNumInfo));
          writer.WriteElementString("DataUnit", ((IUnitsAndPrecision)rangeValue).DataUnit.ToString());
          writer.WriteElementString("DataValueType", ((IUnitsAndPrecision)rangeValue).DataValueType.ToString());
          writer.WriteElementString("PrecisionType", ((IUnitsAndPrecision)rangeValue).PrecisionType.ToString());
          writer.WriteElementString("PrecisionDigits", ((IUnitsAndPrecision)rangeValue).PrecisionDigits.ToString(CultureInfo.InvariantCulture));
          break;
      }
      #endregion
      // Closes the Range element opened above, even when no case matched.
      writer.WriteEndElement();
    }

    /// <summary>
    /// Internal XML reader
    /// </summary>
    /// <param name="reader"></param>
    protected override void ReadSubClassXml(XmlReader reader)
    {
      // Walks every remaining node. Both "Default" and "DefaultValue" are accepted for the default
      // collection.
      while (reader.Read())
      {
        if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
        {
          switch (reader.LocalName)
          {
            case "Default":
            case "DefaultValue":
              // A fresh collection is passed in and the return value assigned back, so XML unit
              // and precision settings replace those of the old collection.
              m_defaultValue = new RangeCollection();
              m_defaultValue = ReadRangeCollection(reader.ReadSubtree(), ref m_defaultValue);
              break;
            case "Value":
              m_value = new RangeCollection();
              m_value = ReadRangeCollection(reader.ReadSubtree(), ref m_value);
              break;
            case "ConversionSupport":
              // Enum.Parse throws on a name that is not a ConversionSupport member.
              m_conversionSupport = (ConversionSupport)Enum.Parse(typeof(ConversionSupport), reader.ReadString());
              break;
            case "OverallLimits":
              // Limits are read into the existing Overall and Width objects in place, not into new
              // instances.
              m_limits.Overall.ReadXml(reader.ReadSubtree());
              break;
            case "WidthLimits":
              m_limits.Width.ReadXml(reader.ReadSubtree());
              break;
            default:
              break;
          }
        }
      }
    }

    /// <summary>
    /// Builds one range from a Range element. The concrete type is chosen by the width-like
    /// element: Maximum gives MinMaxRange, Width gives CenterWidthRange, WidthPct and WidthPpm
    /// their percent and ppm types, LowSpan gives AsymmetricRange. Values are applied only after
    /// the loop, so child order does not matter.
    /// </summary>
    protected IRange ReadOneRange(XmlReader reader)
    {
      IRange range = null;
      bool readValue = false;
      bool readOk = false;
      double first = 0.0;
      double second = 0.0;
      double third = 0.0;
      DataUnit dataUnit = 0;
      DataValueType dataValueType = 0;
      DisplayPrecisionType precType = 0;
      // These defaults remain for any unit or precision element that is absent.
      long precDigits = 2;

      // A fresh subtree reader is in the Initial state; this Read moves it onto the Range element
      // so the loop visits its children.
      if (reader.ReadState == ReadState.Initial) reader.Read();
      while (reader.Read())
      {
        if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
        {
          switch (reader.LocalName)
          {
            case "Minimum":
              first = ReadXmlDouble(reader);
              // readValue records that a Minimum or Center was seen. Without one, the range keeps
              // its zero constructor values and gets no units.
              readValue = true;
              break;
            case "Maximum":
              second = ReadXmlDouble(reader);
              // Placeholder built with zeros; the real numbers are assigned after the loop.
              range = new MinMaxRange(0.0, 0.0);
              break;
            case "Center":
              first = ReadXmlDouble(reader);
              readValue = true;
              break;
            case "Width":
              second = ReadXmlDouble(reader);
              range = new CenterWidthRange(0.0, 0.0);
              break;
            case "WidthPct":
              second = ReadXmlDouble(reader);
              range = new CenterWidthPctRange(0.0, 0.0);
              break;
            case "WidthPpm":
              second = ReadXmlDouble(reader);
              range = new CenterWidthPpmRange(0.0, 0.0);
              break;
            case "LowSpan":
              second = ReadXmlDouble(reader);
              range = new AsymmetricRange(0.0, 0.0, 0.0);
              break;
            case "HighSpan":
              third = ReadXmlDouble(reader);
              // readOk is checked only for AsymmetricRange, which needs all three numbers.
              readOk = true;
              break;
            case "DataUnit":
              dataUnit = (DataUnit)Enum.Parse(typeof(DataUnit), reader.ReadString());
              break;
            case "DataValueType":
              dataValueType = (DataValueType)Enum.Parse(typeof(DataValueType), reader.ReadString());
              break;
            case "PrecisionType":
              precType = (DisplayPrecisionType)Enum.Parse(typeof(DisplayPrecisionType), reader.ReadString());
              break;
            case "PrecisionDigits":
              precDigits = XmlConvert.ToInt64(reader.ReadString());
              break;
            default:
              break;
          }
        }
      }
      // Example: Center 500 and Width 2 give a CenterWidthRange with Center 500 and Width 2 plus
      // the parsed units. An AsymmetricRange without HighSpan gets units but keeps zero center and
      // spans.
      if (readValue && range != null)
      {
        //set units and precisions to the range
        ((IUnitsAndPrecision)range).DataUnit = dataUnit;
        ((IUnitsAndPrecision)range).DataValueType = dataValueType;
        ((IUnitsAndPrecision)range).PrecisionType = precType;
        ((IUnitsAndPrecision)range).PrecisionDigits = precDigits;
        //set the values
        if (range is MinMaxRange)
        {
          ((MinMaxRange)range).Min = first;
          ((MinMaxRange)range).Max = second;
        }
        else if (range is CenterWidthRange)
        {
          ((CenterWidthRange)range).Center = first;
          ((CenterWidthRange)range).Width = second;
        }
        else if (range is CenterWidthPctRange)
        {
          ((CenterWidthPctRange)range).Center = first;
          ((CenterWidthPctRange)range).WidthPct = second;
        }
        else if (range is CenterWidthPpmRange)
        {
          ((CenterWidthPpmRange)range).Center = first;
          ((CenterWidthPpmRange)range).WidthPpm = second;
        }
        else if (range is AsymmetricRange && readOk)
        {
          ((AsymmetricRange)range).Center = first;
          ((AsymmetricRange)range).LowSpan = second;
          ((AsymmetricRange)range).HighSpan = third;
        }
      }
      // Null when no type-choosing element appeared.
      return range;
    }

    /// <summary>
    /// Fills the given collection from the children of one collection element and returns that same
    /// instance.
    /// </summary>
    private RangeCollection ReadRangeCollection(XmlReader reader, ref RangeCollection rangeCollection)
    {
      if (rangeCollection == null) throw new ArgumentNullException("RangeCollection is null in ReadRangeCollection");
      // The first Read moves onto the wrapper element. Each Range child is consumed through its
      // own subtree reader, so unit elements inside a Range are not applied to the collection.
      reader.Read();
      while (reader.Read())
      {
        if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
        {
          switch (reader.LocalName)
          {
            case "DataUnit":
              rangeCollection.DataUnit = (DataUnit)Enum.Parse(typeof(DataUnit), reader.ReadString());
              break;
            case "DataValueType":
              rangeCollection.DataValueType = (DataValueType)Enum.Parse(typeof(DataValueType), reader.ReadString());
              break;
            case "PrecisionType":
              rangeCollection.PrecisionType = (DisplayPrecisionType)Enum.Parse(typeof(DisplayPrecisionType), reader.ReadString());
              break;
            case "PrecisionDigits":
              rangeCollection.PrecisionDigits = XmlConvert.ToInt64(reader.ReadString());
              break;
            case "Range":
              IRange rng = ReadOneRange(reader.ReadSubtree());
              // Whatever ReadOneRange returns, including null, is added.
              rangeCollection.Add(rng);
              break;
            // Unrecognized child elements do not stop reading.
            default:
              {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(Resources.PSetRangeCol_InvalidTag, reader.LocalName);
              }
              break;
          }
        }
      }
      return rangeCollection;
    }

    /// <summary>
    /// Parses one double element. Text containing "+308" after its first character becomes
    /// double.MinValue or double.MaxValue by its leading sign, and other text goes to XmlConvert.
    /// Example: "1.7976931348623157E+308", as written for double.MaxValue, returns double.MaxValue.
    /// </summary>
    private double ReadXmlDouble(XmlReader reader)
    {
      string readString = reader.ReadString();
      //take care of Infinities
      // + or - Infinity is expressed in XML as %+e308,so find 308 to make the conversion
      if (readString.IndexOf("+308") > 0)
      {
        return readString.TrimStart().StartsWith("-") ? double.MinValue : double.MaxValue;
      }
      else {
        return XmlConvert.ToDouble(readString);
      }
    }

    #endregion

    #region Protected implementation overrides

    /// <summary>
    /// Makes a new copy of the current object
    /// </summary>
    /// <returns></returns>
    protected override IParameter MakeClone()
    {
      // Cloning goes through the copy constructor, and therefore through CopyFrom.
      return new RangeCollectionParameter(this);
    }

    #endregion

    #region Public methods


    /// <summary>
    /// Validates that the values are compatible within the context of each other.
    /// </summary>
    public override bool Validate()
    {
      // Unlike the setters, this checks both limits and order on the current value, and stores the
      // outcome in IsValid and ValidationMessage; the message is empty on success.
      lock (this)
      {
        bool result = true;
        string message = String.Empty;
        if (!CheckCollection(m_value, true, out message))
        {
          result = false;
        }
        IsValid = result;
        ValidationMessage = message;
        return result;
      }
    }

    /// <summary>
    /// Determine whether the value is valid, return false if it's not.
    /// </summary>
    /// <param name="value"></param>
    /// <param name="checkOrder"></param>
    /// <returns></returns>
    public bool IsValueValid(IRange value, bool checkOrder)
    {
      // Wraps the single range in a temporary collection so it follows the same path as
      // CheckCollection; the message is discarded.
      string message;
      var rc = new RangeCollection();
      rc.Add(value);

      return CheckCollection(rc, checkOrder, out message);
    }

    public bool IsCollectionValid(RangeCollection value, bool checkOrder)
    {
      string message;
      // Same check as Validate when checkOrder is true, but it changes no state and returns no
      // message.
      return CheckCollection(value, checkOrder, out message);
    }

    /// <summary>
    /// Returns the limit validation ranges for this parameter as a string
    /// </summary>
    /// <param name="withType"></param>
    /// <returns></returns>
    public override string LimitString(bool withType)
    {
      // Formats the Overall and then the Width limits through a temporary DoubleParameter, whose
      // LimitString returns an empty string when it has nothing to show.
      lock (this)
      {
        StringBuilder sb = new StringBuilder();

        DoubleParameter p = new DoubleParameter();
        p.SetLimits(m_limits.Overall);
        //Current MS won't support middle limit value and single total value
        string overAllResult = p.LimitString(false);
        p.SetLimits(m_limits.Width);
        string widthResult = p.LimitString(false);

        if (withType)
        {
          sb.Append(Resources.PSetRangeColl_RangesWith);
        }

        // With no overall text, UnlimitedVal is shown in its place; width text is appended only
        // when non-empty.
        if (overAllResult.Length > 0)
        {
          sb.AppendFormat(Resources.values, overAllResult);
        }
        else
        {
          sb.Append(Resources.UnlimitedVal);
        }

        if (widthResult.Length > 0)
        {
          sb.AppendFormat(Resources.PSetRangeColl_WidSingleVal, widthResult);
        }
        return sb.ToString();
      }
    }

    /// <summary>
    /// Equals
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public override bool Equals(IParameter other)
    {
      lock (this)
      {
        // Any parameter that is not an IRangeCollectionParameter becomes null here and compares
        // unequal.
        return Equals(other as IRangeCollectionParameter);
      }
    }

    /// <summary>
    /// Copy the value
    /// </summary>
    /// <param name="source"></param>
    public override void CopyFrom(IParameter source)
    {
      lock (this)
      {
        RangeCollectionParameter rangeCParam = source as RangeCollectionParameter;
        if (rangeCParam == null)
        {
          throw new ArgumentException("Source parameter was not of type RangeCollectionParameter");
        }
        // Value, default and limits are cloned before base state is copied, so a
        // non-RangeCollectionParameter source throws before anything changes.
        m_value = rangeCParam.m_value.Clone();
        m_defaultValue = rangeCParam.m_defaultValue.Clone();
        m_limits = rangeCParam.m_limits.Clone();
        base.CopyFrom(source);
      }
    }

    /// <summary>
    /// Return the object reference to the current value
    /// </summary>
    protected override object ValueObject
    {
      get
      {
        return m_value;
      }
    }

    /// <summary>
    /// Return the object reference to the default value
    /// </summary>
    protected override object DefaultValueObject
    {
      get { return m_defaultValue; }
    }

    /// <summary>
    /// Set the Value of this instance to the DefaultValue
    /// </summary>
    public override void SetToDefault()
    {
      // No limit check and no lock here, so the default is stored as the value even if later
      // limits would reject it.
      m_value = m_defaultValue.Clone();
      RaiseValueChangeEvent();
    }
    #endregion

    #region IRangeCollectionParameter Members

    /// <summary>
    /// Gets the acceptable values for this range collection parameter.
    /// </summary>
    /// <value></value>
    public RangeCollectionParameterLimit Limits
    {
      // Returns the stored limits object, not a clone, so changes made through it affect this
      // parameter directly.
      get { return m_limits; }
    }

    /// <summary>
    /// Sets the acceptable values for this range collection parameter.
    /// </summary>
    /// <param name="limits">acceptable values</param>
    public void SetLimits(RangeCollectionParameterLimit limits)
    {
      lock (this)
      {
        // A null argument throws on the Clone call.
        m_limits = limits.Clone();
      }
    }


    /// <summary>
    /// Gets or sets the range collection parameter's value.
    /// </summary>
    /// <value>The range collection parameter's value.</value>
    public RangeCollection Value
    {
      get { return m_value; }
      set
      {
        lock (this)
        {
          string result = string.Empty;
          // Only limits are checked, not order. On failure ValidationMessage is set,
          // ArgumentException thrown and m_value left unchanged; the change event is raised only
          // on success.
          if (CheckCollection(value, false, out result))
          {
            m_value = value.Clone();
            RaiseValueChangeEvent();
          }
          else
          {
            ValidationMessage = result;
            throw new ArgumentException(result);
          }
        }
      }
    }

    /// <summary>
    /// Gets or sets the range parameter's value.
    /// </summary>
    /// <value>The range parameter's default value.</value>
    public RangeCollection DefaultValue
    {
      get { return m_defaultValue; }
      set
      {
        lock (this)
        {
          string result = string.Empty;
          // Same limit check as Value, but no change event is raised.
          if (CheckCollection(value, false, out result))
          {
            m_defaultValue = value.Clone();
          }
          else
          {
            ValidationMessage = result;
            throw new ArgumentException(result);
          }
        }
      }
    }

    #endregion

    #region IEquatable<IRangeCollectionParameter> Members

    /// <summary>
    /// <see cref="M:System.IEquatable`1.Equals"/>.
    /// </summary>
    public bool Equals(IRangeCollectionParameter other)
    {
      if (other == null)
      {
        return false;
      }

      // Value, default and limits are compared through their own Equals before the base state.
      if (!m_value.Equals(other.Value)) return false;
      if (!m_defaultValue.Equals(other.DefaultValue)) return false;
      if (!m_limits.Equals(other.Limits)) return false;
      if (!base.Equals(other)) return false;

      return true;
    }

    #endregion

    #region ICloneable<IRangeCollectionParameter> Members

    /// <summary>
    /// <see cref="M:ICloneable`1.Clone"/>.
    /// </summary>
    public IRangeCollectionParameter Clone()
    {
      // Null if MakeClone's result does not implement IRangeCollectionParameter.
      return MakeClone() as IRangeCollectionParameter;
    }

    #endregion

    #region IConvertibleValueContainer Members

    /// <summary>
    /// Convert whole Parameter if DataValueType mismatch
    /// </summary>
    /// <param name="units">current default unit set;</param>
    /// <param name="converter">units converter;</param>
    /// <returns>if any Parameter has been changed</returns>
    public bool ConvertUnits(IPSetUnits units, IUnitsConverter converter)
    {
      // changed accumulates per-part results; partialChanged holds the latest one.
      bool changed = false;
      bool partialChanged = false;

      if (units == null || converter == null) throw new ArgumentNullException();

      //convert the default value first
      if (m_defaultValue != null)
      {
        DataUnit currentDataUnit = m_defaultValue.DataUnit;
        DataValueType dataValueType = m_defaultValue.DataValueType;
        // The default collection's type and unit must be set before conversion; either one
        // Unspecified throws.
        if (dataValueType == DataValueType.Unspecified) throw new ArgumentException("DataValueType is Unspecified!");
        if (currentDataUnit == DataUnit.Unspecified) throw new ArgumentException("DataUnit is Unspecified!");

        // The target unit comes from the unit set by value type.
        DataUnit newUnit = units.GetUnits(dataValueType);

        //for now, the default values RangeCollectionParams are linear
        if (dataValueType != DataValueType.Linear)
          return false;
        // The early returns here and for non-linear types leave the current value and precision
        // unchanged.
        if (newUnit == DataUnit.Unspecified || currentDataUnit == newUnit)
          return false;

        //do the conversion;
        converter.Convert(currentDataUnit, newUnit, m_defaultValue);
        // The unit is updated after the converter has rewritten the collection's numbers.
        m_defaultValue.DataUnit = newUnit;

        //convert the limits
        if (m_limits != null) ConvertRangeColLimits(currentDataUnit, newUnit, m_limits, converter);
        // Reached only after a real conversion of the default collection.
        partialChanged = true;
        changed |= partialChanged;
      }

      //now convert the current value
      if (m_value != null)
      {
        // The current value converts itself with the same unit set and converter.
        partialChanged = m_value.ConvertUnits(units, converter);
        changed |= partialChanged;
      }

      //now do the precision conversion
      partialChanged = UpdatePrecision();
      // Precision is refreshed even when the default collection is null.
      changed |= partialChanged;

      return true;
    }

    /// <summary>
    /// Update the Precision (PrecisionType, PrecisionDigits) of the parameter
    /// </summary>
    /// <returns>if any change has been made</returns>
    public bool UpdatePrecision()
    {
      // Sets the default collection's precision type and digits from PrecisionLibrary for its
      // value type and unit, then asks the current value to do the same.
      bool partialChanged = false;
      bool result = false;

      if (m_defaultValue != null)
      {
        DataValueType dataValueType = m_defaultValue.DataValueType;
        DataUnit newUnit = m_defaultValue.DataUnit;

        //precision conversion
        if (dataValueType == DataValueType.Unspecified)
          throw new ArgumentException("Error-- DataValueType is Unspecified!");
        if (newUnit == DataUnit.Unspecified)
          throw new ArgumentException("Error-- DataValueType is Unspecified!");

        // With no library entry, type 0 and one digit are used.
        IPrecisionInfo newPrecision = PrecisionLibrary.GetPrecision(dataValueType, newUnit);
        DisplayPrecisionType newType = 0;
        long newDigits = 1;
        if (newPrecision != null)
        {
          newType = newPrecision.PrecisionType;
          newDigits = newPrecision.Digits;
        }

        // Each field is written and reported only when it differs, so a second call with the same
        // units returns false.
        if (newType != m_defaultValue.PrecisionType)
        {
          m_defaultValue.PrecisionType = newType;
          partialChanged = true;
          result |= partialChanged;
        }
        if (newDigits != m_defaultValue.PrecisionDigits)
        {
          m_defaultValue.PrecisionDigits = newDigits;
          partialChanged = true;
          result |= partialChanged;
        }

      }

      if (m_value != null)
      {
        // The current value decides its own precision change.
        partialChanged = m_value.UpdatePrecision();
        result |= partialChanged;
      }

      return result;
    }

    //convert the limits to new unit (this will not touch ranges (and the width limits will not be touch)).
    private void ConvertRangeColLimits(DataUnit currentDataUnit, DataUnit newUnit, RangeCollectionParameterLimit thelimits,
      IUnitsConverter converter)
    {
      // A bound is converted only when its side is limited, is not the infinite sentinel, and is
      // nonzero. Example: a limited minimum of 0.0 stays 0.0, and an Unlimited maximum is left
      // alone whatever its value.
      if (thelimits.Overall.MinimumLimitType != LimitType.Unlimited &&
          thelimits.Overall.Minimum != double.MinValue && thelimits.Overall.Minimum != 0.0)
        thelimits.Overall.Minimum = converter.Interpolate(currentDataUnit, newUnit, thelimits.Overall.Minimum);

      if (thelimits.Overall.MaximumLimitType != LimitType.Unlimited &&
          thelimits.Overall.Maximum != double.MaxValue && thelimits.Overall.Maximum != 0.0)
        thelimits.Overall.Maximum = converter.Interpolate(currentDataUnit, newUnit, thelimits.Overall.Maximum);

      //do the same for width limit      
      if (thelimits.Width.MinimumLimitType != LimitType.Unlimited &&
          thelimits.Width.Minimum != double.MinValue && thelimits.Width.Minimum != 0.0)
        thelimits.Width.Minimum = converter.Interpolate(currentDataUnit, newUnit, thelimits.Width.Minimum);

      // The width bounds get the same tests and are converted with the same Interpolate call as
      // the overall bounds.
      if (thelimits.Width.MaximumLimitType != LimitType.Unlimited &&
          thelimits.Width.Maximum != double.MaxValue && thelimits.Width.Maximum != 0.0)
        thelimits.Width.Maximum = converter.Interpolate(currentDataUnit, newUnit, thelimits.Width.Maximum);

    }

    #endregion

  }
}
