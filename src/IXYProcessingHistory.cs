using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The processing steps applied to a data object.
    /// </summary>
    public interface IXYProcessingHistory : IConsistency, IConvertibleValueContainer
    {
        /// <summary>
        /// Gets the algorithm info.
        /// </summary>
        IAlgorithmInfo AlgorithmInfo { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        IDescription Description { get; }

        /// <summary>
        /// Gets the first operand processing history.
        /// </summary>
        IXYProcessingHistory FirstOperandProcessingHistory { get; }

        /// <summary>
        /// Gets the second operand processing history.
        /// </summary>
        IXYProcessingHistory SecondOperandProcessingHistory { get; }

        /// <summary>
        /// Whether the step is recorded for information only.
        /// </summary>
        bool InfoOnly { get; set; }

        /// <summary>
        /// Returns the history summary.
        /// </summary>
        void GetHistorySummary(out string histSummary, out string shortHistSummary);

        /// <summary>
        /// Returns the history summary for a title element.
        /// </summary>
        void GetHistorySummary(ITitleElement titleElement, out string histSummary, out string shortHistSummary);

        /// <summary>
        /// Writes the history as XML.
        /// </summary>
        void WriteXML(XmlWriter writer);
    }
}
