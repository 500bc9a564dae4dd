namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An object that can hand out a read-only view of itself.
    /// </summary>
    public interface IReadOnly
    {
        /// <summary>
        /// True for a read-only view.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Returns a read-only view of this object, or the object itself if it is one.
        /// </summary>
        IReadOnly ReadOnly();
    }
}
