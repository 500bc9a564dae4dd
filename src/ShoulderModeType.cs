namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How shoulder peaks are detected.
    /// </summary>
    public enum ShoulderModeType
    {
        FirstDerivative = 0,
        Vertical = 1
    }
}
