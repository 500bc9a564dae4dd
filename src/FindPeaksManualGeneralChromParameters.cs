using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
  /// <summary>
  /// This parameters class apply to the method FindPeaksInGeneralChromSummedRTWithManualIntegration.
  /// </summary>
  public class FindPeaksManualGeneralChromParameters : IFindPeaksParameters
  {

    /// <summary>
    /// The paramter that gives the peak finder specific parameter specification.
    /// </summary>
    /// <value>The peak finder parameters.</value>
    IPSetRTEIntegrator m_rteParams;
    /// <summary>
    /// Accepted by the ParameterSets setter only when the runtime type is PSetChromPeakFilter, not
    /// any IPSetPeakFilter.
    /// </summary>
    IPSetPeakFilter m_filterParams;
    IPSetManualIntegration m_manIntParams;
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
      // Matches the exact runtime type only; a request for an interface or base type returns null.
      if (m_rteParams != null  && m_rteParams.GetType() == desiredType)
        return m_rteParams;
      if (m_filterParams != null && m_filterParams.GetType() == desiredType)
        return m_filterParams;
      if (m_manIntParams != null && m_manIntParams.GetType() == desiredType)
        return m_manIntParams;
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
      // Order is fixed: integrator, filter, manual integration; any entry may be null if never
      // set.
      result.Add(m_rteParams);
      result.Add(m_filterParams);
      result.Add(m_manIntParams);
      return result;
    }
    set
    {
      IPSetRTEIntegrator rteInt = null;
      IPSetPeakFilter peakFilter = null;
      IPSetManualIntegration manInt = null;

      // The first set of each kind wins; a duplicate falls to the else branch and throws. A null
      // entry also reaches that branch and fails on GetType with a NullReferenceException instead
      // of an ArgumentException.
      for (int i = 0; i < value.Count; i++)
      {
        if (value[i] is IPSetRTEIntegrator && rteInt == null)
          rteInt = value[i] as IPSetRTEIntegrator;
        else if (value[i] is PSetChromPeakFilter && peakFilter == null)
          peakFilter = value[i] as IPSetPeakFilter;
        else if (value[i] is IPSetManualIntegration && manInt == null)
          manInt = value[i] as IPSetManualIntegration;
        else
          throw new System.ArgumentException("Unexpected type of ParameterSet: " + value[i].GetType().ToString());
      }

      // All three sets are required here, unlike the time ranges in the automatic-only parameters.
      if (peakFilter == null || manInt == null || rteInt ==null)
        throw new System.ArgumentException("Missing a required ParameterSet");


      // Fields are assigned only after validation, so a rejected list leaves the current sets in
      // place.
      this.m_filterParams = peakFilter;
      this.m_manIntParams = manInt;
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
    /// Gets or sets the manual integration parameters.
    /// </summary>
    /// <value>The manual integration parameters.</value>
    public IPSetManualIntegration ManualPeakParameters
    {
      set { m_manIntParams = value; }
      get { return m_manIntParams; }
    }
  }
}
