namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The expected peak width.
    /// </summary>
    public enum PeakWidthOption
    {
        NarrowTwoPointTwo = 0,
        MediumSevenPointFive = 1,
        WideTwentyTwoPointFive = 2
    }
}
