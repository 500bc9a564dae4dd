/*
 * Holds a collection of time ranges in minutes together with a flag that turns their use on, both
 * as parameters of one set. The effective UseRanges value is true only when the flag is set and at
 * least one range has nonzero width. UpdateReportableFlags uses that value to choose which of the
 * two parameters is reportable. Validate checks the ranges only when the flag is set, requiring a
 * nonempty collection of min-max ranges, and records failures on the Ranges parameter. Both
 * constructors and Validate end by refreshing the reportable flags.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    [Serializable]
    public class PSetTimeRangeCollection : ParameterSet, IPSetRangeCollection
    {
        public static readonly string KeyUseRanges = "UseRanges";
        public static readonly string KeyRanges = "Ranges";

        private readonly int m_version = 0;

        public PSetTimeRangeCollection()
        {
            IParameter<bool> parameterUseRanges = new BoolParameter(false);
            SetParameter(KeyUseRanges, parameterUseRanges);
            // Re-reads the stored instance before setting Value, DefaultValue and DisplayName, so
            // those settings land on the parameter the set holds.
            parameterUseRanges = GetParameter(KeyUseRanges) as BoolParameter;
            parameterUseRanges.Value = false;
            parameterUseRanges.DefaultValue = false;
            parameterUseRanges.DisplayName = Resources.PSetTimeRangeCollection_LimitOperationsToRetentionTimes;

            RangeCollectionParameter parameterRanges = new RangeCollectionParameter();
            SetParameter(KeyRanges, parameterRanges);
            parameterRanges = GetParameter(KeyRanges) as RangeCollectionParameter;

            // Times and widths from 0 up, with no upper bound.
            DoubleParameterLimit doubleParamLimit = new DoubleParameterLimit(0, 0, LimitType.MinimumInclusive, LimitType.Continuous);
            DoubleParameterLimit doubleParamLimit2 = new DoubleParameterLimit(0, 0, LimitType.MinimumInclusive, LimitType.Continuous);
            RangeCollectionParameterLimit limits = new RangeCollectionParameterLimit(doubleParamLimit, doubleParamLimit2);
            parameterRanges.SetLimits(limits);

            // Value and DefaultValue are configured separately with the same unit, value type and
            // 3-digit fixed-width format.
            parameterRanges.ConversionSupport = ConversionSupport.IsSupported;
            RangeCollection rangeValue = parameterRanges.Value;
            rangeValue.DataUnit = DataUnit.Minutes;
            rangeValue.DataValueType = DataValueType.Double;
            rangeValue.PrecisionDigits = 3;
            rangeValue.PrecisionType = DisplayPrecisionType.FixedWidth;

            RangeCollection defaultRangeValue = parameterRanges.DefaultValue;
            defaultRangeValue.DataUnit = DataUnit.Minutes;
            defaultRangeValue.DataValueType = DataValueType.Double;
            defaultRangeValue.PrecisionDigits = 3;
            defaultRangeValue.PrecisionType = DisplayPrecisionType.FixedWidth;
            // The default collection is emptied, so a reset to default leaves no ranges.
            defaultRangeValue.SetEmpty();

            parameterRanges.DisplayName = Resources.PSetTimeRangeCollection_LimitOperationsTo;

            // Runs last because it reads both parameters by key, so both must already be
            // registered.
            UpdateReportableFlags();
        }

        public PSetTimeRangeCollection(PSetTimeRangeCollection source) : base(source)
        {
            // The reportable flags are recomputed from the copied values rather than left as they
            // were.
            UpdateReportableFlags();
        }

        #region IPSetRangeCollection Members
        IPSetRangeCollection IPSetRangeCollection.Clone()
        {
            return MakeClone() as IPSetRangeCollection;
        }

        bool IPSetRangeCollection.Equals(IPSetRangeCollection other)
        {
            return base.Equals(other);
        }

        RangeCollection IPSetRangeCollection.Ranges
        {
            get
            {
                IRangeCollectionParameter parameterRangeCollection = this[KeyRanges] as IRangeCollectionParameter;
                return parameterRangeCollection.Value;
            }
            set
            {
                IRangeCollectionParameter parameterRangeCollection = this[KeyRanges] as IRangeCollectionParameter;
                parameterRangeCollection.Value = value;
            }
        }

        /// <summary>
        /// The getter combines the stored flag with HasFiniteWidthRange. For example, with the flag
        /// on and the only range running from 2.0 to 2.0, it returns false. The setter stores the
        /// flag alone.
        /// </summary>
        bool IPSetRangeCollection.UseRanges
        {
            get
            {
                IBoolParameter parameterUseRange = this[KeyUseRanges] as IBoolParameter;
                return HasFiniteWidthRange() && parameterUseRange.Value;
            }
            set
            {
                IBoolParameter parameterUseRange = this[KeyUseRanges] as IBoolParameter;
                parameterUseRange.Value = value;
            }
        }
        #endregion IPSetRangeCollection Members

        /// <summary>
        /// Runs base validation and then the range checks. It sets IsValid to the result even when
        /// the base check failed, and refreshes the reportable flags before returning, all under a
        /// lock on this instance.
        /// </summary>
        public override bool Validate()
        {
            bool valid = true;

            lock (this)
            {
                valid = base.Validate();

                if (valid)
                {
                    IBoolParameter boolParameter = this[KeyUseRanges] as IBoolParameter;

                    // Uses the raw flag, not the effective UseRanges value. A flag that is on with
                    // only zero-width min-max ranges therefore passes here, although UseRanges
                    // reads false.
                    if (boolParameter.Value)
                    {
                        RangeCollection rangeCollection = (this as IPSetRangeCollection).Ranges;
                        StringBuilder msgBuilder = null;
                        int numRanges = rangeCollection.Count;

                        if ((this as IPSetRangeCollection).Ranges.IsEmpty())
                        {
                            valid = false;
                            StringBuilder messageBuilder = new StringBuilder();
                            messageBuilder.Append(Resources.PSetTimeRangeCollection_EmptyRanges);

                            this[KeyRanges].IsValid = false;
                            this[KeyRanges].ValidationMessage = messageBuilder.ToString();
                        }
                        else
                        {
                            for (int i = 0; i < numRanges; i++)
                            {
                                // Every range must be an IMinMaxRange; the first one that is not
                                // marks Ranges invalid and ends the loop.
                                if (!(rangeCollection[i] is IMinMaxRange))
                                {
                                    valid = false;
                                    msgBuilder = new StringBuilder();
                                    msgBuilder.AppendFormat(CultureInfo.CurrentUICulture, Resources.Exp_MinMaxRangeOnly);
                                    this[KeyRanges].IsValid = false;
                                    this[KeyRanges].ValidationMessage = msgBuilder.ToString();
                                    break;
                                }    
                            }
                        }
                    }
                    else
                    {
                        // With the flag off, any earlier failure on Ranges is cleared, because the
                        // ranges are not in use.
                        this[KeyRanges].IsValid = true;
                        this[KeyRanges].ValidationMessage = string.Empty;

                        this[KeyUseRanges].IsReportable = true;
                        this[KeyUseRanges].ValidationMessage = string.Empty;
                    }
                }

                IsValid = valid;
                UpdateReportableFlags();

                return valid;
            } // end lock
        }

        /// <summary>
        /// If the effective UseRanges is true, the Ranges parameter is reportable and the flag is
        /// not; otherwise the flag is reportable and Ranges is not. Validate's own IsReportable
        /// assignment is overwritten when this runs at its end.
        /// </summary>
        private void UpdateReportableFlags()
        {
            if ((this as IPSetRangeCollection).UseRanges)
            {
                this[KeyUseRanges].IsReportable = false;
                this[KeyRanges].IsReportable = true;
            }
            else
            {
                this[KeyUseRanges].IsReportable = true;
                this[KeyRanges].IsReportable = false;
            }
        }

        protected override IParameter MakeClone()
        {
            return new PSetTimeRangeCollection(this);
        }

        /// <summary>
        /// Returns true at the first range that is not empty and whose Start differs from End. It
        /// returns false for a null collection, an empty collection, or a collection of only
        /// zero-width ranges such as 5.0 to 5.0.
        /// </summary>
        private bool HasFiniteWidthRange()
        {
            IRangeCollectionParameter parameterRangeCollection = this[KeyRanges] as IRangeCollectionParameter;

            if (parameterRangeCollection.Value == null)
            {
                return false;
            }

            foreach (IRange range in parameterRangeCollection.Value)
            {
                if (!range.IsEmpty() && range.Start != range.End)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
