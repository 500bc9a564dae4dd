using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The noise computed for a data object.
    /// </summary>
    public interface INoiseResult : IResult, ICloneable, IAdjustDelayTime, IConvertibleValueContainer
    {
        double NoiseValue { get; }
        RangeCollection NoiseRegions { get; }
        ResultAttribute SignalType { get; set; }
        new INoiseResult Clone();
    }
}
