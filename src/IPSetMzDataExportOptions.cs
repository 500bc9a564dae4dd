namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the profile spectrum export options.
    /// </summary>
    public interface IPSetMzDataExportOptions : IParameterSet
    {
        new IPSetMzDataExportOptions Clone();
        bool Equals(IPSetMzDataExportOptions other);
    }
}
