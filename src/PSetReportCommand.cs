/*
 * Report command settings that by default send the report to the printer named by the
 * DefaultPrinter resource, show only visible columns and limit spectral peaks to 10. Validation
 * always succeeds. What the constructors and Validate actually do is recompute which parameters
 * are reportable.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetReportCommand : PSetReportCommandBase
    {
        // Public members
        public PSetReportCommand()
            : base()
        {
            SelectedDestination = ReportDestination.Printer; // When you start Acq, default destination as Printer. It is first because user can change it.
            OnlyVisibleColumns = true;
            DestinationPath = Resources.DefaultPrinter;
            // The path's default value and display name are set to printer terms, to match the
            // printer destination selected above.
            IStringParameter destinationPath = this[KeyDestinationPath] as IStringParameter;
            destinationPath.DefaultValue = Resources.DefaultPrinter;
            destinationPath.DisplayName = Resources.PSetReportCommand_PrinterName;
            SpectralPeakLimit = 10; // We will have 10 spectral peaks as default in AcqReports.
            UpdateReportableFlags();
        }

        // Copy constructor
        public PSetReportCommand(PSetReportCommand source)
            : base(source)
        {
            UpdateReportableFlags();
        }

        // Overrides Parameter.MakeClone();
        protected override IParameter MakeClone()
        {
            return new PSetReportCommand(this);
        }

        // Overrides Parameter.Validate();
        public override bool Validate()
        {
            lock (this)
            {
                bool isValid = true;

                // Refreshes the reportable flags so they follow the current
                // EnableSpectralPeakLimit, then records the set as valid.
                UpdateReportableFlags();
                base.IsValid = isValid;
                return isValid;
            }
        }

        protected override void UpdateReportableFlags()
        {
            // Destination type, column, filename, overwrite and delimiter settings are never
            // reported; destination path and included results always are.
            this[KeyReportDestination].IsReportable = false;
            this[KeyOnlyVisibleColumns].IsReportable = false;
            this[KeyUseDefaultFilename].IsReportable = false;
            this[KeyOverwriteExistingData].IsReportable = false;
            this[KeyDelimiter].IsReportable = false;

            this[KeyDestinationPath].IsReportable = true;
            this[KeyResultsToInclude].IsReportable = true;

            // Exactly one of the two spectral peak parameters is reported. When the limit is
            // enabled the limit itself is reported; otherwise the enable flag is reported, showing
            // that the limit is off.
            if (EnableSpectralPeakLimit == true)
            {
                this[KeyEnableSpectralPeakLimit].IsReportable = false;
                this[KeySpectralPeakLimit].IsReportable = true;
            }
            else
            {
                this[KeyEnableSpectralPeakLimit].IsReportable = true;
                this[KeySpectralPeakLimit].IsReportable = false;
            }

        }

        private static readonly string m_DestinationPathPrinter = "Printer name:";
    }
}
