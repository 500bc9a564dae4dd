namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The smoothing function.
    /// </summary>
    public enum SmoothingFunctionType
    {
        Gaussian = 0,
        SavitzkyGolay = 1,
        Box = 2
    }
}
