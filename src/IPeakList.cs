/*
 * Declares a list of peaks that is also a result of a data object, can be sorted by a result
 * attribute, and can hide the peaks a filter rejects. Peaks can be addressed by position or by ID,
 * and IndexFromID and PeakWithID link the two.
 */
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The peaks found in a data object.
    /// </summary>
    public interface IPeakList : IList<IPeak>, IResult, ISortByAttribute, IPeakHiding
    {
        IPeak NewPeak { get; }
        IResultAttributeDefinitions PeakAttributeDefinitions { get; }
        INormalizationInfo NormalizationInfo { get; set; }
        IResult NoiseResults { get; set; }
        bool ClearValues(ResultAttribute attribute);
        void ComputeCrossPeakAttributes();
        int IndexFromID(int id);
        IPeak PeakWithID(int id);
        int NearestPeak(ResultAttribute attribute, object value, ClosestType closestType);
        int PeakWithMaxAttribute(ResultAttribute attribute, IRange range);
        /// <summary>
        /// Returns int values, not peaks, as do NearestPeak, PeakWithMaxAttribute and the two
        /// members below.
        /// </summary>
        List<int> PeaksWithLargestValue(ResultAttribute attribute, int count);
        List<int> MostSignificantPeaks(ResultAttribute attribute, SignificantPeaks significance, int count);
        List<int> RemoveOverlappingPeaks(IPeak peak);
        bool MinBaselineAtCenterX(IRange range, out double minBaseline);
        IPeakList Clone();
    }
}
