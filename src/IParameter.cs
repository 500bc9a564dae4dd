using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A named, validated value held in a parameter set and written to XML.
    /// </summary>
    public interface IParameter : ICollectionElement, ICloneable
    {
        /// <summary>Raised when the value changes.</summary>
        event ValueChangeEventHandler ValueChangedEvent;

        /// <summary>Raised when the validity is set.</summary>
        event ValidationSetEventHandler ValidationSetEvent;

        /// <summary>Key of the parameter within its set.</summary>
        string UsageKey { get; set; }

        /// <summary>Name shown to the user.</summary>
        string DisplayName { get; set; }

        /// <summary>Format used to turn the value into text.</summary>
        string RecommendedFormat { get; set; }

        /// <summary>Whether the last validation passed.</summary>
        bool IsValid { get; set; }

        /// <summary>Message of the last failed validation.</summary>
        string ValidationMessage { get; set; }

        /// <summary>Whether the parameter appears in reports.</summary>
        bool IsReportable { get; set; }

        /// <summary>Whether the parameter applies to the current settings.</summary>
        bool Applicable { get; set; }

        /// <summary>Feature configuration tag of the parameter.</summary>
        long FeatureConfigTag { get; set; }

        /// <summary>How the value takes part in unit conversion.</summary>
        ConversionSupport ConversionSupport { get; set; }

        /// <summary>Type of the lower limit.</summary>
        LimitType MinimumLimitType { get; set; }

        /// <summary>Type of the upper limit.</summary>
        LimitType MaximumLimitType { get; set; }

        /// <summary>The value as text.</summary>
        string ValueString { get; }

        /// <summary>The default value as text.</summary>
        string DefaultValueString { get; }

        /// <summary>The value as text with extra digits.</summary>
        string ExtendedValueString { get; }

        /// <summary>The units of the value as text.</summary>
        string GetUnitString(bool abbreviate);

        /// <summary>The allowed values as text.</summary>
        string LimitString(bool withType);

        /// <summary>Checks the value and sets IsValid and ValidationMessage.</summary>
        bool Validate();

        /// <summary>Sets the value to the default value.</summary>
        void SetToDefault();

        /// <summary>Makes a deep copy of the parameter.</summary>
        new IParameter Clone();

        /// <summary>Copies the source parameter into this one.</summary>
        void CopyFrom(IParameter source);

        /// <summary>True when the other parameter holds the same state.</summary>
        bool Equals(IParameter other);
    }
}
