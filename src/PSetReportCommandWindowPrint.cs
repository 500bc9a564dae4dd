/*
 * Report command preset for printing a window: preview destination, only visible columns, the
 * default printer path and no default filename. Each of these values is also made the parameter's
 * default, so the defaults match the constructed state.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetReportCommandWindowPrint : PSetReportCommandBase
    {
        // Public members
        public PSetReportCommandWindowPrint()
            : base()
        {
            // Every assignment below is paired with the same default value on its parameter.
            this.SelectedDestination = ReportDestination.WindowPreview;
            (this[PSetReportCommandBase.KeyReportDestination] as EnumParameter<ReportDestination>).DefaultValue = ReportDestination.WindowPreview;
            this.OnlyVisibleColumns = true;
            (this[PSetReportCommandBase.KeyOnlyVisibleColumns] as BoolParameter).DefaultValue = true;
            this.DestinationPath = Resources.DefaultPrinter;
            (this[PSetReportCommandBase.KeyDestinationPath] as StringParameter).DefaultValue = Resources.DefaultPrinter;
            this.UseDefaultFilename = false;
            (this[PSetReportCommandBase.KeyUseDefaultFilename] as BoolParameter).DefaultValue = false;
        }

        // Copy constructor
        public PSetReportCommandWindowPrint(PSetReportCommandWindowPrint source)
            : base(source)
        {
        }

        // Overrides Parameter.MakeClone();
        protected override IParameter MakeClone()
        {
            return new PSetReportCommandWindowPrint(this);
        }

        // Overrides Parameter.Validate();
        public override bool Validate()
        {
            // Performs no checks; the set is always recorded as valid.
            lock (this)
            {
                bool isValid = true;

                base.IsValid = isValid;
                return isValid;
            }
        }
    }
}
