using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The drug-to-antibody ratio peaks of a deconvoluted spectrum, with the options they were
    /// found with.
    /// </summary>
    /// <typeparam name="T">The DAR peak class the list creates.</typeparam>
    [Serializable]
    public class DeconvolutedDARMsPeakList<T> : MsPeakList<T>, IDARPeakList
        where T : DeconvolutedDARMsPeak, new()
    {
        private const string ReducedTitlePrefix = "Reduced";
        private readonly bool m_useMostAbundantPeakHeight;
        private readonly bool m_useZeroAsPeakBaseline;
        private readonly bool m_isReducedMethodProcessing;
        private double m_peakStepSize = 1.0;

        /// <summary>
        /// Initializes an empty list for the options given.
        /// </summary>
        public DeconvolutedDARMsPeakList(bool useMostAbundantPeakHeight, bool useZeroAsPeakBaseline, bool isReducedMethodProcessing)
        {
            m_useMostAbundantPeakHeight = useMostAbundantPeakHeight;
            m_useZeroAsPeakBaseline = useZeroAsPeakBaseline;
            m_isReducedMethodProcessing = isReducedMethodProcessing;
        }

        /// <summary>
        /// Initializes a list holding copies of the source's peaks and options.
        /// </summary>
        public DeconvolutedDARMsPeakList(DeconvolutedDARMsPeakList<T> source)
            : base(source)
        {
            m_useMostAbundantPeakHeight = source.m_useMostAbundantPeakHeight;
            m_useZeroAsPeakBaseline = source.m_useZeroAsPeakBaseline;
            m_isReducedMethodProcessing = source.m_isReducedMethodProcessing;
            m_peakStepSize = source.m_peakStepSize;
        }

        protected override object VMakeClone()
        {
            return new DeconvolutedDARMsPeakList<T>(this);
        }

        bool IDARPeakList.IsReducedMethodProcessing
        {
            get { return m_isReducedMethodProcessing; }
        }

        double IDARPeakList.PeakStepSize
        {
            get { return m_peakStepSize; }
            set { m_peakStepSize = value; }
        }

        /// <summary>
        /// The title prefix of a spectrum processed by the reduced method; empty otherwise.
        /// </summary>
        string IDARPeakList.TitlePrefix
        {
            get { return m_isReducedMethodProcessing ? ReducedTitlePrefix : string.Empty; }
        }

        bool IDARPeakList.UseMostAbundantPeakHeight
        {
            get { return m_useMostAbundantPeakHeight; }
        }

        bool IDARPeakList.UseZeroAsPeakBaseline
        {
            get { return m_useZeroAsPeakBaseline; }
        }
    }
}
