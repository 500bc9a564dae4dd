/*
 * Report command for exporting tables. By default it writes the AcqQuantOpen contents as a CSV
 * file named report in the temporary folder, with a comma delimiter. SetToDefault re-applies the
 * destination, path and delimiter after the base reset. Validate uses the same path checks as the
 * plot export set, but takes the file name as the text after the directory and one separator. The
 * delimiter is checked last, and only when every earlier check passed.
 */
using System;
using System.IO;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetReportCommandTableExport : PSetReportCommandBase
    {
        // Public members
        public PSetReportCommandTableExport()
            : base()
        {
            // Each value is set together with its default, so the defaults match a new set.
            this.SelectedContents = ReportContents.AcqQuantOpen;
            (this[KeyReportContents] as EnumParameter<ReportContents>).DefaultValue = ReportContents.AcqQuantOpen;
            this.SelectedDestination = ReportDestination.CSVFile;
            (this[KeyReportDestination] as EnumParameter<ReportDestination>).DefaultValue = ReportDestination.CSVFile;
            this.DestinationPath = Path.Combine(Path.GetTempPath(), "report");
            (this[KeyDestinationPath] as StringParameter).DefaultValue = Path.Combine(Path.GetTempPath(), "report");
            this.Delimiter = ",";
            (this[KeyDelimiter] as StringParameter).DefaultValue = ",";
        }

        // Copy constructor
        public PSetReportCommandTableExport(PSetReportCommandTableExport source)
            : base(source)
        {
        }

        // Overrides Parameter.MakeClone();
        protected override IParameter MakeClone()
        {
            return new PSetReportCommandTableExport(this);
        }

        // Overrides ParameterSet.SetToDefault();
        public override void SetToDefault()
        {
            // The base reset is followed by the CSV destination, the temporary report path and the
            // comma delimiter.
            base.SetToDefault();
            this.SelectedDestination = ReportDestination.CSVFile;
            this.DestinationPath = Path.Combine(Path.GetTempPath(), "report");
            this.Delimiter = ",";
        }

        // Overrides Parameter.Validate();
        public override bool Validate()
        {
            lock (this)
            {
                StringParameter destination = this[KeyDestinationPath] as StringParameter;
                StringParameter delimiter = this[KeyDelimiter] as StringParameter;

                bool isValid = base.Validate();
                // Old invalid flags on destination and delimiter are cleared before the checks run
                // again.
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
                        // Root-only paths such as D:\ pass this folder check, since a root is
                        // validated as itself, and are rejected by the root comparison next.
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
                                // Example: D:\Out\Tables\report has directory D:\Out\Tables and
                                // root D:\ of length 3, so Out\Tables is searched for invalid path
                                // characters.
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
                                if (isValid == true)
                                {
                                    // Skips the directory and the one separator after it. Example:
                                    // D:\Out\report has directory D:\Out of length 6, so 7
                                    // characters are removed, leaving report.
                                    string filename = destination.Value.Remove(0, Path.GetDirectoryName(destination.Value).Length + 1); // now filename contains only the file name.on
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
                                    // A trailing separator, as in D:\Out\, leaves an empty file
                                    // name, which is rejected.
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
                }

                // Validate if delimiter is empty
                if (isValid == true && SelectedDestination == ReportDestination.CSVFile && Delimiter == String.Empty)
                {
                    // Runs only after every path check passed and only for a CSV destination. An
                    // empty delimiter is flagged on the delimiter parameter with its own message.
                    delimiter.IsValid = false;
                    delimiter.ValidationMessage = Resources.PSetReportCommandTableExport_ValidationMsg_2;
                    isValid = false;
                }

                base.IsValid = isValid;
                return isValid;
            }
        }

        /// <summary>
        /// Same folder check as in the other export sets. A root is validated as itself, a bare
        /// file name with no folder is rejected, and any other directory goes to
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
