/*
 * Converts flight times to masses and back using a TOF calibration parameter set passed to each
 * call, for one value or an array.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Converts between flight time and mass.
    /// </summary>
    public interface ITofCalibration
    {
        double TimeToMass(IPSetTofCalibration calibration, double time);
        double[] TimeToMass(IPSetTofCalibration calibration, double[] times);
        double MassToTime(IPSetTofCalibration calibration, double mass);
        double[] MassToTime(IPSetTofCalibration calibration, double[] masses);
    }
}
