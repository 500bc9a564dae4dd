/*
 * Holds five double-valued settings (two mass windows, two retention-time windows and a minimum
 * dot product) as keyed entries of a ParameterSet, and this class declares no fields for their
 * values. The default constructor registers each setting as a DoubleParameter under its string key
 * and configures the stored instance. It then marks all five as reportable. The copy constructor
 * leaves the copying of entries to the base class and repeats only the reportable marking. The
 * typed properties read and write the entries by key, while Clone, Validate and Equals pass
 * through to the base ParameterSet.
 */
#region Using directives

using System;



#endregion Using directives

namespace Agilent.MassSpectrometry.DataAnalysis
{
    #region PSetAlignmentInfo
    /// <summary>
    /// Copying, comparing and validating all act on the keyed entries held by the base set, because
    /// that is where every setting value lives.
    /// </summary>
    [Serializable]
    public class PSetAlignmentInfo : ParameterSet, IPSetAlignmentInfo
    {

        #region Fields

        private readonly int m_version = 0;

        // key constants
        public static readonly string KeyMassWindowPpm = "MassWindowPpm";
        /// <summary>
        /// These strings are the lookup keys that the constructor, the properties and
        /// UpdateReportableFlags share. Changing one changes the key under which a value is stored
        /// and looked up, so all three places must agree.
        /// </summary>
        public static readonly string KeyMassWindowDa = "MassWindowDa";
        public static readonly string KeyRTPercent = "RTPercent";
        public static readonly string KeyRTMinutes = "RTMinutes";
        public static readonly string KeyMinDotProduct = "MinDotProduct";

        #endregion Fields

        #region Ctors

        /// <summary>
        /// Builds each entry in the same order of steps: create the parameter, store it with
        /// SetParameter, fetch it back by key, then set conversion support, limits and display name
        /// on the fetched object. UpdateReportableFlags runs last because it indexes every key, so
        /// all five entries must exist first.
        /// </summary>
        public PSetAlignmentInfo()
        {
            // DoubleParameter Mass
            DoubleParameter massWindowPpm = new DoubleParameter(5.0, 5.0, DataValueType.Int,
                DataUnit.None, DisplayPrecisionType.None, 2);
            base.SetParameter(KeyMassWindowPpm, massWindowPpm);
            // Configuration goes to the instance that GetParameter returns rather than the local
            // one, so the settings land on whatever object the set actually holds under this key.
            massWindowPpm = base.GetParameter(KeyMassWindowPpm) as DoubleParameter;
            massWindowPpm.ConversionSupport = ConversionSupport.NoSupport;
            // The ppm window gets a limit built from 0.0 and 100.0 with minimum and maximum limit
            // types.
            DoubleParameterLimit massLimit = new DoubleParameterLimit(0.0, 100.0, LimitType.MinimumValue, LimitType.MaximumValue);
            massWindowPpm.SetLimits(massLimit);
            massWindowPpm.DisplayName = Resources.PSetAlignmentInfo_Mass;

            DoubleParameter massWindowDa = new DoubleParameter(2.00, 2.00, DataValueType.Int,
                DataUnit.None, DisplayPrecisionType.None, 2);
            base.SetParameter(KeyMassWindowDa, massWindowDa);
            massWindowDa = base.GetParameter(KeyMassWindowDa) as DoubleParameter;
            massWindowDa.ConversionSupport = ConversionSupport.NoSupport;
            DoubleParameterLimit massLimit2 = new DoubleParameterLimit(0.0, 100.0, LimitType.MinimumValue, LimitType.MaximumValue);
            massWindowDa.SetLimits(massLimit2);
            // Shares the mass display-name resource with the ppm entry, so the two windows can be
            // told apart by key but not by display name.
            massWindowDa.DisplayName = Resources.PSetAlignmentInfo_Mass;

            // DoubleParameter RT
            DoubleParameter rtPct = new DoubleParameter(0.1, 0.1, DataValueType.Int,
                DataUnit.None, DisplayPrecisionType.None, 2);
            base.SetParameter(KeyRTPercent, rtPct);
            rtPct = base.GetParameter(KeyRTPercent) as DoubleParameter;
            rtPct.ConversionSupport = ConversionSupport.NoSupport;
            DoubleParameterLimit rtLimit = new DoubleParameterLimit(0.0, 100.0, LimitType.MinimumValue, LimitType.MinimumValue);
            rtPct.SetLimits(rtLimit);
            rtPct.DisplayName = Resources.PSetAlignmentInfo_RT;

            DoubleParameter rtMin = new DoubleParameter(0.15, 0.15, DataValueType.Int,
                DataUnit.None, DisplayPrecisionType.None, 2);
            base.SetParameter(KeyRTMinutes, rtMin);
            rtMin = base.GetParameter(KeyRTMinutes) as DoubleParameter;
            rtMin.ConversionSupport = ConversionSupport.NoSupport;
            DoubleParameterLimit timeLimit = new DoubleParameterLimit(0.0, 100.0, LimitType.MinimumValue, LimitType.MaximumValue);
            rtMin.SetLimits(timeLimit);
            // Uses the same RT display-name resource as the percent entry.
            rtMin.DisplayName = Resources.PSetAlignmentInfo_RT;

            // DoubleParameter DotProduct
            DoubleParameter minDot = new DoubleParameter(0.4, 0.4, DataValueType.Int,
                DataUnit.None, DisplayPrecisionType.None, 2);
            base.SetParameter(KeyMinDotProduct, minDot);
            minDot = base.GetParameter(KeyMinDotProduct) as DoubleParameter;
            minDot.ConversionSupport = ConversionSupport.NoSupport;
            DoubleParameterLimit dotLimit = new DoubleParameterLimit(0.0, 1.0, LimitType.MinimumValue, LimitType.MinimumValue);
            minDot.SetLimits(dotLimit);
            minDot.DisplayName = Resources.PSetAlignmentInfo_MinDotProduct;

            UpdateReportableFlags();
        }

        /// <summary>
        /// Entries come from the source through the base constructor, after which the five keys are
        /// marked reportable again. The indexer calls in UpdateReportableFlags expect the copied
        /// set to hold all five keys.
        /// </summary>
        public PSetAlignmentInfo(PSetAlignmentInfo source)
            : base(source)
        {
            UpdateReportableFlags();
        }

        #endregion Ctors

        #region Properties

        /// <summary>
        /// Each property reads or writes the Value of its keyed entry through an as-cast to
        /// IDoubleParameter. If the entry is not one, the cast yields null and the access throws
        /// NullReferenceException.
        /// </summary>
        public double MassWindowPpm
        {
            get
            {
                IDoubleParameter rtVal = this[KeyMassWindowPpm] as IDoubleParameter;
                return rtVal.Value;
            }
            set
            {
                IDoubleParameter sVal = this[KeyMassWindowPpm] as IDoubleParameter;
                sVal.Value = value;
            }
        }
        public double MassWindowDa
        {
            get
            {
                IDoubleParameter rtVal = this[KeyMassWindowDa] as IDoubleParameter;
                return rtVal.Value;
            }
            set
            {
                IDoubleParameter sVal = this[KeyMassWindowDa] as IDoubleParameter;
                sVal.Value = value;
            }
        }
        public double RTPercent
        {
            get
            {
                IDoubleParameter rtVal = this[KeyRTPercent] as IDoubleParameter;
                return rtVal.Value;
            }
            set
            {
                IDoubleParameter sVal = this[KeyRTPercent] as IDoubleParameter;
                sVal.Value = value;
            }
        }
        public double RTMinutes
        {
            get
            {
                IDoubleParameter dVal = this[KeyRTMinutes] as IDoubleParameter;
                return dVal.Value;
            }
            set
            {
                IDoubleParameter dVal = this[KeyRTMinutes] as IDoubleParameter;
                dVal.Value = value;
            }
        }
        public double MinDotProduct
        {
            get
            {
                IDoubleParameter dVal = this[KeyMinDotProduct] as IDoubleParameter;
                return dVal.Value;
            }
            set
            {
                IDoubleParameter dVal = this[KeyMinDotProduct] as IDoubleParameter;
                dVal.Value = value;
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Clone uses this to produce a new instance through the copy constructor, so the clone
        /// takes its entries from this set.
        /// </summary>
        protected override IParameter MakeClone()
        {
            return new PSetAlignmentInfo(this);
        }

        /// <summary>
        /// Holds the lock on this instance while it runs the base validation and stores the outcome
        /// in IsValid, so the stored flag matches the value returned.
        /// </summary>
        public override bool Validate()
        {
            lock (this)
            {
                bool retVal = base.Validate();
                base.IsValid = retVal;
                return retVal;
            }
        }

        /// <summary>
        /// Sets IsReportable on each of the five entries by key. Both constructors call it as their
        /// last step.
        /// </summary>
        private void UpdateReportableFlags()
        {
            this[KeyMassWindowPpm].IsReportable = true;
            this[KeyMassWindowDa].IsReportable = true;
            this[KeyRTPercent].IsReportable = true;
            this[KeyRTMinutes].IsReportable = true;
            this[KeyMinDotProduct].IsReportable = true;
        }

        #endregion Methods

        #region IPSetAlignmentInfo Members

        /// <summary>
        /// Returns the MakeClone result viewed through the interface. MakeClone builds a
        /// PSetAlignmentInfo, so the cast does not yield null.
        /// </summary>
        public IPSetAlignmentInfo Clone()
        {
            return this.MakeClone() as IPSetAlignmentInfo;
        }

        /// <summary>
        /// Comparison is left to the base set's Equals, so the typed properties play no direct part
        /// in equality.
        /// </summary>
        public bool Equals(IPSetAlignmentInfo other)
        {
            return base.Equals(other);
        }

        #endregion IPSetAlignmentInfo Members
    }
    #endregion PSetAlignmentInfo
}
