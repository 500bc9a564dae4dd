namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;
    using System.Data;
    using System.IO;
    using System.Xml;
    using System.Globalization;

    /// <summary>
    /// Abstract base class that Encapsulates the concept of a method with parameters.
    /// </summary>
    public abstract class DAMethod : DAMethodBase, IDAMethod, ICloneable
    {
        private readonly string KeyMethodName = "MethodName";
        private readonly string KeyExactCopyOfOriginal = "ExactCopyOfOriginal";
        private readonly string KeyOriginalMethodLocation = "OriginalMethodLocation";
        private readonly string KeyFactoryInstalledMethod = "factoryInstalledMethod";
        private readonly string KeyVersionNumber = "VersionNumber";
        
        private StringParameter m_originalMethodLocation;
        private BoolParameter m_exactCopyOfOriginal;
        private StringParameter m_methodName;
        private BoolParameter m_factoryInstalledMethod;
        private DoubleParameter m_versionNumber;        
        private string m_methodDirectoryPath;
        private bool m_useLocalPaths = true;

        /// <summary>
        /// Method to read a derived DAMethod object. This will be called by the base class.
        /// </summary>
        /// <param name="methodDirPath">Direcotry path where the method is stored</param>
        public abstract void ReadSubClassMethod(string methodDirPath);

        /// <summary>
        /// Method to write a derived DAMethod object. This will be called by the
        /// base class.
        /// </summary>
        /// <param name="methodDirPath">Direcotry path where the method will be stored</param>
        public abstract void WriteSubClassMethod(string methodDirPath);

        /// <summary>
        /// Creates a DAMethod of a derived class that reference this base class.
        /// </summary>
        /// <returns>Derived DAMethod</returns>
        /// <remarks>The semantics of this are to create a new object not to clone or copy information 
        /// from this one</remarks>
        public abstract DAMethod CreateSubClassMethod();

        /// <summary>
        /// Is this method persisted or does this method exist in-memory only.
        /// </summary>
        public abstract bool Persisted { get;}

        /// <summary>
        /// Create an exact copy a method
        /// </summary>
        /// <returns>Copy of the method</returns>
        public abstract object Clone();

        /// <summary>
        /// Initializes a new instance of the DAMethod class.
        /// <para>Initializes the original method location to be InMemoryMethod, and the ExactCopyFlag to be true initially.
        /// The FactoryInstalled flag is initially set to false.
        /// </para>
        /// </summary>
        public DAMethod()
        {
            InitializeDAMethod();
            m_useLocalPaths = true;
        }

        /// <summary>
        /// Initializes a new instance of the DAMethod class.
        /// <para>Initializes the original method location to be InMemoryMethod, and the ExactCopyFlag to be true initially.
        /// The FactoryInstalled flag is initially set to false.
        /// </para>
        /// </summary>
        public DAMethod(bool useLocalPaths)
        {
            InitializeDAMethod();
            m_useLocalPaths = useLocalPaths;

        }

        /// <summary>
        /// Defaults: exact copy true, location "InMemoryMethod", name "ProgramDefaults.m", not
        /// factory installed. The directory path starts as the method name so WriteMethod never
        /// compares against null.
        /// </summary>
        private void InitializeDAMethod()
        {
            m_exactCopyOfOriginal = new BoolParameter();
            m_exactCopyOfOriginal.UsageKey  = this.KeyExactCopyOfOriginal;
            m_exactCopyOfOriginal.Value     = true;

            m_originalMethodLocation            = new StringParameter();
            m_originalMethodLocation.UsageKey   = KeyOriginalMethodLocation;
            m_originalMethodLocation.DefaultValue = "InMemoryMethod";
            m_originalMethodLocation.Value        = m_originalMethodLocation.DefaultValue;

            m_methodName                = new StringParameter();
            m_methodName.UsageKey       = KeyMethodName;
            m_methodName.DefaultValue   = "ProgramDefaults.m";
            m_methodName.Value          = m_methodName.DefaultValue;

            m_factoryInstalledMethod = new BoolParameter(false);
            m_factoryInstalledMethod.UsageKey = KeyFactoryInstalledMethod;

            m_versionNumber = new DoubleParameter();
            m_versionNumber.UsageKey = KeyVersionNumber;

            //Make sure we always give out a path
            m_methodDirectoryPath = m_methodName.Value;
        }

        /// <summary>
        /// Initializes a new instance of the DAMethod class.
        /// </summary>
        /// <param name="sourceMethod">The original source method to copy.</param>
        public DAMethod(DAMethod sourceMethod) : base(sourceMethod)
        {
            // Parameters are cloned so the copy can change them without affecting the source; the
            // hash and path strings are shared.
            m_exactCopyOfOriginal   = sourceMethod.m_exactCopyOfOriginal.Clone() as BoolParameter;
            m_originalMethodLocation= sourceMethod.m_originalMethodLocation.Clone() as StringParameter;
            m_methodName            = sourceMethod.m_methodName.Clone() as StringParameter;
            m_factoryInstalledMethod = sourceMethod.m_factoryInstalledMethod.Clone() as BoolParameter;
            m_methodDirectoryPath   = sourceMethod.m_methodDirectoryPath;
            m_versionNumber         = sourceMethod.m_versionNumber.Clone() as DoubleParameter;
            m_useLocalPaths         = sourceMethod.m_useLocalPaths;
            FileHash = sourceMethod.FileHash;
        }

        /// <summary>
        /// Property to get or set the version number of the methods.
        /// </summary>
        public double VersionNumber
        {
            get
            {
                return m_versionNumber.Value;
            }
            set
            {
                m_versionNumber.Value = value;
            }
        }

        public string FileHash { get; set; }

        /// <summary>
        /// Compares the content of this object to another DAMethod object. Derived DAMethod objects
        /// must implement this method to compare all its settings.  
        /// </summary>
        /// <param name="toCompare">DAMethod object to compare to.</param>
        /// <returns>
        /// true if comparison methods and settings are the same.
        /// </returns>
        public bool ContentEquals(IDAMethod toCompare)
        {
            DAMethod method = toCompare as DAMethod;
            if (method == null)
            {
                return false;
            }

            // Compares only the base class content; Equals adds the name, flags, location and
            // version on top of this.
            return base.Equals(method);
        }

        #region IDAMethod Interface Implementation

        /// <summary>
        /// Gets a value indicating this method is a factory installed method. Factory installed mehtods are methods that are
        /// installed with the system and cannot be modified for security reasons. These methods should be opened as SaveAs when
        /// the user want to change them. The property will be false during development and when a method is saved to a different location.
        /// </summary>
        /// <value>
        /// true if this method is factory installed.
        /// </value>
        public bool IsFactoryInstalledMethod
        {
            get
            {
                return m_factoryInstalledMethod.Value;
            }
        }

        /// <summary>
        /// Reads the method from the specified location.
        /// </summary>
        /// <param name="methodDirPath">Path where the method is stored.</param>
        /// <exception cref="MSDAApplicationException">Thrown when file at <paramref name="methodDirPath"/> is not a valid method</exception>
        /// <exception cref="IOException">Method not found at <paramref name="methodDirPath"/></exception>
        /// <exception cref="DataException">Failed to read method from <paramref name="methodDirPath"/>.</exception>
        public void ReadMethod(string methodDirPath)
        {
            ReadSubClassMethod(methodDirPath);
            m_methodDirectoryPath = methodDirPath;
        }

        /// <summary>   
        /// Writes the method to the specified location.
        /// </summary>                     
        /// <param name="methodDirPath">Path to write the method.</param>
        /// <exception cref="MSDAApplicationException">Thrown when writing to a factory installed method location</exception>
        /// <exception cref="DataException">Failed to write method.</exception>
        public void WriteMethod(string methodDirPath)
        {
            // A write to a different directory, ignoring case in the UI culture, is treated as
            // save as.
            bool saveAs = methodDirPath.ToLower(CultureInfo.CurrentUICulture) != m_methodDirectoryPath.ToLower(CultureInfo.CurrentUICulture);
            RaiseErrorIfFactoryInstalledMethodIsBeingOverwritten(methodDirPath, saveAs);
            bool currentMethodType = m_factoryInstalledMethod.Value;
            if (saveAs)
            {
                // A save as copy is never factory installed; the flag is cleared before writing so
                // the new file records false.
                m_factoryInstalledMethod.Value = false;
            }
            try
            {
                WriteSubClassMethod(methodDirPath);
                m_methodDirectoryPath = methodDirPath;
            }
#pragma warning disable 168
            catch (Exception ex)
            {
                // On failure the flag is put back so the in-memory method still reflects where it
                // came from.
                m_factoryInstalledMethod.Value = currentMethodType;
                throw;
            }
#pragma warning restore 168
        }

        /// <summary>
        /// To prevent modifications to a file which was installed along with system.
        /// </summary>
        /// <param name="methodDirPath">The file path where method would be saved</param>
        /// <param name="saveAs">flag indicating whether SaveAs is called</param>
        private void RaiseErrorIfFactoryInstalledMethodIsBeingOverwritten(string methodDirPath, bool saveAs)
        {
            // Blocks overwriting a factory method in place, and save as onto a location that
            // already holds a factory method.
            bool blocked = false;
            if (m_factoryInstalledMethod.Value && (!saveAs))
            {
                blocked = true;
            }

            if (!blocked)
            {
                if (saveAs)
                {
                    DAMethod method = CreateSubClassMethod();
                    try
                    {
                        // The target is read to learn whether it is factory installed; any read
                        // failure, including a missing target, is treated as not factory
                        // installed.
                        method.ReadMethod(methodDirPath);
                        if (method.IsFactoryInstalledMethod)
                        {
                            blocked = true;
                        }
                    }
#pragma warning disable 168
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.Write("DAMethod:WriteMethod Ignoring -" + ex.ToString());
                        blocked = false;
                    }
#pragma warning restore 168
                }
            }
            if (blocked)
            {
                throw new MSDAApplicationException(
                                new UserMessage(UserMessageLocation.NotSet,
                                                string.Empty,
                                                ProgramModule.CoreTypes,
                                                CoreTypesMessages.FactoryInstalledMethodIsReadOnly,
                                                methodDirPath));
            }
        }


        /// <summary>   
        /// Returns the path where this method was loaded from.
        /// </summary>                                      
        public string MethodDirectoryPath
        {
            get
            {
                return m_methodDirectoryPath;
            }
        }

        /// <summary>
        /// Gets or sets the string indicating the original location that was used save this method.
        /// </summary>                                      
        public virtual string OriginalMethodLocation
        {
            get
            {
                return m_originalMethodLocation.Value;
            }

            set
            {
                m_originalMethodLocation.Value = value;                
            }
        }

        /// <summary>
        /// Returns true if the DAMethod was a value copy of the performed method.
        /// </summary>
        public virtual bool ExactCopyOfOriginal
        {
            get
            {
                return m_exactCopyOfOriginal.Value;
            }

            set 
            {
                m_exactCopyOfOriginal.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the method file name.
        /// </summary>                                              
        public virtual string MethodName
        {
            get
            {
                return m_methodName.Value;
            }

            set
            {
                m_methodName.Value = value;
            }
        }

        /// <summary>
        /// Sets the absolute path to the instance DAMethod.
        /// </summary>
        /// <param name="newPath">absolute file path</param> 
        protected void SetMethodDirectoryPath(string newPath)
        {
            m_methodDirectoryPath = newPath;
        }
        #endregion

        /// <summary>
        /// Read utility to read xml method information from a file.
        /// </summary>
        /// <param name="xmlFilePath">method xml file path</param>
        /// <param name="readDAMethodInfo">If ture then read the DAMethodInfo element, false otherwise</param>        
        /// <param name="groupName">group to read</param>
        protected virtual void ReadFromXmlFile(String xmlFilePath, bool readDAMethodInfo, string groupName)
        {
            // Local paths open the file directly; otherwise the stream comes from IBaseIOUtils
            // with FileHash.
            Stream fileStream = null;
            XmlReader methodXmlReader = null;
            try
            {
                if (m_useLocalPaths)
                {
                    fileStream = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read);
                }
                else
                {
                    fileStream = BaseIOUtils.IBaseIOUtils.GetStream(xmlFilePath, FileMode.Open, FileAccess.Read, null, FileHash);
                }
                methodXmlReader = CoreUtilities.XmlStreamReader(fileStream, System.Xml.ConformanceLevel.Fragment);

                /*
                 * The full file is read using a single XMLReader. Each parameter is read using a subtree,
                 * rather than sending the original XmlReader, and the reader is then advanced past the
                 * consumed element.
                 */                
                methodXmlReader.MoveToContent();
                // The header is expected first, right after the root element, in the order
                // WriteDAMethodInfo writes it.
                if (readDAMethodInfo)
                {
                    methodXmlReader.Read();
                    ReadDAMethodInfo(methodXmlReader);
                }
                if (!string.IsNullOrEmpty(groupName))
                {
                    ReadSubGroupXml(groupName, methodXmlReader);
                }
            }
            finally
            {
                if (methodXmlReader != null)
                {
                    methodXmlReader.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Reads each header parameter through its own subtree and then moves the reader on. Files
        /// without a version parameter get version 0.0, so older files still load.
        /// </summary>
        private void ReadDAMethodInfo(XmlReader reader)
        {
            m_methodName.ReadXml(reader.ReadSubtree());
            reader.Read();            
            m_originalMethodLocation.ReadXml(reader.ReadSubtree());
            reader.Read();            
            m_exactCopyOfOriginal.ReadXml(reader.ReadSubtree());
            reader.Read();
            m_factoryInstalledMethod.ReadXml(reader.ReadSubtree());
            reader.Read();
            // The version element is optional; its absence is detected by the element name at this
            // position.
            if (reader.Name == "Parameter")
            {
                m_versionNumber.ReadXml(reader.ReadSubtree());
                reader.Read();
            }
            else
            {
                VersionNumber = 0.0;
            }
        }

        /// <summary>
        /// Write utility to write xml construct of the method to a file.
        /// </summary>
        /// <remarks>
        /// Note that when finished, the argument XmlTextWriter is closed.
        /// </remarks>
        /// <param name="xmlFilePath">method xml file path</param>
        /// <param name="writeDAMethodInfo">If ture then write the DAMethodInfo element, false otherwise</param>        
        /// <param name="groupName">group to write</param>
        protected virtual void WriteToXmlFile(String xmlFilePath, bool writeDAMethodInfo, string groupName)
        {
            XmlTextWriter methodXmlWriter = null;
            Stream fileStream = null;
            try
            {
                if (m_useLocalPaths)
                {
                    // Writes with no encoding argument, so XmlTextWriter uses its default; the
                    // file is created or overwritten.
                    methodXmlWriter = new XmlTextWriter(xmlFilePath, null);
                }
                else
                {
                    fileStream = BaseIOUtils.IBaseIOUtils.GetStream(xmlFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    methodXmlWriter = new XmlTextWriter(fileStream, null);
                }

                methodXmlWriter.Formatting = System.Xml.Formatting.Indented;
                methodXmlWriter.Indentation = 4;
                methodXmlWriter.IndentChar = ' ';
                if (writeDAMethodInfo)
                {
                    // The Method root element wraps the header and group only when the header is
                    // written; group-only files have no such root and are read as an XML fragment.
                    methodXmlWriter.WriteStartElement("Method");
                    WriteDAMethodInfo(methodXmlWriter);
                }
                WriteSubGroupXml(groupName, methodXmlWriter);
                if (writeDAMethodInfo)
                {                    
                    methodXmlWriter.WriteEndElement();
                }
            }
            finally
            {
                if (methodXmlWriter != null)
                {
                    // Flushed before closing so buffered XML reaches the file even when an
                    // exception left it incomplete.
                    methodXmlWriter.Flush();
                    methodXmlWriter.Close();
                    ((IDisposable)methodXmlWriter).Dispose();
                }
            }
        }

        /// <summary>
        /// The write order must match ReadDAMethodInfo, which reads by position.
        /// </summary>
        private void WriteDAMethodInfo(XmlWriter fileWriter)
        {
            m_methodName.WriteXml(fileWriter);
            m_originalMethodLocation.WriteXml(fileWriter);
            m_exactCopyOfOriginal.WriteXml(fileWriter);
            m_factoryInstalledMethod.WriteXml(fileWriter);
            m_versionNumber.WriteXml(fileWriter);
        }

        /// <summary>
        /// Reads xml contents of a method from XmlReader
        /// </summary> 
        /// <remarks>
        /// Note that when done, the argument <c>xmlReader</c> has been
        /// read to the content's EndElement (i.e. does not include the
        /// start element for the method)
        /// </remarks>
        /// <param name="xmlReader">xml reader passed in by the caller.</param>
        /// <param name="readDAMethodInfo">If ture then read the DAMethodInfo element, false otherwise</param>
        /// <param name="groupName">group to read</param>
        protected virtual void ReadXml(XmlReader xmlReader, bool readDAMethodInfo, string groupName)
        {
            if (readDAMethodInfo)
            {
                // The header is read as WriteXml writes it: name, location, exact copy flag,
                // factory flag and version.
                ReadDAMethodInfo(xmlReader);
            }
            ReadSubGroupXml(groupName, xmlReader);
        }

        /// <summary>
        /// Writes xml contents of Method to XmlWriter
        /// </summary>    
        /// <param name="writer">XmlWriter used to write method xml contents</param>
        /// <param name="writeDAMethodInfo">If ture then write the DAMethodInfo element, false otherwise</param>
        /// <param name="groupName">group to write</param>
        public void WriteXml(XmlWriter writer, bool writeDAMethodInfo, string groupName)
        {
            if (writeDAMethodInfo)
            {
                WriteDAMethodInfo(writer);
            }
            WriteSubGroupXml(groupName, writer);
        }

        /// <summary>
        /// Compares content of the method to the argument <c>obj</c>,
        /// including the method name, exact copy flag, original method
        /// location and version number.
        /// </summary>
        /// <param name="obj">
        /// The object to compare to.
        /// </param>
        /// <returns>
        /// true if the passed in object is the same as the current instance;
        /// otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            DAMethod toCompare = obj as DAMethod;
            if (toCompare == null)
            {
                return false;
            }
            if (!ContentEquals(toCompare))
            {
                return false;
            }
            // The factory installed flag is not compared, so a factory method and its save as copy
            // can be equal.
            if (!toCompare.m_methodName.Equals(m_methodName))
            {
                return false;
            }
            if (!toCompare.m_exactCopyOfOriginal.Equals(m_exactCopyOfOriginal))
            {
                return false;
            }
            if (!toCompare.m_originalMethodLocation.Equals(m_originalMethodLocation))
            {
                return false;
            }
            if (!toCompare.m_versionNumber.Equals(m_versionNumber))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Uses the base hash, so objects that Equals calls equal may still differ in hash
            // code.
            return base.GetHashCode();
        }
    }
}
