namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a display precision.
    /// </summary>
    public interface IPrecisionParameter : IParameter
    {
        /// <summary>The value.</summary>
        IPrecisionInfo Value { get; set; }

        /// <summary>The default value.</summary>
        IPrecisionInfo DefaultValue { get; set; }

        /// <summary>Makes a deep copy of the parameter.</summary>
        new IPrecisionParameter Clone();

        /// <summary>True when value, default and base state are equal.</summary>
        bool Equals(IPrecisionParameter other);
    }
}
