// Stands in for part of an outside TOF calibration library.
namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// A traditional TOF calibration step.
    /// </summary>
    public interface ITofCalStepTrad : ITofCalStep
    {
        double A { get; set; }
        double To { get; set; }
    }
}
