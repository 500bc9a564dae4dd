using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// This parameters class apply to the method FindPeaksInGeneralChromSummedRT.
  /// </summary>
  [Serializable]
  public class FindPeaksGeneralChromParameters : IFindPeaksParameters
  {
    /// <summary>
    /// Version updated.
    /// </summary>
    private int m_version = 1;
    /// <summary>
    /// The parameters for peak finder.
    /// </summary>
    private IPSetRTEIntegrator m_rteParams;
    /// <summary>
    /// Accepted by the ParameterSets setter only when the runtime type is PSetChromPeakFilter, not
    /// any IPSetPeakFilter.
    /// </summary>
    private IPSetPeakFilter m_filterParams;
    /// <summary>
    /// Never null after the ParameterSets setter, which puts an empty PSetTimeRangeCollection in
    /// place when none is given.
    /// </summary>
    private IPSetRangeCollection m_rangeParams;

    #region IFindPeaksParameters Members

    /// <summary>
    /// Gets the parameter set by type.
    /// </summary>
    /// <param name="desiredType">Type of the desired.</param>
    /// <returns>Agilent.MassSpectrometry.DataAnalysis.IParameterSet.</returns>
    /// <remarks>This method was created to aid implementation of the Method Editor.  It will typically
    /// be best to fetch parameter sets directly.</remarks>
    IParameterSet IFindPeaksParameters.ParameterSetByType(Type desiredType)
    {
      // Matches the exact runtime type only, so asking for an interface or base type returns null.
      if (m_rteParams != null && m_rteParams.GetType() == desiredType)
        return m_rteParams;
      if (m_filterParams != null && m_filterParams.GetType() == desiredType)
        return m_filterParams;
      if (m_rangeParams != null && m_rangeParams.GetType() == desiredType)
        return m_rangeParams;

      // Also null when the matching field has not been set yet.
      return null;
    }

    /// <summary>
    /// The paramters ordered by their typical sequence of use by users.
    /// </summary>
    /// <value>The parameter sets.</value>
    System.Collections.Generic.List<IParameterSet> IFindPeaksParameters.ParameterSets
    {
      get
      {
        System.Collections.Generic.List<IParameterSet> result = new System.Collections.Generic.List<IParameterSet>();
        // Order is fixed: integrator, filter, ranges; entries may be null when the fields were
        // never set.
        result.Add(m_rteParams);
        result.Add(m_filterParams);
        result.Add(m_rangeParams);

        return result;
      }
      set
      {
        IPSetRTEIntegrator rteInt = null;
        IPSetPeakFilter peakFilter = null;
        IPSetRangeCollection rangeColl = null;

        // The first set of each kind wins; a later duplicate matches no branch and raises the
        // exception. Null entries are skipped.
        for (int i = 0; i < value.Count; i++)
        {
          if (value[i] is IPSetRTEIntegrator && rteInt == null)
            rteInt = value[i] as IPSetRTEIntegrator;
          else if (value[i] is PSetChromPeakFilter && peakFilter == null)
            peakFilter = value[i] as IPSetPeakFilter;
          else if (value[i] is PSetTimeRangeCollection && rangeColl == null)
            rangeColl = value[i] as IPSetRangeCollection;
          else if (value[i] != null)
            throw new ArgumentException("Unexpected type of ParameterSet: " + value[i].GetType().ToString());
        }

        // The integrator and filter are required; ranges are optional.
        if (peakFilter == null || rteInt ==null)
          throw new System.ArgumentException("Missing a required ParameterSet");

        if (rangeColl == null)
          rangeColl = new PSetTimeRangeCollection();

        // Fields are assigned only after every check passes, so a rejected list leaves the object
        // unchanged.
        this.m_filterParams = peakFilter;
        this.m_rangeParams = rangeColl;
        this.m_rteParams = rteInt;
      }
    }

    #endregion

    /// <summary>
    /// The paramter that gives the peak finder specific parameter specification.
    /// </summary>
    /// <value>The peak finder parameters.</value>
    public IPSetRTEIntegrator PeakFinderParameters
    {
      set { m_rteParams = value; }
      get { return m_rteParams; }
    }

    /// <summary>
    /// Gets or sets the peak filter parameters.
    /// </summary>
    /// <value>The peak filter parameters.</value>
    public IPSetPeakFilter PeakFilterParameters
    {
      set { m_filterParams = value; }
      get { return m_filterParams; }
    }

    /// <summary>
    /// The parameters for time range restrictions.  Thes ones that will be used
    /// else where as well.
    /// </summary>
    /// <value>The time range restrictions.</value>
    public IPSetRangeCollection TimeRangeRestrictions
    {
      set { m_rangeParams = value; }
      get { return m_rangeParams; }
    }
  }
}
