using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    #region Parameter set for Window Report Options
    /// <summary>
    /// Parameter Set for Window Report Options.
    /// </summary>
    [Serializable]
    
    public class PSetWindowReportOptions : ParameterSet, IPSetWindowReportOptions
    {
        //For versioning of the object once checked in
        private readonly int m_version;
        #region parameter keys

        /// <summary>
        /// Key for the FooterOption parameter.
        /// </summary>
        public static readonly string KeyFooterOption = "FooterOption";

        /// <summary>
        /// Key for the left text on custom footer parameter.
        /// </summary>
        public static readonly string KeyLeftText_CustomFooter = "LeftText_CustomFooter";

        /// <summary>
        /// Key for the center text on the custom footer parameter.
        /// </summary>
        public static readonly string KeyCenterText_CustomFooter = "CenterText_CustomFooter";

        /// <summary>
        /// Key for the Right text on the custom footer parameter.
        /// </summary>
        public static readonly string KeyRightText_CustomFooter = "RightText_CustomFooter";

        /// <summary>
        /// Key for the FitToOnePageWide parameter.
        /// </summary>
        public static readonly string KeyFitToOnePageWide = "FitToOnePageWide";

        /// <summary>
        /// Key for the Orientation parameter.
        /// </summary>
        public static readonly string KeyOrientation = "Orientation";

        //Helpers
        private const string DEFAULT_FOOTER_TEXT_CENTER = @"Page <#>";
        #endregion parameter keys

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PSetWindowReportOptions()
        {
            //footer option
            EnumParameter<ReportFooterOptions> p1 = new EnumParameter<ReportFooterOptions>();
            // The parameter is stored first and then read back, so the value, default and name are
            // set on the instance the set holds.
            this.SetParameter(KeyFooterOption, p1);
            p1 = this.GetParameter(KeyFooterOption) as EnumParameter<ReportFooterOptions>;
            p1.Value = ReportFooterOptions.FilenamePage;
            p1.DefaultValue = ReportFooterOptions.FilenamePage;
            p1.DisplayName = Resources.PSetWindowReportOptions_Footer;

            //custom footer left
            StringParameter p2 = new StringParameter();
            this.SetParameter(KeyLeftText_CustomFooter, p2);
            p2 = this.GetParameter(KeyLeftText_CustomFooter) as StringParameter;
            p2.Value = string.Empty;
            p2.DefaultValue = string.Empty;
            p2.DisplayName = Resources.PSetWindowReportOptions_LeftText;

            //custom footer center
            StringParameter p3 = new StringParameter();
            this.SetParameter(KeyCenterText_CustomFooter, p3);
            p3 = this.GetParameter(KeyCenterText_CustomFooter) as StringParameter;
            // The centre footer starts with the literal text "Page <#>"; the left and right
            // sections start empty.
            p3.Value = DEFAULT_FOOTER_TEXT_CENTER;
            p3.DefaultValue = DEFAULT_FOOTER_TEXT_CENTER;
            p3.DisplayName = Resources.PSetWindowReportOptions_CenterText;

            //custom footer right
            StringParameter p4 = new StringParameter();
            this.SetParameter(KeyRightText_CustomFooter, p4);
            p4 = this.GetParameter(KeyRightText_CustomFooter) as StringParameter;
            p4.Value = string.Empty;
            p4.DefaultValue = string.Empty;
            p4.DisplayName = Resources.PSetWindowReportOptions_RightText;

            //fit to one page wide
            BoolParameter p5 = new BoolParameter();
            this.SetParameter(KeyFitToOnePageWide, p5);
            p5 = this.GetParameter(KeyFitToOnePageWide) as BoolParameter;
            p5.Value = true;
            p5.DefaultValue = true;
            p5.DisplayName = Resources.PSetWindowReportOptions_OnePgWide;

            //orientation
            EnumParameter<ReportOrientationType> p6 = new EnumParameter<ReportOrientationType>();
            this.SetParameter(KeyOrientation, p6);
            p6 = this.GetParameter(KeyOrientation) as EnumParameter<ReportOrientationType>;
            p6.Value = ReportOrientationType.Default;
            p6.DefaultValue = ReportOrientationType.Default;
            p6.DisplayName = Resources.PSetWindowReportOptions_Orientation;

            // Must come after all six keys exist, because UpdateReportableFlags indexes all of
            // them and reads FooterOption.
            this.UpdateReportableFlags();
        }

        /// <summary>
        /// This constructor is used to construct clones and other copies
        /// </summary>
        /// <param name="source">The PSetWindowReportOptions to copy</param>
        public PSetWindowReportOptions(PSetWindowReportOptions source): base(source)
        {
            // The flags are worked out again from the copied footer option, rather than relying on
            // the source's flags.
            this.UpdateReportableFlags();
        }

        /// <summary>
        /// Makeclone override.
        /// </summary>
        /// <returns>A clone of a PSetWindowReportOptions object.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetWindowReportOptions(this);
        }

        /// <summary>
        ///  Check the validity.
        /// </summary>
        /// <returns>True if valid.</returns>
        public override bool Validate()
        {
            lock (this)
            {
                bool valid = base.Validate();
                this.IsValid = valid;

                // Validate refreshes the flags, so a footer option changed since construction only
                // affects what is reported after the next Validate.
                this.UpdateReportableFlags();
                return valid;
            }
        }

        /// <summary>
        /// Updates the flags that determine which params are to be seen in the data file.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyFooterOption].IsReportable = true; //for persistence to data file
            this[KeyFitToOnePageWide].IsReportable = true;
            this[KeyOrientation].IsReportable = true;
            
            //by default, custom footer params aren't reportable.
            this[KeyLeftText_CustomFooter].IsReportable = false;
            this[KeyRightText_CustomFooter].IsReportable = false;
            this[KeyCenterText_CustomFooter].IsReportable = false;

            //if user selected custom footer, then the params become reportable
            if (this.FooterOption == ReportFooterOptions.CustomText)
            {
                this[KeyLeftText_CustomFooter].IsReportable = true;
                this[KeyRightText_CustomFooter].IsReportable = true;
                this[KeyCenterText_CustomFooter].IsReportable = true;
            }
        }

        /// <summary>
        /// Makes a copy of the parameter set with deep copy semantics.
        /// </summary>
        /// <returns>A clone of the PSetWindowReportOptions object.</returns>
        public new IPSetWindowReportOptions Clone()
        {
            return this.MakeClone() as IPSetWindowReportOptions;
        }

        /// <summary>
        /// Tests object equivalence.
        /// </summary>
        /// <param name="other">Object to compare with.</param>
        /// <returns>True if the objects are the same.</returns>
        public new bool Equals(IPSetWindowReportOptions other)
        {
            return base.Equals(other);
        }
        #region parameter properties
        /// <summary>
        /// Setting for window report footer option
        /// </summary>
        public ReportFooterOptions FooterOption
        {
            get
            {
                // Uses a concrete-type cast, so a stored parameter of any other class makes this
                // throw NullReferenceException.
                EnumParameter<ReportFooterOptions> vp = this[KeyFooterOption] as EnumParameter<ReportFooterOptions>;
                return vp.Value;
            }
            set
            {
                EnumParameter<ReportFooterOptions> vp = this[KeyFooterOption] as EnumParameter<ReportFooterOptions>;
                vp.Value = value;
            }
        }

        /// <summary>
        /// The left bit of custom footer text.
        /// </summary>
        public string CustomFooterText_Left
        {
            get
            {
                StringParameter vp = this[KeyLeftText_CustomFooter] as StringParameter;
                return vp.Value;
            }
            set
            {
                StringParameter vp = this[KeyLeftText_CustomFooter] as StringParameter;
                vp.Value = value;
            }
        }

        /// <summary>
        /// The center custom footer text.
        /// </summary>
        public string CustomFooterText_Center
        {
            get
            {
                StringParameter vp = this[KeyCenterText_CustomFooter] as StringParameter;
                return vp.Value;
            }
            set
            {
                StringParameter vp = this[KeyCenterText_CustomFooter] as StringParameter;
                vp.Value = value;
            }
        }

        /// <summary>
        /// The right bit of the custom footer.
        /// </summary>
        public string CustomFooterText_Right
        {
            get
            {
                StringParameter vp = this[KeyRightText_CustomFooter] as StringParameter;
                return vp.Value;
            }
            set
            {
                StringParameter vp = this[KeyRightText_CustomFooter] as StringParameter;
                vp.Value = value;
            }
        }

        /// <summary>
        /// Setting for whether to fit the report to one page wide.
        /// </summary>
        public bool FitToOnePageWide
        {
            get
            {
                BoolParameter vp = this[KeyFitToOnePageWide] as BoolParameter;
                return vp.Value;
            }
            set
            {
                BoolParameter vp = this[KeyFitToOnePageWide] as BoolParameter;
                vp.Value = value;
            }
        }

        /// <summary>
        /// Setting for report orientation.
        /// </summary>
        public ReportOrientationType ReportOrientation
        {
            get
            {
                EnumParameter<ReportOrientationType> vp = this[KeyOrientation] as EnumParameter<ReportOrientationType>;
                return vp.Value;
            }
            set
            {
                EnumParameter<ReportOrientationType> vp = this[KeyOrientation] as EnumParameter<ReportOrientationType>;
                vp.Value = value;
            }
        }
        #endregion parameter properties
    }
    #endregion
}
