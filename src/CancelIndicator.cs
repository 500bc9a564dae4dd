namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A flag shared between an algorithm and its caller, set by the caller to stop the
    /// algorithm.
    /// </summary>
    public class CancelIndicator
    {
        private volatile bool m_cancel;

        /// <summary>
        /// Gets or sets whether the algorithm should stop.
        /// </summary>
        public bool Cancel
        {
            get { return m_cancel; }
            set { m_cancel = value; }
        }
    }
}
