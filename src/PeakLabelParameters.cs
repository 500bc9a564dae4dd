using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Agilent.MassSpectrometry.DataAnalysis
{
/// <summary>
    /// A set of parameters specifying the behavior of the non-deconvoluted peak labeling.
    /// </summary>
    [Serializable]
    public class PSetChromPeakLabel : ParameterSet, IPSetPeakLabel
    {
        private readonly int m_version;

        /// <summary>
        /// Key for the PrimaryPeakLabel parameter in PSetChromPeakLabel
        /// </summary>
        public static readonly string KeyPrimaryPeakLabel = "PrimaryPeakLabel";

        /// <summary>
        /// Key for the SecondaryPeakLabel parameter in PSetChromPeakLabel
        /// </summary>
        public static readonly string KeySecondaryPeakLabel = "SecondaryPeakLabel";

        /// <summary>
        /// Key for the LabelTopPlotOnly parameter in PSetChromPeakLabel
        /// </summary>
        public static readonly string KeyLabelTopPlotOnly = "LabelTopPlotOnly";

        /// <summary>
        /// Key for the AllowOverlapWithPeak parameter in PSetChromPeakLabel
        /// </summary>
        public static readonly string KeyAllowOverlapWithPeak = "AllowOverlapWithPeak";

        /// <summary>
        /// Key for the AllowLabelCollisions parameter in PSetChromPeakLabel
        /// </summary>
        public static readonly string KeyAllowLabelCollisions = "AllowLabelCollisions";

        /// <summary>
        /// Key for the VerticalLabels parameter in PSetChromPeakLabel
        /// </summary>
        public static readonly string KeyVerticalLabels = "VerticalLabels";

        /// <summary>
        /// Default constructor
        /// </summary>
        public PSetChromPeakLabel()
        {
            // Label choices come from the peak attribute definitions, so a new label option
            // appears only when ChromPeak adds and supports the attribute.
            IResultAttributeDefinitions allowedLabels = ChromPeak.PeakAttributeDefs;
            var attributes = allowedLabels.SupportedAttributes;

            List<ResultAttribute> attributesFiltered = new List<ResultAttribute>();
            for (int i = 0; i < attributes.Count; ++i)
            {
                // Null_PeakOrder passes SuitableForObjectLabel but is still left out of the
                // chromatogram label choices.
                if (allowedLabels.SuitableForObjectLabel(attributes[i]) && attributes[i] != ResultAttribute.Null_PeakOrder)
                {
                    attributesFiltered.Add(attributes[i]);
                }
            }

            // One extra slot is kept so that NoValue can lead the list. For example, 7 filtered
            // attributes give 8 choices, with NoValue at index 0.
            ResultAttribute[] choices = new ResultAttribute[attributesFiltered.Count + 1];

            // NoValue lets the user turn a label off. Validate also relies on it, because it is
            // the only value that primary and secondary may share.
            choices[0] = ResultAttribute.NoValue;

            for (int i = 0; i < attributesFiltered.Count; ++i)
            {
                choices[i+1] = attributesFiltered[i];
            }

            EnumParameter<ResultAttribute> primary = new EnumParameter<ResultAttribute>();
            // The parameter is read back after SetParameter, and every setting below goes to the
            // instance the set holds. If the local object were configured without this re-fetch, a
            // copy stored by SetParameter would keep no defaults or choices.
            SetParameter(KeyPrimaryPeakLabel, primary);
            primary = GetParameter(KeyPrimaryPeakLabel) as EnumParameter<ResultAttribute>;
            primary.Value = ResultAttribute.Mass_Peak;
            primary.DefaultValue = ResultAttribute.Mass_Peak;
            // Both label parameters share one choices array, so a change to its contents would
            // affect both.
            primary.ValueChoices = choices;
            // With the restriction on, only the values in choices are accepted, so the defaults
            // Mass_Peak and Retention_Time must stay in the filtered list.
            primary.RestrictValueToChoices = true;

            EnumParameter<ResultAttribute> secondary = new EnumParameter<ResultAttribute>();
            SetParameter(KeySecondaryPeakLabel, secondary);
            secondary = GetParameter(KeySecondaryPeakLabel) as EnumParameter<ResultAttribute>;
            secondary.Value = ResultAttribute.Retention_Time;
            secondary.DefaultValue = ResultAttribute.Retention_Time;
            secondary.ValueChoices = choices;
            secondary.RestrictValueToChoices = true;

            BoolParameter topPlotOnly = new BoolParameter();
            SetParameter(KeyLabelTopPlotOnly, topPlotOnly);
            topPlotOnly = GetParameter(KeyLabelTopPlotOnly) as BoolParameter;
            topPlotOnly.Value = true;
            topPlotOnly.DefaultValue = true;
            topPlotOnly.DisplayName = Resources.PSetChromPeakLabel_LabelTopPlotOnly;

            BoolParameter allowOverlap = new BoolParameter();
            SetParameter(KeyAllowOverlapWithPeak, allowOverlap);
            allowOverlap = GetParameter(KeyAllowOverlapWithPeak) as BoolParameter;
            allowOverlap.Value = true;
            allowOverlap.DefaultValue = true;
            allowOverlap.DisplayName = Resources.PSetChromPeakLabel_AllowOverlapWithPeak;

            BoolParameter allowCollision = new BoolParameter();
            SetParameter(KeyAllowLabelCollisions, allowCollision);
            allowCollision = GetParameter(KeyAllowLabelCollisions) as BoolParameter;
            allowCollision.Value = false;
            allowCollision.DefaultValue = false;
            allowCollision.DisplayName = Resources.PSetChromPeakLabel_AllowOverlapWithOtherLabels;

            BoolParameter vertical = new BoolParameter();
            SetParameter(KeyVerticalLabels, vertical);
            vertical = GetParameter(KeyVerticalLabels) as BoolParameter;
            vertical.Value = false;
            vertical.DefaultValue = false;
            vertical.DisplayName = Resources.PSetChromPeakLabel_VerticalLabels;
        }

            /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">The PSetChromPeakLabel instance to copy from.</param>
        public PSetChromPeakLabel(PSetChromPeakLabel source)
            : base(source)
        {
        }

        /// <summary>
        /// Creates a copy of this PSetChromPeakLabel instance.
        /// </summary>
        /// <returns>A copy of this PSetChromPeakLabel instance.</returns>
        protected override IParameter MakeClone()
        {
            // Cloning goes through the copy constructor, which copies only what ParameterSet
            // copies.
            return new PSetChromPeakLabel(this);
        }

        /// <summary>
        /// Validates all parameters stored in this instance.
        /// </summary>
        /// <returns>Returns 'true' if all parameters are valid,
        /// 'false' otherwise.</returns>
        public override bool Validate()
        {
            // The lock on this keeps the base validation and the label check, which both write
            // IsValid and messages, from interleaving with another Validate call on the same set.
            lock (this)
            {
                bool isValid = base.Validate();

                // The label check runs only when the base validation passed, so in that case at
                // most the base messages are set. Two identical labels are rejected unless both
                // are NoValue, which means both labels are off.
                if (isValid && PrimaryPeakLabel == SecondaryPeakLabel && PrimaryPeakLabel != ResultAttribute.NoValue)
                {
                    isValid = false;

                    StringBuilder m = new StringBuilder();

                    m.Append(Resources.PSetChromPeakLabel_ValidationMsg_1);

                    // Both parameters are marked invalid with the same message, so the error shows
                    // on whichever control the user is looking at.
                    this[KeyPrimaryPeakLabel].IsValid = false;
                    this[KeyPrimaryPeakLabel].ValidationMessage = m.ToString();

                    this[KeySecondaryPeakLabel].IsValid = false;
                    this[KeySecondaryPeakLabel].ValidationMessage = m.ToString();
                }

                // IsValid is always overwritten here, so a set that failed before becomes valid
                // again once the labels differ.
                this.IsValid = isValid;
                return isValid;
            }
        }

        /// <summary>
        /// Creates a copy of this IPSetChromPeakLabel instance.
        /// </summary>
        /// <returns>A copy of this IPSetChromPeakLabel instance.</returns>
        public IPSetPeakLabel Clone()
        {
            // The cast always succeeds, because MakeClone returns a PSetChromPeakLabel.
            return MakeClone() as IPSetPeakLabel;
        }

        /// <summary>
        /// Returns a bool value indicating whether this IPSetOptions instance is equal to
        /// a specified IPSetPeakLabel instance.
        /// </summary>
        /// <param name="other">An IPSetPeakLabel instance to compare to this instance.</param>
        /// <returns>true if this IPSetPeakLabel instance has the same values as the
        /// other parameter; otherwise, false.</returns>
        public bool Equals(IPSetPeakLabel other)
        {
            // Equality is value equality as ParameterSet defines it, not reference equality.
            return base.Equals(other);
        }

        /// <summary>
        /// Property providing access to the primary peak label
        /// </summary>
        public ResultAttribute PrimaryPeakLabel
        {
            get
            {
                // The getter and setter depend on the key holding an enum parameter. If another
                // type were stored under this key, the as cast would yield null and the access
                // would throw.
                IEnumParameter<ResultAttribute> l = this[KeyPrimaryPeakLabel] as IEnumParameter<ResultAttribute>;
                return l.Value;
            }
            set
            {
                IEnumParameter<ResultAttribute> l = this[KeyPrimaryPeakLabel] as IEnumParameter<ResultAttribute>;
                l.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the secondary peak label
        /// </summary>
        public ResultAttribute SecondaryPeakLabel
        {
            get
            {
                IEnumParameter<ResultAttribute> l = this[KeySecondaryPeakLabel] as IEnumParameter<ResultAttribute>;
                return l.Value;
            }
            set
            {
                IEnumParameter<ResultAttribute> l = this[KeySecondaryPeakLabel] as IEnumParameter<ResultAttribute>;
                l.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the topPlotOnly
        /// </summary>
        public bool LabelTopPlotOnly
        {
            get
            {
                IBoolParameter b = this[KeyLabelTopPlotOnly] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyLabelTopPlotOnly] as IBoolParameter;
                b.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the allowOverlap
        /// </summary>
        public bool AllowOverlapWithPeak
        {
            get
            {
                IBoolParameter b = this[KeyAllowOverlapWithPeak] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyAllowOverlapWithPeak] as IBoolParameter;
                b.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the allowCollision
        /// </summary>
        public bool AllowLabelCollisions
        {
            get
            {
                IBoolParameter b = this[KeyAllowLabelCollisions] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyAllowLabelCollisions] as IBoolParameter;
                b.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the "is label vertical" flag.
        /// </summary>
        public bool VerticalLabels
        {
            get
            {
                IBoolParameter b = this[KeyVerticalLabels] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyVerticalLabels] as IBoolParameter;
                b.Value = value;
            }
        }

        /// <summary>
        /// Property which controls whether labels are drawn as defined in the enhanced peak label settings.
        /// Always false for chromatogram peaks; present so that the IPSetPeakLabel interface is satisfied.
        /// </summary>
        public bool DARPeakLabel
        {
            get
            {
                // The getter always returns false and the setter drops its value, so chromatogram
                // labels never use DAR labelling, whatever a caller sets.
                return false;
            }
            set
            {
            }
        }
    }

    /// <summary>
    /// A set of basic peak labeling parameters for centroided peaks.
    /// </summary>
    [Serializable]
    public class PSetMsPeakLabel : ParameterSet, IPSetPeakLabel
    {
        /// <summary>
        /// Internal version counter
        /// </summary>
        private readonly int m_version;

        /// <summary>
        /// Key for the PrimaryPeakLabel parameter in PSetMsPeakLabel
        /// </summary>
        public static readonly string KeyPrimaryPeakLabel = "PrimaryPeakLabel";

        /// <summary>
        /// Key for the SecondaryPeakLabel parameter in PSetMsPeakLabel
        /// </summary>
        public static readonly string KeySecondaryPeakLabel = "SecondaryPeakLabel";

        /// <summary>
        /// Key for the LabelTopPlotOnly parameter in PSetMsPeakLabel
        /// </summary>
        public static readonly string KeyLabelTopPlotOnly = "LabelTopPlotOnly";

        /// <summary>
        /// Key for the AllowOverlapWithPeak parameter in PSetMsPeakLabel
        /// </summary>
        public static readonly string KeyAllowOverlapWithPeak = "AllowOverlapWithPeak";

        /// <summary>
        /// Key for the AllowLabelCollisions parameter in PSetMsPeakLabel
        /// </summary>
        public static readonly string KeyAllowLabelCollisions = "AllowLabelCollisions";

        /// <summary>
        /// Key for the VerticalLabels parameter in PSetMsPeakLabel
        /// </summary>
        public static readonly string KeyVerticalLabels = "VerticalLabels";

        /// <summary>
        /// Key for the DARPeakLabel parameter in PSetMsPeakLabel
        /// </summary>
        public static readonly string KeyDARPeakLabel = "DARPeakLabel";

        /// <summary>
        /// Bool indicating app features include Bioconfirm and/or Qual
        /// </summary>
        protected static bool m_isQualOrBioConfirm = AppFeatureConfig.IsBioconfirm() || AppFeatureConfig.IsQual();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PSetMsPeakLabel()
        {
            // This set takes its choices from the MS peak attribute definitions, not from the
            // chromatogram ones.
            IResultAttributeDefinitions allowedLabels = MsPeak.PeakAttributeDefs;
            var attributes = allowedLabels.SupportedAttributes;

            List<ResultAttribute> attributesFiltered = new List<ResultAttribute>();
            // NoValue is added first so that it is always choice 0, as in the chromatogram set.
            attributesFiltered.Add(ResultAttribute.NoValue);
            for (int i = 0; i < attributes.Count; ++i)
            {
                // Background, local S/N, feature-row and peak-order attributes are excluded from
                // MS labels, even when the definitions mark them as suitable.
                if (allowedLabels.SuitableForObjectLabel(attributes[i]) && attributes[i] != ResultAttribute.Specific_Background_Intensity
                    && attributes[i] != ResultAttribute.Specific_Background_Index && attributes[i] != ResultAttribute.Local_SNRatio && attributes[i] != ResultAttribute.FeatureRowEntityId
                    && attributes[i] != ResultAttribute.Null_PeakOrder)
                {
                    attributesFiltered.Add(attributes[i]);
                }
            }

            ResultAttribute[] choices = attributesFiltered.ToArray();

            EnumParameter<ResultAttribute> primary = new EnumParameter<ResultAttribute>();
            SetParameter(KeyPrimaryPeakLabel, primary);
            primary = GetParameter(KeyPrimaryPeakLabel) as EnumParameter<ResultAttribute>;
            primary.Value = ResultAttribute.Mass_Peak;
            primary.DefaultValue = ResultAttribute.Mass_Peak;
            primary.ValueChoices = choices;
            primary.RestrictValueToChoices = true;

            EnumParameter<ResultAttribute> secondary = new EnumParameter<ResultAttribute>();
            SetParameter(KeySecondaryPeakLabel, secondary);
            secondary = GetParameter(KeySecondaryPeakLabel) as EnumParameter<ResultAttribute>;
            // The default secondary label here is Height. The chromatogram set uses Retention_Time
            // instead.
            secondary.Value = ResultAttribute.Height;
            secondary.DefaultValue = ResultAttribute.Height;
            secondary.ValueChoices = choices;
            secondary.RestrictValueToChoices = true;

            BoolParameter topPlotOnly = new BoolParameter();
            SetParameter(KeyLabelTopPlotOnly, topPlotOnly);
            topPlotOnly = GetParameter(KeyLabelTopPlotOnly) as BoolParameter;
            topPlotOnly.Value = true;
            topPlotOnly.DefaultValue = true;
            topPlotOnly.DisplayName = Resources.PSetMSPeakLabel_LabelTopPlotOnly;

            BoolParameter allowOverlap = new BoolParameter();
            SetParameter(KeyAllowOverlapWithPeak, allowOverlap);
            allowOverlap = GetParameter(KeyAllowOverlapWithPeak) as BoolParameter;
            allowOverlap.Value = true;
            allowOverlap.DefaultValue = true;
            allowOverlap.DisplayName = Resources.PSetMSPeakLabel_AllowOverlapWithPeak;

            BoolParameter allowCollision = new BoolParameter();
            SetParameter(KeyAllowLabelCollisions, allowCollision);
            allowCollision = GetParameter(KeyAllowLabelCollisions) as BoolParameter;
            allowCollision.Value = false;
            allowCollision.DefaultValue = false;
            allowCollision.DisplayName = Resources.PSetMSPeakLabel_AllowOverlapWithOtherLabels;

            BoolParameter vertical = new BoolParameter();
            SetParameter(KeyVerticalLabels, vertical);
            vertical = GetParameter(KeyVerticalLabels) as BoolParameter;
            // The default for vertical labels depends on the application features. It is read
            // once, when the type is initialised, not for each instance.
            vertical.Value = m_isQualOrBioConfirm;
            vertical.DefaultValue = m_isQualOrBioConfirm;
            vertical.DisplayName = Resources.PSetMSPeakLabel_VerticalLabels;

            BoolParameter darPeak = new BoolParameter();
            SetParameter(KeyDARPeakLabel, darPeak);
            darPeak = GetParameter(KeyDARPeakLabel) as BoolParameter;
            // DAR labelling is on by default only in Qual or BioConfirm configurations.
            darPeak.Value = m_isQualOrBioConfirm;
            darPeak.DefaultValue = m_isQualOrBioConfirm;
            darPeak.DisplayName = Resources.PSetMSPeakLabel_DARPeakLabels;

            // This call runs last, after every parameter exists, so it can change any of them for
            // the current feature configuration.
            InitializeForAppFeatureConfiguration();
        }

        /// <summary>
        /// Copy constructor for PSetMsPeakLabel
        /// </summary>
        /// <param name="source">The PSetMsPeakLabel instance to copy from.</param>
        public PSetMsPeakLabel(PSetMsPeakLabel source)
            : base(source)
        {
        }

        /// <summary>
        /// Creates a copy of this PSetMsPeakLabel instance.
        /// </summary>
        /// <returns>A copy of this PSetMsPeakLabel instance.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetMsPeakLabel(this);
        }

        /// <summary>
        /// Validates all parameters stored in this instance.
        /// </summary>
        /// <returns>Returns 'true' if all parameters are valid, 'false' otherwise.</returns>
        public override bool Validate()
        {
            lock (this)
            {
                bool isValid = base.Validate();

                // The same rule as in the chromatogram set applies here: primary and secondary
                // must differ unless both are NoValue.
                if (isValid && PrimaryPeakLabel == SecondaryPeakLabel && PrimaryPeakLabel != ResultAttribute.NoValue)
                {
                    isValid = false;

                    StringBuilder m = new StringBuilder();

                    m.Append(Resources.PSetMSPeakLabel_ValidationMsg_1);

                    this[KeyPrimaryPeakLabel].IsValid = false;
                    this[KeyPrimaryPeakLabel].ValidationMessage = m.ToString();

                    this[KeySecondaryPeakLabel].IsValid = false;
                    this[KeySecondaryPeakLabel].ValidationMessage = m.ToString();
                }

                // IsValid is reset on every call, so it reflects only the latest validation.
                this.IsValid = isValid;
                return isValid;
            }
        }

        /// <summary>
        /// Creates a copy of this IPSetPeakLabel instance.
        /// </summary>
        /// <returns>A copy of this IPSetPeakLabel instance.</returns>
        public IPSetPeakLabel Clone()
        {
            return MakeClone() as IPSetPeakLabel;
        }

        /// <summary>
        /// Returns a bool value indicating whether this IPSetOptions instance is equal to
        /// a specified IPSetPeakLabel instance.
        /// </summary>
        /// <param name="other">An IPSetPeakLabel instance to compare to this instance.</param>
        /// <returns>true if this IPSetPeakLabel instance has the same values as the
        /// other parameter; otherwise, false.</returns>
        public bool Equals(IPSetPeakLabel other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Property providing access to the primary peak label
        /// </summary>
        public ResultAttribute PrimaryPeakLabel
        {
            get
            {
                IEnumParameter<ResultAttribute> l = this[KeyPrimaryPeakLabel] as IEnumParameter<ResultAttribute>;
                return l.Value;
            }
            set
            {
                IEnumParameter<ResultAttribute> l = this[KeyPrimaryPeakLabel] as IEnumParameter<ResultAttribute>;
                l.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the secondary peak label
        /// </summary>
        public ResultAttribute SecondaryPeakLabel
        {
            get
            {
                IEnumParameter<ResultAttribute> l = this[KeySecondaryPeakLabel] as IEnumParameter<ResultAttribute>;
                return l.Value;
            }
            set
            {
                IEnumParameter<ResultAttribute> l = this[KeySecondaryPeakLabel] as IEnumParameter<ResultAttribute>;
                l.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the topPlotOnly
        /// </summary>
        public bool LabelTopPlotOnly
        {
            get
            {
                IBoolParameter b = this[KeyLabelTopPlotOnly] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyLabelTopPlotOnly] as IBoolParameter;
                b.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the allowOverlap
        /// </summary>
        public bool AllowOverlapWithPeak
        {
            get
            {
                IBoolParameter b = this[KeyAllowOverlapWithPeak] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyAllowOverlapWithPeak] as IBoolParameter;
                b.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the allowCollision
        /// </summary>
        public bool AllowLabelCollisions
        {
            get
            {
                IBoolParameter b = this[KeyAllowLabelCollisions] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyAllowLabelCollisions] as IBoolParameter;
                b.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the "is label vertical" flag.
        /// </summary>
        public bool VerticalLabels
        {
            get
            {
                IBoolParameter b = this[KeyVerticalLabels] as IBoolParameter;
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyVerticalLabels] as IBoolParameter;
                b.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the "DAR peak label" flag.
        /// </summary>
        public bool DARPeakLabel
        {
            get
            {
                IBoolParameter b = this[KeyDARPeakLabel] as IBoolParameter; 
                return b.Value;
            }
            set
            {
                IBoolParameter b = this[KeyDARPeakLabel] as IBoolParameter; 
                b.Value = value;
            }
        }

    }

    /// <summary>
    /// A set of basic peak labeling parameters for deconvoluted peaks.
    /// </summary>
    [Serializable]
    public class PSetDeconvolutedPeakLabel : PSetMsPeakLabel
    {

        /// <summary>
        /// Restricts deconvoluted label options to those specific to biocomfirm.
        /// </summary>
        public PSetDeconvolutedPeakLabel()
        {
            // The base constructor has already built all parameters. This step only narrows them
            // when BioConfirm is active, and in other configurations the set is the same as
            // PSetMsPeakLabel.
            if (AppFeatureConfig.IsBioconfirm())
            {
                var primary = GetParameter(PSetMsPeakLabel.KeyPrimaryPeakLabel) as EnumParameter<ResultAttribute>;
                // SpectrumName must still be in the choices after BioConfirmLabels filters them,
                // or the restricted parameter would hold a value it does not offer.
                primary.Value = ResultAttribute.SpectrumName;
                primary.DefaultValue = ResultAttribute.SpectrumName;
                var secondary = GetParameter(PSetMsPeakLabel.KeySecondaryPeakLabel) as EnumParameter<ResultAttribute>;
                // The default secondary label is NoValue. That default passes Validate, because it
                // differs from SpectrumName.
                secondary.Value = ResultAttribute.NoValue;
                secondary.DefaultValue = ResultAttribute.NoValue;
                // The defaults are set before the choices are narrowed. This order is safe only
                // because neither default is removed by the filter.
                primary.ValueChoices = BioConfirmLabels(primary.ValueChoices);
                secondary.ValueChoices = BioConfirmLabels(secondary.ValueChoices);
            }
        }

        /// <summary>
        /// Reduces deconvoluted label choices to those specific to biocomfirm.
        /// O=No value allowed.
        /// </summary>
        /// <param name="choices">Original selection list.</param>
        /// <returns>Reduced selection list.</returns>
        protected ResultAttribute[] BioConfirmLabels(ResultAttribute[] choices)
        {
            // This filter removes Accession_Id, Theoretical_Mass and SNRatio and keeps every other
            // choice in its original order. NoValue always stays, so a label can still be turned
            // off.
            return choices
                .Where(
                    choice =>
                    {
                        switch (choice)
                        {
                            case ResultAttribute.Accession_Id:
                            case ResultAttribute.Theoretical_Mass:
                                return false;
                        }
                        return (!(choice == ResultAttribute.SNRatio));
                    })
                .ToArray();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">The source instance to copy.</param>
        public PSetDeconvolutedPeakLabel(PSetDeconvolutedPeakLabel source)
            : base(source)
        {
        }

        /// <summary>
        /// Clone specific to deconvoluted label set.
        /// </summary>
        /// <returns>The clone instance.</returns>
        protected override IParameter MakeClone()
        {
            // This override is needed so that a clone keeps the deconvoluted type and does not
            // become a plain PSetMsPeakLabel.
            return new PSetDeconvolutedPeakLabel(this);
        }
    }
}
