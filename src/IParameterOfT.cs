namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter whose value and default value are of type T.
    /// </summary>
    public interface IParameter<T> : IParameter
    {
        /// <summary>The value.</summary>
        T Value { get; set; }

        /// <summary>The default value.</summary>
        T DefaultValue { get; set; }
    }
}
