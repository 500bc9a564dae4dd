namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Description of a chromatogram.
    /// </summary>
    public interface IChromDescription : IDescription
    {
        /// <summary>
        /// Gets the chromatogram sub-type.
        /// </summary>
        ChromSubType ChromSubType { get; }

        /// <summary>
        /// Gets or sets the chromatogram type.
        /// </summary>
        ChromType ChromType { get; set; }

        /// <summary>
        /// Gets or sets the compound numbers.
        /// </summary>
        ICoreList<int> CompoundNumbers { get; set; }

        /// <summary>
        /// True when the signal is summed over cycles.
        /// </summary>
        bool IsCycleSummed { get; }

        /// <summary>
        /// Gets the signal description.
        /// </summary>
        string SignalDescription { get; }

        /// <summary>
        /// Gets the signal name.
        /// </summary>
        string SignalName { get; }
    }
}
