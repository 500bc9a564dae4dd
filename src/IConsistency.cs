namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An object that caches values derived from its state and rebuilds them on demand.
    /// </summary>
    public interface IConsistency
    {
        /// <summary>
        /// While true, the object reports no change and is not rebuilt.
        /// </summary>
        bool CheckingSuspended { get; set; }

        /// <summary>
        /// True when the derived values are stale.
        /// </summary>
        bool HasChanged { get; }

        /// <summary>
        /// Rebuilds the derived values if they are stale.
        /// </summary>
        void MakeConsistent();
    }
}
