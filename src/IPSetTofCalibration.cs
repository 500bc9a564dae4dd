using System.ComponentModel;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Defines the mathematical formula used to convert times to masses.
    /// </summary>
    public enum TofCalibrationFormula
    {
        /// <summary>Specifies that no formula is given.</summary>
        Unspecified = 0,
        /// <summary>Specifies the traditional TOF formula, a, sqrt(t - to):  t = a * sqrt(m/z) + t0</summary>
        [Description("TOF-style formula")]
        TOF = 2,
        /// <summary>The traditional TOF formula under its other spelling.</summary>
        Traditional = TOF,
        /// <summary>Specifies a 3rd-order polynomial: a * t^3 + b * t^2 + c * t + d</summary>
        [Description("Third-Order Polynomial")]
        Polynomial = 4,
        /// <summary>Specifies the four-term formula.</summary>
        FourTerm = 8,
    }

    /// <summary>
    /// Defines the interface to the analyzer calibration parameters and calibration objects.
    /// Abstracts analyzer (TOF) calibration equations from the workstation and provides a
    /// layer of abstraction that supports later changes to the underlying calibration implementation.
    /// </summary>
    public interface IPSetTofCalibration : IParameterSet, ITofTimeMassConverter
    {
        /// <summary>
        /// Returns the number of calibration steps contained in the collection.
        /// </summary>
        int StepCount { get; }

        /// <summary>
        /// Adds a calibration step to the end of the calibration collection
        /// </summary>
        /// <param name="step">the calibration step to be added to this collection</param>
        void AppendStep(IPSetTofCalStep step);

        /// <summary>
        /// Determines whether the given parameter set is equal to this one.
        /// </summary>
        /// <param name="other">the object to compare to this instance.</param>
        /// <returns>true if the other object is the same as this one.</returns>
        bool Equals(IPSetTofCalibration other);

        /// <summary>
        /// Returns an independent copy of the current object.
        /// </summary>
        /// <returns>the copy.</returns>
        new IPSetTofCalibration Clone();

        /// <summary>
        /// Defines whether the calibration is for a negative or positive mode spectrum.
        /// These two modes affect how calibration masses are measured by the calibration
        /// subsystem.
        /// </summary>
        IonPolarity IonPolarity { get; set; }
    }    
}
