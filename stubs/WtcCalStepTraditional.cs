// Stands in for the traditional step of an outside TOF calibration library.
namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// Traditional TOF step: mass = (A * (time - To))^2.
    /// </summary>
    [System.CLSCompliant(false)]
    public class WtcCalStepTraditional : ITofCalStepTrad
    {
        /// <summary>
        /// Gets or sets the scale A.
        /// </summary>
        public double A { get; set; }

        /// <summary>
        /// Gets or sets the time offset To.
        /// </summary>
        public double To { get; set; }
    }
}
