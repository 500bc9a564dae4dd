// Stands in for the chromatogram request of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What to read as a chromatogram from a data file.
    /// </summary>
    public interface IBDAChromFilter
    {
        /// <summary>Text describing the request.</summary>
        string Description { get; }

        /// <summary>Charge states to include.</summary>
        IRange ChargeStateLimits { get; set; }

        /// <summary>Kind of chromatogram.</summary>
        ChromType ChromatogramType { get; set; }

        /// <summary>Collision energies to include.</summary>
        IRange CollisionEnergy { get; set; }

        /// <summary>Compensation field values to include.</summary>
        IRange CompensationField { get; set; }

        /// <summary>Profile or peak data to read.</summary>
        DesiredMSStorageType DesiredMSStorageType { get; set; }

        /// <summary>Name of the device to read.</summary>
        string DeviceName { get; set; }

        /// <summary>Dispersion field values to include.</summary>
        IRange DispersionField { get; set; }

        /// <summary>True to sum the scans of a cycle.</summary>
        bool DoCycleSum { get; set; }

        /// <summary>True for one chromatogram per scan segment.</summary>
        bool ExtractOneChromatogramPerScanSegment { get; set; }

        /// <summary>Fragmentor voltages to include.</summary>
        IRange FragmentorVoltage { get; set; }

        /// <summary>m/z ranges to extract.</summary>
        IRange[] IncludeMassRanges { get; set; }

        /// <summary>True to integrate the chromatogram.</summary>
        bool Integrate { get; set; }

        /// <summary>Ion polarity to include.</summary>
        IonPolarity IonPolarityFilter { get; set; }

        /// <summary>Ionization mode to include.</summary>
        IonizationMode IonizationMode { get; set; }

        /// <summary>MS level to include.</summary>
        MSLevel MSLevelFilter { get; set; }

        /// <summary>Scan types to include.</summary>
        MSScanType MSScanTypeFilter { get; set; }

        /// <summary>Precursor m/z ranges to include.</summary>
        IRange[] MzOfInterestFilter { get; set; }

        /// <summary>Ordinal number of the device.</summary>
        long OrdinalNumber { get; set; }

        /// <summary>Reference wavelength.</summary>
        IRange ReferenceWavelength { get; set; }

        /// <summary>Retention time range to include.</summary>
        IRange ScanRange { get; set; }

        /// <summary>Scan segments to include.</summary>
        IRange ScanSegmentNumber { get; set; }

        /// <summary>Description of the signal to read.</summary>
        string SignalDescription { get; set; }

        /// <summary>Name of the signal to read.</summary>
        string SignalName { get; set; }

        /// <summary>Signal wavelength.</summary>
        IRange SignalWavelength { get; set; }

        /// <summary>True for one chromatogram over all m/z ranges.</summary>
        bool SingleChromatogramForAllMasses { get; set; }

        /// <summary>True to subtract the reference wavelength.</summary>
        bool UseReference { get; set; }

        /// <summary>True for Y values in counts.</summary>
        bool YValueInCounts { get; set; }
    }
}
