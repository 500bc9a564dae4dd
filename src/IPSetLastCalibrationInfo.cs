namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the last calibration info parameters.
    /// </summary>
    public interface IPSetLastCalibrationInfo : IParameterSet
    {
    }
}
