using System;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by its center and separate spans below and above it.
    /// </summary>
    [Serializable]
    public class AsymmetricRange : RangeBase, IAsymmetricRange
    {
        private static readonly string[] m_s_names = { "Center", "LowSpan", "HighSpan" };

        /// <summary>
        /// Creates an empty range.
        /// </summary>
        public AsymmetricRange()
            : this(double.NaN, double.NaN, double.NaN)
        {
        }

        /// <summary>
        /// Creates a range from its center and spans.
        /// </summary>
        public AsymmetricRange(double center, double lowSpan, double highSpan)
            : base(m_s_names, center, lowSpan, highSpan)
        {
        }

        /// <summary>
        /// Copies the source range.
        /// </summary>
        public AsymmetricRange(AsymmetricRange source)
            : this(source.Center, source.LowSpan, source.HighSpan)
        {
            CopyFrom(source);
        }

        /// <summary>
        /// Center value.
        /// </summary>
        public double Center
        {
            get { return GetValue(0); }
            set { SetValue(0, value); }
        }

        /// <summary>
        /// Span below the center.
        /// </summary>
        public double LowSpan
        {
            get { return GetValue(1); }
            set { SetValue(1, value); }
        }

        /// <summary>
        /// Span above the center.
        /// </summary>
        public double HighSpan
        {
            get { return GetValue(2); }
            set { SetValue(2, value); }
        }

        /// <summary>
        /// Lowest value of the range.
        /// </summary>
        public override double Start
        {
            get { return Center - LowSpan; }
        }

        /// <summary>
        /// Highest value of the range.
        /// </summary>
        public override double End
        {
            get { return Center + HighSpan; }
        }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        public override IRange Clone()
        {
            return new AsymmetricRange(this);
        }

        /// <summary>
        /// Text of the center and spans.
        /// </summary>
        protected override string FormatValues()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} (-{1} +{2})", FormatValue(Center), FormatValue(LowSpan), FormatValue(HighSpan));
        }
    }
}
