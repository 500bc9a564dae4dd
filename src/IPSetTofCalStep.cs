/*
 * Declares one TOF calibration step: its formula, coefficient use flags and coefficients, with
 * typed Clone and Equals.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to one TOF calibration step.
    /// </summary>
    public interface IPSetTofCalStep : IParameterSet
    {
        new IPSetTofCalStep Clone();
        TofCalibrationFormula CalibrationFormula { get; set; }
        int CoefficientCount { get; }
        long CoefficientUseFlags { get; set; }
        /// <summary>
        /// Reads one coefficient by index, while SetCoefficients sets them from an array and
        /// CoefficientCount gives their number.
        /// </summary>
        double GetCoefficient(int valueIndex);
        void SetCoefficients(double[] coefficients);
        bool Equals(IPSetTofCalStep other);
    }
}
