/*
 * Declares one isotope peak of a candidate formula, with observed Mz and Height beside calculated
 * m/z and height, and the differences and percentages between them.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// One isotope peak of a candidate formula.
    /// </summary>
    public interface IFormulaMsDetail
    {
        double CalculatedHeight { get; set; }
        double CalculatedHeightPercent { get; }
        double CalculatedHeightSumPercent { get; }
        double CalculatedMz { get; set; }
        IFormulaMsDetail Clone();
        long ID { get; set; }
        IResultAttributeDefinitions ItemAttributeDefinitions { get; }
        IResultAttributeDefinitions ListAttributeDefinitions { get; }
        /// <summary>
        /// The two differences and the four percent values have getters only, so a caller cannot
        /// set them through this interface.
        /// </summary>
        double Difference { get; }
        double RelativeDifference { get; }
        double Height { get; set; }
        double HeightPercent { get; }
        double HeightSumPercent { get; }
        double Mz { get; set; }
        IUnitsAndPrecision UnitsAndPrecision(DataValueType dvType);
    }
}
