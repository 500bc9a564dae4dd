using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The progress an algorithm reports: its stage, a message and the percent complete.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        private readonly ProgressStage m_progressStage;
        private readonly string m_stageMessage;
        private readonly int m_percentComplete;

        /// <summary>
        /// A progress report.
        /// </summary>
        public ProgressEventArgs(ProgressStage stage, string message, int percentComplete)
        {
            m_progressStage = stage;
            m_stageMessage = message;
            m_percentComplete = percentComplete;
        }

        /// <summary>
        /// The stage of the algorithm.
        /// </summary>
        public ProgressStage ProgressStage
        {
            get { return m_progressStage; }
        }

        /// <summary>
        /// The message of the stage.
        /// </summary>
        public string StageMessage
        {
            get { return m_stageMessage; }
        }

        /// <summary>
        /// The percent complete, 0 to 100.
        /// </summary>
        public int PercentComplete
        {
            get { return m_percentComplete; }
        }
    }
}
