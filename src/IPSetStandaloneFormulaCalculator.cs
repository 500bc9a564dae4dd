namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the standalone formula calculator parameters.
    /// </summary>
    public interface IPSetStandaloneFormulaCalculator : IParameterSet
    {
    }
}
