using System;
using System.IO;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Automation information of a method, written to an info file for worklist runs.
    /// </summary>
    public class MethodInfo
    {
        #region Construction and destruction
        public MethodInfo()
        {
        }
        #endregion

        /// <summary>
        /// The info file's name within the folder passed to WriteMethodInfo.
        /// </summary>
        private const string m_infoFileName = "info.xml";

        /// <summary>
        /// Indicates whether the method supports being run from a worklist or must be run
        /// independently
        /// </summary>
        public bool SupportsWorkListAutomation
        {
            get
            {
                return m_supportsWorkListAutomation;
            }
            set
            {
                m_supportsWorkListAutomation = value;
            }
        }

        /// <summary>
        /// Returns whether the method requires an input Protein name
        /// </summary>
        public bool RequiresProteinColumn
        {
            get
            {
                return m_requiresProteinColumn;
            }
            set
            {
                m_requiresProteinColumn = value;
            }
        }

        /// <summary>
        /// Returns whether the method requires an input MFC value
        /// </summary>
        public bool RequiresMFCColumn
        {
            get
            {
                return m_requiresMFCColumn;
            }
            set
            {
                m_requiresMFCColumn = value;
            }
        }

        /// <summary>
        /// Returns the name of the registry entry for the method
        /// </summary>
        public string ProgramRegistryKey
        {
            get
            {
                return m_programRegistryKey;
            }
            set
            {
                m_programRegistryKey = value;
            }
        }

        /// <summary>
        /// Returns the relative path to the program executable
        /// </summary>
        public string ProgramPath
        {
            get
            {
                return m_programPath;
            }
            set
            {
                m_programPath = value;
            }
        }

        /// <summary>
        /// The parameters to be passed to the executable.
        /// </summary>
        public string ProgramParameters
        {
            get
            {
                return m_programParameters;
            }
            set
            {
                m_programParameters = value;
            }
        }

        private string m_programRegistryKey = string.Empty;
        private string m_programPath = string.Empty;
        private string m_programParameters = string.Empty;
        /// <summary>
        /// The value is written as is; its unit is not set here.
        /// </summary>
        private int m_timeOut;

        /// <summary>
        /// A TimeOut value specificying how long WL should wait for the application to return
        /// </summary>
        public int TimeOut
        {
            set
            {
                m_timeOut = value;
            }
            get
            {
                return m_timeOut;
            }
        }

        #region private attributes and accessors
        private bool m_supportsWorkListAutomation;
        private bool m_requiresProteinColumn;
        private bool m_requiresMFCColumn;
        #endregion

        public void WriteMethodInfo(string infoDirPath)
        {
            // The file is created, or overwritten if it already exists.
            string fileName = Path.Combine(infoDirPath, m_infoFileName);

            XmlTextWriter writer = null;
            Stream infoStream = null;
            try
            {
                // Create an XML document containing all the necessary information
                infoStream = BaseIOUtils.IBaseIOUtils.GetStream(fileName, FileMode.Create, FileAccess.Write);
                writer = new XmlTextWriter(infoStream, null);

                // Use indenting for readability
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.Indentation = 4;
                writer.IndentChar = ' ';

                writer.WriteStartElement("AutomationInfo");

                // Write if whether the method can be run from a worklist or not.
                writer.WriteStartElement("WorklistAutomation");
                // The flag is written as 1 or 0, not as true or false.
                if (m_supportsWorkListAutomation)
                {
                    writer.WriteValue(1);
                }
                else
                {
                    writer.WriteValue(0);
                }
                writer.WriteEndElement();

                // Write the version number of the file format.
                writer.WriteStartElement("Version");
                writer.WriteValue("2.0");
                writer.WriteEndElement();

                // write the input columns (if any)
                if (m_requiresMFCColumn || m_requiresProteinColumn)
                {
                    writer.WriteStartElement("ColumnInputs");

                    if (m_requiresMFCColumn)
                    {
                        writer.WriteStartElement("ColumnInput");
                        writer.WriteValue("MFC");
                        writer.WriteEndElement();
                    }
                    if (m_requiresProteinColumn)
                    {
                        writer.WriteStartElement("ColumnInput");
                        writer.WriteValue("Protein");
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                
                // Now write the information for the program executions.

                writer.WriteStartElement("ProgramExecutions");

                // This only supports one program execution for now;

                writer.WriteStartElement("ProgramExecution");

                writer.WriteStartElement("ProgramRegistryKey");
                // A null property value would make WriteValue throw. The fields start out as empty
                // strings, but the setters accept null.
                writer.WriteValue(this.ProgramRegistryKey);
                writer.WriteEndElement();

                writer.WriteStartElement("ProgramPath");
                writer.WriteValue(this.ProgramPath);
                writer.WriteEndElement();

                writer.WriteStartElement("ProgramParameters");
                writer.WriteValue(this.ProgramParameters);
                writer.WriteEndElement();

                writer.WriteStartElement("TimeOut");
                writer.WriteValue(this.TimeOut);
                writer.WriteEndElement();

                writer.WriteEndElement(); // end program execution

                // end tags
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            finally
            {
                // Closing the writer also closes infoStream. If the writer could not be created,
                // the stream is not closed here.
                if (writer != null)
                {
                    writer.Flush();
                    writer.Close();
                    writer.Dispose();
                }
            }
        }
    }
}
