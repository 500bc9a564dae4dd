namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A time-of-flight mass spectrum.
    /// </summary>
    public interface ITofSpectrum : IMassSpectrum
    {
        /// <summary>
        /// Gets or sets the calibration.
        /// </summary>
        IPSetTofCalibration Calibration { get; set; }

        /// <summary>
        /// Recalibrates the spectrum with a new calibration.
        /// </summary>
        void Recalibrate(IPSetTofCalibration newCalibration);

        /// <summary>
        /// Fills gaps in the time axis with zero points.
        /// </summary>
        void ZeroFill();

        /// <summary>
        /// Returns a copy.
        /// </summary>
        new ITofSpectrum Clone();
    }
}
