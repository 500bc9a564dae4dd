namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A data object imported from a file.
    /// </summary>
    public interface IImpDataSource : IDataSource
    {
        /// <summary>
        /// Gets or sets the import title.
        /// </summary>
        string ImportTitle { get; set; }
    }
}
