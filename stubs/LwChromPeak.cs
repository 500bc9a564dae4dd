// Stands in for the lightweight chromatogram peak of the outside raw-data access library.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A chromatogram peak whose attributes may or may not be set.
    /// </summary>
    [Serializable]
    public class LwChromPeak : LwPeak, ILwChromPeak
    {
        /// <summary>
        /// Creates a peak with no attribute set.
        /// </summary>
        public LwChromPeak()
        {
        }

        /// <inheritdoc/>
        public double Area
        {
            get { return Get<double>(LwPeakAttribute.Area); }
            set { Set(LwPeakAttribute.Area, value); }
        }

        /// <inheritdoc/>
        public double StartX
        {
            get { return Get<double>(LwPeakAttribute.StartX); }
            set { Set(LwPeakAttribute.StartX, value); }
        }

        /// <inheritdoc/>
        public double EndX
        {
            get { return Get<double>(LwPeakAttribute.EndX); }
            set { Set(LwPeakAttribute.EndX, value); }
        }

        /// <inheritdoc/>
        public double StartY
        {
            get { return Get<double>(LwPeakAttribute.StartY); }
            set { Set(LwPeakAttribute.StartY, value); }
        }

        /// <inheritdoc/>
        public double EndY
        {
            get { return Get<double>(LwPeakAttribute.EndY); }
            set { Set(LwPeakAttribute.EndY, value); }
        }

        /// <inheritdoc/>
        public double Fwhm
        {
            get { return Get<double>(LwPeakAttribute.Fwhm); }
            set { Set(LwPeakAttribute.Fwhm, value); }
        }

        /// <inheritdoc/>
        public double BaseStartY
        {
            get { return Get<double>(LwPeakAttribute.BaseStartY); }
            set { Set(LwPeakAttribute.BaseStartY, value); }
        }

        /// <inheritdoc/>
        public double BaseEndY
        {
            get { return Get<double>(LwPeakAttribute.BaseEndY); }
            set { Set(LwPeakAttribute.BaseEndY, value); }
        }

        /// <inheritdoc/>
        public LwPeakEndFlags BaseStartFlag
        {
            get { return Get<LwPeakEndFlags>(LwPeakAttribute.BaseStartFlag); }
            set { Set(LwPeakAttribute.BaseStartFlag, value); }
        }

        /// <inheritdoc/>
        public LwPeakEndFlags BaseEndFlag
        {
            get { return Get<LwPeakEndFlags>(LwPeakAttribute.BaseEndFlag); }
            set { Set(LwPeakAttribute.BaseEndFlag, value); }
        }

        /// <inheritdoc/>
        public double Base1StartX { get; set; }

        /// <inheritdoc/>
        public double Base1EndX { get; set; }

        /// <inheritdoc/>
        public double Base2StartX { get; set; }

        /// <inheritdoc/>
        public double Base2EndX { get; set; }
    }
}
