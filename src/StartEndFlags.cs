/*
 * Lists how a chromatogram peak starts or ends, where several names share one number; for example
 * Valley, BaselineVert and VerticalLine all equal 2.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a chromatogram peak starts or ends.
    /// </summary>
    public enum StartEndFlags
    {
        None = 0,
        Unknown = None,
        Baseline = 1,
        BaselineHoriz = Baseline,
        BaselineEnd = Baseline,
        Valley = 2,
        BaselineVert = Valley,
        VerticalLine = Valley,
        Manual = 3,
        ManualIntegrated = Manual,
        FromAbove = 4,
        FromBelow = 5,
        SameAsBaseline = 6,
        String = 7
    }
}
