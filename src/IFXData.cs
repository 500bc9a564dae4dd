using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// X-Y data with one Y per X, with description, results and peaks.
    /// </summary>
    public interface IFXData : IXYData
    {
        /// <summary>
        /// Writes the data as XML.
        /// </summary>
        new void WriteXML(XmlWriter writer);

        /// <summary>
        /// Writes the data as delimited text.
        /// </summary>
        new void WriteFile(string filePath, string delimitor, bool appendData);

        /// <summary>
        /// Gets or sets the XY store.
        /// </summary>
        new IFXStore XYStore { get; set; }

        /// <summary>
        /// Copies the normalization information.
        /// </summary>
        void CopyNormalizationInfoFrom(INormalizationInfo info);

        /// <summary>
        /// Gets the second title.
        /// </summary>
        string Title2 { get; }

        /// <summary>
        /// Gets or sets the sampling period.
        /// </summary>
        double SamplingPeriod { get; set; }

        /// <summary>
        /// True when the data was made by processing rather than read from a file.
        /// </summary>
        bool Manufactured { get; }

        /// <summary>
        /// Gets the normalization info.
        /// </summary>
        INormalizationInfo NormalizationInfo { get; }

        /// <summary>
        /// Gets the limits.
        /// </summary>
        new IFXLimits Limits { get; }

        /// <summary>
        /// Returns the largest Y above the baseline in the range.
        /// </summary>
        double FindBaselineAdjustedYMax(IRange range);

        /// <summary>
        /// Gets or sets the result list.
        /// </summary>
        IResultList ResultList { get; set; }

        /// <summary>
        /// Gets or sets the XY processing history.
        /// </summary>
        IXYProcessingHistory XYProcessingHistory { get; set; }

        /// <summary>
        /// Gets or sets the noise result.
        /// </summary>
        INoiseResult NoiseResult { get; set; }

        /// <summary>
        /// Gets or sets the peak list.
        /// </summary>
        IPeakList PeakList { get; set; }

        /// <summary>
        /// Gets or sets the delay time.
        /// </summary>
        double DelayTime { get; set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        IDescription Description { get; }

        /// <summary>
        /// Removes the compound information.
        /// </summary>
        void RemoveCompoundInformation();

        /// <summary>
        /// Finds the X of the largest Y in the range.
        /// </summary>
        bool XOfMaximumInRange(IRange range, out double xValue);

        /// <summary>
        /// Clears the results.
        /// </summary>
        bool ClearResults();

        /// <summary>
        /// Returns true if the description fits this data.
        /// </summary>
        bool CheckDescriptionType(IDescription description);

        /// <summary>
        /// Returns a copy.
        /// </summary>
        new IFXData Clone();
    }
}
