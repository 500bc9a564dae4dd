// Stands in for part of an outside TOF calibration library.
namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// A step of a TOF calibration.
    /// </summary>
    public interface ITofCalStep
    {
    }
}
