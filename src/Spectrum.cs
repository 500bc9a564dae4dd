using System;


namespace Agilent.MassSpectrometry.DataAnalysis
{
    //-------------------------------------------------
    //
    //          ISpectrum
    //
    //-------------------------------------------------
    /// <summary>
    /// Spectrum class
    /// </summary>
    [Serializable]
    public abstract class Spectrum : FXDataBase, ISpectrum, IRptFXData
    {
        // IMPORTANT: This version field is needed for reasons specified in the comments below.
        // Note that we've put it in Spectrum because it turns out FXDataBase doesn't need it,
        // and the ripple effect of adding it to FXDataBase would affect every extension to FXDataBase.

        private readonly int m_version; // Due to funky ordering of serialization and deserialization events, this must be set in a constructor

        #region Public IFXData and Spectrum members

        // This serves no purpose other than to make the compiler complain that members are missing 
        // when IFXData isn't implemented.
        IXYLimits IXYData.Limits
        {
          get
          {
            // This explicit implementation returns the same limits object as the public Limits
            // property, typed as IXYLimits.
            return BaseLimits;
          }
        }

        //Deaden the setter; must be done at a level [lower than the Abstraction layer
        IXYStore IXYData.XYStore
        {
          get
          {
            return BaseXYStore;
          }
          set
          {
            // Assigning through this interface always throws. A concrete class sets the store
            // through the protected BaseXYStore setter instead.
            throw (new System.InvalidOperationException("Setting XYStore must be done via a non-abstract class"));
          }
        }
        #endregion Public IFXData & Spectrum members


        #region Public IFXData members

        /// <summary>
        /// Count and Limits read the current store, so a store must be assigned before either is
        /// used.
        /// </summary>
        public int Count           { get { return BaseLimits.Count; } }
        /// <summary>
        /// The 'as' cast gives null when the store's limits do not implement IFXLimits.
        /// </summary>
        public IFXLimits Limits    { get { return BaseLimits as IFXLimits; } }
        //Deaden the setter; must be done at a level [lower than the Abstraction layer
        public IFXStore XYStore    { get { return BaseXYStore as IFXStore; } set { throw (new System.InvalidOperationException("Setting XYStore must be done via a non-abstract class")); } }
        #endregion Public IFXData members


        #region Spectrum-specific members
        /// <summary>
        /// Default constructor is protected for this class
        /// </summary>
        protected Spectrum()
            : base()
        {
        }


        /// <summary>
        /// The copy constructor is protected for this class.
        /// </summary>
        /// <param name="source">Object to copy from</param>
        /// <param name="asReadOnlyWrapper">true if wrapping as a read-only object</param>
        protected Spectrum(Spectrum source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            if (source == null)
            {
                throw new ArgumentNullException(
                    "The source object for the copy constructor is null.");
            }


            //Copy
            CopyFrom(source);
            //Update
            MarkAsChanged();
        }


        #region XYDataBase required implementations

        /// <summary>
        /// Copy from the given source
        /// </summary>
        /// <param name="source"></param>
        private void CopyFrom(XYDataBase source)
        {
            // attempt to cast to a concrete member
            Spectrum concreteSourceInstance = source as Spectrum;
            if (concreteSourceInstance != null)
            {
                // Only these two Spectrum fields are copied here; the base copy constructor copies
                // the rest. A source that is not a Spectrum leaves them at 0 and false.
                m_peakId = concreteSourceInstance.m_peakId;
                m_bkgrndIndicator = concreteSourceInstance.m_bkgrndIndicator;
            }
        }

        #endregion XYDataBase required implementations


        /// <summary>
        /// Returns the description type that is legal for this object
        /// </summary>
        /// <returns></returns>
        public static Type DescriptionType()
        {
            // Type.GetType with a name that is not assembly-qualified searches only the calling
            // assembly and mscorlib. It returns null when the type is not found there.
            return System.Type.GetType("Agilent.MassSpectrometry.DataAnalysis.SpecDescription");
        }

        #endregion Spectrum-specific members


        #region Protected overrides of Consistency stuff, used to ensure consistency

        /// <summary>
        /// Returns true if the object has changed since the dependent titles
        /// were last updated
        /// </summary>
        override protected bool VHasChanged
        {
            get
            {
                lock (m_myLock)
                {
                    if (base.VHasChanged)
                    {
                        return true;
                    }

                    return false;
                }
            }
        }


        /// <summary>
        /// Update the making consistent stuff
        /// </summary>
        override protected void VMakeConsistent()
        {
            lock (m_myLock)
            {
                lock (m_myLock)
                {
                    base.VMakeConsistent();
                    return;
                }
            }
        }

        #endregion Protected overrides of Consistency stuff, used to ensure consistency



        /// <summary>
        /// Updates Titles: override
        /// </summary>
        override protected void VUpdateTitles()
        {
            // The titles are fixed strings. BaseSetTitles also stamps the update time, which stops
            // the titles being rebuilt again until something changes.
            BaseSetTitles("Spectrum", "Spectrum");
        }

        /// <summary>
        /// Returns true if the given description is of the SpecDescription type.
        /// </summary>
        /// <param name="description"></param>
        /// <returns></returns>
        override public Boolean CheckDescriptionType(IDescription description)
        {
            // A null description throws here. The check needs an exact type match, so subclasses
            // of SpecDescription are rejected. If the lookup by name finds nothing, the result is
            // false.
            Type descType = description.GetType();
            Type myDescType = Type.GetType("Agilent.MassSpectrometry.DataAnalysis.SpecDescription");
            Boolean success = descType.Equals(myDescType);

            return success;
        }

        /// <summary>
        /// Description property of a spectrum returning ISpecDescription value
        /// </summary>
        public ISpecDescription Description
        {
            // This is null when the held description does not implement ISpecDescription.
            get { return ((IFXData)this).Description as ISpecDescription; }
        }

        #region Member Variables
        private int m_peakId;
        /// <summary>
        /// Gets or sets PeakID property of interger data type
        /// </summary>
        public int PeakId
        {
            get
            {
                return m_peakId;
            }
            set
            {
                m_peakId = value;
            }
        }

        private bool m_bkgrndIndicator;
        /// <summary>
        /// Gets or sets background indicator property of Boolean
        /// </summary>
        public bool BkgrndIndicator
        {
            get
            {
                return m_bkgrndIndicator;
            }
            set
            {
                m_bkgrndIndicator = value;
            }
        }





        #endregion Member Variables

        #region IRptFXData
        void IRptFXData.SetReportingTitles(string title1, string title2)
        {
          // While set, reporting title 1 replaces Title. These fields are not serialized and are
          // reset to null on deserialization.
          m_reportTitle1 = title1;
          m_reportTitle2 = title2;
        }

        void IRptFXData.ClearReportingTitles()
        {
          m_reportTitle1 = null;
          m_reportTitle2 = null;
        }

        #endregion IRptFXData

        /// <summary>
        /// Clone returns an independent copy which can be freely modified.
        /// </summary>
        /// <returns></returns>
        public ISpectrum Clone()
        {
          // This is null if the clone made by the derived class does not implement ISpectrum.
          return VMakeClone() as ISpectrum;
        }
        
    }
}
