namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Storage of X-Y points.
    /// </summary>
    public interface IXYStore : IConsistency, IConvertibleValueContainer
    {
        /// <summary>
        /// Returns a copy.
        /// </summary>
        IXYStore Clone();

        /// <summary>
        /// Gets or sets the data units.
        /// </summary>
        IDataUnits DataUnits { get; set; }

        /// <summary>
        /// Returns the accumulation time of the point.
        /// </summary>
        double GetAccumulationTime(int index);

        /// <summary>
        /// Returns the point at the index.
        /// </summary>
        void GetPoint(int index, out double x, out double y);

        /// <summary>
        /// Returns the X value at the index.
        /// </summary>
        double GetX(int index);

        /// <summary>
        /// Returns the Y value at the index.
        /// </summary>
        double GetY(int index);

        /// <summary>
        /// Returns the index of the largest Y between the X values.
        /// </summary>
        int IndexOfMaximumY(double xMin, double xMax);

        /// <summary>
        /// Gets the limits.
        /// </summary>
        IXYLimits Limits { get; }

        /// <summary>
        /// Gets or sets the precision digits.
        /// </summary>
        long PrecisionDigits { get; set; }

        /// <summary>
        /// Gets or sets the precision type.
        /// </summary>
        DisplayPrecisionType PrecisionType { get; set; }

        /// <summary>
        /// Gets or sets the x sampling type.
        /// </summary>
        XSamplingType XSamplingType { get; set; }

        /// <summary>
        /// Gets the x units and precision.
        /// </summary>
        IUnitsAndPrecision XUnitsAndPrecision { get; }

        /// <summary>
        /// Gets the y units and precision.
        /// </summary>
        IUnitsAndPrecision YUnitsAndPrecision { get; }
    }
}
