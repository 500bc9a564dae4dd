namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How a TOF calibration was obtained.
    /// </summary>
    public enum TofCalibrationTechnique
    {
        ExternalReference = 0
    }
}
