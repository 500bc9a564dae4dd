/*
 * Finds Excel report templates in a folder and reads the report type stored in each one.
 * GetTemplateNameAndTypes lists the template files and gets each type in one of two ways: for a
 * .xltx it uses OpenOfficeTemplateType, which reads the custom document properties inside the
 * package, and for a .xlt it uses ExcelNativeMethods.GetStorageProperty. It returns a map from
 * file name without extension to type, and leaves out templates whose type comes back empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.IO.Packaging;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class ExcelUtilityClass
    {
        /// <summary>
        /// Trace switch for this class; OpenOfficeTemplateType writes its failure line only when
        /// the switch level includes errors.
        /// </summary>
        private static readonly TraceSwitch ts =
            new TraceSwitch("ExcelUtilityClass", "ExcelUtilityClass debug");

        /// <summary>
        /// Name of the custom document property that holds a template's report type; it is matched
        /// against the name attribute of each property element.
        /// </summary>
        internal const string ReportTypeProperty = "Agilent Report Type";

        /// <summary>
        /// With checkForAny true the loop stops after the first template that has a type, so the
        /// result holds at most one entry and callers use only its count.
        /// </summary>
        public static Dictionary<string, string> GetTemplateNameAndTypes(string templateFolderPath, bool checkForAny = false)
        {
            // The pattern also matches other extensions that begin with .xlt; those match neither
            // check below, keep an empty type and are not added.
            string[] fileNames = Directory.GetFiles(templateFolderPath, "*.xlt*");
            Dictionary<string, string> templateAndTypeDic = new Dictionary<string, string>(fileNames.Length);
            foreach (string fileFullPath in fileNames)
            {
                string templateFullPath = Path.Combine(templateFolderPath, fileFullPath);
                string extension = Path.GetExtension(templateFullPath);

                bool xltxTemplate = extension.Equals(".xltx", StringComparison.InvariantCultureIgnoreCase);
                bool xltTemplate = extension.Equals(".xlt", StringComparison.InvariantCultureIgnoreCase);
                string templateType = String.Empty;


                if (xltxTemplate)
                {
                    templateType = OpenOfficeTemplateType(templateFullPath);
                   
                }
                else if (xltTemplate)
                {
                    //For instance if you have a.xlt and a.xltx both in the folder then exclude a.xlt
                    string xltxTemplateFullPath = Path.Combine(templateFolderPath, Path.ChangeExtension(templateFullPath, ".xltx"));
                    if (!File.Exists(xltxTemplateFullPath))
                         templateType = ExcelNativeMethods.GetStorageProperty(templateFullPath);
                }

                // Names cannot collide here because a .xlt is skipped whenever a .xltx of the same
                // name exists.
                if (!String.IsNullOrEmpty(templateType))
                {
                    string templateName = Path.GetFileNameWithoutExtension(templateFullPath);
                    templateAndTypeDic.Add(templateName, templateType);

                    if (checkForAny == true) break;
                }
            }
            return templateAndTypeDic;
        }

        /// <summary>
        /// Returns the text of the ReportTypeProperty custom property, or an empty string when the
        /// property is absent or any step throws, for example when the package has no
        /// /docProps/custom.xml part.
        /// </summary>
        private static string OpenOfficeTemplateType(string templateFullPath)
        {
            string result = string.Empty;
            try
            {
                // The package is opened for reading only, so a read-only template can be read;
                // other failures are logged with an empty type.
                using (Package package = Package.Open(templateFullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    PackagePart packagePart = package.GetPart(
                        new Uri("/docProps/custom.xml", UriKind.Relative));
                    using (Stream stream = packagePart.GetStream(FileMode.Open))
                    {
                        XPathDocument doc = new XPathDocument(stream);
                        XPathNavigator navigator = doc.CreateNavigator();
                        navigator.MoveToFirstChild();
                        XmlNamespaceManager nsManager = new XmlNamespaceManager(navigator.NameTable);
                        // Binding x to the root element's own namespace lets the XPath match
                        // Properties and property in whatever namespace the part declares.
                        nsManager.AddNamespace("x", navigator.NamespaceURI);
                        XPathNavigator propNode = navigator.SelectSingleNode(
                            "/x:Properties/x:property[@name=\"" + ReportTypeProperty + "\"]", nsManager);
                        if (propNode != null)
                        {
                            // Value is the string value of the whole property element, which is
                            // the text of its descendants, including the typed value child that
                            // holds the text.
                            result = propNode.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(ts.TraceError, String.Format(
                    "OpenOfficeTemplateType: can't get custom properties for {0}: {1}",
                    templateFullPath, ex.Message));
            }
            return result;
        }
    }
}
