// Stands in for the MS scan information of the outside raw-data access library.
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What the MS scans of a data file hold.
    /// </summary>
    public interface IBDAMSScanFileInformation
    {
        /// <summary>True when there are MS scans.</summary>
        bool FileHasMassSpectralData { get; }

        /// <summary>The scan types present.</summary>
        MSScanType ScanTypes { get; }

        /// <summary>The MS device.</summary>
        DeviceType DeviceType { get; }

        /// <summary>MS, MSMS, or Unspecified when both are present.</summary>
        MSLevel MSLevel { get; }

        /// <summary>Profile or peak data.</summary>
        SpectraFormat SpectraFormat { get; }

        /// <summary>The polarities present.</summary>
        IonPolarity IonPolarity { get; }

        /// <summary>The ionization modes present.</summary>
        IonizationMode IonModes { get; }

        /// <summary>The MRM transitions.</summary>
        IRange[] MRMTransitions { get; }

        /// <summary>The SIM ions.</summary>
        double[] SIMIons { get; }

        /// <summary>The fragmentor voltages recorded.</summary>
        ICoreList<double> FragmentorVoltages { get; }

        /// <summary>The collision energies recorded.</summary>
        ICoreList<double> CollisionEnergies { get; }

        /// <summary>The compensation field values recorded.</summary>
        IList<float> CompensationFieldValues { get; }

        /// <summary>The dispersion field values recorded.</summary>
        IList<float> DispersionFieldValues { get; }

        /// <summary>Information about one scan type, or null when it is absent or an aggregate.</summary>
        IBDAMSScanTypeInformation GetMSScanTypeInformation(MSScanType scanType);
    }
}
