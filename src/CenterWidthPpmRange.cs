using System;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by its center and a full width in ppm of the center.
    /// </summary>
    [Serializable]
    public class CenterWidthPpmRange : RangeBase, ICenterWidthPpmRange
    {
        private static readonly string[] m_s_names = { "Center", "WidthPpm" };

        /// <summary>
        /// Creates an empty range.
        /// </summary>
        public CenterWidthPpmRange()
            : this(double.NaN, double.NaN)
        {
        }

        /// <summary>
        /// Creates a range from its center and full width in ppm.
        /// </summary>
        public CenterWidthPpmRange(double center, double widthPpm)
            : base(m_s_names, center, widthPpm)
        {
        }

        /// <summary>
        /// Copies the source range.
        /// </summary>
        public CenterWidthPpmRange(CenterWidthPpmRange source)
            : this(source.Center, source.WidthPpm)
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
        /// Full width in ppm of the center.
        /// </summary>
        public double WidthPpm
        {
            get { return GetValue(1); }
            set { SetValue(1, value); }
        }

        /// <summary>
        /// Lowest value of the range.
        /// </summary>
        public override double Start
        {
            get { return Center - Math.Abs(Center) * WidthPpm / 2.0e6; }
        }

        /// <summary>
        /// Highest value of the range.
        /// </summary>
        public override double End
        {
            get { return Center + Math.Abs(Center) * WidthPpm / 2.0e6; }
        }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        public override IRange Clone()
        {
            return new CenterWidthPpmRange(this);
        }

        /// <summary>
        /// Text of the center and half width.
        /// </summary>
        protected override string FormatValues()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} (+/-{1} ppm)", FormatValue(Center), FormatValue(WidthPpm / 2.0));
        }
    }
}
