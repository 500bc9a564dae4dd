using System;
using System.Linq;

namespace Agilent.MassSpectrometry.DataAnalysis
{
         #region ////// StepYLimits Class //////
     /// <summary>
    /// StepY limit info that tells graph limits as well as extra fx info.  Currently
    /// this is the only comread/measured limit stuff
    /// .
    /// </summary>
    [Serializable]
    public class StepYLimits : FXLimits, IStepYLimits
    {
        #region construction
        /// <summary>
        /// Default constructor.
        /// </summary>
        public StepYLimits() : base() {}

        /// <summary>
        /// StepYLimits copy constructor.
        /// </summary>
        /// <param name="source">StepYLimits from which to do the copy.</param>
        public StepYLimits(IStepYLimits source)
            : base(source)
        {
            // Runs after the base chain has copied the XY and FX fields, adding only the step
            // range.
            CopyFrom(source);
        }
        protected StepYLimits(IStepYLimits source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            CopyFrom(source);
        }
       private void CopyFrom(IXYLimits source)
        {

            lock (m_myLock)
            {
                // A source that is not IStepYLimits leaves StepMin and StepMax at 0.
                IStepYLimits syrc = source as IStepYLimits;
                if (syrc != null)
                {
                    m_StepMin = syrc.StepMin;
                    m_StepMax = syrc.StepMax;
                }
            }
        }
        #endregion
        #region IFXLimits Members
        public int StepMin
        {
            get { return m_StepMin; }
            set 
            {
                lock (m_myLock)
                {
                    m_StepMin = value;
                    MarkAsChanged();
                }
            }
        }

        public int StepMax
        {
            get { return m_StepMax; }
            set 
            {
                lock (m_myLock)
                {
                    m_StepMax = value;
                    MarkAsChanged();
                }
            }
        }
        #endregion
        #region ICloneable Members
        public IStepYLimits Clone()
        {
            return VMakeClone() as IStepYLimits;
        }
        #endregion
        #region override VMakeClone
        /// <summary>
        /// Overrideable by derived classes to make a clone of there particular type.
        /// </summary>
        protected override XYLimits VMakeClone()
        {
            lock (m_myLock)
            {
                return new StepYLimits(this);
            }
        }
        #endregion
        #region fields
        private readonly int m_version;
        private int m_StepMin = 0;
        private int m_StepMax = 0;
        #endregion
    }
        #endregion
}
