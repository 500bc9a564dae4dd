/*
 * Declares the typed view of the chromatogram extraction settings on top of IParameterSet. Callers
 * read and write the filters, the m/z width choices and the device and signal selection through
 * properties. Polarity, MS level, scan type and ionization are filters, while voltages and fields
 * are held as ranges. Whole sets are copied or compared through the typed Clone and Equals.
 * Description, DeviceType and MultipleDevicesPresent offer only getters, so callers cannot set
 * them through this view.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the chromatogram extraction parameters.
    /// </summary>
    public interface IPSetExtractChrom : IParameterSet
    {
        double AsymmetricMzWidthHigh { get; set; }
        double AsymmetricMzWidthLow { get; set; }
        IRange ChargeStateLimits { get; set; }
        ChromType ChromatogramType { get; set; }
        /// <summary>
        /// Hides the base Clone with one typed to this interface, so callers get a copy without a
        /// cast.
        /// </summary>
        new IPSetExtractChrom Clone();
        IRange CollisionEnergy { get; set; }
        IRange CompensationField { get; set; }
        IRange DispersionField { get; set; }
        string Description { get; }
        DesiredMSStorageType DesiredMSStorage { get; set; }
        string DeviceName { get; set; }
        int DeviceType { get; }
        bool DoCycleSum { get; set; }
        /// <summary>
        /// Overload taking the typed interface, beside the Equals every object inherits, so two
        /// extraction sets can be compared directly.
        /// </summary>
        bool Equals(IPSetExtractChrom other);
        bool ExtractOneChromatogramPerScanSegment { get; set; }
        IBDAFileInformation FileInformation { get; set; }
        IRange FragmentorVoltage { get; set; }
        RangeCollection IncludeMassRanges { get; set; }
        bool Integrate { get; set; }
        IonPolarity IonPolarityFilter { get; set; }
        IonizationMode IonizationMode { get; set; }
        MSLevel MSLevelFilter { get; set; }
        MSScanType MSScanTypeFilter { get; set; }
        bool MultipleDevicesPresent { get; }
        RangeCollection MzOfInterestFilter { get; set; }
        long OrdinalNumber { get; set; }
        IRange ReferenceWavelength { get; set; }
        IRange ScanRange { get; set; }
        IRange ScanSegmentNumber { get; set; }
        string SignalDescription { get; set; }
        string SignalName { get; set; }
        IRange SignalWavelength { get; set; }
        bool SingleChromatogram { get; set; }
        SingleMzExpansionMode SingleMzExpansionMode { get; set; }
        double SingleMzWidth { get; set; }
        double SinglePpmWidth { get; set; }
        bool UseReference { get; set; }
        bool YValueInCounts { get; set; }
    }
}
