namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This Interface provides access to ICP FX Array storage for a MassSpectrum.
    /// </summary>
    public interface IIcpFxArrayStore : IFXArrayStore
    {
        /// <summary>
        /// This mehtod is called to initialize/set FXArray store data.
        /// </summary>
        /// <param name="xarray">X Array contents.</param>
        /// <param name="yarray">Y Array contents.</param>
        /// <param name="accumTimeArray">Accumulation Time Array.</param>
        /// <param name="stdDevArray">Standard Deviations of Y values.</param>
        /// <param name="detectorModeArray">Detector Mode Array.</param>
        /// <param name="pointCount">Point Count for FX Array.</param>
        /// <param name="measuredRange">Acquired Time Range.</param>
        void SetData(double[] xarray, float[] yarray, float[] accumTimeArray, float[] stdDevArray,
            IonDetectorMode[] detectorModeArray, int pointCount, IRange measuredRange);

        /// <summary>
        /// This method returns the Standard Deviations of Y values.
        /// </summary>
        float[] GetStdDevArray();

        /// <summary>
        /// This method returns the Detector Mode Array.
        /// </summary>
        IonDetectorMode[] GetDetectorModeArray();
    }
}
