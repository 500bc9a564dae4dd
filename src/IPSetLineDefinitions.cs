namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An ordered list of line definitions used to draw plot lines.
    /// </summary>
    public interface IPSetLineDefinitions : IParameterSet
    {
        /// <summary>Number of line definitions.</summary>
        int ListCount { get; }

        /// <summary>The line definition at the index.</summary>
        ILineDefinition GetLineDefinition(int index);

        /// <summary>Makes a deep copy of the set.</summary>
        new IPSetLineDefinitions Clone();
    }
}
