/*
 * Report command preset for tune results. It opens in the preview window with the default printer
 * path, no default filename and TuneResults contents. Validation always succeeds and records that
 * on the set.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetReportCommandTune : PSetReportCommandBase
    {
        // Public members
        public PSetReportCommandTune()
            : base()
        {
            this.SelectedDestination = ReportDestination.WindowPreview;
            this.DestinationPath = Resources.DefaultPrinter;
            this.UseDefaultFilename = false;
            this.SelectedContents = ReportContents.TuneResults;
            // Of the values set above, only the destination path also gets a new default here.
            IStringParameter destinationPath = this[KeyDestinationPath] as IStringParameter;
            destinationPath.DefaultValue = Resources.DefaultPrinter;
        }

        // Copy constructor
        public PSetReportCommandTune(PSetReportCommandTune source)
            : base(source)
        {
        }

        // Overrides Parameter.MakeClone();
        protected override IParameter MakeClone()
        {
            return new PSetReportCommandTune(this);
        }

        // Overrides Parameter.Validate();
        public override bool Validate()
        {
            lock (this)
            {
                bool isValid = true;

                base.IsValid = isValid;
                return isValid;
            }
        }
    }
}
