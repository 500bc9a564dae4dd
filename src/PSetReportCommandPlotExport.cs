/*
 * Report command for exporting plots, by default as a BMP file named report in the temporary
 * folder. Validate clears the destination and delimiter flags and runs the base checks. It then
 * requires a non-empty destination whose folder passes CoreUtilities.ValidatePath and which is not
 * just a drive root. The directory part must have no invalid path characters, and the file name
 * must be non-empty with no invalid file name characters. A CSV destination also needs a non-empty
 * delimiter.
 */
using System;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetReportCommandPlotExport : PSetReportCommandBase
    {
        // Public members
        public PSetReportCommandPlotExport()
            : base()
        {
            // Each value is set together with its default, so the defaults match a new set.
            this.SelectedContents = ReportContents.Plots;
            (this[KeyReportContents] as EnumParameter<ReportContents>).DefaultValue = ReportContents.Plots;
            this.SelectedDestination = ReportDestination.BMPFile;
            (this[KeyReportDestination] as EnumParameter<ReportDestination>).DefaultValue = ReportDestination.BMPFile;
            this.DestinationPath = Path.Combine(Path.GetTempPath(), "report");
            (this[KeyDestinationPath] as StringParameter).DefaultValue = Path.Combine(Path.GetTempPath(), "report");
        }

        // Copy constructor
        public PSetReportCommandPlotExport(PSetReportCommandPlotExport source)
            : base(source)
        {
        }

        // Overrides Parameter.MakeClone();
        protected override IParameter MakeClone()
        {
            return new PSetReportCommandPlotExport(this);
        }

        // Overrides ParameterSet.SetToDefault();
        public override void SetToDefault()
        {
            base.SetToDefault();
            // After the base reset, BMPFile is selected again.
            this.SelectedDestination = ReportDestination.BMPFile;
        }

        // Overrides Parameter.Validate();
        public override bool Validate()
        {
            lock (this)
            {
                StringParameter destination = this[KeyDestinationPath] as StringParameter;
                StringParameter delimiter = this[KeyDelimiter] as StringParameter;

                bool isValid = base.Validate();
                // Flags left invalid by an earlier run are cleared first, so a corrected value no
                // longer shows as invalid.
                destination.IsValid = true;
                delimiter.IsValid = true;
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
                        // A root-only path such as C:\ passes this folder check, because a root is
                        // validated as itself, so the root comparison that follows rejects it.
                        if (!IsDestinationFolderPathValid(destination.Value))
                        {
                            destination.IsValid = false;
                            destination.ValidationMessage = Resources.PSetReportCommandTableExport_ValidationMsg_1;
                            isValid = false;
                        }
                        else if (Path.GetPathRoot(destination.Value).Equals(destination.Value))
                        {
                            // it means we need a file name at the endof destination path
                            destination.IsValid = false;
                            destination.ValidationMessage = Resources.PSetReportCommandTableExport_ValidationMsg_1;
                            isValid = false;
                        }
                        else
                        {
                            try
                            {
                                // Only the directory below the root is searched for invalid path
                                // characters. Example: C:\Temp\Plots\a.bmp has directory
                                // C:\Temp\Plots and root C:\ of length 3, leaving Temp\Plots.
                                string directoryPath = Path.GetDirectoryName(destination.Value).Remove(0, Path.GetPathRoot(destination.Value).Length);
                                char[] invalidPathChars = Path.GetInvalidPathChars();
                                foreach (char c in invalidPathChars)
                                {
                                    if (directoryPath.Contains(c.ToString()))
                                    {
                                        destination.IsValid = false;
                                        destination.ValidationMessage = Resources.PSetReportCommandTableExport_ValidationMsg_1;
                                        isValid = false;
                                        break;
                                    }
                                }
                                // The file name is checked only after the directory passed.
                                if (isValid == true)
                                {
                                    string filename = Path.GetFileName(destination.Value); // now filename contains only the file name.on
                                    char[] invalidFileChars = Path.GetInvalidFileNameChars();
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
                                    // A path that ends in a separator, such as C:\Temp\, has an
                                    // empty file name and fails here.
                                    if (filename == String.Empty)
                                    {
                                        // there is no file name 
                                        destination.IsValid = false;
                                        destination.ValidationMessage = Resources.PSetReportCommandTableExport_ValidationMsg_1;
                                        isValid = false;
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

                    // Validate if delimiter is empty
                    if (SelectedDestination == ReportDestination.CSVFile && Delimiter == String.Empty)
                    {
                        // The delimiter rule applies only to a CSV destination, and only inside
                        // the branch where base validation passed.
                        delimiter.IsValid = false;
                        delimiter.ValidationMessage = Resources.PSetReportCommandTableExport_ValidationMsg_2;
                        isValid = false;
                    }
                }
                base.IsValid = isValid;
                return isValid;
            }
        }

        /// <summary>
        /// Same folder check as in the XML export set. A root is validated as itself, a bare file
        /// name with no folder is rejected, and any other directory goes to
        /// CoreUtilities.ValidatePath; exceptions give false.
        /// </summary>
        private bool IsDestinationFolderPathValid(string path)
        {
            string absolutePath;
            string backupAbsolutePath = String.Empty;
            try
            {
                // get display path
                string directory = Path.GetDirectoryName(path);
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
    }
}
