/*
 * Lists report template styles, numbered without gaps from zero to twenty, each number having
 * exactly one name.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The style of a report template.
    /// </summary>
    public enum ReportStyleType
    {
        Plot = 0,
        Table = 1,
        QA = 2,
        Quant = 3,
        MSTune = 4,
        QualMethod = 5,
        Compound = 6,
        Protein = 7,
        Digest = 8,
        Glycan = 9,
        TargetPlusImpurities = 10,
        SequenceConfirmation = 11,
        SamplePurity = 12,
        TargetScreening = 13,
        CompoundDiscovery = 14,
        Classic = 15,
        User = 16,
        /// <summary>
        /// The styles after User continue the same sequence, so their numbers stay distinct from
        /// every earlier style.
        /// </summary>
        ReportStyle65 = 17,
        ReportStyleB04Unknown = 18,
        ReportStyleB04Intermediate = 19,
        ReportStyleB04Enhanced = 20
    }
}
