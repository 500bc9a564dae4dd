namespace Agilent.MassSpectrometry.DataAnalysis
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Diagnostics;
  using System.Text;
  using System.Xml;

  /// <summary>
  /// Parameter set holding an ordered stack of parameter sets together with the most recent result
  /// </summary>
  /// <typeparam name="P">type of the parameter sets held</typeparam>
  /// <typeparam name="R">type of the result held</typeparam>
  [System.Serializable]
  public class PsetStackAndResults<P, R> : ParameterSet, IPsetStackAndResults
    where P : IParameterSet, new()
    where R : ICalculatorResults, new()
  {
    /// <summary>
    /// Version of this filter
    /// </summary>
    private readonly int m_version;

    /// <summary>
    /// Shared by all closed types of this generic class; the Tm.Start and Tm.Finish trace lines go
    /// out only when the switch is at Info or higher.
    /// </summary>
    private static TraceSwitch ts = new TraceSwitch("PsetStackAndResults", "PsetStackAndResults debugging");

    /// <summary>
    /// Default history size. This indicates the number of PSets that are maintained by this classes.
    /// Older Psets form regular members till the total number of Psets is less than this
    /// number; beyond that Psets are removed in FIFO order
    /// </summary>
    private const int DEFAULT_PSET_COUNT = 10;
    /// <summary>
    /// The dictionary mapping an order index and the corresponding PSet
    /// </summary>
    private Dictionary<int, P> m_OrderPSetMap;

    /// <summary>
    /// The most recent result
    /// </summary>
    private R recentResult;

    /// <summary>
    /// The max psets to be held
    /// </summary>
    private int maxPSetCount = DEFAULT_PSET_COUNT;

    /// <summary> Next pset unique id </summary>
    private int m_NextId = -1;

    /// <summary>
    /// Initializes the PsetStackAndResults class to deault state
    /// </summary>
    public PsetStackAndResults()
    {
      // m_OrderPSetMap keys run from 0 to Count-1 with no gaps, 0 being the oldest set and Count-1
      // the most recent, and every entry is also a child parameter under its usage key.
      m_OrderPSetMap = new Dictionary<int, P>();
      var pset = new P() as IParameterSet;
      var p = pset as IConvertibleValueContainer;
      if (p != null)
      {
        p.UpdatePrecision();
      }

      // A new stack always holds one default pset, so DisplayName and index Count-1 have an entry
      // from the start.
      AddPset(pset);
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="source">the instance to copy from</param>
    public PsetStackAndResults(PsetStackAndResults<P, R> source)
      : base(source)
    {
      this.CopyFrom(source);
    }

    /// <summary>
    /// Gets or sets the display name of the Parameter : This is the display name of the most recent ParameterSet added
    /// </summary>
    public new string DisplayName
    {
      get
      {
        // This reads the most recent pset; on an empty stack, after ClearAll, the lookup throws
        // KeyNotFoundException.
        return m_OrderPSetMap[Count - 1].DisplayName;
      }

      set
      {
        base.DisplayName = value;
      }
    }

    /// <summary>
    /// Creates an object with the same values of the implementing interface.
    /// </summary>
    /// <returns>A copy of the implementor</returns>
    protected override IParameter MakeClone()
    {
      return new PsetStackAndResults<P, R>(this);
    }

    /// <summary>
    /// Set all elements to default values
    /// </summary>
    public override void SetToDefault()
    {
      ClearParameters();
      m_OrderPSetMap.Clear();
      // m_NextId is not reset here, unlike in ClearAll, so generated usage keys keep counting up
      // after a reset.
      maxPSetCount = DEFAULT_PSET_COUNT;
      AddPset(new P());
      RaiseValueChangeEvent();
    }

    /// <summary>
    /// Validates the parameter container, and returns whether the validation was successful
    /// </summary>
    /// <returns>validity of PSetHistory</returns>
    public override bool Validate()
    {
      try
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
        lock (this)           // To avoid recursive calls to Validate doing bad things
        {
          bool isValid = base.Validate();

          // A stack holding more psets than the limit counts as invalid even when every child pset
          // validates.
          if (isValid && maxPSetCount < Count)
          {
            isValid = false;
          }

          this.IsValid = isValid;
          return isValid;
        }
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// Update precision of this parameter set.
    /// </summary>
    /// <returns> true if any parameter's precision is modified, otherwise false</returns>
    public override bool UpdatePrecision()
    {
      var retVal = base.UpdatePrecision();

      var confParam = this.Result as IConvertibleValueContainer;
      if (confParam != null)
      {
        // The || short-circuits, so the result's precision is only updated when the base call
        // returned false.
        retVal = Convert.ToBoolean((retVal || confParam.UpdatePrecision()));
      }
      
      return retVal;
    }

    #region IPSetHistory Members

    /// <summary>
    /// Gets or sets the maximum number of psets that are maintained.
    /// Setting this variable to a smaller number immediately removes the oldest Psets
    /// until no more than this number remain
    /// </summary>
    public int MAX_PSET_COUNT
    {
      get
      {
        return this.maxPSetCount;
      }

      set
      {
        // Zero or negative values keep the old limit, but the trimming below still runs against
        // it.
        if (value > 0)
        {
          this.maxPSetCount = value;
        }

        if (this.Count > this.maxPSetCount)
        {
          // The oldest psets go first, as in AddPset, until the count is down to the limit.
          while (this.Count > this.maxPSetCount)
          {
            this.RemoveByIndex(0);
          }

          RaiseValueChangeEvent();
        }
      }
    }

    #region adding pset
    /// <summary>
    /// Adds a pset to the list of Parameter Sets . 
    /// </summary>
    /// <param name="sourcePset">the new pset</param>
    /// <returns>new count of psets</returns>
    public int AddPset(IParameterSet sourcePset)
    {
      try
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
        // An empty usage key tells the private overload to generate the next numeric key.
        return AddPset(sourcePset, string.Empty);
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }
    #endregion
    #endregion

    /// <summary>
    /// Removes pset found at given index
    /// </summary>
    /// <param name="orderIndex">the pset to remove</param>
    public void RemoveByIndex(int orderIndex)
    {
      if (orderIndex < 0 || orderIndex >= m_OrderPSetMap.Count)
      {
        throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
      }

      // The child parameter is removed first, while the map still gives the key at this index.
      this.RemoveParameter(
        m_OrderPSetMap[orderIndex].UsageKey);

      int count = m_OrderPSetMap.Count - 1;
      // Entries after the removed one each move down one place, so the keys stay dense and keep
      // their order; the last key, now a duplicate, is then dropped.
      for (int curPosition = orderIndex; curPosition < count; curPosition++)
      {
        m_OrderPSetMap[curPosition] = m_OrderPSetMap[curPosition + 1];
      }

      m_OrderPSetMap.Remove(count);
    }

    /// <summary>
    /// Gets the pset at the given order index
    /// </summary>
    /// <param name="orderIndex">the order index</param>
    /// <returns>the pset at that index</returns>
    public IParameterSet this[int orderIndex]
    {
      get
      {
        if (orderIndex >= 0 && orderIndex < m_OrderPSetMap.Count)
        {
          return m_OrderPSetMap[orderIndex];
        }

        throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
      }
    }

    /// <summary>
    /// Removes all psets and the result
    /// </summary>
    public void ClearAll()
    {
      ClearParameters();
      m_OrderPSetMap.Clear();
      m_NextId = -1;
      // m_NextId goes back to -1 so the next generated usage key is "0" again.
      this.recentResult = default(R);
    }

    /// <summary>
    /// Gets the usage key of the pset at the given order index
    /// </summary>
    /// <param name="orderIndex">the order index</param>
    /// <returns>the usage key</returns>
    public string GetUsageKeyForOrderIndex(int orderIndex)
    {
      string retVal = string.Empty;
      if (orderIndex >= 0 && orderIndex < m_OrderPSetMap.Count)
      {
        retVal = m_OrderPSetMap[orderIndex].UsageKey;
      }
      else
      {
        throw new ArgumentOutOfRangeException("The orderIndex is out of bounds of the collection");
      }

      return retVal;
    }


    /// <summary>
    /// Gets the usage keys of all psets in order
    /// </summary>
    /// <returns>the usage keys</returns>
    public string[] GetAllUsageKeys()
    {
      var retVal = new string[m_OrderPSetMap.Count];
      for (int index = 0; index < m_OrderPSetMap.Count; index++)
      {
        retVal[index] = m_OrderPSetMap[index].UsageKey;
      }

      return retVal;
    }

    /// <summary>
    /// Moves the pset at the given order index to the most recent position
    /// </summary>
    /// <param name="orderIndex">the order index</param>
    public void MoveOnTop(int orderIndex)
    {
      // The pset is taken before removal so it can be added again under its own usage key at the
      // most recent position.
      P topPset = ConvertToRequiredPset(this[orderIndex]);
      RemoveByIndex(orderIndex);
      AddPset(topPset, topPset.UsageKey);
    }

    #region IPsetStackAndResults Members

    public IPsetStackAndResults Clone()
    {
      return MakeClone() as IPsetStackAndResults;
    }

    /// <summary>
    /// Tests for quality.
    /// If a different kind of class is tested for equality, it is treated as a
    /// not equal condition.
    /// </summary>
    /// <param name="other">object to test</param>
    /// <returns>true if equals</returns>
    public bool Equals(IPsetStackAndResults other)
    {
      try
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
        if (other == null)
        {
          return false;
        }

        var convertedSource = other as PsetStackAndResults<P, R>;
        if (convertedSource == null)
        {
          return false;
        }

        // Stacks with a different pset count or history limit are never equal, whatever their
        // contents.
        if (this.Count != other.Count ||
          this.maxPSetCount != convertedSource.MAX_PSET_COUNT)
        {
          return false;
        }

        var thisUsageKeys = this.GetAllUsageKeys();
        var otherUsageKeys = convertedSource.GetAllUsageKeys();

        // The comparison goes by order position, not by usage key, so two stacks with the same
        // psets under different keys can still be equal. The recent result is never compared.
        for (int index = 0; index < this.Count; index++)
        {
          P oldParam = ConvertToRequiredPset(
            this.GetParameter(thisUsageKeys[index]) as IParameterSet);
          P newParam = ConvertToRequiredPset(
            convertedSource.GetParameter(otherUsageKeys[index]) as IParameterSet);

          if (newParam == null || !oldParam.Equals(newParam))
          {
            return false;
          }
        }

        return true;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    #region optional extension method
    
    public ICalculatorResults Result
    {
      get
      {
        return recentResult;
      }
      set
      {
        if (value == null)
        {
          throw new ArgumentException("Result cannot be null");
        }

        // The direct cast throws InvalidCastException when the value is not an R.
        this.recentResult = (R)value;
      }
    }
    #endregion

    #endregion

    #region IEquatable<IParameter> Members

    /// <summary>
    /// Tests for equality against another parameter.
    /// </summary>
    /// <param name="other">the other parameter to compare against.</param>
    /// <returns> boolean </returns>
    public override bool Equals(IParameter other)
    {
      try
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
        return Equals(other as IPsetStackAndResults);
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    #endregion

    #region IXmlSerializable Members

    /// <summary>
    /// Builds a new instance of the data container, and associated parameters from
    /// the given XML read.
    /// </summary>
    /// <param name="reader">open reader being parsed</param>
    public override void ReadXml(XmlReader reader)
    {
      try
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
        // Any stack content and result held before reading are dropped, and psets read from the
        // XML get fresh numeric keys starting at "0".
        ClearAll();
        if (reader.ReadState == ReadState.Initial)
        {
          reader.Read();                  // initial read if caller didn't do it
        }

        // The usage key is read from the element where the reader is placed after the optional
        // first Read.
        UsageKey = reader.GetAttribute("usagekey");
        while (reader.Read())
        {
          if ((reader.NodeType == XmlNodeType.Element) &&
              reader.IsStartElement() &&
              (reader.LocalName == "ParameterSet"))
          {
            var assembly = reader.GetAttribute("assembly");
            var classname = reader.GetAttribute("class");
            // The class name must match a type in an already loaded assembly that can be assigned
            // to P, before any instance is created from the XML.
            if (!IsRequiredPsetType(classname))
            {
              throw new XmlException("ParameterSet class is not of required type");
            }

            var pset = (P)(object)ParameterSet.InstantiateParameterSet(
                      classname,
                      assembly);
            // A subtree reader keeps the child from reading past its own ParameterSet element.
            pset.ReadXml(reader.ReadSubtree());

            var usagekey = string.Empty;
            // Passing an empty key makes the stack generate a new one, so usage keys stored in the
            // XML for child psets are not kept. Psets beyond the limit push the oldest ones out
            // while reading.
            AddPset(pset, usagekey);
          }
        }

        // The reader passed in is closed here, so callers cannot keep reading from it after this
        // method.
        reader.Close();     //// done reading
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    /// <summary>
    /// Should return new parameter object for identity
    /// </summary>
    /// <param name="internalID">the id</param>
    /// <returns> New object with this id</returns>
    protected override IParameter NewParameterForID(string internalID)
    {
      IParameter retPset = null;
      try
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
        // An existing child under this ID is returned again instead of being replaced, and
        // otherwise a new default P is made.
        if (GetParameter(internalID) != null)
        {
          retPset = GetParameter(internalID);
        }
        else
        {
          retPset = new P() as IParameter;
        }

        return retPset;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    #endregion

    /// <summary>
    /// Do the actual data copy
    /// </summary>
    /// <param name="source">the values from this source instance</param>
    /// <param name="fireChangedEvent">true if we should fire the value changed event</param>
    protected override void VCopyFrom(IParameterSet source, bool fireChangedEvent)
    {
      try
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
        lock (this)
        {
          var convertedSource = source as PsetStackAndResults<P, R>;
          if (convertedSource == null)
          {
            var exceptionText = new StringBuilder();
            exceptionText.Append("Source parameter was not of type PsetStackAndResults");
            throw new ArgumentException(exceptionText.ToString());
          }

          // The base copy brings over the child psets under their keys; the order map is then
          // rebuilt to point at this instance's copies, not at the source's objects.
          base.VCopyFrom(source, false); //// fireChangedEvent is false because it is handled in the present method

          //now the PSets have to be copied and the Ordered PSet list properly set
          this.m_OrderPSetMap = new Dictionary<int, P>();
          var usageKey = string.Empty;
          for (int index = 0; index < convertedSource.m_OrderPSetMap.Count; index++)
          {
            usageKey = convertedSource.GetUsageKeyForOrderIndex(index);
            var pset = (P)GetParameter(usageKey);
            m_OrderPSetMap.Add(index, pset);         // Sequential indexing is kept
          }

          this.m_NextId = convertedSource.m_NextId;
          // Setting this through the property also trims a surplus, and gives the change event
          // only when psets are removed.
          this.MAX_PSET_COUNT = convertedSource.MAX_PSET_COUNT;
          if (convertedSource.Result != null)
          {
            // The result is cloned so the two stacks do not share one result object.
            this.recentResult = (R)convertedSource.Result.Clone();
          }
          else
          {
            this.recentResult = default(R);
          }

          if (fireChangedEvent)
          {
            RaiseValueChangeEvent();
          }
        }
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    private int AddPset(IParameterSet sourcePset, string usagekey)
    {
      try
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Start);
        if (sourcePset == null)
        {
          throw new ArgumentNullException("Pset cannot be null");
        }

        var pset = ConvertToRequiredPset(sourcePset);
        if (pset == null)
        {
          throw new ArgumentException("Source pset is not of required type");
        }

        // Generated keys are the string of an increasing counter, in invariant culture: the first
        // is "0", then "1", and so on.
        if (usagekey == string.Empty)
        {
          m_NextId++;
          usagekey = m_NextId.ToString(CultureInfo.InvariantCulture);
        }

        this.SetParameter(usagekey, pset);
        // The stored instance is read back so the order map refers to the same object the
        // parameter set holds.
        pset = (P)GetParameter(usagekey);
        // The new pset always goes to index Count-1, the most recent position, since Count already
        // includes it.
        m_OrderPSetMap.Add(Count - 1, pset);
        if (this.Count > this.maxPSetCount)
        {
          // Only one pset is dropped per add, the oldest at index 0, so the count goes down by at
          // most one here.
          this.RemoveByIndex(0); //// remove the first pset because Count is always >0
        }

        RaiseValueChangeEvent();
        return this.Count;
      }
      finally
      {
        Trace.WriteLineIf(ts.TraceInfo, Tm.Finish);
      }
    }

    private static bool IsRequiredPsetType(string classname)
    {
      if (string.IsNullOrEmpty(classname))
      {
        return false;
      }

      foreach (var loaded in AppDomain.CurrentDomain.GetAssemblies())
      {
        var type = loaded.GetType(classname, false);
        if (type != null && typeof(P).IsAssignableFrom(type))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// An incompatible pset gives the default of P rather than an exception; for reference types
    /// that is null, which callers check.
    /// </summary>
    private P ConvertToRequiredPset(IParameterSet sourcepset)
    {
      P convertedPset = default(P);
      try
      {
        convertedPset = (P)sourcepset;
      }
      catch (Exception)
      {
        convertedPset = default(P);
      }

      return convertedPset;
    }
  }
}
