// Stands in for part of an outside TOF calibration library.
namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// A TOF calibration made of steps.
    /// </summary>
    public interface ITofCal
    {
        void AppendStep(ITofCalStep step);
        bool ApexCalibration();
    }
}
