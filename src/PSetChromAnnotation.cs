using System;
using System.ComponentModel;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Parameter set for chromatogram annotation.
    /// </summary>
    [Serializable]
    public class PSetChromAnnotation : ParameterSet, IPSetChromAnnotation
    {
        /// <summary>
        /// Keys for specific Parameters to avoid string mismatch or discrepancy in update, if key values change.
        /// </summary>
        public static readonly string KeyFillPeaks = "FillPeaks";
        /// <summary>
        /// Peak fill style key
        /// </summary>
        public static readonly string KeyPeakFillStyle = "PeakFillStyle";
        /// <summary>
        /// Draw baseline key
        /// </summary>
        public static readonly string KeyDrawBaseline = "DrawBaseline";
        /// <summary>
        /// Identify peak start end key
        /// </summary>
        public static readonly string KeyIdentifyPeakStartEnd = "IdentifyPeakStartEnd";
        /// <summary>
        /// Identify baseline calc points key
        /// </summary>
        public static readonly string KeyIdentifyBaselineCalc = "IdentifyBaselineCalc";
        /// <summary>
        /// Line preference type key
        /// </summary>
        public static readonly string KeyLinePreference = "LinePreference";
        /// <summary>
        /// Peak fill by status key
        /// </summary>
        public static readonly string KeyPeakFillStatus = "PeakFillByStatus";
        /// <summary>
        /// Peak highlight annotation key
        /// </summary>
        public static readonly string KeyPeakHighlightAnnotation = "PeakHighlightAnnotation";
        /// <summary>
        /// Time segment annotation key
        /// </summary>
        public static readonly string KeyTimeSegmentAnnotation = "TimeSegmentAnnotation";
        /// <summary>
        /// Show second title key
        /// </summary>
        public static readonly string KeyShowSecondTitle = "ShowSecondTitle";
        /// <summary>
        /// Show noise regions in bold key
        /// </summary>
        public static readonly string KeyShowNoiseRegionsInBold = "ShowNoiseRegionsInBold";
        private readonly int m_version;

        /// <summary>
        /// Parameterless constructor for PSetChromAnnotation.
        /// </summary>
        public PSetChromAnnotation()
        {
            // Each parameter is registered and then read back through GetParameter, so its value,
            // default and display name go on the held instance.
            BoolParameter fillPeaksparam = new BoolParameter();
            SetParameter(KeyFillPeaks, fillPeaksparam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            fillPeaksparam = (BoolParameter)this.GetParameter(KeyFillPeaks);
            fillPeaksparam.Value = true;
            fillPeaksparam.DefaultValue = true;
            // Display names come from the resource table and follow the UI language.
            fillPeaksparam.DisplayName = Resources.PSetChromAnnotation_FilledPeaks;

            BoolParameter drawBaselceParam = new BoolParameter();
            SetParameter(KeyDrawBaseline, drawBaselceParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            drawBaselceParam = (BoolParameter)this.GetParameter(KeyDrawBaseline);
            drawBaselceParam.Value = true;
            drawBaselceParam.DefaultValue = true;
            drawBaselceParam.DisplayName = Resources.PSetChromAnnotation_PeakBaselines;

            BoolParameter peakMarkersParam = new BoolParameter();
            SetParameter(KeyIdentifyPeakStartEnd, peakMarkersParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            peakMarkersParam = (BoolParameter)this.GetParameter(KeyIdentifyPeakStartEnd);
            peakMarkersParam.Value = false;
            peakMarkersParam.DefaultValue = false;
            peakMarkersParam.DisplayName = Resources.PSetChromAnnotation_PeakMarkers;

            BoolParameter idBaselineCalcPointsParam = new BoolParameter();
            SetParameter(KeyIdentifyBaselineCalc, idBaselineCalcPointsParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            idBaselineCalcPointsParam = (BoolParameter)this.GetParameter(KeyIdentifyBaselineCalc);
            idBaselineCalcPointsParam.Value = false;
            idBaselineCalcPointsParam.DefaultValue = false;
            idBaselineCalcPointsParam.DisplayName = Resources.PSetChromAnnotation_BaselineCalculationPoints;

            BoolParameter peakFillByStatusParam = new BoolParameter();
            SetParameter(KeyPeakFillStatus, peakFillByStatusParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            peakFillByStatusParam = (BoolParameter)this.GetParameter(KeyPeakFillStatus);
            peakFillByStatusParam.Value = false;
            // This parameter is given no display name, unlike the others in this set.
            peakFillByStatusParam.DefaultValue = false;

            EnumParameter<PeakHighlightAnnotations> peakHighlightAnnotationParam = new EnumParameter<PeakHighlightAnnotations>();
            SetParameter(KeyPeakHighlightAnnotation, peakHighlightAnnotationParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            peakHighlightAnnotationParam = (EnumParameter<PeakHighlightAnnotations>)this.GetParameter(KeyPeakHighlightAnnotation);
            peakHighlightAnnotationParam.Value = PeakHighlightAnnotations.Title;
            peakHighlightAnnotationParam.DefaultValue = PeakHighlightAnnotations.Title;
            peakHighlightAnnotationParam.DisplayName = Resources.PSetChromAnnotation_PeakHighlighting;

            EnumParameter<TimeSegmentAnnotations> timeSegmentAnnotationParam = new EnumParameter<TimeSegmentAnnotations>();
            SetParameter(KeyTimeSegmentAnnotation, timeSegmentAnnotationParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            timeSegmentAnnotationParam = (EnumParameter<TimeSegmentAnnotations>)this.GetParameter(KeyTimeSegmentAnnotation);
            timeSegmentAnnotationParam.Value = TimeSegmentAnnotations.Title;
            timeSegmentAnnotationParam.DefaultValue = TimeSegmentAnnotations.Title;
            timeSegmentAnnotationParam.DisplayName = Resources.PSetChromAnnotation_TimeSegmentMarkers;

            EnumParameter<LinePreference> plotLinesParam = new EnumParameter<LinePreference>();
            SetParameter(KeyLinePreference, plotLinesParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            plotLinesParam = (EnumParameter<LinePreference>)this.GetParameter(KeyLinePreference);
            // The restriction is set before the choices and value. Only ReliablePixel,
            // Representative and Analytical are allowed, and ReliablePixel is the default.
            plotLinesParam.RestrictValueToChoices = true;
            plotLinesParam.ValueChoices = new LinePreference[] { LinePreference.ReliablePixel, LinePreference.Representative, LinePreference.Analytical };
            plotLinesParam.Value = LinePreference.ReliablePixel;
            plotLinesParam.DefaultValue = LinePreference.ReliablePixel;
            plotLinesParam.DisplayName = Resources.PSetChromAnnotation_PlotLines;

            EnumParameter<PeakFillStyle> peakFillStyleParam = new EnumParameter<PeakFillStyle>();
            SetParameter(KeyPeakFillStyle, peakFillStyleParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            peakFillStyleParam = (EnumParameter<PeakFillStyle>)this.GetParameter(KeyPeakFillStyle);
            // The Semitransparent default matches the default of true for FillPeaks, which the
            // PeakFillStyle setter would also produce.
            peakFillStyleParam.Value = PeakFillStyle.Semitransparent;
            peakFillStyleParam.DefaultValue = PeakFillStyle.Semitransparent;
            peakFillStyleParam.DisplayName = Resources.PSetChromAnnotation_PeakFillStyle;

            BoolParameter showSecondTitleParam = new BoolParameter();
            SetParameter(KeyShowSecondTitle, showSecondTitleParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            showSecondTitleParam = (BoolParameter)this.GetParameter(KeyShowSecondTitle);
            showSecondTitleParam.Value = true;
            showSecondTitleParam.DefaultValue = true;
            showSecondTitleParam.DisplayName = Resources.PSetChromAnnotation_ShowInTitle;

            BoolParameter showNoiseRegionsInBoldParam = new BoolParameter();
            SetParameter(KeyShowNoiseRegionsInBold, showNoiseRegionsInBoldParam);
            // Update the object for the invoked constructor. Set the data type 
            // Default
            showNoiseRegionsInBoldParam = (BoolParameter)this.GetParameter(KeyShowNoiseRegionsInBold);
            showNoiseRegionsInBoldParam.Value = true;
            showNoiseRegionsInBoldParam.DefaultValue = true;
            showNoiseRegionsInBoldParam.DisplayName = Resources.PSetChromAnnotation_BoldNoiseRegion;
        }


        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source"></param>
        public PSetChromAnnotation(PSetChromAnnotation source)
            : base(source)
        {
        }

        /// <summary>
        /// Protected virtual method used to clone value objects being returned by the indexer or enumerator.  Must be over-ridden if ParameterSet
        /// contains any non-simple types (types that do not implement ICloneable) or is to be accessed by a user thread that is different from the owning thread.
        /// </summary>
        /// <returns></returns>
        protected override IParameter MakeClone()
        {
            return (new PSetChromAnnotation(this));
        }

        /// <summary>
        /// Overridden Validate method that validates the parameters and stores the result.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // Validation adds no extra rules. It stores the base result on the set while holding
            // the lock.
            lock (this)
            {
                bool isValid = base.Validate();

                base.IsValid = isValid;
                return isValid;
            }
        }

        /// <summary>
        /// Generate one level deep copy of this Chromatogram Annotation parameters.
        /// </summary>
        /// <returns>Returns cloned instance of IPSetChromAnnotation</returns>
        public IPSetChromAnnotation Clone()
        {
            return MakeClone() as IPSetChromAnnotation;
        }

        /// <summary>
        /// Returns true if the object contains equivalent property values to those of IPSetChromAnnotation, false otherwise.
        /// </summary>
        /// <param name="other">The other instance  of  the IPSetChromAnnotation being compared.</param>
        /// <returns>Returns true if the object contains equivalent property values to those of IPSetChromAnnotation, false otherwise.</returns>
        public bool Equals(IPSetChromAnnotation other)
        {
            return base.Equals(other);
        }


        #region IPSetChromAnnotation Members

        /// <summary>
        /// Gets or sets whether the appearance of the peaks in the chromatogram would be as filled peaks 
        /// in which case the fill color would be as defined in the GraphAppearance setting
        /// </summary>
        public bool FillPeaks
        {
            get
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyFillPeaks];
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyFillPeaks];
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the area under the curve can be painted instead of being filled with color.
        /// </summary>
        public bool DrawBaseline
        {
            get
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyDrawBaseline];
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyDrawBaseline];
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the start and end of the peak are to be annotated
        /// </summary>
        public bool IdentifyPeakStartEnd
        {
            get
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyIdentifyPeakStartEnd];
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyIdentifyPeakStartEnd];
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the start and end of the baseline calculation points are to be annotated
        /// </summary>
        public bool IdentifyBaselineCalcPoints
        {
            get
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyIdentifyBaselineCalc];
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyIdentifyBaselineCalc];
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or Set whether fill color to be painted across entire diagram for peaks markers.
        /// </summary>
        public bool PeakFillByStatus
        {
            get
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyPeakFillStatus];
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyPeakFillStatus];
                parameter.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets how to highlight the list of specified peaks: with a banner or in the title.
        /// These peaks may be listed in ChromPeak(s)AnnotationParameter.
        /// The banner appears across the bottom of the chromatogram and uses "PeakAppearance". In filled peak style,
        /// it uses "GraphAppearance" setting, otherwise it paints using the pen for peak baseline drawing.
        /// </summary>
        public PeakHighlightAnnotations PeakHighlightAnnotation
        {
            get
            {
                IEnumParameter<PeakHighlightAnnotations> parameter = (IEnumParameter<PeakHighlightAnnotations>)this[KeyPeakHighlightAnnotation];
                return parameter.Value;
            }
            set
            {
                IEnumParameter<PeakHighlightAnnotations> parameter = (IEnumParameter<PeakHighlightAnnotations>)this[KeyPeakHighlightAnnotation];
                parameter.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets how the time segment boundaries are highlighted. Off means no time segment boundary information,
        /// while the Lines option draws vertical lines at the start and end of each time segment.
        /// </summary>
        public TimeSegmentAnnotations TimeSegmentAnnotation
        {
            get
            {
                IEnumParameter<TimeSegmentAnnotations> parameter = (IEnumParameter<TimeSegmentAnnotations>)this[KeyTimeSegmentAnnotation];
                return parameter.Value;
            }
            set
            {
                IEnumParameter<TimeSegmentAnnotations> parameter = (IEnumParameter<TimeSegmentAnnotations>)this[KeyTimeSegmentAnnotation];
                parameter.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets chromatogram line representation. Automatic means "pixel" for the individual trace,
        /// "filled peak" for the peak trace in the result set; "Analytical" keeps full resolution.
        /// </summary>
        public LinePreference LinePreferenceType
        {
            get
            {
                IEnumParameter<LinePreference> parameter = (IEnumParameter<LinePreference>)this[KeyLinePreference];
                return parameter.Value;
            }
            set
            {
                IEnumParameter<LinePreference> parameter = (IEnumParameter<LinePreference>)this[KeyLinePreference];
                parameter.Value = value;
            }
        }


        /// <summary>
        /// Gets or sets whether to show the second title line.
        /// </summary>
        public bool ShowSecondTitle
        {
            get
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyShowSecondTitle];
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyShowSecondTitle];
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to show noise regions in bold.
        /// </summary>
        public bool ShowNoiseRegionsInBold
        {
            get
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyShowNoiseRegionsInBold];
                return parameter.Value;
            }
            set
            {
                IBoolParameter parameter = (IBoolParameter)this[KeyShowNoiseRegionsInBold];
                parameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the peak fill style.
        /// </summary>
        public PeakFillStyle PeakFillStyle
        {
            get
            {
                IEnumParameter<PeakFillStyle> parameter = (IEnumParameter<PeakFillStyle>)this[KeyPeakFillStyle];
                return parameter.Value;
            }
            set
            {
                IEnumParameter<PeakFillStyle> parameter = (IEnumParameter<PeakFillStyle>)this[KeyPeakFillStyle];
                // FillPeaks is kept in line with the style. None clears it, and Semitransparent or
                // Solid sets it. Any other style leaves FillPeaks unchanged.
                parameter.Value = value;
                // The check uses the value read back from the parameter, so the sync follows
                // whatever the parameter actually stored.
                if (parameter.Value == PeakFillStyle.None)
                {
                    ((IBoolParameter)this[KeyFillPeaks] as BoolParameter).Value = false;
                }
                else if (parameter.Value == PeakFillStyle.Semitransparent ||
                    parameter.Value == PeakFillStyle.Solid)
                {
                    ((IBoolParameter)this[KeyFillPeaks] as BoolParameter).Value = true;
                }
            }
        }

        #endregion
    }
}
