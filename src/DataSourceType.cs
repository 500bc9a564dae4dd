namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The kind of a data source.
    /// </summary>
    public enum DataSourceType
    {
        Unknown = 0,
        Acq = 1,
        Ref = 2,
        Import = 3,
        UserImportedFile = Import
    }
}
