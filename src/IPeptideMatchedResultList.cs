using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The peptides matched to the peaks of a spectrum.
    /// </summary>
    public interface IPeptideMatchedResultList : IResult
    {
        List<IMsPeak> MatchedPeaks { get; }
    }
}
