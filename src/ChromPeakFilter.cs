using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The chromatogram peak filter bits, as held by a peak filter type.
    /// </summary>
    [Flags]
    public enum ChromPeakFilter
    {
        PeakCount = (int)PeakFilterType.MaximumPeakCount,
        HeightAbs = (int)PeakFilterType.AbsoluteHeight,
        HeightPct = (int)PeakFilterType.HeightPercent,
        AreaAbs = (int)PeakFilterType.AbsoluteArea,
        AreaPct = (int)PeakFilterType.AreaPercent
    }
}
