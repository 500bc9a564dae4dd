using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A part of a plot title element.
    /// </summary>
    public interface ITitleSubElement : ICloneable
    {
        /// <summary>
        /// Gets the display name.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// True when the sub-element is enabled.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// True when the sub-element is optional.
        /// </summary>
        bool IsOptional { get; }

        /// <summary>
        /// Gets the sub element type.
        /// </summary>
        TitleSubElementType SubElementType { get; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        ITitleSubElement Clone();
    }
}
