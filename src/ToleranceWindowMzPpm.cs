namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The unit of a tolerance window.
    /// </summary>
    public enum ToleranceWindowMzPpm
    {
        Mz = 0,
        mz = Mz,
        Ppm = 1,
        ppm = Ppm
    }
}
