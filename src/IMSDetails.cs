using System;
using System.Runtime.Serialization;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Mass spectrometry details of a data object.
    /// </summary>
    public interface IMSDetails : IConsistency, IReadOnly, ICloneable, ISerializable
    {
        /// <summary>
        /// Gets or sets the abundance limit.
        /// </summary>
        double AbundanceLimit { get; set; }

        /// <summary>
        /// True when the spectrum was calibrated on the peak apex.
        /// </summary>
        bool CalibratedOnApex { get; }

        /// <summary>
        /// Gets or sets the charge state.
        /// </summary>
        int ChargeState { get; set; }

        /// <summary>
        /// Gets or sets the collision energy.
        /// </summary>
        double CollisionEnergy { get; set; }

        /// <summary>
        /// Whether the collision energy is dynamic.
        /// </summary>
        bool CollisionEnergyIsDynamic { get; set; }

        /// <summary>
        /// Gets the compensation field.
        /// </summary>
        float CompensationField { get; }

        /// <summary>
        /// Gets the DAR average abundance.
        /// </summary>
        string DARAvgAbundance { get; }

        /// <summary>
        /// Gets the DAR value.
        /// </summary>
        string DARValue { get; }

        /// <summary>
        /// Gets the dispersion field.
        /// </summary>
        float DispersionField { get; }

        /// <summary>
        /// Whether the data was filtered on collision energy.
        /// </summary>
        bool FilteredOnCollisionEnergy { get; set; }

        /// <summary>
        /// Whether the data was filtered on fragmentor voltage.
        /// </summary>
        bool FilteredOnFragmentor { get; set; }

        /// <summary>
        /// Whether the data was filtered on ion polarity.
        /// </summary>
        bool FilteredOnIonPolarity { get; set; }

        /// <summary>
        /// Whether the data was filtered on ionization mode.
        /// </summary>
        bool FilteredOnIonizationMode { get; set; }

        /// <summary>
        /// True when the data was filtered on quadrupole detector gain.
        /// </summary>
        bool FilteredOnQuadDetectorGain { get; }

        /// <summary>
        /// True when the data was filtered on quadrupole EMV.
        /// </summary>
        bool FilteredOnQuadEMV { get; }

        /// <summary>
        /// Gets or sets the fragmentation mode.
        /// </summary>
        FragmentationMode FragmentationMode { get; set; }

        /// <summary>
        /// Whether the fragmentor voltage is dynamic.
        /// </summary>
        bool FragmentorIsDynamic { get; set; }

        /// <summary>
        /// Gets or sets the fragmentor voltage.
        /// </summary>
        double FragmentorVoltage { get; set; }

        /// <summary>
        /// Gets or sets the ion polarity.
        /// </summary>
        IonPolarity IonPolarity { get; set; }

        /// <summary>
        /// Gets or sets the ionization mode.
        /// </summary>
        IonizationMode IonizationMode { get; set; }

        /// <summary>
        /// True when the collision energy comes from the acquisition method.
        /// </summary>
        bool IsCollisionEnergyFromAcqMethod { get; }

        /// <summary>
        /// True when the fragmentor voltage comes from the acquisition method.
        /// </summary>
        bool IsFragmentorVoltageFromAcqMethod { get; }

        /// <summary>
        /// True for primary data.
        /// </summary>
        bool IsPrimary { get; }

        /// <summary>
        /// Gets the isotope width.
        /// </summary>
        double IsotopeWidth { get; }

        /// <summary>
        /// Gets or sets the MS scan type.
        /// </summary>
        MSScanType MSScanType { get; set; }

        /// <summary>
        /// Gets or sets the MS stage.
        /// </summary>
        int MSStage { get; set; }

        /// <summary>
        /// Gets or sets the MS storage mode.
        /// </summary>
        MSStorageMode MSStorageMode { get; set; }

        /// <summary>
        /// Gets or sets the m/z values of interest.
        /// </summary>
        RangeCollection MZOfInterest { get; set; }

        /// <summary>
        /// Gets the nominal mass resolution.
        /// </summary>
        int NominalMassResolution { get; }

        /// <summary>
        /// Gets or sets the num scan for extract spectrum.
        /// </summary>
        int NumScanForExtractSpectrum { get; set; }

        /// <summary>
        /// Gets the parent scan ID.
        /// </summary>
        int ParentScanID { get; }

        /// <summary>
        /// Gets the scan ID.
        /// </summary>
        int ScanID { get; }

        /// <summary>
        /// Writes the details as XML.
        /// </summary>
        void WriteXml(XmlWriter writer);

        /// <summary>
        /// Returns a copy.
        /// </summary>
        IMSDetails Clone();
    }
}
