namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the results option parameters.
    /// </summary>
    public interface IPSetResultsOption : IParameterSet
    {
        AlgorithmType ResultsAlgorithmType { get; set; }
        bool UsedForAutomation { get; set; }
        bool UsedForCompounds { get; set; }
        bool UsedForMatchSequence { get; set; }
    }
}
