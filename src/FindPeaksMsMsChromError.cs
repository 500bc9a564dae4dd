namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// List of possible errors which may be returned
    /// in a FindPeaksMsMsChromErrorEventArgs object.
    /// </summary>
    public enum FindPeaksMsMsChromError
    {
        /// <summary>
        /// No error.
        /// </summary>
        NoError = 0,

        /// <summary>
        /// Unknown error in FindPeaks algorithm.
        /// </summary>
        UnknownError = 1,

        /// <summary>
        /// Chromatogram has too few points.
        /// </summary>
        NotEnoughPoints = 2,

        /// <summary>
        /// Chromatogram has too few baseline points.
        /// </summary>
        NotEnoughBaseline = 3,

        /// <summary>
        /// Chromatogram has no non-zero y-values.
        /// </summary>
        EmptyChromatogram = 4,

        /// <summary>
        /// Chromatogram has no thresholded values.
        /// </summary>
        ThresholdData = 5,

        /// <summary>
        /// Chromatogram has no non-zero values above noise.
        /// </summary>
        NotEnoughSignal = 6
    }
}
