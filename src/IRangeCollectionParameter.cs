namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a collection of ranges within limits.
    /// </summary>
    public interface IRangeCollectionParameter : IParameter, IConvertibleValueContainer
    {
        /// <summary>The value.</summary>
        RangeCollection Value { get; set; }

        /// <summary>The default value.</summary>
        RangeCollection DefaultValue { get; }

        /// <summary>The limits of the ranges.</summary>
        RangeCollectionParameterLimit Limits { get; }

        /// <summary>Sets the limits of the ranges.</summary>
        void SetLimits(RangeCollectionParameterLimit limits);
    }
}
