namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;


    using System.Xml;
    /// <summary>
    /// Implements IImpDataSource
    /// </summary>
    [Serializable]
    public class ImpDataSource : DataSource, IImpDataSource
    {
        /// <summary>
        /// Version number
        /// </summary>
        private readonly int m_version;
        /// <summary>
        /// title for temporary data such as from a paste operation
        /// </summary>
        private string m_importedTitle;

        /// <summary>
        /// No Argument Constructor
        /// </summary>
        public ImpDataSource() : base()
        {
           // The base constructor has already marked the object changed, so the title is set from
           // ImportTitle on the first read.
           m_importedTitle = string.Empty;
        }
        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="source">The source from which to copy.</param>
        public ImpDataSource(ImpDataSource source)
            : base(source)
        {
            // The shared fields are copied by the base constructor; only the import title is
            // copied here.
            this.CopyFrom(source);
            MarkAsChanged();
        }

        /// <summary>
        /// protected Constructor for use by wrappers.
        /// </summary>
        /// <param name="source">The ImpDataSource source class to copy from</param>
        /// <param name="asReadOnlyWrapper">a value indicating whether the caller is a read only wrapper.</param>
        protected ImpDataSource(ImpDataSource source, bool asReadOnlyWrapper)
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
            // A source that is not an IImpDataSource leaves the imported title at null, because
            // the no-argument constructor is not run on this path.
            IImpDataSource isource = source as IImpDataSource;
            if (isource != null)
            {
                m_importedTitle = isource.ImportTitle;
            }
        }
        /// <summary>
        /// Override the WriteSubClassXml method to write out the sub-class (this) details.
        /// </summary>
        /// <param name="writer">The XmlWriter object constructed by the Upper layer implementer.</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            writer.WriteElementString("ImportTitle", m_importedTitle);
        }

        #region BaseMethods
        /// <summary>
        /// Override the SetDataSourceStrings() method to update the dependent strings from independent items.
        /// </summary>
        protected override void SetDataSourceStrings()
        {
            base.SetDataSourceStrings();
            // When the path is not empty, the base sets the title from the stripped path; this
            // then replaces it, so SourceTitle always shows the imported title after a consistency
            // pass.
            this.SetBaseSourceTitle(m_importedTitle);
        }
        #endregion
        #region IImpDataSource Members

        /// <summary>
        /// Returns the title of the data if it was imported by copy/paste.
        /// </summary>
        /// <value>A string containing the title of the imported data.</value>
        string IImpDataSource.ImportTitle
        {
            // This member is an explicit interface implementation, so callers must cast to
            // IImpDataSource to reach it.
            get
            {
                return m_importedTitle;
            }
            set
            {
                lock (m_myLock)
                {
                    m_importedTitle = value;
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
        public new ImpDataSource Clone()
        {
            return MakeClone() as ImpDataSource; 
        }

        /// <summary>
        /// Make a clone of this instance.
        /// </summary>
        /// <returns></returns>
        protected override DataSource MakeClone()
        {
            lock (m_myLock)
            {
                // A full writable copy; the flag is only forwarded to the base.
                ImpDataSource retVal =new ImpDataSource(this, false); 
                return retVal ;
            }
        }
        #endregion

    }
}
