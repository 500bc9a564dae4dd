/*
 * Declares a mass spectral peak that extends IPeak with observed versus calculated m/z, charge
 * state, isotope cluster and a saturation warning. It also holds formula and ion species strings
 * from generated, reference and target sources.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A mass spectral peak.
    /// </summary>
    public interface IMsPeak : IPeak
    {
        /// <summary>
        /// Both m/z differences have getters only; only CalculatedMz and its anchor flag are
        /// settable among the m/z members.
        /// </summary>
        double AbsoluteMzDifference { get; }
        double RelativeMzDifference { get; }
        double CalculatedMz { get; set; }
        bool CalculatedMzIsAnchor { get; set; }
        int ChargeState { get; set; }
        int IsotopeCluster { get; set; }
        bool SaturationWarning { get; set; }
        ObservedIonType ObservedIonType { get; set; }
        string IonSpecies { get; }
        string CompoundName { get; set; }
        string GeneratedFormulaIonSpecies { get; set; }
        string GeneratedMolecularFormula { get; set; }
        string NeutralLossFormula { get; set; }
        string ProductIonName { get; set; }
        string ReferenceIonSpecies { get; set; }
        string ReferenceMolecularFormula { get; set; }
        /// <summary>
        /// SummaryMolecularFormula and IonSpecies have getters only, unlike the settable generated,
        /// reference and target strings.
        /// </summary>
        string SummaryMolecularFormula { get; }
        string TargetCpdIonSpecies { get; set; }
        string TargetMolecularFormula { get; set; }
    }
}
