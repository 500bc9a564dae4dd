namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This Interface provides access to XY Array storage for a ConsolidatedTracings.
    /// </summary>
    public interface IXYArrayStore : IXYStore, IXYLimits
    {
        /// <summary>
        /// This mehtod is called to initialize/set XYArray store data.
        /// </summary>
        /// <param name="xarray">X Array contents.</param>
        /// <param name="yarray">Y Array contents.</param>
        /// <param name="accumTimeArray">Accumulation Time Array.</param>
        /// <param name="pointCount">Point Count for XY Array.</param>
        void SetData(double[] xarray, float[] yarray, float[] accumTimeArray, int pointCount);
        /// <summary>
        /// This mehtod is called to initialize/set XYArray store data.
        /// </summary>
        /// <param name="xarray">X Array contents.</param>
        /// <param name="yarray">Y Array contents.</param>
        /// <param name="pointCount">Point Count for XY Array.</param>
        void SetData(double[] xarray, float[] yarray, int pointCount);
        /// <summary>
        /// Sets the X component of a point at the given index.
        /// </summary>
        /// <param name="index">Index of the point.</param>
        /// <param name="x">X value.</param>
        void SetX(int index, double x);
        /// <summary>
        /// Sets the Y component of a point at the given index.
        /// </summary>
        /// <param name="index">Index of the point.</param>
        /// <param name="y">Y value.</param>
        void SetY(int index, double y);
        /// <summary>
        /// This method is called to refresh the limit values.
        /// </summary>
        void RefreshLimits();

        /// <summary>
        /// This method returns the X Array.
        /// </summary>
        /// <returns>X Array as a 64bit floating point array.</returns>
        double[] GetXArray();
        /// <summary>
        /// This method returns the Y Array.
        /// </summary>
        /// <returns>Y Array as a 32 bit floating point array.</returns>
        float[] GetYArray();
    }
}
