namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a double within limits.
    /// </summary>
    public interface IDoubleParameter : IParameter, IConvertibleValueContainer
    {
        /// <summary>The value.</summary>
        double Value { get; set; }

        /// <summary>The default value.</summary>
        double DefaultValue { get; set; }

        /// <summary>The limits of the value.</summary>
        DoubleParameterLimit Limits { get; }

        /// <summary>Sets the limits without checking the value.</summary>
        void SetLimits(DoubleParameterLimit limits);
    }
}
