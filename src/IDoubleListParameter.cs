namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a list of doubles within limits.
    /// </summary>
    public interface IDoubleListParameter : IParameter, IConvertibleValueContainer
    {
        /// <summary>The value.</summary>
        ICoreList<double> Value { get; set; }

        /// <summary>The default value.</summary>
        ICoreList<double> DefaultValue { get; }

        /// <summary>The limits of each value.</summary>
        DoubleParameterLimit Limits { get; }

        /// <summary>Sets the limits of each value.</summary>
        void SetLimits(DoubleParameterLimit limits);
    }
}
