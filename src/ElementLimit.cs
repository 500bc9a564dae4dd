using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// <para>
  /// An element limit consists of an element and the min and max occurrence
  /// of that element in some chemical context.
  /// </para>
  /// </summary>
  [Serializable]
  public class ElementLimit : IElementLimit, ICloneable
  {
    private int m_version;
    /// <summary>
    /// The element being limited.
    /// </summary>
    private String m_element = String.Empty;

    /// <summary>
    /// The minimum number of atoms of this element.
    /// </summary>
    private long m_minimumNo = 0;

    /// <summary>
    /// The maximum number of atoms of this element.
    /// </summary>
    private long m_maximumNo = 1;

    #region Constructors

    /// <summary>
    /// Standard constructor for the ElementLimit class.
    /// </summary>
    public ElementLimit()
    {
      m_element = String.Empty;
      m_minimumNo = 0;
      m_maximumNo = 1;
    }

    /// <summary>
    /// Copy constructor for the ElementLimit
    /// </summary>
    /// <param name="source">The source from which to construct 
    /// this element limit object.</param>
    public ElementLimit(IElementLimit source)
    {
      // A null source is rejected here, before any field is read.
      if (source == null)
      {
        throw new ArgumentNullException("The source object for the copy constructor is null.");
      }
      else
      {
        m_element = source.Element;
        m_minimumNo = source.MinimumNumber;
        m_maximumNo = source.MaximumNumber;
      }
    }

    /// <summary>
    /// No checks run here, so an invalid symbol or min above max is caught only by IsValid.
    /// </summary>
    public ElementLimit(String element, long minNumber, long maxNumber)
    {
      m_element = element;
      m_minimumNo = minNumber;
      m_maximumNo = maxNumber;
    }

    #endregion

    #region IElementLimit Members

    String IElementLimit.Element
    {
      get
      {
        return m_element;
      }
      set
      {
        // Only symbols known to MSCalculator are stored; anything else throws without changing the
        // field.
        if (MSCalculator.SymbolIsElement(value))
        {
          m_element = value;
        }
        else
        {
          throw new ArgumentException();
        }
      }
    }

    long IElementLimit.MinimumNumber
    {
      get
      {
        return m_minimumNo;
      }
      set
      {
        // The setters reject negatives but not min above max, since min and max can be set in
        // either order; IsValid checks the pair.
        if (value >= 0)
        {
          m_minimumNo = value;
        }
        else
        {
          throw new ArgumentException();
        }
      }
    }

    long IElementLimit.MaximumNumber
    {
      get
      {
        return m_maximumNo;
      }
      set
      {
        if (value >= 0)
        {
          m_maximumNo = value;
        }
        else
        {
          throw new ArgumentException();
        }
      }
    }

    bool IElementLimit.IsValid()
    {
      // valid if element is found in MSCalculator table
      if (!MSCalculator.SymbolIsElement(m_element))
        return false;

      // valid if min/max are non-negative and min <= max
      if (m_minimumNo < 0 || m_maximumNo < 0 || m_minimumNo > m_maximumNo)
        return false;

      return true;
    }

    IElementLimit IElementLimit.Clone()
    {
      return new ElementLimit(this);
    }

    bool IElementLimit.Equals(IElementLimit other)
    {
      bool equals = false;
      if (other != null)
      {
        // Reference equality short-cuts the field comparison.
        if (this == other)
          equals = true;
        else if (m_element == other.Element && m_minimumNo == other.MinimumNumber && m_maximumNo == other.MaximumNumber)
          equals = true;
      }

      return equals;
    }

    public override bool Equals(object other)
    {
      lock (this)
      {
        return ((IElementLimit)this).Equals(other as IElementLimit);
      }
    }

    public override int GetHashCode()
    {
      // The hash is built from the same fields Equals compares, so equal limits hash alike.
      unchecked
      {
        int hash = (m_element == null) ? 0 : m_element.GetHashCode();
        hash = hash * 31 + m_minimumNo.GetHashCode();
        hash = hash * 31 + m_maximumNo.GetHashCode();
        return hash;
      }
    }

    #endregion

    #region ICloneable Members

    object ICloneable.Clone()
    {
      return MakeClone();
    }

    private ElementLimit MakeClone()
    {
      ElementLimit retVal = new ElementLimit(this);
      return retVal;
    }

    #endregion
  }
}
