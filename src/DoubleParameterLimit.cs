using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Lower and upper bound of a double value, each with its limit type (inclusive, exclusive
    /// or unlimited).
    /// </summary>
    [Serializable]
    public class DoubleParameterLimit : ParameterLimit<double>
    {
        /// <summary>
        /// Creates limits that allow every value.
        /// </summary>
        public DoubleParameterLimit()
            : this(double.MinValue, double.MaxValue, LimitType.UnLimited, LimitType.UnLimited)
        {
        }

        /// <summary>
        /// Creates limits that include both bounds.
        /// </summary>
        public DoubleParameterLimit(double minimum, double maximum)
            : this(minimum, maximum, LimitType.Inclusive, LimitType.Inclusive)
        {
        }

        /// <summary>
        /// Creates limits with the given bounds and limit types.
        /// </summary>
        public DoubleParameterLimit(double minimum, double maximum, LimitType minimumLimitType, LimitType maximumLimitType)
            : base(minimum, maximum, minimumLimitType, maximumLimitType)
        {
        }

        /// <summary>Round-trip format, so the bounds read back exactly.</summary>
        protected override string ValueFormat
        {
            get { return "R"; }
        }

        /// <summary>Returns a copy of the limits.</summary>
        public DoubleParameterLimit Clone()
        {
            return new DoubleParameterLimit(Minimum, Maximum, MinimumLimitType, MaximumLimitType);
        }
    }
}
