using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
/// <summary>
    /// A set of basic baseline peak parameters
    /// </summary>
    [Serializable]
    public class PSetBaselinePeak : ParameterSet, IPSetBaselinePeak
    {
        /// <summary>
        /// Internal version counter
        /// </summary>
        private readonly int m_version = 0;

        /// <summary>
        /// Key to get/set Fill Peaks
        /// </summary>
        public static readonly string KeyFillPeaks = "FillPeaks";

        /// <summary>
        /// Key to get/set DRAW_BASELINES
        /// </summary>
        public static readonly string KeyDrawBaseline = "DrawBaseline";

        /// <summary>
        /// Key to get/set Identify peak start and end
        /// </summary>
        public static readonly string KeyIdentifyPeakStartEnd = "IdentifyPeakStartEnd";

        /// <summary>
        /// Key to get/set Identify baseline calculation points
        /// </summary>
        public static readonly string KeyIdentifyBaselineCalc = "IdentifyBaselineCalc";

        /// <summary>
        /// Default constructor for PSetBaselinePeak
        /// </summary>
        public PSetBaselinePeak()
        {
            BoolParameter fillPeaks = new BoolParameter();
            SetParameter(KeyFillPeaks, fillPeaks);
            // The parameter is re-fetched after SetParameter so that the defaults go on the stored
            // instance.
            fillPeaks = GetParameter(KeyFillPeaks) as BoolParameter;
            fillPeaks.Value = true;
            fillPeaks.DefaultValue = true;
            // This display name comes from a resource lookup by key, while the other parameters
            // use typed Resources properties. Renaming that resource key breaks only this label.
            fillPeaks.DisplayName = BaseUtilities.GetResourceString("SetBaseLinePeak_FillPeaks", true);

            BoolParameter drawBaseline = new BoolParameter();
            SetParameter(KeyDrawBaseline, drawBaseline);
            drawBaseline = GetParameter(KeyDrawBaseline) as BoolParameter;
            drawBaseline.Value = true;
            drawBaseline.DefaultValue = true;
            drawBaseline.DisplayName = Resources.PSetBaseLinePeak_DrawBaselines;

            BoolParameter identifyStartEnd = new BoolParameter();
            SetParameter(KeyIdentifyPeakStartEnd, identifyStartEnd);
            identifyStartEnd = GetParameter(KeyIdentifyPeakStartEnd) as BoolParameter;
            // Marking of peak start, peak end and baseline calculation points is off by default.
            // Filling and baseline drawing are on.
            identifyStartEnd.Value = false;
            identifyStartEnd.DefaultValue = false;
            identifyStartEnd.DisplayName = Resources.PSetBaseLinePeak_PeakStartEnd;

            BoolParameter identifyBaselineCalc = new BoolParameter();
            SetParameter(KeyIdentifyBaselineCalc, identifyBaselineCalc);
            identifyBaselineCalc = GetParameter(KeyIdentifyBaselineCalc) as BoolParameter;
            identifyBaselineCalc.Value = false;
            identifyBaselineCalc.DefaultValue = false;
            identifyBaselineCalc.DisplayName = Resources.PSetBaseLinePeak_BaselineCalculationPoints;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">The PSetBaselinePeak instance to copy from.</param>
        public PSetBaselinePeak(PSetBaselinePeak source)
            : base(source)
        {
        }

        /// <summary>
        /// Creates a copy of this PSetBaselinePeak instance.
        /// </summary>
        /// <returns>A copy of this PSetBaselinePeak instance.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetBaselinePeak(this);
        }

        /// <summary>
        /// Validates all parameters stored in this instance.
        /// </summary>
        /// <returns>Returns 'true' if all parameters are valid,
        /// 'false' otherwise.</returns>
        public override bool Validate()
        {
            lock (this)
            {
                // No rules exist beyond the base checks, and IsValid is refreshed under the same
                // lock.
                bool isValid = base.Validate();
                this.IsValid = isValid;
                return isValid;
            }
        }

        /// <summary>
        /// Creates a copy of this IPSetBaselinePeak instance.
        /// </summary>
        /// <returns>A copy of this IPSetBaselinePeak instance.</returns>
        public IPSetBaselinePeak Clone()
        {
            // The cast always succeeds, because MakeClone returns a PSetBaselinePeak.
            return MakeClone() as IPSetBaselinePeak;
        }

        /// <summary>
        /// Returns a bool value indicating whether this IPSetBaselinePeak instance is equal to
        /// a specified IPSetBaselinePeak instance.
        /// </summary>
        /// <param name="other">An IPSetBaselinePeak instance to compare to this instance.</param>
        /// <returns>true if this IPSetBaselinePeak instance has the same values as the
        /// other parameter; otherwise, false.</returns>
        public bool Equals(IPSetBaselinePeak other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Property providing access to the FillPeaks
        /// </summary>
        public bool FillPeaks
        {
            get
            {
                // Each accessor assumes that its key holds a bool parameter. If another type were
                // stored there, the as cast would yield null and the access would throw.
                IBoolParameter b = this[KeyFillPeaks] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyFillPeaks] as IBoolParameter;
                b.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the DrawBaseline
        /// </summary>
        public bool DrawBaseline
        {
            get
            {
                IBoolParameter b = this[KeyDrawBaseline] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyDrawBaseline] as IBoolParameter;
                b.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to identify peak start and end
        /// </summary>
        public bool IdentifyPeakStartEnd
        {
            get
            {
                IBoolParameter b = this[KeyIdentifyPeakStartEnd] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyIdentifyPeakStartEnd] as IBoolParameter;
                b.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to identify calc points
        /// </summary>
        public bool IdentifyBaselineCalcPoints
        {
            get
            {
                IBoolParameter b = this[KeyIdentifyBaselineCalc] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyIdentifyBaselineCalc] as IBoolParameter;
                b.Value = value;
            }
        }
    }
}
