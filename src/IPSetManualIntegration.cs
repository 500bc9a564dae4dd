namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the manual integration parameters.
    /// </summary>
    public interface IPSetManualIntegration : IParameterSet
    {
        double Baseline1X { get; set; }
        double Baseline1Y { get; set; }
        double Baseline2X { get; set; }
        double Baseline2Y { get; set; }
        bool TestForBadBaselines { get; set; }
    }
}
