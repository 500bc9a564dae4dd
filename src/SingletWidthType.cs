namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How the width of a singlet peak is given.
    /// </summary>
    public enum SingletWidthType
    {
        FWHM = 0,
        SD = 1,
        Custom = 2
    }
}
