namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A compound compared with a reference compound.
    /// </summary>
    public interface IDifferentialCompound : IResultAttributes, IResultAttributeDefinitions
    {
    }
}
