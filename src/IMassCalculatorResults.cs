namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The results of a mass calculation.
    /// </summary>
    public interface IMassCalculatorResults : ICoreList<ICalculatedMass>, ICalculatorResults, IAdjustDelayTime
    {
        new IMassCalculatorResults Clone();
    }
}
