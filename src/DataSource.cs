namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using System.IO;


    using System.Xml;
    /// <summary>
    /// Implements IDataSource
    /// </summary>
    [Serializable]
    public class DataSource : ConsistencyBase, IDataSource
    {
        /// <summary>
        /// Version number
        /// </summary>
        private readonly int m_version;
        /// <summary>
        /// Identifies the source of the data
        /// </summary>
        private DataSourceType m_dataSourceType;

        /// <summary>
        /// B.Full path name
        /// </summary>
        private string m_sourcePath;

        /// <summary>
        /// String that uniquely identifies the source of the data.
        /// </summary>
        private string m_sourceName;
        /// <summary>
        /// A string that can be used in a Title - may be mass spectrum source dependent
        /// </summary>
        private string m_sourceTitle;
        /// <summary>
        /// Lock Object
        /// </summary>
        protected object m_myLock = new object();

        /// <summary>
        /// No Argument Constructor
        /// </summary>
        public DataSource()
        {
            // Every string field starts as String.Empty rather than null, so the consistency pass
            // and the XML writer see empty text for a fresh object.
            m_dataSourceType = DataSourceType.Unknown;
            m_sourcePath = String.Empty;
            m_sourceName = String.Empty;
            m_sourceTitle = String.Empty;
            // A new object starts out changed, so the first read of SourcePath, SourceName or
            // SourceTitle runs VMakeConsistent and derives the dependent strings.
            MarkAsChanged();
        }
        /// <summary>
        /// Construct a copy of the object from the supplied source.
        /// </summary>
        /// <param name="source">The source from which to copy.</param>
        public DataSource(IDataSource source)
        {
            // The source is read without a null check, so a null source fails inside CopyFrom with
            // a NullReferenceException, not an ArgumentNullException.
            this.CopyFrom(source);
        }

        /// <summary>
        /// protected Constructor for use by wrappers.
        /// </summary>
        /// <param name="source">The IDataSource interface to copy from</param>
        /// <param name="asReadOnlyWrapper">a value indicating whether the caller is a read only wrapper.</param>
        protected DataSource(IDataSource source, bool asReadOnlyWrapper)
        {
            // The asReadOnlyWrapper flag is not used here; this constructor makes the same full
            // copy as the public one.
            this.CopyFrom(source);
        }

        /// <summary>
        /// Copy properties from the specified interface reference.
        /// </summary>
        /// <param name="source">The IDataSource reference from which to copy.</param>
        private void CopyFrom(IDataSource source)
        {
            // These fields are read through the source's properties, so reading SourcePath,
            // SourceName or SourceTitle may first make the source consistent.
            m_dataSourceType = source.DataSourceType;
            m_sourcePath = source.SourcePath;
            m_sourceName = source.SourceName;
            m_sourceTitle = source.SourceTitle;
            // The copy is marked changed, so its own first read derives the strings again from the
            // copied path.
            MarkAsChanged();
        }
        /// <summary>
        /// Implementation for WriteableObject Property.
        /// </summary>
        protected IDataSource WriteableObject
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// SourcePath Property required by consistency processing.
        /// </summary>
        /// <returns></returns>
        protected string GetBaseSourcePath()
        {
            return m_sourcePath;
        }
        /// <summary>
        /// SourceName Property required by consistency processing.
        /// </summary>
        /// <returns></returns>
        protected string GetBaseSourceName()
        {
            return m_sourceName;
        }
        /// <summary>
        /// SourceTitle Property required by consistency processing.
        /// </summary>
        /// <returns></returns>
        protected string GetBaseSourceTitle()
        {
            return m_sourceTitle;
        }
        /// <summary>
        /// SourceTitle Property required by consistency processing.
        /// </summary>
        /// <param name="title"></param>
        protected void SetBaseSourceTitle(string title)
        {
            m_sourceTitle = title;
        }

        /// <summary>
        /// Update the dependent string from independent items
        /// </summary>
        protected virtual void SetDataSourceStrings()
        {
            // An empty or null path leaves the name and title as they are, so values set directly
            // stay in place until a path is given.
            if (m_sourcePath != null && m_sourcePath != String.Empty)
            {
                string path = m_sourcePath.ToString();
                string strippedPath;
                // The checks are made in order and use Contains, not EndsWith, so a path holding
                // both ".cef" and ".d" is cut at ".cef". Any path without .cef, .mhd or .xml is
                // cut at ".d".
                if (path.Contains(".cef"))
                {
                    strippedPath = BaseUtilities.StripPathToExtension(path, ".cef");
                }
                else if (path.Contains(".mhd"))
                {
                    strippedPath = BaseUtilities.StripPathToExtension(path, ".mhd");
                }
                else if (path.Contains(".xml"))
                {
                    strippedPath = BaseUtilities.StripPathToExtension(path, ".xml");
                }
                else
                {
                    strippedPath = BaseUtilities.StripPathToExtension(path, ".d");
                }

                // The stripped path replaces the stored path, and the name and title are
                // overwritten from it, so a SourceName or SourceTitle set by hand is lost on the
                // next consistency pass if a path is present.
                m_sourcePath = strippedPath;
                // The name is only the last part of the stripped path; for example
                // "C:\Data\Run1.d" gives "Run1.d".
                m_sourceName = Path.GetFileName(strippedPath);
                m_sourceTitle = strippedPath;
            }
        }

        /// <summary>
        /// Override VHasChanged to update source path strings, which possibly is part of the object's state to be persisted
        /// </summary>
        protected override bool VHasChanged
        {
            get
            {
                return base.VHasChanged;
            }
        }

        /// <summary>
        /// Override VMakeConsistent to include recalc of dependent properties
        /// </summary>
        protected override void VMakeConsistent()
        {
            lock (m_myLock)
            {
                // The strings are derived first and the base state is cleared afterwards, so
                // VHasChanged stays true until the derived values are stored.
                this.SetDataSourceStrings();
                // Then make ourselves consistent.
                base.VMakeConsistent();
            }
        }

        /// <summary>
        /// B.Full path name 
        /// </summary>
        /// <value></value>
        public string SourcePath
        {
            get
            {
                //Check state and make consistent if necessary.
                if (this.VHasChanged)
                    this.VMakeConsistent();
                // The lock is taken inside VMakeConsistent, so the field read here is not done
                // under the lock.
                return m_sourcePath;
            }
            set
            {
                lock (m_myLock)
                {
                    m_sourcePath = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// String that uniquely identifies the source of the data.
        /// </summary>
        /// <value></value>
        public string SourceName
        {
            get
            {
                //Check state and make consistent if necessary.
                if (this.VHasChanged)
                    this.VMakeConsistent();
                return m_sourceName;
            }
            set
            {
                lock (m_myLock)
                {
                    m_sourceName = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// A string that can be used in a Title - may be mass spectrum source dependent
        /// </summary>
        /// <value></value>
        public string SourceTitle
        {
            get
            {
                //Check state and make consistent if necessary.
                if (this.VHasChanged)
                    this.VMakeConsistent();
                return m_sourceTitle;
            }
            set
            {
                lock (m_myLock)
                {
                    m_sourceTitle = value;
                    MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// Identifies the source of the data
        /// </summary>
        /// <value></value>
        public DataSourceType DataSourceType
        {
            get
            {
                // DataSourceType does not take part in the derived strings, so this getter skips
                // the consistency check.
                return m_dataSourceType;
            }
            set
            {
                lock (m_myLock)
                {
                    m_dataSourceType = value;
                    MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// Write an XML representation of this interface.
        /// </summary>
        /// <param name="writer">An XmlWriter object.</param>
        public virtual void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                // The message is passed as the parameter name, so it shows up as ParamName in the
                // exception.
                throw new System.ArgumentNullException("The source for copy constructor is null.");
            }
            writer.WriteStartElement("DataSource");

            // The fields are written as stored, without a consistency pass, so the derived strings
            // may be stale if no property was read since the last change.
            writer.WriteElementString("SourceType", m_dataSourceType.ToString());
            writer.WriteElementString("SourcePath", m_sourcePath);
            writer.WriteElementString("SourceName", m_sourceName);
            writer.WriteElementString("SourceTitle", m_sourceTitle);
            // Subclass elements are written inside the DataSource element and after the base
            // fields.
            WriteSubClassXml(writer);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Helper method to write out the sub-class details.
        /// </summary>
        /// <param name="writer">The XmlWriter object constructed by the Upper layer implementer.</param>
        protected virtual void WriteSubClassXml(XmlWriter writer)
        {
        }

        #region ICloneable Members

        /// <summary>
        /// Clones and returns new instance of the object.
        /// </summary>
        /// <returns>Newly cloned instance.</returns>
        public DataSource Clone()
        {
            return MakeClone();

        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }

        /// <summary>
        /// Make a clone of this instance.
        /// </summary>
        /// <returns></returns>
        protected virtual DataSource MakeClone()
        {
            lock (m_myLock)
            {
                // The copy is made under the lock so that another thread's setter cannot change
                // the fields partway through the copy.
                DataSource retVal = new DataSource(this);
                return retVal;
            }
        }

        #endregion
    }
}
