/*
 * Declares read-write spectrum extraction settings: scan-level filters, mass range and units,
 * averaging and by-cycle switches, scan ids and the UV device name, plus a typed Clone and Equals.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the spectrum extraction parameters.
    /// </summary>
    public interface IPSetExtractSpectrum : IParameterSet
    {
        bool AverageSpectrum { get; set; }
        new IPSetExtractSpectrum Clone();
        IRange CollisionEnergy { get; set; }
        IRange CompensationField { get; set; }
        IRange DispersionField { get; set; }
        DesiredMSStorageType DesiredMSStorage { get; set; }
        bool Equals(IPSetExtractSpectrum other);
        bool ExtractByCycle { get; set; }
        IRange FragmentorVoltage { get; set; }
        IonPolarity IonPolarityFilter { get; set; }
        IonizationMode IonizationMode { get; set; }
        MSLevel MSLevelFilter { get; set; }
        MSScanType MSScanTypeFilter { get; set; }
        IRange MassRange { get; set; }
        bool MassUnits { get; set; }
        RangeCollection MzOfInterestFilter { get; set; }
        long OrdinalNumber { get; set; }
        System.Collections.Generic.List<int> ScanIds { get; set; }
        long ScanMethodNumber { get; set; }
        /// <summary>
        /// Unlike the single IRange ScanRange of IPSetExtractChrom, this is a RangeCollection, so
        /// several scan ranges can be held at once.
        /// </summary>
        RangeCollection ScanRange { get; set; }
        SpecType SpectrumType { get; set; }
        string UVDeviceName { get; set; }
    }
}
