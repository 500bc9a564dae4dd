// Stands in for the chemistry data dictionary of the outside chemistry library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Chemical information accepted on this instrument.
    /// </summary>
    public interface IChemDataDictionary
    {
    }
}
