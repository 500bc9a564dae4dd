using System;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by its center and full width.
    /// </summary>
    [Serializable]
    public class CenterWidthRange : RangeBase, ICenterWidthRange
    {
        private static readonly string[] m_s_names = { "Center", "Width" };

        /// <summary>
        /// Creates an empty range.
        /// </summary>
        public CenterWidthRange()
            : this(double.NaN, double.NaN)
        {
        }

        /// <summary>
        /// Creates a range from its center and full width.
        /// </summary>
        public CenterWidthRange(double center, double width)
            : base(m_s_names, center, width)
        {
        }

        /// <summary>
        /// Copies the source range.
        /// </summary>
        public CenterWidthRange(CenterWidthRange source)
            : this(source.Center, source.Width)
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
        /// Full width of the range.
        /// </summary>
        public double Width
        {
            get { return GetValue(1); }
            set { SetValue(1, value); }
        }

        /// <summary>
        /// Lowest value of the range.
        /// </summary>
        public override double Start
        {
            get { return Center - Width / 2.0; }
        }

        /// <summary>
        /// Highest value of the range.
        /// </summary>
        public override double End
        {
            get { return Center + Width / 2.0; }
        }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        public override IRange Clone()
        {
            return new CenterWidthRange(this);
        }

        /// <summary>
        /// Text of the center and half width.
        /// </summary>
        protected override string FormatValues()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} (+/-{1})", FormatValue(Center), FormatValue(Width / 2.0));
        }
    }
}
