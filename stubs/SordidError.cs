// Stands in for the status codes of the outside MS/MS integrator.

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// The status the MS/MS integrator returns.
    /// </summary>
    public enum SordidError
    {
        NoError = 0,
        okay = NoError,
        BaseLine = 1,
        badvertex = BaseLine,
        Signal = 2,
        lowsignaltonoise = Signal,
        NumberOfPoints = 3,
        lowpointsperpeak = NumberOfPoints,
        ThresholdData = 4,
        thresholddata = ThresholdData
    }
}
