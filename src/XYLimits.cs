using System;
using System.Linq;


namespace Agilent.MassSpectrometry.DataAnalysis
{
#region ////// XYLimits Class //////
	/// <summary>
	/// Concrete XYLimits class.  
    /// This ia aconcreate class to store the information about the plot limit
    /// associated with the IXYSeries.
	/// </summary>
	[Serializable]
	public class XYLimits : ConsistencyBase, IXYLimits
	{
		#region construction

		/// <summary>
		/// Default constructor.
		/// </summary>
		public XYLimits() {}

		/// <summary>
		/// XLimits copy constructor.
		/// </summary>
		/// <param name="source">IXLimits from which to do the copy.</param>
		public XYLimits(IXYLimits source)
		{
			if (source == null )
			{
				throw (new System.ArgumentNullException(
					"The source object for the copy constructor is null."));
			}
			CopyFrom(source);
		}

        /// <summary>
        /// The read-only flag is ignored at this level; every field is always copied.
        /// </summary>
        protected XYLimits(IXYLimits source, bool asReadOnlyWrapper)
        {
            if (source == null)
            {
                throw (new System.ArgumentNullException(
                    "The source object for the copy constructor is null."));
            }
            CopyFrom(source);
        }

		private void CopyFrom(IXYLimits source)
		{
			// This is a plain field copy with no check, so XMin > XMax or Count > Capacity come
			// across as they are.
			m_Count = source.Count;
			m_Capacity = source.Capacity;
			m_XMin = source.XMin;
			m_XMax = source.XMax;
			m_YMin = source.YMin;
			m_YMax = source.YMax;
			// A fresh copy is marked changed so consumers of the copy see it as needing
			// consistency work.
			MarkAsChanged();
		}

		#endregion

        /// <summary>
        /// Returns the instance itself, not a copy, so writes through it change this object.
        /// </summary>
        protected IXYLimits WriteableObject
        {
            get { return this; }
        }



		#region IXYLimits Members

		/// <summary>
		/// Gets/sets the Number of points in the inputted data array
		/// </summary>
		public int Count
		{
			// Reads take no lock, so a reader running alongside a writer can see limits from
			// different updates.
			get { return m_Count; }
			set 
            {
                lock (m_myLock)
                {
                    m_Count = value;
                    MarkAsChanged();
                }
            }
		}

		/// <summary>
		/// Gets/sets the Number of points allocated in the inputted data array
		/// </summary>
		public int Capacity
		{
			get { return m_Capacity; }
			set 
            {
                lock (m_myLock)
                {
                    m_Capacity = value;
                    MarkAsChanged();
                }
            }
		}

		/// <summary>
		/// Gets/sets Lowest value for the independent variable (x).
		/// </summary>
		public double XMin
		{
			get { return m_XMin; }
			set 
            {
                lock (m_myLock)
                {
                    m_XMin = value;
                    MarkAsChanged();
                }
            }
		}

		/// <summary>
		/// Gets/sets Highest value for the independent variable (x).
		/// </summary>
		public double XMax
		{
			get { return m_XMax; }
			set 
            {
                lock (m_myLock)
                {
                    m_XMax = value;
                    MarkAsChanged();
                }
            }
		}

		/// <summary>
		/// Gets/sets Lowest value for the dependent variable (y).
		/// </summary>
		public double YMin
		{
			get { return m_YMin; }
			set 
            {
                lock (m_myLock)
                {
                    m_YMin = value;
                    MarkAsChanged();
                }
            }
		}

		/// <summary>
		/// Gets/sets Highest value for the dependent variable (y).
		/// </summary>
		public double YMax
		{
			get { return m_YMax; }
			set 
            {
                lock (m_myLock)
                {
                    m_YMax = value;
                    MarkAsChanged();
                }
            }
		}
        #endregion

        #region ICloneable Members
        public IXYLimits Clone()
        {
            return VMakeClone();
        }

        #endregion
        #region ICloneable Members
        object ICloneable.Clone()
        {
            return VMakeClone();
        }
        #endregion

        #region private data
        private readonly int m_version;
		int m_Count;
		int m_Capacity;
        double m_XMin;
		double m_XMax;
		double m_YMin;
		double m_YMax;
        #endregion
        #region ConsistencyBase Overrides
        override protected bool VHasChanged
        {
            get
            {
                return base.VHasChanged;
            }
        }

        override protected void VMakeConsistent()
        {
            lock (m_myLock)
            {
                base.VMakeConsistent();
            }
        }
        #endregion

        protected object m_myLock = new Object();
        #region VMakeClone
        /// <summary>
        /// Overrideable by derived classes to make a clone of there particular type.
        /// </summary>
        protected virtual XYLimits VMakeClone()
        {
            // Derived classes override this so Clone keeps their runtime type and their extra
            // fields.
            lock (m_myLock)
            {
                return new XYLimits(this);
            }
        }
        #endregion
    }

#endregion
}
