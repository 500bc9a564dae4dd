namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a string.
    /// </summary>
    public interface IStringParameter : IParameter
    {
        /// <summary>The value.</summary>
        string Value { get; set; }

        /// <summary>The default value.</summary>
        string DefaultValue { get; set; }
    }
}
