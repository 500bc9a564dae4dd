namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;


    using System.Xml;
    /// <summary>
    /// Implements IRefDataSource
    /// </summary>
    [Serializable]
    public class RefDataSource : DataSource, IRefDataSource
    {
        /// <summary>
        /// Version number
        /// </summary>
        private readonly int m_version;
        /// <summary>
        /// A string containing the name of the file and/or mass spectrum used as the source of the library spectrum.
        /// </summary>
        private string m_refTitle;
        /// <summary>
        /// Brief title for reference spectrum. 
        /// </summary>
        private string m_refShortTitle;
        /// <summary>
        /// No Argument Constructor
        /// </summary>
        public RefDataSource() : base()
        {
            m_refTitle = string.Empty;
            m_refShortTitle = string.Empty;
        }
        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="source">The source from which to copy.</param>
        public RefDataSource(RefDataSource source)
            : base(source)
        {
            // The base constructor copies the shared fields; this copies the reference titles.
            this.CopyFrom(source);
            MarkAsChanged();
        }

        /// <summary>
        /// protected Constructor for use by wrappers.
        /// </summary>
        /// <param name="source">The RefDataSource source class to copy from</param>
        /// <param name="asReadOnlyWrapper">a value indicating whether the caller is a read only wrapper.</param>
        protected RefDataSource(RefDataSource source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            this.CopyFrom(source);
            MarkAsChanged();
        }

        /// <summary>
        /// Copy properties from the specified class reference.
        /// </summary>
        /// <param name="source">The IDataSource reference from which to copy.</param>
        private void CopyFrom(IDataSource source)
        {
            // A source that is not an IRefDataSource leaves both titles null on this path.
            IRefDataSource isource = source as IRefDataSource;
            if (isource != null)
            {
                m_refTitle = isource.RefTitle;
                m_refShortTitle = isource.RefShortTitle;
            }
        }
        /// <summary>
        /// Override the WriteSubClassXml method to write out the sub-class (this) details.
        /// </summary>
        /// <param name="writer">The XmlWriter object constructed by the Upper layer implementer.</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            writer.WriteElementString("ReferenceTitle", m_refTitle);
            writer.WriteElementString("ReferenceShortTitle", m_refShortTitle);
        }
        /// <summary>
        /// Override the SetDataSourceStrings() method to update the dependent strings from independent items.
        /// </summary>
        protected override void SetDataSourceStrings()
        {
            base.SetDataSourceStrings();
            // The title is always replaced by RefTitle after the base pass, even when RefTitle is
            // empty or null.
            this.SetBaseSourceTitle(m_refTitle);
        }

        #region IRefDataSource Members
        /// <summary>
        /// String that identifies the library that is the source of a reference spectrum.
        /// </summary>
        /// <value></value>
        string IRefDataSource.RefTitle
        {
            // Both reference titles are explicit interface members and can only be reached through
            // IRefDataSource.
            get
            {
                return m_refTitle;
            }
            set
            {
                lock (m_myLock)
                {
                    m_refTitle = value;
                    this.MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// Brief identifier of libary source of a reference spectrum.
        /// </summary>
        /// <value></value>
        string IRefDataSource.RefShortTitle
        {
            get
            {
                return m_refShortTitle;
            }
            set
            {
                lock (m_myLock)
                {
                    m_refShortTitle = value;
                    this.MarkAsChanged();
                }
            }
        }
        #endregion
        #region ICloneable Members
        /// <summary>
        /// Clones and returns new instance of the object.
        /// </summary>
        /// <returns>Newly cloned instance.</returns>
        public new RefDataSource Clone()
        {
            return MakeClone() as RefDataSource; 
        }

        /// <summary>
        /// Make a clone of this instance.
        /// </summary>
        /// <returns></returns>
        protected override DataSource MakeClone()
        {
            lock (m_myLock)
            {
                // Passes false, so the clone is a writable copy and not a wrapper.
                RefDataSource retVal = new RefDataSource(this, false); // not a read only wrapper
                return retVal ;
            }
        }
        #endregion

    }
}
