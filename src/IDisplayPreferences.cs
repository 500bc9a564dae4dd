namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Display preferences of a data object.
    /// </summary>
    public interface IDisplayPreferences
    {
        /// <summary>
        /// Gets the display group.
        /// </summary>
        int DisplayGroup { get; }

        /// <summary>
        /// True when the item is exhibited.
        /// </summary>
        bool Exhibit { get; }

        /// <summary>
        /// True when the item is highlighted.
        /// </summary>
        bool Highlighted { get; }

        /// <summary>
        /// Gets the icon status.
        /// </summary>
        IconStatus IconStatus { get; }

        /// <summary>
        /// Gets the line definition.
        /// </summary>
        ILineDefinition LineDefinition { get; }

        /// <summary>
        /// Gets the validation status.
        /// </summary>
        ValidationStatus ValidationStatus { get; }

        /// <summary>
        /// True when the item is visible.
        /// </summary>
        bool Visible { get; }
    }
}
