using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The peaks of a chromatogram, with the summary an MS/MS integration leaves (error, spikes,
    /// baseline and noise estimate, messages).
    /// </summary>
    /// <typeparam name="T">The chromatographic peak class the list creates.</typeparam>
    [Serializable]
    public class ChromPeakList<T> : PeakListBase<T>, IChromPeakList, IAdjustDelayTime
        where T : ChromPeak, new()
    {
        private int m_lastError;
        private string m_lastErrorMessage = string.Empty;
        private List<Spike> m_spikeList = new List<Spike>();
        private int m_analysisPass;
        private double m_baselineOffset;
        private double m_baselineStdDev;
        private int m_baselinePoints;
        private int m_filterWidth;
        private string m_messageList = string.Empty;

        /// <summary>
        /// Initializes an empty list.
        /// </summary>
        public ChromPeakList()
            : base((List<IUnitsAndPrecision>)null)
        {
        }

        /// <summary>
        /// Initializes an empty list whose new peaks take the units of the list given.
        /// </summary>
        public ChromPeakList(List<IUnitsAndPrecision> upList)
            : base(upList)
        {
        }

        /// <summary>
        /// Initializes a list holding copies of the source's peaks and summary.
        /// </summary>
        public ChromPeakList(ChromPeakList<T> source)
            : base(source)
        {
            m_lastError = source.m_lastError;
            m_lastErrorMessage = source.m_lastErrorMessage;
            m_spikeList = new List<Spike>();
            foreach (Spike spike in source.m_spikeList)
                m_spikeList.Add(new Spike(spike));
            m_analysisPass = source.m_analysisPass;
            m_baselineOffset = source.m_baselineOffset;
            m_baselineStdDev = source.m_baselineStdDev;
            m_baselinePoints = source.m_baselinePoints;
            m_filterWidth = source.m_filterWidth;
            m_messageList = source.m_messageList;
        }

        protected override object VMakeClone()
        {
            return new ChromPeakList<T>(this);
        }

        /// <summary>
        /// Gets or sets the error code of the integration (0: none).
        /// </summary>
        public int LastError
        {
            get { return m_lastError; }
            set { m_lastError = value; }
        }

        /// <summary>
        /// Gets or sets the error message of the integration.
        /// </summary>
        public string LastErrorMessage
        {
            get { return m_lastErrorMessage; }
            set { m_lastErrorMessage = value; }
        }

        /// <summary>
        /// Gets or sets the spikes the integrator found and replaced.
        /// </summary>
        public List<Spike> SpikeList
        {
            get { return m_spikeList; }
            set { m_spikeList = value; }
        }

        /// <summary>
        /// Gets or sets the number of passes the integrator made.
        /// </summary>
        public int AnalysisPass
        {
            get { return m_analysisPass; }
            set { m_analysisPass = value; }
        }

        /// <summary>
        /// Gets or sets the baseline level the integrator estimated.
        /// </summary>
        public double BaselineOffset
        {
            get { return m_baselineOffset; }
            set { m_baselineOffset = value; }
        }

        /// <summary>
        /// Gets or sets the standard deviation (noise) of the baseline.
        /// </summary>
        public double BaselineStdDev
        {
            get { return m_baselineStdDev; }
            set { m_baselineStdDev = value; }
        }

        /// <summary>
        /// Gets or sets the number of points the baseline estimate used.
        /// </summary>
        public int BaselinePoints
        {
            get { return m_baselinePoints; }
            set { m_baselinePoints = value; }
        }

        /// <summary>
        /// Gets or sets the width, in points, of the smoothing filter used.
        /// </summary>
        public int FilterWidth
        {
            get { return m_filterWidth; }
            set { m_filterWidth = value; }
        }

        /// <summary>
        /// Gets or sets the integrator's messages, one a line.
        /// </summary>
        public string MessageList
        {
            get { return m_messageList; }
            set { m_messageList = value; }
        }

        /// <summary>
        /// Adds a message as a new line of MessageList.
        /// </summary>
        public void AppendToMessageList(string message)
        {
            m_messageList = m_messageList.Length == 0 ? message : m_messageList + Environment.NewLine + message;
        }

        void IAdjustDelayTime.AdjustDelayTime(double oldDelay, double newDelay)
        {
            foreach (IPeak peak in this)
                ((IChromPeak)peak).AdjustPeakDelay(oldDelay, newDelay);
        }
    }
}
