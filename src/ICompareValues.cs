namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An object that can compare its values alone with another object.
    /// </summary>
    public interface ICompareValues
    {
        /// <summary>
        /// True when the other object holds the same values.
        /// </summary>
        bool ValueEquals(IParameter other);
    }
}
