// Stands in for the method overrides of the chemistry data dictionary of the outside chemistry library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Chemical information that a method sets over the dictionary.
    /// </summary>
    public interface IChemDataDictionaryOverrides
    {
        /// <summary>Chemistry information of the current method.</summary>
        IMethodCDD MethodCDDInformation { get; set; }
    }
}
