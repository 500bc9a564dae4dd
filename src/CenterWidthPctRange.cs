using System;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by its center and a full width in percent of the center.
    /// </summary>
    [Serializable]
    public class CenterWidthPctRange : RangeBase, ICenterWidthPctRange
    {
        private static readonly string[] m_s_names = { "Center", "WidthPct" };

        /// <summary>
        /// Creates an empty range.
        /// </summary>
        public CenterWidthPctRange()
            : this(double.NaN, double.NaN)
        {
        }

        /// <summary>
        /// Creates a range from its center and full width in percent.
        /// </summary>
        public CenterWidthPctRange(double center, double widthPct)
            : base(m_s_names, center, widthPct)
        {
        }

        /// <summary>
        /// Copies the source range.
        /// </summary>
        public CenterWidthPctRange(CenterWidthPctRange source)
            : this(source.Center, source.WidthPct)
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
        /// Full width in percent of the center.
        /// </summary>
        public double WidthPct
        {
            get { return GetValue(1); }
            set { SetValue(1, value); }
        }

        /// <summary>
        /// Lowest value of the range.
        /// </summary>
        public override double Start
        {
            get { return Center - Math.Abs(Center) * WidthPct / 200.0; }
        }

        /// <summary>
        /// Highest value of the range.
        /// </summary>
        public override double End
        {
            get { return Center + Math.Abs(Center) * WidthPct / 200.0; }
        }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        public override IRange Clone()
        {
            return new CenterWidthPctRange(this);
        }

        /// <summary>
        /// Text of the center and half width.
        /// </summary>
        protected override string FormatValues()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} (+/-{1} %)", FormatValue(Center), FormatValue(WidthPct / 2.0));
        }
    }
}
