using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The parameters of a peak finder.
    /// </summary>
    public interface IFindPeaksParameters
    {
        IParameterSet ParameterSetByType(Type desiredType);
        List<IParameterSet> ParameterSets { get; set; }
        IPSetPeakFilter PeakFilterParameters { get; set; }
    }
}
