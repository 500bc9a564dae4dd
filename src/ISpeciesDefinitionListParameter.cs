namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a list of ion species definitions.
    /// </summary>
    public interface ISpeciesDefinitionListParameter : IParameter
    {
        /// <summary>The value.</summary>
        ICoreList<ISpeciesDefinition> Value { get; set; }

        /// <summary>The default value.</summary>
        ICoreList<ISpeciesDefinition> DefaultValue { get; }
    }
}
