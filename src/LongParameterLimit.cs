using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Lower and upper bound of a long value, each with its limit type (inclusive, exclusive
    /// or unlimited).
    /// </summary>
    [Serializable]
    public class LongParameterLimit : ParameterLimit<long>
    {
        /// <summary>
        /// Creates limits that allow every value.
        /// </summary>
        public LongParameterLimit()
            : this(long.MinValue, long.MaxValue, LimitType.None, LimitType.None)
        {
        }

        /// <summary>
        /// Creates limits that include both bounds.
        /// </summary>
        public LongParameterLimit(long minimum, long maximum)
            : this(minimum, maximum, LimitType.Inclusive, LimitType.Inclusive)
        {
        }

        /// <summary>
        /// Creates limits with the given bounds and limit types.
        /// </summary>
        public LongParameterLimit(long minimum, long maximum, LimitType minimumLimitType, LimitType maximumLimitType)
            : base(minimum, maximum, minimumLimitType, maximumLimitType)
        {
        }

        /// <summary>Returns a copy of the limits.</summary>
        public LongParameterLimit Clone()
        {
            return new LongParameterLimit(Minimum, Maximum, MinimumLimitType, MaximumLimitType);
        }
    }
}
