/*
 * Keeps a list of peaks of one class and works on it as a whole. It numbers added peaks, sorts
 * them by an attribute, computes height and area percentages across the peaks, drops peaks that
 * filters reject, and finds peaks by ID, nearest value or largest value. Every value is read
 * through TryGetValue, which treats a missing, text or NaN value as absent, so searches and
 * filters skip such peaks rather than failing. Sort records its attribute and direction, and
 * VItemAdded clears that mark. Unit conversion and precision updates are handed to each peak.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The common part of the peak lists: peak IDs, sorting, filtering, searches and the
    /// attributes computed across the peaks (%height, %area).
    /// </summary>
    /// <typeparam name="T">The peak class the list creates.</typeparam>
    [Serializable]
    public abstract class PeakListBase<T> : CoreList<IPeak>, IPeakList, IConvertibleValueContainer
        where T : PeakBase, new()
    {
        /// <summary>
        /// Unit entries copied into the unit dictionary of each peak NewPeak makes; when null, new
        /// peaks get no units.
        /// </summary>
        private List<IUnitsAndPrecision> m_upList;
        /// <summary>
        /// The ID VItemAdded gives the next peak lacking one; kept one above the largest ID seen on
        /// an added peak.
        /// </summary>
        private int m_nextId = 1;
        /// <summary>
        /// Set by Sort and cleared by VItemAdded; Reverse and removals leave it as it is.
        /// </summary>
        private bool m_isSorted;
        private ResultAttribute m_sortAttribute = ResultAttribute.None;
        private SortDirection m_sortDirection = SortDirection.Ascending;
        private INormalizationInfo m_normalizationInfo;
        private IResult m_noiseResults;

        /// <summary>
        /// Initializes an empty list whose new peaks take the units of the list given.
        /// </summary>
        protected PeakListBase(List<IUnitsAndPrecision> upList)
        {
            m_upList = upList;
        }

        /// <summary>
        /// Initializes a list holding copies of the source's peaks.
        /// </summary>
        protected PeakListBase(PeakListBase<T> source)
            : base(source)
        {
            // The copy shares the unit list, normalization info and noise results with its source
            // by reference.
            m_upList = source.m_upList;
            m_isSorted = source.m_isSorted;
            m_sortAttribute = source.m_sortAttribute;
            m_sortDirection = source.m_sortDirection;
            m_normalizationInfo = source.m_normalizationInfo;
            m_noiseResults = source.m_noiseResults;
        }

        /// <summary>
        /// Gives a peak without an ID the next free ID and makes it visible.
        /// </summary>
        protected override void VItemAdded(IPeak item)
        {
            // Only peaks implementing IPeakInternals can be given an ID or visibility here; other
            // peaks keep what they hold.
            IPeakInternals internals = item as IPeakInternals;
            if (internals != null && !item.HasValue(ResultAttribute.ID))
                internals.ID = m_nextId;
            if (internals != null && !item.HasValue(ResultAttribute.Visible))
                internals.Visible = true;
            // Example: with the counter at 3, a peak arriving with ID 7 moves it to 8, and a later
            // peak with ID 5 leaves it at 8, so generated IDs never repeat one already seen.
            if (item.HasValue(ResultAttribute.ID) && item.ID >= m_nextId)
            {
                m_nextId = item.ID + 1;
            }
            // A new peak is not placed by value, so any recorded sort no longer holds.
            m_isSorted = false;
        }

        #region Value helpers

        /// <summary>
        /// The attribute's value as a number; false when the peak has none.
        /// </summary>
        protected static bool TryGetValue(IPeak peak, ResultAttribute attribute, out double value)
        {
            // When false is returned for a missing or text value, value is 0; for NaN it stays
            // NaN.
            value = 0.0;
            IResultAttributes attrs = peak;
            object o = attrs.HasValue(attribute) ? attrs.Value(attribute) : null;
            if (o == null || o is string)
            {
                return false;
            }
            // Numbers of other types are converted with the invariant culture; a value Convert
            // cannot turn into a double throws.
            value = Convert.ToDouble(o, CultureInfo.InvariantCulture);
            return !double.IsNaN(value);
        }

        /// <summary>
        /// The value attribute a combined attribute stands for: the text flags of a signal type
        /// (area before height) or the attribute itself; the first one the peaks hold wins.
        /// </summary>
        private ResultAttribute ValueAttribute(ResultAttribute attribute)
        {
            // Example: AreaText|HeightText gives the choices Area then Height; if no peak holds an
            // area but one holds a height, Height is returned.
            List<ResultAttribute> choices = new List<ResultAttribute>();
            if ((attribute & ResultAttribute.AreaText) != 0)
                choices.Add(ResultAttribute.Area);
            if ((attribute & ResultAttribute.HeightText) != 0)
                choices.Add(ResultAttribute.Height);
            if (choices.Count == 0)
                return attribute;
            foreach (ResultAttribute choice in choices)
            {
                foreach (IPeak peak in this)
                {
                    double v;
                    if (TryGetValue(peak, choice, out v))
                        return choice;
                }
            }
            // When no peak holds any choice the last one is returned, so AreaText|HeightText falls
            // back to Height.
            return choices[choices.Count - 1];
        }

        /// <summary>
        /// Indices of the peaks holding a value, largest value first.
        /// </summary>
        private List<int> IndicesByValueDescending(ResultAttribute attribute)
        {
            List<int> indices = new List<int>();
            List<double> values = new List<double>();
            for (int i = 0; i < Count; i++)
            {
                double v;
                if (TryGetValue(this[i], attribute, out v))
                {
                    indices.Add(i);
                    values.Add(v);
                }
            }
            // Array.Sort orders the indices by their values ascending and Reverse turns that
            // round; values 5, 9, 1 at indices 0, 1, 2 give 1, 0, 2. Array.Sort is not stable, so
            // equal values may come in either order.
            int[] order = indices.ToArray();
            double[] keys = values.ToArray();
            Array.Sort(keys, order);
            Array.Reverse(order);
            return new List<int>(order);
        }

        /// <summary>
        /// Returns peak IDs, not indices, of at most count peaks; a count of zero or less gives an
        /// empty list, and peaks lacking the value never appear.
        /// </summary>
        private List<int> IdsOfLargest(ResultAttribute attribute, int count)
        {
            List<int> ids = new List<int>();
            foreach (int index in IndicesByValueDescending(attribute))
            {
                if (ids.Count >= count)
                    break;
                ids.Add(this[index].ID);
            }
            return ids;
        }

        #endregion

        #region IPeakList Members

        /// <summary>
        /// Each read makes a new peak that is not added to the list; the peak must implement
        /// IPeakInternals when m_upList is set, or the cast throws.
        /// </summary>
        IPeak IPeakList.NewPeak
        {
            get
            {
                T peak = new T();
                if (m_upList != null)
                {
                    IUnitDictionary units = ((IPeakInternals)peak).UnitDictionary;
                    foreach (IUnitsAndPrecision uap in m_upList)
                    {
                        units.Add(uap.DataValueType, uap.DataUnit);
                    }
                }
                return peak;
            }
        }

        IResultAttributeDefinitions IPeakList.PeakAttributeDefinitions
        {
            // A throwaway peak is made only to read its attribute definitions.
            get { return ((IPeak)new T()).ResultAttributeDefinitions; }
        }

        INormalizationInfo IPeakList.NormalizationInfo
        {
            get { return m_normalizationInfo; }
            set { m_normalizationInfo = value; }
        }

        IResult IPeakList.NoiseResults
        {
            get { return m_noiseResults; }
            set { m_noiseResults = value; }
        }

        bool IPeakList.ClearValues(ResultAttribute attribute)
        {
            // True when at least one peak held the attribute before it was cleared.
            bool cleared = false;
            foreach (IPeak peak in this)
            {
                if (peak.HasValue(attribute))
                {
                    ((IResultAttributes)peak).ClearValues(attribute);
                    cleared = true;
                }
            }
            return cleared;
        }

        /// <summary>
        /// Height percent of the tallest peak; for chromatographic peaks also area percent of the
        /// largest peak and of the summed area.
        /// </summary>
        void IPeakList.ComputeCrossPeakAttributes()
        {
            // Example: heights 50 and 200 give HeightPercent 25 and 100; areas 10 and 30 give
            // AreaPercent 33.3 and 100 and AreaSumPercent 25 and 75.
            double maxHeight = 0.0, maxArea = 0.0, sumArea = 0.0;
            double v;
            foreach (IPeak peak in this)
            {
                if (TryGetValue(peak, ResultAttribute.Height, out v))
                    maxHeight = Math.Max(maxHeight, v);
                if (TryGetValue(peak, ResultAttribute.Area, out v))
                {
                    maxArea = Math.Max(maxArea, v);
                    // The sum takes every peak with an area, chromatographic or not.
                    sumArea += v;
                }
            }
            foreach (IPeak peak in this)
            {
                // A maximum of zero, as when no peak holds a positive value, leaves the
                // percentages untouched and avoids dividing by zero.
                if (maxHeight > 0.0 && TryGetValue(peak, ResultAttribute.Height, out v))
                    peak.HeightPercent = 100.0 * v / maxHeight;
                IChromPeak chromPeak = peak as IChromPeak;
                if (chromPeak != null && maxArea > 0.0 && TryGetValue(peak, ResultAttribute.Area, out v))
                {
                    chromPeak.AreaPercent = 100.0 * v / maxArea;
                    chromPeak.AreaSumPercent = 100.0 * v / sumArea;
                }
            }
        }

        /// <summary>
        /// Linear search returning the first peak with the ID, or -1.
        /// </summary>
        int IPeakList.IndexFromID(int id)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].ID == id)
                    return i;
            }
            return -1;
        }

        IPeak IPeakList.PeakWithID(int id)
        {
            int index = ((IPeakList)this).IndexFromID(id);
            return index >= 0 ? this[index] : null;
        }

        /// <summary>
        /// Index of the peak whose value is nearest to the value given (BelowX: the nearest not
        /// above it, AboveX: the nearest not below it); -1 when none qualifies.
        /// </summary>
        int IPeakList.NearestPeak(ResultAttribute attribute, object value, ClosestType closestType)
        {
            // The value must convert to a number; a peak exactly at the target qualifies for both
            // BelowX and AboveX.
            double target = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            int best = -1;
            double bestDistance = double.MaxValue;
            for (int i = 0; i < Count; i++)
            {
                double v;
                if (!TryGetValue(this[i], attribute, out v))
                    continue;
                if ((closestType == ClosestType.BelowX && v > target) || (closestType == ClosestType.AboveX && v < target))
                    continue;
                double distance = Math.Abs(v - target);
                // Strict less-than keeps the earlier peak on a tie. Example: target 10 and values
                // 8 and 12 pick 8 with BelowX, 12 with AboveX, and 8 with neither.
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = i;
                }
            }
            return best;
        }

        /// <summary>
        /// Index of the peak with the largest value whose center lies in the range (any peak for
        /// a null range); -1 when none. YPeakHeight combined with a position attribute asks for
        /// the largest height at that position, AreaAndCenterX for the largest area at CenterX.
        /// </summary>
        int IPeakList.PeakWithMaxAttribute(ResultAttribute attribute, IRange range)
        {
            ResultAttribute valueAttribute = attribute;
            ResultAttribute positionAttribute = ResultAttribute.CenterX;
            // Example: YPeakHeight|CenterX ranks by Height and checks CenterX against the range;
            // YPeakHeight alone also checks CenterX.
            if ((attribute & ResultAttribute.YPeakHeight) != 0)
            {
                valueAttribute = ResultAttribute.Height;
                if ((attribute & ~ResultAttribute.YPeakHeight) != ResultAttribute.None)
                    positionAttribute = attribute & ~ResultAttribute.YPeakHeight;
            }
            else if (attribute == ResultAttribute.AreaAndCenterX)
            {
                valueAttribute = ResultAttribute.Area;
            }
            // Values are walked largest first and the first fitting position is returned; range
            // ends count as inside, and a peak lacking the position attribute is skipped unless
            // the range is null.
            foreach (int index in IndicesByValueDescending(valueAttribute))
            {
                double position;
                if (range == null ||
                    (TryGetValue(this[index], positionAttribute, out position) && position >= range.Start && position <= range.End))
                {
                    return index;
                }
            }
            return -1;
        }

        List<int> IPeakList.PeaksWithLargestValue(ResultAttribute attribute, int count)
        {
            return IdsOfLargest(attribute, count);
        }

        List<int> IPeakList.MostSignificantPeaks(ResultAttribute attribute, SignificantPeaks significance, int count)
        {
            // Text-flag attributes are first resolved to Area or Height by ValueAttribute.
            return IdsOfLargest(ValueAttribute(attribute), count);
        }

        /// <summary>
        /// Removes the visible chromatographic peaks that overlap the peak given and returns
        /// their IDs.
        /// </summary>
        List<int> IPeakList.RemoveOverlappingPeaks(IPeak peak)
        {
            List<int> removed = new List<int>();
            IChromPeak newPeak = peak as IChromPeak;
            if (newPeak == null)
                return removed;
            // Walks from the end so RemoveAt does not shift indices still to visit.
            for (int i = Count - 1; i >= 0; i--)
            {
                IChromPeak p = this[i] as IChromPeak;
                // The new peak itself is skipped by reference and hidden peaks are kept; overlap
                // is strict, so a peak ending exactly where the new one starts stays.
                if (p != null && p != newPeak && p.Visible && p.StartX < newPeak.EndX && p.EndX > newPeak.StartX)
                {
                    removed.Add(p.ID);
                    RemoveAt(i);
                }
            }
            return removed;
        }

        /// <summary>
        /// The lowest baseline under the centers of the peaks in the range (all peaks for a null
        /// range); false when no peak has a baseline there.
        /// </summary>
        bool IPeakList.MinBaselineAtCenterX(IRange range, out double minBaseline)
        {
            bool found = false;
            minBaseline = double.MaxValue;
            foreach (IPeak peak in this)
            {
                double centerX;
                if (!TryGetValue(peak, ResultAttribute.CenterX, out centerX) || (range != null && !(centerX >= range.Start && centerX <= range.End)))
                    continue;
                IChromPeak chromPeak = peak as IChromPeak;
                double baseline;
                // A baseline fitted from coefficients is preferred; otherwise the stored
                // BaselineAtCenterX is used when a baseline start is recorded, and the peak is
                // skipped when neither exists.
                if (chromPeak != null && chromPeak.BaselineCoefficients.Length > 0)
                    baseline = chromPeak.BaselineYAtX(centerX);
                else if (peak.HasValue(ResultAttribute.BaselineStartX))
                    baseline = peak.BaselineAtCenterX;
                else
                    continue;
                minBaseline = Math.Min(minBaseline, baseline);
                found = true;
            }
            // With nothing found the out value is 0 rather than MaxValue.
            if (!found)
                minBaseline = 0.0;
            return found;
        }

        IPeakList IPeakList.Clone()
        {
            return (IPeakList)VMakeClone();
        }

        #endregion

        #region ISortByAttribute Members

        bool ISortByAttribute.IsSorted
        {
            get { return m_isSorted; }
        }

        ResultAttribute ISortByAttribute.SortAttribute
        {
            get { return m_sortAttribute; }
        }

        SortDirection ISortByAttribute.SortDirection
        {
            get { return m_sortDirection; }
        }

        /// <summary>
        /// Sorts the peaks by ascending value of the attribute; peaks without a value come first,
        /// peaks of equal value keep their order.
        /// </summary>
        void ISortByAttribute.Sort(ResultAttribute attribute)
        {
            // Keys are read once, and sorting a separate index array with the original index as
            // tie-break makes the order stable, which Array.Sort alone is not.
            List<IPeak> peaks = new List<IPeak>(this);
            object[] keys = new object[peaks.Count];
            for (int i = 0; i < keys.Length; i++)
            {
                IResultAttributes attrs = peaks[i];
                keys[i] = attrs.HasValue(attribute) ? attrs.Value(attribute) : null;
            }
            int[] order = new int[peaks.Count];
            for (int i = 0; i < order.Length; i++)
                order[i] = i;
            Array.Sort(order, delegate (int a, int b)
            {
                // Comparer.Default ranks null below every value; keys of mixed types it cannot
                // compare make the sort throw.
                int c = Comparer.Default.Compare(keys[a], keys[b]);
                return c != 0 ? c : a.CompareTo(b);
            });
            // Peaks are written back through the indexer, so the list object stays the same.
            for (int i = 0; i < order.Length; i++)
                this[i] = peaks[order[i]];
            m_isSorted = true;
            m_sortAttribute = attribute;
            m_sortDirection = SortDirection.Ascending;
        }

        void ISortByAttribute.Reverse()
        {
            // Reverses in place and flips the recorded direction whether or not the list was
            // sorted; two calls restore both.
            List<IPeak> peaks = new List<IPeak>(this);
            for (int i = 0; i < peaks.Count; i++)
                this[i] = peaks[peaks.Count - 1 - i];
            m_sortDirection = m_sortDirection == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
        }

        #endregion

        #region IPeakHiding Members

        /// <summary>
        /// Drops the peaks the enabled filters reject: absolute and percent height, absolute and
        /// percent area (percent of the largest peak), signal-to-noise, then the maximum count
        /// (the tallest peaks stay).
        /// </summary>
        void IPeakHiding.FilterPeaks(IPSetPeakFilter filter)
        {
            if (filter == null)
                return;
            // Maxima come from all peaks before any is removed, so percent thresholds are relative
            // to the largest peak of the whole list.
            double maxHeight = 0.0, maxArea = 0.0, v;
            foreach (IPeak peak in this)
            {
                if (TryGetValue(peak, ResultAttribute.Height, out v))
                    maxHeight = Math.Max(maxHeight, v);
                if (TryGetValue(peak, ResultAttribute.Area, out v))
                    maxArea = Math.Max(maxArea, v);
            }
            // A disabled filter leaves its minimum at double.MinValue, which no value is below.
            // With both height filters on the stricter wins: absolute 500 and 10% of a tallest
            // peak at 8000 give 800.
            double minHeight = double.MinValue, minArea = double.MinValue, minSignalToNoise = double.MinValue;
            if (filter.FilterTypeIsEnabled(PeakFilterType.AbsoluteHeight))
                minHeight = filter.PeakHeightAbsThreshold;
            if (filter.FilterTypeIsEnabled(PeakFilterType.HeightPercent))
                minHeight = Math.Max(minHeight, maxHeight * filter.PeakHeightPctThreshold / 100.0);
            if (filter.FilterTypeIsEnabled(PeakFilterType.AbsoluteArea))
                minArea = filter.PeakAreaAbsThreshold;
            if (filter.FilterTypeIsEnabled(PeakFilterType.AreaPercent))
                minArea = Math.Max(minArea, maxArea * filter.PeakAreaPctThreshold / 100.0);
            if (filter.FilterTypeIsEnabled(PeakFilterType.SignalToNoise))
                minSignalToNoise = filter.SignalToNoiseThreshold;
            for (int i = Count - 1; i >= 0; i--)
            {
                IPeak peak = this[i];
                // A peak goes when any value it holds is below its minimum; a missing value never
                // removes it, and a value equal to the threshold stays.
                if ((TryGetValue(peak, ResultAttribute.Height, out v) && v < minHeight) ||
                    (TryGetValue(peak, ResultAttribute.Area, out v) && v < minArea) ||
                    (TryGetValue(peak, ResultAttribute.SignalToNoise, out v) && v < minSignalToNoise))
                {
                    RemoveAt(i);
                }
            }
            // Runs on the peaks left by the thresholds; the tallest MaximumPeakCount are kept and
            // the rest removed from the highest index down so earlier indices stay valid. Peaks
            // without a height are never dropped here, so more than the maximum can remain.
            if (filter.FilterTypeIsEnabled(PeakFilterType.MaximumPeakCount) && Count > filter.MaximumPeakCount)
            {
                List<int> drop = IndicesByValueDescending(ResultAttribute.Height);
                drop.RemoveRange(0, Math.Min(drop.Count, (int)filter.MaximumPeakCount));
                drop.Sort();
                for (int i = drop.Count - 1; i >= 0; i--)
                    RemoveAt(drop[i]);
            }
        }

        /// <summary>
        /// Removes the inclusive index range from the end down; both ends must be valid, and
        /// startIndex above endIndex removes nothing.
        /// </summary>
        void IPeakHiding.HideByIdx(int startIndex, int endIndex)
        {
            for (int i = endIndex; i >= startIndex; i--)
                RemoveAt(i);
        }

        #endregion

        #region IResult Members

        void IResult.SynchronizeCompoundResultAttributes(ICompound cpd)
        {
        }

        void IResult.ClearCompoundResultAttributes(ICompound cpd)
        {
        }

        bool IResult.ContainIDResult()
        {
            // A peak list never reports an identification result.
            return false;
        }

        #endregion

        #region IConvertibleValueContainer Members

        bool IConvertibleValueContainer.ConvertUnits(IPSetUnits units, IUnitsConverter converter)
        {
            bool changed = false;
            // Every peak must implement IConvertibleValueContainer or the cast throws; |= does not
            // short-circuit, so each peak is converted even after one reports a change.
            foreach (IPeak peak in this)
                changed |= ((IConvertibleValueContainer)peak).ConvertUnits(units, converter);
            return changed;
        }

        bool IConvertibleValueContainer.UpdatePrecision()
        {
            bool changed = false;
            foreach (IPeak peak in this)
                changed |= ((IConvertibleValueContainer)peak).UpdatePrecision();
            return changed;
        }

        #endregion
    }
}
