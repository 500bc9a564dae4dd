namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a line is drawn among others.
    /// </summary>
    public enum LinePreference
    {
        ReliablePixel = 0,
        Alternating = 1,
        Representative = 2,
        Analytical = 3,
        AlwaysShow = 4,
        AlwaysHide = 5
    }
}
