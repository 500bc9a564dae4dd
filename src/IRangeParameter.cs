namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a range within limits.
    /// </summary>
    public interface IRangeParameter : IParameter, IConvertibleValueContainer
    {
        /// <summary>The value.</summary>
        IRange Value { get; set; }

        /// <summary>The default value.</summary>
        IRange DefaultValue { get; }

        /// <summary>The limits of the range.</summary>
        RangeParameterLimit Limits { get; }

        /// <summary>Sets the limits without checking the value.</summary>
        void SetLimits(RangeParameterLimit limits);
    }
}
