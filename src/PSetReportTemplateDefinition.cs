using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// <see cref="IParameterSet"/>-derived class for handling of report template header
    /// and body parameters.
    /// </summary>
    [Serializable]
    public class PSetReportTemplateDefinition : ParameterSet, IPSetReportTemplateDefinition
    {
        private readonly int m_version = 0;
        
        /// <summary>
        /// The key for the TemplateName parameter
        /// </summary>
        public static readonly string KeyTemplateName = "Name";

        /// <summary>
        /// The key for the ReportTemplateType parameter
        /// </summary>
        public static readonly string KeyReportTemplateType = "ReportTemplateType";

        /// <summary>
        /// Constructor.
        /// </summary>
        public PSetReportTemplateDefinition()
        {
            // The template name starts empty. Validate adds no rule for it, so an empty name
            // counts as valid as far as the base validation allows.
            StringParameter templateName = new StringParameter();
            SetParameter(KeyTemplateName, templateName);
            // The parameter is re-fetched so that the defaults are set on the instance stored in
            // the set.
            templateName = GetParameter(KeyTemplateName) as StringParameter;
            templateName.Value = string.Empty;
            templateName.DefaultValue = string.Empty;

            EnumParameter<ReportStyleType> reportTemplateType = new EnumParameter<ReportStyleType>();
            SetParameter(KeyReportTemplateType, reportTemplateType);
            reportTemplateType = GetParameter(KeyReportTemplateType) as EnumParameter<ReportStyleType>;
            // Classic is both the initial value and the reset value of the report style.
            reportTemplateType.Value = ReportStyleType.Classic;
            reportTemplateType.DefaultValue = ReportStyleType.Classic;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">The PSetReportTemplateDefinition instance to copy from.</param>
        public PSetReportTemplateDefinition(PSetReportTemplateDefinition source)
            : base(source)
        {
        }

        /// <summary>
        /// Creates a copy of this PSetReportTemplateDefinition instance.
        /// </summary>
        /// <returns>A copy of this PSetReportTemplateDefinition instance.</returns>
        protected override IParameter MakeClone()
        {
            return new PSetReportTemplateDefinition(this);
        }

        /// <summary>
        /// Validates all parameters stored in this instance.
        /// </summary>
        /// <returns>Returns 'true' if all parameters are valid</returns>
        public override bool Validate()
        {
            // The lock matches the other parameter sets, so Validate and the IsValid update happen
            // as one step.
            lock (this)
            {
                bool isValid = base.Validate();
                this.IsValid = isValid;
                return isValid;
            }
        }

        /// <summary>
        /// Creates a copy of this IPSetReportTemplateDefinition instance.
        /// </summary>
        /// <returns>A copy of this IPSetReportTemplateDefinition instance.</returns>
        public IPSetReportTemplateDefinition Clone()
        {
            // The cast always succeeds, because MakeClone returns this class.
            return MakeClone() as IPSetReportTemplateDefinition;
        }

        /// <summary>
        /// Returns a bool value indicating whether this IPSetReportTemplateDefinition instance is equal to
        /// a specified IPSetReportTemplateDefinition instance.
        /// </summary>
        /// <param name="other">An IPSetReportTemplateDefinition instance to compare to this instance.</param>
        /// <returns>true if this IPSetReportTemplateDefinition instance has the same values as the
        /// other parameter; otherwise, false.</returns>
        public bool Equals(IPSetReportTemplateDefinition other)
        {
            return base.Equals(other);
        }
	    
        /// <summary>
        /// Property providing access to the template name.
        /// </summary>
        string IPSetReportTemplateDefinition.TemplateName
        {
            // The property is implemented explicitly, so callers reach it only through
            // IPSetReportTemplateDefinition.
            get
            {
                IStringParameter sInfo = this[KeyTemplateName] as IStringParameter;
                return sInfo.Value;
            }
            set
            {
                IStringParameter sInfo = this[KeyTemplateName] as IStringParameter;
                sInfo.Value = value;
            }
        }

        /// <summary>
        /// Property providing access to the report style type.
        /// </summary>
        ReportStyleType IPSetReportTemplateDefinition.ReportTemplate
        {
            get
            {
                // Direct casts to the concrete EnumParameter type require that the key holds
                // exactly that type.
                EnumParameter<ReportStyleType> type = this[KeyReportTemplateType] as EnumParameter<ReportStyleType>;
                return type.Value;
            }
            set
            {
                EnumParameter<ReportStyleType> type = this[KeyReportTemplateType] as EnumParameter<ReportStyleType>;
                type.Value = value;
            }
        }
    }
}
