// Stands in for part of an outside TOF calibration library.
namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// Fits a TOF calibration to flight times and masses.
    /// </summary>
    public interface ITofCalibrator
    {
        void Calibrate(double[] times, double[] masses);
        void Recalibrate(double[] times, double[] masses);
    }
}
