/*
 * Extends the x/y plot limits with three measured values: the measured x minimum, the measured x
 * maximum and the x at maximum y. Copying runs the XYLimits constructor first, which rejects a
 * null source and copies the count, capacity and x/y ranges. This class's own CopyFrom then adds
 * the measured values. Every setter takes the lock shared from XYLimits and calls MarkAsChanged.
 * Cloning goes through the virtual VMakeClone, so Clone on an XYLimits reference still yields an
 * FXLimits.
 */
using System;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
         #region ////// FXLimits Class //////
     /// <summary>
    /// Limit info that tells graph limits as well as extra fx info.  Currently
    /// this is the only comread/measured limit stuff
    /// .
    /// </summary>
    [Serializable]
    public class FXLimits : XYLimits, IFXLimits
    {
        #region construction
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FXLimits() : base() {}

        /// <summary>
        /// FXLimits copy constructor.
        /// </summary>
        /// <param name="source">FXLimits from which to do the copy.</param>
        public FXLimits(IFXLimits source)
            : base(source)
        {
            // Runs after base(source) has copied the x/y limits; a null source never reaches here,
            // because the base constructor throws ArgumentNullException.
            CopyFrom(source);
        }

        protected FXLimits(IFXLimits source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            CopyFrom(source);
        }
        /// <summary>
        /// When the source is not an IFXLimits, the as-cast leaves the measured fields at their
        /// default of zero. The lock taken here is the new object's own lock, not the source's.
        /// </summary>
        private void CopyFrom(IXYLimits source)
        {

            lock (m_myLock)
            {
                IFXLimits fxSource = source as IFXLimits;
                if (fxSource != null)
                {
                    m_MeasuredXMin = fxSource.MeasuredXMin;
                    m_MeasuredXMax = fxSource.MeasuredXMax;
                    m_XAtMaxY = fxSource.XAtMaxY;
                }
            }
        }
        #endregion
        #region IFXLimits Members
        public double MeasuredXMin
        {
            get { return m_MeasuredXMin; }
            set 
            {
                lock (m_myLock)
                {
                    m_MeasuredXMin = value;
                    MarkAsChanged();
                }
            }
        }

        public double MeasuredXMax
        {
            get { return m_MeasuredXMax; }
            set 
            {
                lock (m_myLock)
                {
                    m_MeasuredXMax = value;
                    MarkAsChanged();
                }
            }
        }

        public double XAtMaxY
        {
            get { return m_XAtMaxY; }
            set 
            {
                lock (m_myLock)
                {
                    m_XAtMaxY = value;
                    MarkAsChanged();
                }
            }
        }
        #endregion
        #region ICloneable Members
        public IFXLimits Clone()
        {
            // StepYLimits overrides VMakeClone, so for a StepYLimits this cast yields the derived
            // instance.
            return VMakeClone() as IFXLimits;
        }
        #endregion
        #region override VMakeClone
        /// <summary>
        /// Overrideable by derived classes to make a clone of there particular type.
        /// </summary>
        protected override XYLimits VMakeClone()
        {
            // Setters on this object take the same lock, so holding it while the copy constructor
            // reads this object keeps values from changing mid-copy.
            lock (m_myLock)
            {
                return new FXLimits(this);
            }
        }
        #endregion
        #region fields
        private readonly int m_version;
        double m_MeasuredXMin;
        double m_MeasuredXMax;
        double m_XAtMaxY;
        #endregion
    }
        #endregion
}
