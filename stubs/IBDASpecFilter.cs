// Stands in for the spectrum request of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What to read as a spectrum from a data file.
    /// </summary>
    public interface IBDASpecFilter
    {
        /// <summary>True to average the scans rather than sum them.</summary>
        bool AverageSpectrum { get; set; }

        /// <summary>Collision energies to include.</summary>
        IRange CollisionEnergy { get; set; }

        /// <summary>Compensation field values to include.</summary>
        IRange CompensationField { get; set; }

        /// <summary>Dispersion field values to include.</summary>
        IRange DispersionField { get; set; }

        /// <summary>Profile or peak data to read.</summary>
        DesiredMSStorageType DesiredMSStorageType { get; set; }

        /// <summary>Name of the device to read.</summary>
        string DeviceName { get; set; }

        /// <summary>True to read whole scan cycles.</summary>
        bool ExtractByCycle { get; set; }

        /// <summary>Fragmentor voltages to include.</summary>
        IRange FragmentorVoltage { get; set; }

        /// <summary>Ion polarity to include.</summary>
        IonPolarity IonPolarityFilter { get; set; }

        /// <summary>Ionization mode to include.</summary>
        IonizationMode IonizationMode { get; set; }

        /// <summary>MS level to include.</summary>
        MSLevel MSLevelFilter { get; set; }

        /// <summary>Scan types to include.</summary>
        MSScanType MSScanTypeFilter { get; set; }

        /// <summary>m/z range of the spectrum.</summary>
        IRange MassRange { get; set; }

        /// <summary>True for X in mass units.</summary>
        bool MassUnits { get; set; }

        /// <summary>Precursor m/z ranges to include.</summary>
        IRange[] MzOfInterestFilter { get; set; }

        /// <summary>Ordinal number of the device.</summary>
        long OrdinalNumber { get; set; }

        /// <summary>Scans to read; empty for all.</summary>
        int[] ScanIds { get; set; }

        /// <summary>Retention time ranges to include.</summary>
        IRange[] ScanRange { get; set; }

        /// <summary>Kind of spectrum.</summary>
        SpecType SpectrumType { get; set; }
    }
}
