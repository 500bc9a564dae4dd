using System.Data;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The results of a mass or formula calculation.
    /// </summary>
    public interface ICalculatorResults : IResult, IConvertibleValueContainer
    {
        ICalculatorResults Clone();
        DataSet DataSet { get; }
        IResultAttributeDefinitions ItemAttributeDefinitions { get; }
    }
}
