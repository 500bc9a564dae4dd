using System;
using System.Globalization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A range given by its minimum and maximum.
    /// </summary>
    [Serializable]
    public class MinMaxRange : RangeBase, IMinMaxRange
    {
        private static readonly string[] m_s_names = { "Minimum", "Maximum" };

        /// <summary>
        /// Creates an empty range.
        /// </summary>
        public MinMaxRange()
            : this(double.NaN, double.NaN)
        {
        }

        /// <summary>
        /// Creates a range from its minimum and maximum.
        /// </summary>
        public MinMaxRange(double min, double max)
            : base(m_s_names, min, max)
        {
        }

        /// <summary>
        /// Copies the source range.
        /// </summary>
        public MinMaxRange(MinMaxRange source)
            : this(source.Min, source.Max)
        {
            CopyFrom(source);
        }

        /// <summary>
        /// Minimum value.
        /// </summary>
        public double Min
        {
            get { return GetValue(0); }
            set { SetValue(0, value); }
        }

        /// <summary>
        /// Maximum value.
        /// </summary>
        public double Max
        {
            get { return GetValue(1); }
            set { SetValue(1, value); }
        }

        /// <summary>
        /// Lowest value of the range.
        /// </summary>
        public override double Start
        {
            get { return Min; }
        }

        /// <summary>
        /// Highest value of the range.
        /// </summary>
        public override double End
        {
            get { return Max; }
        }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        public override IRange Clone()
        {
            return new MinMaxRange(this);
        }

        /// <summary>
        /// Text of the minimum and maximum.
        /// </summary>
        protected override string FormatValues()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", FormatValue(Min), FormatValue(Max));
        }
    }
}
