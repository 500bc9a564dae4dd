namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the glycan tags parameters.
    /// </summary>
    public interface IPSetGlycanTags : IParameterSet
    {
    }
}
