namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Converts values between units. Convert treats values as points (a time with its
    /// delay), Interpolate as positions on the converter's own axis.
    /// </summary>
    public interface IUnitsConverter
    {
        /// <summary>
        /// Converts the ranges of the collection in place.
        /// </summary>
        void Convert(DataUnit currentUnit, DataUnit newUnit, RangeCollection theCollection);

        /// <summary>
        /// Converts the range in place.
        /// </summary>
        void Convert(DataUnit currentUnit, DataUnit newUnit, IRange theRange);

        /// <summary>
        /// Converts the values in place.
        /// </summary>
        void Convert(DataUnit currentUnit, DataUnit newUnit, double[] values);

        /// <summary>
        /// Returns the converted value.
        /// </summary>
        double Convert(DataUnit currentUnit, DataUnit newUnit, double value);

        /// <summary>
        /// Converts the values in place.
        /// </summary>
        void Convert(DataUnit currentUnit, DataUnit newUnit, long[] values);

        /// <summary>
        /// Returns the converted value.
        /// </summary>
        long Convert(DataUnit currentUnit, DataUnit newUnit, long value);

        /// <summary>
        /// Converts the values in place.
        /// </summary>
        void Convert(DataUnit currentUnit, DataUnit newUnit, int[] values);

        /// <summary>
        /// Returns the converted value.
        /// </summary>
        int Convert(DataUnit currentUnit, DataUnit newUnit, int value);

        /// <summary>
        /// Returns the interpolated value.
        /// </summary>
        double Interpolate(DataUnit currentUnit, DataUnit newUnit, double value);

        /// <summary>
        /// Interpolates the values in place.
        /// </summary>
        void Interpolate(DataUnit currentUnit, DataUnit newUnit, double[] values);

        /// <summary>
        /// Interpolates the range in place.
        /// </summary>
        void Interpolate(DataUnit currentUnit, DataUnit newUnit, IRange theRange);
    }
}
