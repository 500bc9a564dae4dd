namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A units converter whose time conversions take a device delay into account.
    /// </summary>
    public interface IUnitsConverterDelayed
    {
        /// <summary>
        /// Gets or sets the delay applied by the next conversions.
        /// </summary>
        double CurrentDelayTime { get; set; }
    }
}
