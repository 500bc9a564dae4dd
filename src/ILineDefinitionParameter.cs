namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a line definition.
    /// </summary>
    public interface ILineDefinitionParameter : IParameter
    {
        /// <summary>The value.</summary>
        ILineDefinition Value { get; set; }

        /// <summary>The default value.</summary>
        ILineDefinition DefaultValue { get; }
    }
}
