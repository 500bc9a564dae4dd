// Stands in for the peak end flags of the outside lightweight data types.

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a lightweight chromatogram peak starts or ends.
    /// </summary>
    public enum LwPeakEndFlags
    {
        Unknown = 0,
        BaselineStart = 1,
        BaselineEnd = 2,
        FromAbove = 3,
        FromBelow = 4,
        SameAsBaseline = 5,
        String = 6,
        VerticalLine = 7,
        Tangent = 8,
        Exponential = 9,
        Flat = 10
    }
}
