/*
 * Names the peak filters as bit flags, so one value can turn on several filters together; most
 * members are other spellings of the same bit, and the last ones name common combinations.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The peak filters to apply; several may be combined.
    /// </summary>
    [Flags]
    public enum PeakFilterType
    {
        // The order of the spellings of one value decides which of them ToString gives.
        None = 0,
        /// <summary>
        /// Both spellings equal None, which holds no filter bit.
        /// </summary>
        NoFilter = None,
        NoFilteringApplied = None,
        /// <summary>
        /// An enum member may refer to one declared later, so these two equal MaximumPeakCount, bit
        /// 1.
        /// </summary>
        TopNAbundant = MaximumPeakCount,
        MaxPeakCount = MaximumPeakCount,
        MaximumPeakCount = 1,
        /// <summary>
        /// These nine names, through PeakHeightAbsThreshold, all equal AbsoluteHeight, bit 2.
        /// </summary>
        PeakHeightAbs = AbsoluteHeight,
        HeightAbsolute = AbsoluteHeight,
        AbsHeight = AbsoluteHeight,
        AbsolutePeakHeight = AbsoluteHeight,
        AbsoluteHeight = 2,
        HeightAbs_Cutoff = AbsoluteHeight,
        PeakHeight = AbsoluteHeight,
        Height = AbsoluteHeight,
        PeakHeightAbsThreshold = AbsoluteHeight,
        /// <summary>
        /// HeightPercent is bit 4, and the next seven names are the same value.
        /// </summary>
        HeightPercent = 4,
        PercentageHeight = HeightPercent,
        HeightPercentBase = HeightPercent,
        RelativeHeight = HeightPercent,
        RelatvePeakHeight = HeightPercent,
        PeakHeightPctThreshold = HeightPercent,
        MaximumIntensityMinimumPct = HeightPercent,
        PeakHeightPct = HeightPercent,
        AreaAbsolute = AbsoluteArea,
        PeakArea = AbsoluteArea,
        AbsoluteArea = 8,
        AreaPercentTotal = AreaPercent,
        PercentageArea = AreaPercent,
        SumPeakAreaPercentage = AreaPercent,
        AreaPercent = 16,
        SignalToNoise = 32,
        DisplayThreshold = 64,
        LabelPeaks = 128,
        InterimSum = 256,
        WidthAtBase = 512,
        Disable = 1024,
        /// <summary>
        /// Worked values: this one is 2|4 = 6, the next 7, then 3 and 5; PctAreaAndHeightMinMax is
        /// 16|1 = 17 and PctAreaOrHeightOrAbs is 16|8|1 = 25.
        /// </summary>
        HeightAbsoluteAndPercent = AbsoluteHeight | HeightPercent,
        HeightAbsolutePercentAndCount = AbsoluteHeight | HeightPercent | MaximumPeakCount,
        HeightAndNumberThresholds = AbsoluteHeight | MaximumPeakCount,
        PointHeightPercentageAndNumber = HeightPercent | MaximumPeakCount,
        PctHeightOrAbsMinMax = PointHeightPercentageAndNumber,
        PctAreaAndHeightMinMax = AreaPercent | MaximumPeakCount,
        PctAreaOrHeightOrAbs = AreaPercent | AbsoluteArea | MaximumPeakCount
    }
}
