/*
 * Declares precision settings keyed by data value type and unit. ParseKey splits a key into that
 * pair, and GetPrecisionInfo and SetPrecisionInfo read and write the entry for it.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the precision parameters.
    /// </summary>
    public interface IPSetPrecision : IParameterSet
    {
        void ParseKey(string key, out DataValueType dvType, out DataUnit unit);
        IPrecisionInfo GetPrecisionInfo(DataValueType dvType, DataUnit unit);
        void SetPrecisionInfo(DataValueType dvType, DataUnit unit, IPrecisionInfo info);
        /// <summary>
        /// Answers through its bool result and hands back the display type and digit count through
        /// two out parameters.
        /// </summary>
        bool GetPrecision(DataValueType dvType, DataUnit units, out DisplayPrecisionType pType, out int pDigits);
        new IPSetPrecision Clone();
        bool Equals(IPSetPrecision other);
    }
}
