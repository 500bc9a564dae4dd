using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The name, version and parameters of an algorithm.
    /// </summary>
    public interface IAlgorithmInfo
    {
        string Author { get; }
        string Name { get; }
        List<IParameterSet> ParameterSets { get; }
        string VariationName { get; }
        string Version { get; }
        SpectrumExtractDetails SpectrumDetails { get; }
        IAlgorithmInfo Clone();
    }
}
