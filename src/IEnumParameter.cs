namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a member of the enumeration T.
    /// </summary>
    public interface IEnumParameter<T> : IParameter
    {
        /// <summary>The value.</summary>
        T Value { get; set; }

        /// <summary>The default value.</summary>
        T DefaultValue { get; set; }

        /// <summary>The values allowed when RestrictValueToChoices is set.</summary>
        T[] ValueChoices { get; set; }

        /// <summary>Whether the value must be one of ValueChoices.</summary>
        bool RestrictValueToChoices { get; set; }
    }
}
