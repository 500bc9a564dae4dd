/*
 * Report command for export to an XML file, by default report.mzdata.xml in the temporary folder.
 * Whenever the destination path is looked up and equals the temporary folder plus report, which is
 * the default of the plot and table export sets, it is rewritten to that file name. Validate runs
 * the base checks and then requires a non-empty path whose folder passes
 * CoreUtilities.ValidatePath. Except for EMF or BMP destinations, the file name must also be free
 * of invalid characters. Reportable flags are recomputed on construction and on copy.
 */
using System;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetReportCommandExport : PSetReportCommandBase
    {
        int m_version = 000;

        // Public members
        public PSetReportCommandExport()
            : base()
        {
            // Both the selected values and their defaults are set to MSXmlFile and the .mzdata.xml
            // path, so the defaults match a new set.
            this.SelectedDestination = ReportDestination.MSXmlFile;
            (this[KeyReportDestination] as EnumParameter<ReportDestination>).DefaultValue = ReportDestination.MSXmlFile;
            this.DestinationPath = Path.Combine(Path.GetTempPath(), "report.mzdata.xml");
            (this[KeyDestinationPath] as StringParameter).DefaultValue = Path.Combine(Path.GetTempPath(), "report.mzdata.xml");
            UpdateReportableFlags();
        }

        // Overrides ParameterSet.GetParameter();
        protected override IParameter VGetParameter(string key)
        {
            // Each time the destination path is fetched, a value equal to the temporary folder
            // plus report is changed in place to the .mzdata.xml name; other values and other keys
            // pass through unchanged. Example: with temp folder C:\Temp\, the value C:\Temp\report
            // becomes C:\Temp\report.mzdata.xml.
            IParameter p = base.VGetParameter(key);
            if (key == PSetReportCommandBase.KeyDestinationPath)
            {
                StringParameter destPath = p as StringParameter;
                if (destPath != null && destPath.ValueString == Path.Combine(Path.GetTempPath(), "report"))
                {
                    destPath.Value = Path.Combine(Path.GetTempPath(), "report.mzdata.xml");
                }
            }
            return p;
        }

        // Copy constructor
        public PSetReportCommandExport(PSetReportCommandExport source)
            : base(source)
        {
            UpdateReportableFlags();
        }

        // Overrides Parameter.MakeClone();
        protected override IParameter MakeClone()
        {
            return new PSetReportCommandExport(this);
        }

        // Overrides ParameterSet.SetToDefault();
        public override void SetToDefault()
        {
            base.SetToDefault();
            // A reset selects the MSXmlFile destination used at construction.
            this.SelectedDestination = ReportDestination.MSXmlFile;
        }

        // Overrides Parameter.Validate();
        public override bool Validate()
        {
            lock (this)
            {
                StringParameter destination = this[KeyDestinationPath] as StringParameter;

                // Path checks run only when base validation passed. Each failure marks the
                // destination parameter invalid with the same message.
                bool isValid = base.Validate();
                if (isValid == true)
                {
                    if (String.IsNullOrEmpty(destination.Value) == true)
                    {
                        destination.IsValid = false;
                        destination.ValidationMessage = Resources.PSetReportCommandTableExport_ValidationMsg_1;
                        isValid = false; // logical error

                    }
                    else
                    {
                        EnumParameter<ReportDestination> destType = (EnumParameter<ReportDestination>)GetParameter(KeyReportDestination);
                        // EMF and BMP destinations only need a valid folder; every other
                        // destination also needs a file name without invalid characters.
                        if (destType.Value == ReportDestination.EMFFile ||
                            destType.Value == ReportDestination.BMPFile)
                        {
                            if (!IsDestinationFolderPathValid(destination.Value))
                            {
                                destination.IsValid = false;
                                destination.ValidationMessage = Resources.PSetReportCommandTableExport_ValidationMsg_1;
                                isValid = false;
                            }
                        }
                        else
                        {
                            // File Name Validation
                            if (!IsDestinationFolderPathValid(destination.Value))
                            {
                                destination.IsValid = false;
                                destination.ValidationMessage = Resources.PSetReportCommandTableExport_ValidationMsg_1;
                                isValid = false;
                            }
                            else
                            {
                                try
                                {
                                    // GetFileName keeps the part after the last separator, for
                                    // example report.mzdata.xml from C:\Temp\report.mzdata.xml.
                                    // Each invalid file name character is then searched for in
                                    // that part.
                                    string filename = System.IO.Path.GetFileName(destination.Value); // now filename contains only the file name.on
                                    char[] invalidFileChars = System.IO.Path.GetInvalidFileNameChars();
                                    foreach (char c in invalidFileChars)
                                    {
                                        if (filename.Contains(c.ToString()))
                                        {
                                            destination.IsValid = false;
                                            destination.ValidationMessage = Resources.PSetReportCommandTableExport_ValidationMsg_1;
                                            isValid = false;
                                            break;
                                        }
                                    }
                                }
                                catch
                                {
                                    destination.IsValid = false;
                                    destination.ValidationMessage = Resources.PSetReportCommandTableExport_ValidationMsg_1;
                                    isValid = false;
                                }
                            }
                        }
                    }
                }

                base.IsValid = isValid;
                return isValid;
            }
        }

        /// <summary>
        /// Checks only the folder part of path. GetDirectoryName returns null for a root such as
        /// C:\, and the root itself is then validated. It returns an empty string for a bare name
        /// such as report.xml, which is rejected. Otherwise the directory, for example C:\Temp for
        /// C:\Temp\a.xml, goes to CoreUtilities.ValidatePath. Any exception gives false, and the
        /// normalised path that comes back is not used.
        /// </summary>
        private bool IsDestinationFolderPathValid(string path)
        {
            string absolutePath;
            string backupAbsolutePath = String.Empty;
            try
            {
                // get display path
                string directory = System.IO.Path.GetDirectoryName(path);
                if (directory == null)
                {
                    // it is root path
                    backupAbsolutePath = path;
                }
                else
                {
                    if (directory == String.Empty)
                    {
                        // invalid path
                        return false;
                    }
                    else
                    {
                        backupAbsolutePath = directory;
                    }
                }

                // normalize it and check if it is valid.
                if (CoreUtilities.ValidatePath(backupAbsolutePath, out absolutePath) == false)
                {
                    // invalid path.
                    return false;
                }
            }
            catch
            {
                // Something wrong with the path so give up
                return false;
            }

            //OK - we have valid path
            return true;
        }

        protected override void UpdateReportableFlags()
        {
            // Destination type, column, overwrite, delimiter and spectral peak settings are never
            // reported.
            this[KeyReportDestination].IsReportable = false;
            this[KeyOnlyVisibleColumns].IsReportable = false;
            this[KeyOverwriteExistingData].IsReportable = false;
            this[KeyDelimiter].IsReportable = false;
            this[KeySpectralPeakLimit].IsReportable = false;
            this[KeyEnableSpectralPeakLimit].IsReportable = false;

            // Only one way of naming the output is reported: the default-filename flag when it is
            // on, otherwise the explicit destination path.
            if (UseDefaultFilename == true)
            {
                this[KeyUseDefaultFilename].IsReportable = true;
                this[KeyDestinationPath].IsReportable = false;
            }
            else
            {
                this[KeyUseDefaultFilename].IsReportable = false;
                this[KeyDestinationPath].IsReportable = true;
            }

            // The included results are reported in either case.
            this[KeyResultsToInclude].IsReportable = true;

        }
    }
}
