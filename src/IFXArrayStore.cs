namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This Interface provides access to FX Array storage for a MassSpectrum.
    /// </summary>
    public interface IFXArrayStore
    {
        /// <summary>
        /// This mehtod is called to initialize/set FXArray store data.
        /// </summary>
        /// <param name="xarray">X Array contents.</param>
        /// <param name="yarray">Y Array contents.</param>
        /// <param name="pointCount">Point Count for FX Array.</param>
        /// <param name="measuredRange">Acquired Time Range.</param>
        void SetData(double[] xarray, float[] yarray, int pointCount, IRange measuredRange);
        /// <summary>
        /// This mehtod is called to initialize/set FXArray store data.
        /// </summary>
        /// <param name="xarray">X Array contents.</param>
        /// <param name="yarray">Y Array contents.</param>
        /// <param name="accumTimeArray">Accumulation Time Array.</param>
        /// <param name="pointCount">Point Count for FX Array.</param>
        /// <param name="measuredRange">Acquired Time Range.</param>
        void SetData(double[] xarray, float[] yarray, float[] accumTimeArray, int pointCount, IRange measuredRange);
        /// <summary>
        /// This mehtod is called to initialize/set FXArray store data.
        /// </summary>
        /// <param name="xstart">Start X value.</param>
        /// <param name="xstep">X Step value.</param>
        /// <param name="yarray">Y Array contents.</param>
        /// <param name="measuredRange">Acquired Time Range.</param>
        void SetData(double xstart, double xstep, float[] yarray, IRange measuredRange);

        /// <summary>
        /// Gets or sets the time range of this spectrum.
        /// </summary>
        IRange MeasuredRange { get; set; }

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
        /// <summary>
        /// This method returns the Accumulation Time Array.
        /// </summary>
        /// <returns>Accumulation Time Array as a 32 bit floating point array.</returns>
        float[] GetAccumulationTimeArray();
    }
}
