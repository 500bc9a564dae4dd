namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using System.Globalization;
    using System.IO;

    using System.Text;

    using System.Xml;
    /// <summary>
    /// Implements IAcqDataSource
    /// </summary>
    [Serializable]
    public class AcqDataSource : DataSource, IAcqDataSource
    {
        /// <summary>
        /// Version number
        /// </summary>
        private readonly int m_version;
        /// <summary>
        /// Specifies the analysis number for the chromatogram; 
        /// that is, this is the subdirectory of the data directory that contains the acquired data.
        ///  Zero if the data has not been saved.
        /// </summary>
        private int m_analysisNumber;

        /// <summary>
        /// Indicates the device that acquired and/or reduced the data.
        /// </summary>
        private int m_deviceID;

        /// <summary>
        /// Indicates the device number (port).
        /// </summary>
        private int m_deviceNumber;

        /// <summary>
        /// Name of the device in Agilent.MassSpecDevices.DataAccess.Adapters.IMSDevice().DeviceName
        /// </summary>
        private string m_deviceName;

        /// <summary>
        /// B.Device type we sent data for reduxxxxxx.bin
        /// </summary>
        private string m_batchDirName;

        /// <summary>
        /// R.dircnvt eg dircnvt[2] etx where2 is AnalysisNumber
        /// </summary>
        private string m_dataDirName;

        /// <summary>
        /// A.Specifies the type of device that acquired or reduced the data
        /// </summary>
        private DeviceType m_deviceType;

        /// <summary>
        /// No Argument Constructor
        /// </summary>
        public AcqDataSource()
        {
            m_deviceType = DeviceType.NotSet;
            m_batchDirName = String.Empty;
            m_dataDirName = String.Empty;
            m_deviceName = string.Empty;
        }
        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="source">The source from which to copy.</param>
        public AcqDataSource(AcqDataSource source)
            : base(source)
        {
            // The base constructor has already copied the shared fields; this adds the acquisition
            // fields. A null source fails in the base constructor first.
            this.CopyFrom(source);
            // The copy is marked changed so that its first read derives the batch and data
            // directory names and the bracketed suffix again.
            MarkAsChanged();
        }

        /// <summary>
        /// protected Constructor for use by wrappers.
        /// </summary>
        /// <param name="source">The IAcqDataSource source class to copy from</param>
        /// <param name="asReadOnlyWrapper">a value indicating whether the caller is a read only wrapper.</param>
        protected AcqDataSource(AcqDataSource source, bool asReadOnlyWrapper)
            : base(source, asReadOnlyWrapper)
        {
            // The asReadOnlyWrapper flag is only passed on to the base; this still makes a full
            // writable copy.
            this.CopyFrom(source);
            MarkAsChanged();
        }

        /// <summary>
        /// Copy properties from the specified class reference.
        /// </summary>
        /// <param name="source">The IDataSource reference from which to copy.</param>
        private void CopyFrom(IDataSource source)
        {
            // When the source is not an IAcqDataSource, the acquisition fields are left at their
            // defaults.
            IAcqDataSource isource = source as IAcqDataSource;
            if (isource != null)
            {
                m_analysisNumber = isource.AnalysisNumber;
                m_deviceID = isource.DeviceId;
                m_deviceNumber = isource.DeviceNumber;
                m_batchDirName = isource.BatchDirName;
                m_dataDirName = isource.DataDirName;
                m_deviceType = isource.DeviceType;
                m_deviceName = isource.DeviceName;
            }
        }
        /// <summary>
        /// Override the WriteSubClassXml method to write out the sub-class (this) details.
        /// </summary>
        /// <param name="writer">The XmlWriter object constructed by the Upper layer implementer.</param>
        protected override void WriteSubClassXml(XmlWriter writer)
        {
            // The numbers are formatted with the current UI culture, so the XML text can differ
            // from one machine's culture settings to another's.
            writer.WriteElementString("AnalysisNumber", m_analysisNumber.ToString(CultureInfo.CurrentUICulture));
            writer.WriteElementString("DeviceID", m_deviceID.ToString(CultureInfo.CurrentUICulture));
            writer.WriteElementString("DeviceNumber", m_deviceNumber.ToString(CultureInfo.CurrentUICulture));
            // The element name is "BatchDirname" with a lower-case n; readers of this XML must
            // match that spelling.
            writer.WriteElementString("BatchDirname", m_batchDirName);
            writer.WriteElementString("DataDirName", m_dataDirName);
            writer.WriteElementString("DeviceType", m_deviceType.ToString());
            writer.WriteElementString("DeviceName", m_deviceName);
        }

        /// <summary>
        /// Override the SetDataSourceStrings() method to update the dependent strings from independent items.
        /// </summary>
        protected override void SetDataSourceStrings()
        {
            // The base runs first so that the path is already stripped and the name and title
            // already reset before the suffix is added.
            base.SetDataSourceStrings();
            string path = GetBaseSourcePath();
            // Only an empty string is tested here; a null path reaches Path.GetFileName and is not
            // caught by this check.
            if (path != string.Empty)
            {
                long val = this.m_analysisNumber;
                string analysisDir = path;

                StringBuilder buf = new StringBuilder();

                //Remove parent directories, leaving just leaf directory
                m_dataDirName = Path.GetFileName(analysisDir);

                // Remove data directory, leaving name of batch directory, ie, sequence or chargen.
                string seqDir = Agilent.MassSpectrometry.DataAnalysis.BaseUtilities.StripPathToExtension(analysisDir, ".b");

                // Get leaf directory name, ie strip parents 
                m_batchDirName = Path.GetFileName(seqDir);

                // A zero or negative analysis number adds no suffix. For example, name "Run1.d"
                // with analysis number 2 becomes "Run1.d[2]".
                if (val > 0)
                {
                    buf.Length = 0;
                    buf.Append(GetBaseSourceName());
                    buf.AppendFormat("[{0}]", val.ToString(CultureInfo.CurrentUICulture));
                    // The public setter calls MarkAsChanged while a consistency pass is running.
                    // The suffix is not doubled only because the base pass resets the name from
                    // the path first each time.
                    SourceName = buf.ToString();

                    buf.Length = 0;
                    buf.Append(GetBaseSourceTitle());
                    buf.AppendFormat("[{0}]", val.ToString(CultureInfo.CurrentUICulture));
                    SourceTitle = buf.ToString();
                }
            }
        }
        #region IAcqDataSource Members

        /// <summary>
        /// Indicates the device that acquired and/or reduced the data.
        /// </summary>
        /// <value>An integer indicating the device type.</value>
        public int DeviceId
        {
            get
            {
                return m_deviceID;
            }
            set
            {
                lock (m_myLock)
                {
                    m_deviceID = value;
                    MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// Indicates the device number (port).
        /// </summary>
        /// <value>An integer specifying the device port number.</value>
        public int DeviceNumber
        {
            get
            {
                return m_deviceNumber;
            }
            set
            {
                lock (m_myLock)
                {
                    m_deviceNumber = value;
                    MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// Specifies the analysis number for the chromatogram; that is, 
        /// this is the subdirectory of the data directory that contains the acquired data. 
        /// Zero if the data has not been saved.
        /// </summary>
        /// <value>An integer specifying the analysis number.</value>
        public int AnalysisNumber
        {
            get
            {
                return m_analysisNumber;
            }
            set
            {
                lock (m_myLock)
                {
                    m_analysisNumber = value;
                    this.MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// Specifies the name of the batch directory containing the data. Null if the data has not been saved.
        /// </summary>
        /// <value>A string specifying the batch directory name.</value>
        public string BatchDirName
        {
            get
            {
                //Check state and make consistent if necessary.
                if (this.VHasChanged)
                    this.VMakeConsistent();
                return m_batchDirName;
            }
            set
            {
                lock (m_myLock)
                {
                    m_batchDirName = value;
                    this.MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// Specifies the name of the Xcalibur data directory containing the data. Null if the data has not been saved.
        /// </summary>
        /// <value>A string specifying the Xcalibur data directory name.</value>
        public string DataDirName
        {
            get
            {
                //Check state and make consistent if necessary.
                if (this.VHasChanged)
                    this.VMakeConsistent();
                return m_dataDirName;
            }
            set
            {
                lock (m_myLock)
                {
                    m_dataDirName = value;
                    this.MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// Specifies the type of device that acquired or reduced the data.
        /// </summary>
        /// <value>A DeviceType enum value.</value>
        public DeviceType DeviceType
        {
            get
            {
                return m_deviceType;
            }
            set
            {
                lock (m_myLock)
                {
                    m_deviceType = value;
                    this.MarkAsChanged();
                }
            }
        }
        /// <summary>
        /// Name of the device used to collect the data.
        /// </summary>
        /// <value>Device name.</value>
        public string DeviceName
        {
            get
            {
                return m_deviceName;
            }
            set
            {
                lock (m_myLock)
                {
                    m_deviceName = value;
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
        public new AcqDataSource Clone()
        {
            // The override of MakeClone always returns an AcqDataSource, so this cast does not
            // yield null.
            return MakeClone() as AcqDataSource;
        }

        /// <summary>
        /// Make a clone of this instance.
        /// </summary>
        /// <returns></returns>
        protected override DataSource MakeClone()
        {
            lock (m_myLock)
            {
                // This passes false, so the clone is a full writable copy.
                AcqDataSource retVal = new AcqDataSource(this, false); // Not a read only wrapper.
                return retVal;
            }
        }

        #endregion
    }
}
