/*
 * Extends the FX array store with a standard deviation and a detector mode per point. SetData
 * hands positions, intensities and accumulation times to the base store, keeps the two extra
 * arrays, then refreshes the limits once all are set. Cloning goes through the protected copy
 * constructor, which gives the copy its own extra arrays. The getters return the held arrays
 * themselves, not copies.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;

    /// <summary>
    /// Array store for ICP-MS data: positions and intensities plus accumulation times, standard
    /// deviations of the intensities and the detector mode of each point.
    /// </summary>
    [Serializable]
    public class IcpFxArrayStore : FXArrayStore, IIcpFxArrayStore
    {
        private float[] m_stdDevs = new float[0];
        private IonDetectorMode[] m_detectorModes = new IonDetectorMode[0];

        public IcpFxArrayStore()
        {
        }

        protected IcpFxArrayStore(IcpFxArrayStore source)
            : base(source)
        {
            m_stdDevs = (float[])source.m_stdDevs.Clone();
            m_detectorModes = (IonDetectorMode[])source.m_detectorModes.Clone();
        }

        protected override BaseXYArrayStore VMakeClone()
        {
            lock (this)
            {
                return new IcpFxArrayStore(this);
            }
        }

        void IIcpFxArrayStore.SetData(double[] xarray, float[] yarray, float[] accumTimeArray, float[] stdDevArray,
            IonDetectorMode[] detectorModeArray, int pointCount, IRange measuredRange)
        {
            BaseSetData(xarray, yarray, accumTimeArray, pointCount, measuredRange);
            // A null array is stored as empty, so the getters never return null.
            m_stdDevs = stdDevArray ?? new float[0];
            m_detectorModes = detectorModeArray ?? new IonDetectorMode[0];
            ((IFXArrayStore)this).RefreshLimits();
        }

        float[] IIcpFxArrayStore.GetStdDevArray()
        {
            return m_stdDevs;
        }

        IonDetectorMode[] IIcpFxArrayStore.GetDetectorModeArray()
        {
            return m_detectorModes;
        }
    }
}
