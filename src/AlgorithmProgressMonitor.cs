namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An object that monitors the progress of an algorithm and reports percent
    /// complete during a specified percentage range. This class reports one stage
    /// of progress that spans 0-100%.
    /// </summary>
    public class AlgorithmProgressMonitor : ProgressMonitor
    {
        #region Fields.
        IInterruptAlgorithm m_algorithm;
        // start and end percentages of this stage
        int m_startPercent;
        int m_endPercent;
        string m_messagePrefix;
        #endregion

        /// <summary>
        /// Prefix string shown when reporting progress
        /// </summary>
        public string MessagePrefix
        {
            get { return m_messagePrefix; }
            set { m_messagePrefix = value; }
        }

        #region Public methods.
        /// <summary>
        /// Constructs an AlgorithmProgressMonitor object for one progress stage
        /// spanning 0-100%. The monitoring object registers to receive progress
        /// events from the specified algorithm, and reports progress percentages
        /// between the specified start and end percentages. No progress is reported
        /// until the first event is received from the algorithm. The underlying progress
        /// event is accessed through the ProgressUpdate event handler.
        /// </summary>        
        /// <param name="notifyProgressDel">Delegate which is called when there is
        /// progress to report.</param>
        /// <param name="algorithm">Algorithm to monitor. Any interrupt algorithm
        /// can be monitored. Subscribes to the algorithm's progress events.</param>
        /// <param name="startPercent">Percent complete to report when progress event
        /// has been received.</param>
        /// <param name="endPercent">Percent complete to report when the stage has
        /// completed execution.</param>
        public AlgorithmProgressMonitor(NotifyProgressDelegate notifyProgressDel, IInterruptAlgorithm algorithm, int startPercent, int endPercent)
            : base(notifyProgressDel)
        {
            m_algorithm = algorithm;
            m_startPercent = startPercent;
            m_endPercent = endPercent;

            // The handler is registered here and removed only by StopMonitoringProgress; until
            // then the algorithm keeps a reference to this monitor and keeps calling it.
            m_algorithm.ProgressEvent +=
                new ProgressEventHandler(OnAlgorithmProgressEvent);
            m_messagePrefix = string.Empty;
        }

        /// <summary>
        /// The underlying progress event is accessed through the ProgressUpdate event.
        /// </summary>
        private void OnAlgorithmProgressEvent(
            object sender, ProgressEventArgs args)
        {
            // The algorithm's own 0-100 percent is mapped into this stage's start-end range, so
            // with start 20 and end 60, an algorithm report of 50 would come out near 40.
            int percent = LimitProgressMonitor.GetPercentWithinLimits(
                m_startPercent, m_endPercent, args.PercentComplete);
            ProgressStage stage = LimitProgressMonitor.GetStageWithinLimits(
                m_startPercent, m_endPercent, args.ProgressStage);
            string message;
            // Only the empty string skips the prefix; a null prefix set through MessagePrefix
            // falls to the concatenation, which yields the bare stage message.
            if (MessagePrefix == string.Empty)
                message = args.StageMessage;
            else
                message = MessagePrefix + args.StageMessage;
            NotifyProgress(stage, percent, message);
        }

        /// <summary>
        /// Stops monitoring the algorithm's progress. Unregisters the monitor from the
        /// algorithm's progress event. The object cannot receive
        /// further progress events after this call.
        /// </summary>
        public void StopMonitoringProgress()
        {
            // Removal works with a new delegate instance because delegates compare equal by target
            // and method, so this detaches the one added in the constructor.
            m_algorithm.ProgressEvent -=
                new ProgressEventHandler(OnAlgorithmProgressEvent);
        }

        #endregion // public methods
    } // AlgorithmProgressMonitor
} // Agilent.MassSpectrometry.DataAnalysis
