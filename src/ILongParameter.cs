namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a long within limits.
    /// </summary>
    public interface ILongParameter : IParameter, IConvertibleValueContainer
    {
        /// <summary>The value.</summary>
        long Value { get; set; }

        /// <summary>The default value.</summary>
        long DefaultValue { get; }

        /// <summary>The limits of the value.</summary>
        LongParameterLimit Limits { get; }
    }
}
