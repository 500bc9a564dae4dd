namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A mass calculated for one ion species.
    /// </summary>
    public interface ICalculatedMass : IConvertibleValueContainer
    {
        double CalculatedMz { get; set; }
        double MonoisotopicMz { get; set; }
        double MassDefect { get; set; }
        double ReferenceMz { get; set; }
        double Difference { get; }
        double RelativeDifference { get; }
        string IonSpecies { get; set; }
    }
}
