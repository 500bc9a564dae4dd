using System;
using System.Text;
using System.Globalization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// A parameter for storing a collection of element limits.
  /// </summary>
  [Serializable]
  public class ElementLimitListParameter : Parameter, IElementLimitListParameter
  {
    private readonly int m_version;

    private ICoreList<IElementLimit> m_Value;
    private ICoreList<IElementLimit> m_DefaultValue;

    /// <summary>
    /// Standard constructor. The value and default value start as empty lists
    /// and will need to be filled by the user of this class.
    /// </summary>
    public ElementLimitListParameter()
      : base(LimitType.Unspecified, LimitType.Unspecified, "{0}")
    {
      m_DefaultValue = new CoreList<IElementLimit>();
      m_Value = new CoreList<IElementLimit>();

      // by default, we shouldn't do any conversions. If it is wanted, the user
      // can specify it
      m_conversionSupport = ConversionSupport.None;
    }

    /// <summary>
    /// This constructor takes initial values for the value and default
    /// value for the parameter.
    /// </summary>
    /// <param name="initialValue">The initial value for the parameter.</param>
    /// <param name="defaultValue">The default value for the parameter.</param>
    public ElementLimitListParameter(ICoreList<IElementLimit> initialValue, ICoreList<IElementLimit> defaultValue)
      : base(LimitType.Unspecified, LimitType.Unspecified, "{0}")
    {
      // Both lists are cloned so later changes to the caller's lists do not reach this parameter.
      m_Value = initialValue.Clone();
      m_DefaultValue = defaultValue.Clone();

      // by default, we shouldn't do any conversions. If it is wanted, the user
      // can specify it
      m_conversionSupport = ConversionSupport.None;
    }

    /// <summary>
    /// Copy constructor for the ElementLimitListParameter class.
    /// </summary>
    /// <param name="source">The source from which to construct the copy.</param>
    public ElementLimitListParameter(ElementLimitListParameter source)
    {
      if (source == null)
      {
        throw new ArgumentNullException("The source object for the copy constructor is null.");
      }
      else
      {
        // A null list on the source stays null in the copy rather than becoming empty.
        if (source.m_DefaultValue != null)
          m_DefaultValue = source.m_DefaultValue.Clone();
        else
          m_DefaultValue = null;

        if (source.m_Value != null)
          m_Value = source.m_Value.Clone();
        else
          m_Value = null;
        m_conversionSupport = source.m_conversionSupport;

        // List fields are copied first, then the base state.
        base.CopyFrom(source);
      }
    }

    protected override IParameter MakeClone()
    {
      return new ElementLimitListParameter(this);
    }

    protected override object ValueObject
    {
      get { return m_Value; }
    }

    protected override object DefaultValueObject
    {
      get { return m_DefaultValue; }
    }

    protected override void WriteSubClassXml(XmlWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("XmlWriter is null.");
      }
      else
      {
        // A null list writes no element at all, so on reading it keeps the value it had before.
        if (m_DefaultValue != null)
          WriteElementLimitList(writer, m_DefaultValue, "DefaultValue");

        if (m_Value != null)
          WriteElementLimitList(writer, m_Value, "Value");
      }
    }

    private void WriteElementLimitList(XmlWriter writer, ICoreList<IElementLimit> elementList, string elementTag)
    {
      writer.WriteStartElement(elementTag);

      for (int i = 0; i < elementList.Count; i++)
      {
        writer.WriteStartElement("ElementLimit");

        IElementLimit current = elementList[i];

        writer.WriteElementString("Element", current.Element);
        writer.WriteElementString("MinimumNumber", XmlConvert.ToString(current.MinimumNumber));
        writer.WriteElementString("MaximumNumber", XmlConvert.ToString(current.MaximumNumber));

        writer.WriteEndElement();
      }

      writer.WriteEndElement();
    }

    protected override void ReadSubClassXml(XmlReader reader)
    {
      if (reader == null)
      {
        throw new ArgumentNullException("XmlReader is null.");
      }
      else
      {
        // Only DefaultValue and Value elements are acted on; other elements are passed over.
        while (reader.Read())
        {
          if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
          {
            switch (reader.LocalName)
            {
              case "DefaultValue":
                // Each matching element replaces the list wholesale with a freshly read one.
                m_DefaultValue = ReadXmlElementLimitList(reader.ReadSubtree());
                break;
              case "Value":
                m_Value = ReadXmlElementLimitList(reader.ReadSubtree());
                break;
            }
          }
        }
      }
    }

    private ICoreList<IElementLimit> ReadXmlElementLimitList(XmlReader reader)
    {
      ICoreList<IElementLimit> retList = new CoreList<IElementLimit>();
      while (reader.Read())
      {
        if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
        {
          if (reader.LocalName == "ElementLimit")
          {
            IElementLimit el = ReadElementLimit(reader.ReadSubtree());
            retList.Add(el);
          }
        }
      }
      return retList;
    }

    private IElementLimit ReadElementLimit(XmlReader reader)
    {
      // Children absent from the XML keep the defaults from the parameterless constructor: empty
      // element, min 0, max 1.
      IElementLimit retElement = new ElementLimit();

      while (reader.Read())
      {
        if (reader.NodeType == XmlNodeType.Element && reader.IsStartElement())
        {
          switch (reader.LocalName)
          {
            case "Element":
              // Reading goes through the validating setters, so an unknown symbol or a negative
              // count throws during load.
              retElement.Element = reader.ReadString();
              break;
            case "MinimumNumber":
              retElement.MinimumNumber = XmlConvert.ToInt64(reader.ReadString());
              break;
            case "MaximumNumber":
              retElement.MaximumNumber = XmlConvert.ToInt64(reader.ReadString());
              break;
          }
        }
      }
      return retElement;
    }

    /// <summary>
    /// Sets the value of the parameter to the default value.
    /// </summary>
    public override void SetToDefault()
    {
      // The existing value list is cleared in place, so anyone holding a reference to it sees the
      // change. The defaults are read from a copy, since the value may be the default list itself.
      if (this.m_Value == null)
        this.m_Value = new CoreList<IElementLimit>();
      ICoreList<IElementLimit> defaultValue = this.m_DefaultValue.Clone();
      ICoreList<IElementLimit> temp = this.m_Value;
      temp.Clear();

      for (int i = 0; i < defaultValue.Count; i++)
      {
        // Each default entry was cloned by the copy above, so editing the value does not alter the defaults.
        m_Value.Add(defaultValue[i]);
      }

    }

    /// <summary>
    /// Validates whether or not the specified Value is correct.
    /// </summary>
    /// <returns>True when the specified Value is correct, 
    /// False when the specified Value is incorrect.</returns>
    public override bool Validate()
    {
      lock (this)
      {
        string message;
        // IsValueValid also writes m_validationMessage, so both paths leave it matching the
        // result.
        bool retVal = IsValueValid(m_Value, out message);

        if (retVal)
        {
          IsValid = true;
          m_validationMessage = string.Empty;
        }
        else
        {
          IsValid = false;
          m_validationMessage = message;
        }

        return retVal;
      }
    }

    public override void CopyFrom(IParameter source)
    {
      lock (this)
      {
        ElementLimitListParameter candidate = source as ElementLimitListParameter;
        if (candidate == null)
          throw new ArgumentException("Source parameter was not of type IElementLimitListParameter");

        // CopyFrom clones the lists, like the copy constructor, so the two parameters share no
        // entries.
        if (candidate.m_Value != null)
          m_Value = candidate.m_Value.Clone();
        else
          m_Value = null;

        if (candidate.m_DefaultValue != null)
          m_DefaultValue = candidate.m_DefaultValue.Clone();
        else
          m_DefaultValue = null;

        base.CopyFrom(source);
      }
    }

    #region IElementLimitListParameter Members

    public ICoreList<IElementLimit> DefaultValue
    {
      get
      {
        return m_DefaultValue;
      }
      set
      {
        if (value != null)
        {
          if (IsValueValid(value))
            m_DefaultValue = value;
          else
            throw new ArgumentException("Invalid value for setting DefaultValue property of ElementLimitListParameter.");
        }
        else
          m_DefaultValue = null;
      }
    }

    public ICoreList<IElementLimit> Value
    {
      get
      {
        return m_Value;
      }
      set
      {
        if (value != null)
        {
          // The list is stored by reference after validation, not cloned, and the change event is
          // raised only for a non-null value.
          if (IsValueValid(value))
          {
            m_Value = value;
            RaiseValueChangeEvent();
          }
          else
            throw new ArgumentException("Invalid value for setting Value property of ElementLimitListParameter.");
        }
        else
          m_Value = null;
      }
    }

    public bool Equals(IElementLimitListParameter other)
    {
      if ((base.Equals(other)) &&
           m_Value.Equals(other.Value) &&
           object.Equals(m_DefaultValue, other.DefaultValue))
        return true;
      else
        return false;
    }

    public override bool Equals(IParameter other)
    {
      lock (this)
      {
        return this.Equals(other as IElementLimitListParameter);
      }
    }

    public IElementLimitListParameter Clone()
    {
      return MakeClone() as IElementLimitListParameter;
    }

    public bool IsValueValid(ICoreList<IElementLimit> value)
    {
      string error;
      return IsValueValid(value, out error);
    }

    private bool IsValueValid(ICoreList<IElementLimit> value, out string errorMessage)
    {
      errorMessage = string.Empty;
      StringBuilder errors = new StringBuilder();
      bool errorExists = true;

      // The scan stops at the first invalid entry and reports only that index; an empty list is
      // valid.
      for (int i = 0; value != null && i < value.Count; i++)
      {
        IElementLimit current = value[i];
        if (!current.IsValid())
        {
          errors.AppendFormat(Resources.ElementLimitList_InvalidMessage, i.ToString(CultureInfo.CurrentUICulture));
          errorMessage = errors.ToString();
          m_validationMessage = errorMessage;

          return false;
        }
      }

      m_validationMessage = String.Empty;
      return (errorExists);
    }

    #endregion
  }
}
