namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A data object from a reference library.
    /// </summary>
    public interface IRefDataSource : IDataSource
    {
        /// <summary>
        /// Gets or sets the ref title.
        /// </summary>
        string RefTitle { get; set; }

        /// <summary>
        /// Gets or sets the ref short title.
        /// </summary>
        string RefShortTitle { get; set; }
    }
}
