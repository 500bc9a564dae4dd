namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A list of ranges sharing units and display precision.
    /// </summary>
    public interface IRangeCollection : IUnitsAndPrecision
    {
        /// <summary>
        /// Removes all ranges.
        /// </summary>
        void SetEmpty();
    }
}
