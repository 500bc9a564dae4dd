/*
 * Checks peak lists in both mass and chromatogram form. For mass peaks it covers sorting by m/z,
 * nearest-peak lookup, largest-value queries and height percentages. For chromatogram peaks it
 * covers selection by combined attribute flags, cross-peak percentages, filtering through a filter
 * set, reversing the order, and removing peaks that a manual peak overlaps. The ChromPeaks helper
 * builds chromatogram lists from flat numbers so each fact states its peaks in one line.
 */
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class PeakTests
    {
        /// <summary>
        /// Reads the array three at a time as center, height and area, giving each peak a width of
        /// 0.2 around its center. For example, 1.0, 900, 100 makes a peak from 0.9 to 1.1 with
        /// height 900 and area 100. A length that is not a multiple of three indexes past the end.
        /// </summary>
        private static IPeakList ChromPeaks(params double[] centerHeightArea)
        {
            IPeakList list = new ChromPeakList<ChromPeak>();
            for (int i = 0; i < centerHeightArea.Length; i += 3)
            {
                IChromPeak pk = (IChromPeak)list.NewPeak;
                pk.CenterX = centerHeightArea[i];
                pk.StartX = centerHeightArea[i] - 0.1;
                pk.EndX = centerHeightArea[i] + 0.1;
                pk.Height = centerHeightArea[i + 1];
                pk.Area = centerHeightArea[i + 2];
                list.Add(pk);
            }
            return list;
        }

        [Fact]
        public void MsPeakAnswersMzAndAbundanceForCenterAndHeight()
        {
            IPeakList list = new MsPeakList<MsPeak>();
            double[] mz = { 502.3, 500.1, 501.2 };
            double[] height = { 50, 800, 300 };
            for (int i = 0; i < mz.Length; i++)
            {
                IMsPeak pk = (IMsPeak)list.NewPeak;
                pk.CenterX = mz[i];
                pk.Height = height[i];
                list.Add(pk);
            }
            // Sorting by Mz orders the peaks ascending, which the indexes below rely on.
            list.Sort(ResultAttribute.Mz);
            Assert.Equal(new[] { 500.1, 501.2, 502.3 }, new[] { list[0].CenterX, list[1].CenterX, list[2].CenterX });
            // From 501.0, the peak at 501.2 (distance 0.2) is nearer than 500.1 (distance 0.9),
            // giving index 1; BelowX takes 500.1 at index 0.
            Assert.Equal(1, list.NearestPeak(ResultAttribute.MzCenter, 501.0, ClosestType.Nearest));
            Assert.Equal(0, list.NearestPeak(ResultAttribute.Mz, 501.0, ClosestType.BelowX));
            List<int> ids = list.PeaksWithLargestValue(ResultAttribute.Abundance, 1);
            // The query returns IDs, not indexes, so IndexFromID maps the ID back to a position.
            Assert.Equal(500.1, list[list.IndexFromID(ids[0])].CenterX);
            Assert.Equal(800.0, ((IMsPeakList)list).MaxHeight);
            list.ComputeCrossPeakAttributes();
            // Height percent is relative to the largest height: 300 / 800 = 37.5.
            Assert.Equal(37.5, list[1].HeightPercent, 6);
        }

        [Fact]
        public void CombinedAttributesPickTheValueTheCallerMeans()
        {
            IPeakList list = ChromPeaks(1.0, 900, 100, 2.0, 500, 700, 3.0, 100, 50);
            // The largest height at a center inside the range, the largest area anywhere.
            Assert.Equal(1, list.PeakWithMaxAttribute(ResultAttribute.YPeakHeight | ResultAttribute.CenterX, new MinMaxRange(1.5, 3.5)));
            // Without a range, the largest height of 900 wins at index 0; by area, 700 wins at
            // index 1; no center lies within 5 to 6, so the result is -1.
            Assert.Equal(0, list.PeakWithMaxAttribute(ResultAttribute.YPeakHeight | ResultAttribute.CenterX, null));
            Assert.Equal(1, list.PeakWithMaxAttribute(ResultAttribute.AreaAndCenterX, null));
            Assert.Equal(-1, list.PeakWithMaxAttribute(ResultAttribute.AreaAndCenterX, new MinMaxRange(5, 6)));
            ResultAttribute signal = ResultAttribute.AbsSignalText | ResultAttribute.AreaText | ResultAttribute.HeightText;
            // With the area flag included, the peak with area 700 is most significant, while
            // height alone picks the 900 peak.
            Assert.Equal(list[1].ID, list.MostSignificantPeaks(signal, SignificantPeaks.General, 1)[0]);
            Assert.Equal(list[0].ID, list.MostSignificantPeaks(ResultAttribute.HeightText, SignificantPeaks.General, 1)[0]);
        }

        [Fact]
        public void FilterCrossPeakAndOverlapRules()
        {
            IPeakList list = ChromPeaks(3.0, 100, 10, 1.0, 900, 60, 2.0, 500, 30);
            list.ComputeCrossPeakAttributes();
            IChromPeak second = (IChromPeak)list[1];
            // Areas 10, 60 and 30 sum to 100, so the peak with area 60 is 60 percent of the sum
            // and 100 percent of the largest area.
            Assert.Equal(60.0, second.AreaSumPercent, 6);
            Assert.Equal(100.0, second.AreaPercent, 6);

            PSetChromPeakFilter filter = new PSetChromPeakFilter();
            filter.FilterOnHeight = true;
            filter.PeakFilter = PeakFilterType.HeightPercent | PeakFilterType.MaximumPeakCount;
            filter.PeakHeightPctThreshold = 20.0;
            filter.MaximumPeakCount = 1;
            // The filter runs on a clone: the 20 percent height threshold drops 100 (about 11
            // percent of 900), and the count limit of 1 keeps only 900, leaving the original three
            // peaks in place.
            IPeakList copy = list.Clone();
            ((IPeakHiding)copy).FilterPeaks(filter);
            Assert.Equal(1, copy.Count);
            Assert.Equal(900.0, copy[0].Height);
            Assert.Equal(3, list.Count);

            list.Sort(ResultAttribute.CenterX);
            list.Reverse();
            Assert.Equal(SortDirection.Descending, list.SortDirection);
            Assert.Equal(3.0, list[0].CenterX);

            IChromPeak manual = (IChromPeak)list.NewPeak;
            manual.StartX = 1.95;
            manual.EndX = 3.5;
            // The manual span 1.95 to 3.5 overlaps the peaks at 2.0 (1.9 to 2.1) and 3.0 (2.9 to
            // 3.1), which are removed, while the peak at 1.0 (0.9 to 1.1) stays. The manual peak
            // is not added to the list.
            List<int> removed = list.RemoveOverlappingPeaks(manual);
            Assert.Equal(2, removed.Count);
            Assert.Single(list);
            Assert.Equal(1.0, list[0].CenterX);
        }
    }
}
