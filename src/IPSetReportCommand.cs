namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the report generation parameters.
    /// </summary>
    public interface IPSetReportCommand : IParameterSet
    {
        string[][] NestedColumnNames { get; set; }
        string[][] NestedSortingColumnNames { get; set; }
        string[][] NestedSortingOrder { get; set; }
        object TableObject { get; set; }
        string TableTitle { get; set; }
    }
}
