namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A data object from an acquired data file.
    /// </summary>
    public interface IAcqDataSource : IDataSource
    {
        /// <summary>
        /// Gets the analysis number.
        /// </summary>
        int AnalysisNumber { get; }

        /// <summary>
        /// Gets the batch folder name.
        /// </summary>
        string BatchDirName { get; }

        /// <summary>
        /// Gets the data folder name.
        /// </summary>
        string DataDirName { get; }

        /// <summary>
        /// Gets the device ID.
        /// </summary>
        int DeviceId { get; }

        /// <summary>
        /// Gets the device name.
        /// </summary>
        string DeviceName { get; }

        /// <summary>
        /// Gets or sets the device number.
        /// </summary>
        int DeviceNumber { get; set; }

        /// <summary>
        /// Gets or sets the device type.
        /// </summary>
        DeviceType DeviceType { get; set; }
    }
}
