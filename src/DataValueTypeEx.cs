namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Data value types that have no named member in DataValueType.
    /// </summary>
    public static class DataValueTypeEx
    {
        /// <summary>The x axis of a spectral image.</summary>
        public const DataValueType XSpectralImage = (DataValueType)254;

        /// <summary>Ion mobility drift time.</summary>
        public const DataValueType ImsTime = (DataValueType)255;
    }
}
