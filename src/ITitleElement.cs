namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An element of a plot title.
    /// </summary>
    public interface ITitleElement
    {
        /// <summary>
        /// Gets the display name.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the element type.
        /// </summary>
        TitleElementType ElementType { get; }

        /// <summary>
        /// Gets the separator.
        /// </summary>
        string Separator { get; }

        /// <summary>
        /// Gets the sub element list.
        /// </summary>
        ICoreList<ITitleSubElement> SubElementList { get; }

        /// <summary>
        /// Returns a copy.
        /// </summary>
        ITitleElement Clone();
    }
}
