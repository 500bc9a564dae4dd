using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// This class gets the list of masses contained in the MassList.xml file.
    /// </summary>
    public class MassListReader : IMassListReader
    {
        #region Fields
        private Dictionary<string, double[]> m_MassLists;
        private string[] m_MassListNames;
        private bool m_FileOpened;
        private const double m_CurFileVersion = 1.0;
        private const string Config = "Configuration";
        private const string IonSrc = "IonSource";
        private const string polarity = "IonPolarity";
        private const string mass = "mass";
        private const string MassList = "MassList";
        private string m_defmasslistfile = string.Empty;
        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public MassListReader()
        {
            m_MassLists = new Dictionary<string, double[]>();
            m_defmasslistfile = string.Empty;
        }

        /// <summary>
        /// This function opens the Massist file whose full path is passed as the string parameter and returns 
        /// true if the file is found and is valid. It returns false if the file is not found.
        /// </summary>
        /// <param name="fileFullPath">Full path of the Mass List.</param>
        /// <returns>True/False</returns>
        public bool OpenMassListFile(string fileFullPath)
        {
            bool succeeded = false;
            string fileToOpen = string.Empty;

            if (fileFullPath == null)
            {
                throw new ArgumentNullException("Mass list file name is null");
            }
            if (fileFullPath.Equals(string.Empty))
            {
                fileToOpen = GetDefaultMasslistFile();
            }
            else
            {
                fileToOpen = fileFullPath;
            }

            try
            {
                // A missing file is not an error: the method returns false and keeps whatever
                // lists and opened state the reader had before.
                if (File.Exists(fileToOpen))
                {
                    //open the file
                    XmlReader xmlReader = null;
                    xmlReader = XmlReader.Create(fileToOpen, GetXmlReaderSettings());
                    XPathDocument doc = new XPathDocument(xmlReader);
                    XPathNavigator nav = doc.CreateNavigator();
                    //first check the file version, if it's not of the right version, throw an error
                    //otherwise, do what's left
                    XPathNavigator versionNode = nav.SelectSingleNode("//Version");
                    // A file without a Version element is accepted; only a present version
                    // different from 1.0 is rejected.
                    if (versionNode != null)
                    {
                        double fileVersion = versionNode.ValueAsDouble;
                        if (m_CurFileVersion != fileVersion)
                            throw new InvalidDataException("Given fileVersion is " +
                                fileVersion.ToString() + ". Expected fileVersion is " +
                                m_CurFileVersion.ToString());
                    }
                    // Each Configuration element becomes one mass list, keyed by its IonSource and
                    // IonPolarity attributes joined with spaces removed, so "ESI" and "Positive"
                    // give "ESIPositive".
                    XPathNodeIterator masslistnodes = nav.Select("//" + Config);
                    // Clearing first means a second open replaces the earlier lists instead of
                    // merging; a file that throws partway leaves only the lists read so far.
                    m_MassLists.Clear();
                    List<double> masses = new List<double>();
                    while (masslistnodes.MoveNext())
                    {
                        // The same list is reused across configurations; ToArray below copies its
                        // contents, so clearing it does not touch arrays already stored.
                        masses.Clear();
                        //get the source and polarity
                        string source = masslistnodes.Current.GetAttribute(IonSrc, String.Empty);
                        string pol = masslistnodes.Current.GetAttribute(polarity, String.Empty);
                        String key = source + pol;
                        key = key.Replace(" ", string.Empty);
                        // SelectSingleNode returns null when a Configuration has no MassList
                        // child, which makes the next line throw.
                        XPathNavigator mlnav = masslistnodes.Current.SelectSingleNode(MassList);
                        XPathNodeIterator masses_iter = mlnav.SelectChildren(mass, String.Empty);
                        while (masses_iter.MoveNext())
                        {
                            double mz = masses_iter.Current.ValueAsDouble;
                            masses.Add(mz); 
                        }
                        double[] massarr = masses.ToArray();
                        // Add throws on a duplicate key, so two configurations with the same
                        // source and polarity (after space removal) fail the whole open.
                        m_MassLists.Add(key, massarr);
                    }
                    // The file counts as opened even when it held no configurations; names then
                    // come back as an empty array and the method returns false.
                    m_FileOpened = true;

                    m_MassListNames = new string[m_MassLists.Keys.Count];
                    if (m_MassLists.Keys.Count > 0)
                    {
                        m_MassLists.Keys.CopyTo(m_MassListNames, 0);
                        succeeded = true;
                    }
                }

            }
            catch (Exception )
            {
                succeeded = false;
                // The exception is rethrown, so callers see either true, false for a missing or
                // empty file, or an exception for invalid content.
                throw;
            }
            return succeeded;
        }

        /// <summary>
        /// This function returns the list of the names of masslists present in masslist file.
        /// This function should be called after a call to OpenMassListFile.
        /// </summary>
        /// <returns>string array containing Masslist names.</returns>
        public string[] GetMassListNames()
        {
            if (!m_FileOpened)
            {
                throw new InvalidOperationException("Need to call OpenMassListFile before getting names");
            }
            return m_MassListNames;
        }

        /// <summary>
        /// This function gets the masses for a given masslist name.
        /// </summary>
        /// <param name="masslistname">The name of the Mass List.</param>
        /// <returns>double[]-The Masses in the mass list that was passed as the parameter</returns>
        public double[] GetMasses(string masslistname)
        {
            if (!m_FileOpened)
            {
                throw new InvalidOperationException("Need to call OpenMassListFile before getting Masses");
            }
            if (!m_MassLists.ContainsKey(masslistname))
            {
                throw new Exception("Invalid masslist name specified");
            }
            return m_MassLists[masslistname];
        }

        /// <summary>
        /// Gets or sets the default mass list file to use if OpenMassListFile is called
        /// with an empty string.
        /// </summary>
        public string DefaultMasslistFile
        {
            get { return GetDefaultMasslistFile(); }
            set { m_defmasslistfile = value; }
        }

        #endregion // public methods

        #region helpers

        /// <summary>
        /// Returns XmlReaderSettings with schema validation
        /// </summary>
        /// <returns></returns>
        private XmlReaderSettings GetXmlReaderSettings()
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // Fragment conformance lets the reader accept input without a single document root,
            // while schema validation still applies.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            string xmlSchemaFile = CoreUtilities.CurrentExecutablePath + System.IO.Path.DirectorySeparatorChar.ToString() + "qtof_calibration_mass_list.xsd";
            settings.Schemas.Add(null, xmlSchemaFile);
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(MassListXMLValidationHandler);
            return settings;
        }

        private void MassListXMLValidationHandler(object sender, ValidationEventArgs args)
        {
            XmlReader reader = sender as XmlReader;
            // Throwing from the handler turns every schema warning or error into a failure of the
            // read that triggered it.
            throw new InvalidOperationException("MassList file is not valid. \nError message is " + args.Message);
        }
        /// <summary>
        /// Gets the default masslist file path
        /// </summary>
        /// <returns></returns>
        private string GetDefaultMasslistFile()
        {
            string fileToOpen;
            if (m_defmasslistfile.Equals(string.Empty))
            {
                // The home-path location is preferred; the copy next to the executable is used
                // only when it is missing.
                fileToOpen = CoreUtilities.GetCustomerHomePath() + System.IO.Path.DirectorySeparatorChar.ToString() + 
                    "Tune\\QTOF\\MassLists" + 
                    System.IO.Path.DirectorySeparatorChar.ToString() + "qtof_default_calibration_mass_list.xml";
                if (!File.Exists(fileToOpen))
                {
                    // This fallback concatenates directly with no separator, so it relies on
                    // CurrentExecutablePath ending in one.
                    fileToOpen = CoreUtilities.CurrentExecutablePath + "qtof_default_calibration_mass_list.xml";
                }
            }
            else
            {
                fileToOpen = m_defmasslistfile;
            }
            return fileToOpen;
        }
        #endregion
    }
}
