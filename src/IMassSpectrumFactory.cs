using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Defines the interface that must be implemented by a factory
    /// object. A factory object is used as follows:
    /// 1. Create the object. 
    /// 2. Call IsValid. If false, the object is not properly set
    /// up to create a mass spectrum.
    /// 3. Call a form of Initialize. One form requires another Mass Spectrum
    /// be passed, from which the factory gets query attributes and values,
    /// and compound information.
    /// 4. Set spectrum parameters.
    /// 5. Add results to the results list.
    /// 6. Call CreateMassSpectrum. A spectrum is created using the member variables.
    /// </summary>
    public interface IMassSpectrumFactory
    {
        /// <summary>
        /// Set member variables to the contents of the passed IFXData.
        /// </summary>
        /// <param name="massSpectrum">Mass spectrum containing results.</param>
        void Initialize(IFXData massSpectrum);
        /// <summary>
        /// Sets member variables to the contents of the given peak list.
        /// </summary>
        /// <param name="pkList">Mass spectrum peak list.</param>
        void Initialize(IMsPeakList pkList);
        /// <summary>
        /// Sets member variables to the contents of the given peak list.
        /// </summary>
        /// <param name="pkList">Mass spectrum peak list.</param>
        /// <param name="defaultPolarity">Default Polarity to use if not specified.</param>
        /// <param name="subtractAcqTimeRange">Acquisition time range to subtract.</param>
        void Initialize(ILwMsPeakList pkList, IonPolarity defaultPolarity, RangeCollection subtractAcqTimeRange);
        /// <summary>
        /// Returns true if data was properly initialized.
        /// </summary>
        bool IsValid { get; }
        /// <summary>
        /// Constructs a MassSpectrum from the contents of member variables.
        /// </summary>
        /// <returns>MassSpectrum.</returns>
        IMassSpectrum CreateMassSpectrum();

        /// <summary>
        /// This property is used to create the Mass Spectrum when the Factory is Initialized by
        /// an IFXData, the MS/MS information is derived from the given IFXData object.
        /// </summary>
        SpecType SpecType { get; set; }
        /// <summary>
        /// This property is used to create the Mass Spectrum when the Factory is Initialized by
        /// an IFXData, the MS/MS information is derived from the given IFXData object.
        /// </summary>
        SpecSubType SpecSubType { get; set; }
        /// <summary>
        /// This property is used to create the Mass Spectrum when the Factory is Initialized by
        /// an IFXData, the Polarity information is derived from the given IFXData object.
        /// </summary>
        IonPolarity IonPolarity { get; set; }
        /// <summary>
        /// This property is used to create the Mass Spectrum when the Factory is Initialized by
        /// an IFXData, the MS/MS information is derived from the given IFXData object.
        /// </summary>
        int MSStage { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum, the MS/MS information is derived
        /// from the given scan type.
        /// </summary>
        MSScanType MSScanType { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        MSStorageMode MSStorageMode { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        XSamplingType XSamplingType { get; set; }

        /// <summary>
        /// Returns the units of the x axis.
        /// </summary>
        DataUnit XUnits { get; set; }

        /// <summary>
        /// Returns the array of x values. This array may be modified to
        /// create a modified spectrum.
        /// </summary>
        double[] XArray { get; set; }

        /// <summary>
        /// Returns the array of y values. This array may be modified to
        /// create a modified spectrum.
        /// </summary>
        float[] YArray { get; set; }

        /// <summary>
        /// Gets/sets the array of corrected y values.
        /// </summary>
        float[] CorrectedYArray { get; set; }

        /// <summary>
        /// Gets/sets the p-set for TOF calibration parameters call the peak
        /// widths are. Must be set to create a centroid spectrum and if SIR is
        /// true.
        /// </summary>
        IPSetTofCalibration TofCalibration { get; set; }

        /// <summary>
        /// Gets/sets the list of MZ of interest. Must be set only if SIR is true.
        /// </summary>
        List<double> MzOfInterest { get; set; }

        /// <summary>
        /// Gets/sets the list of Ion Species associated with each MZ of interest.
        /// Must be set only if SIR is true.
        /// </summary>
        List<string> IonSpeciesList { get; set; }

        /// <summary>
        /// Gets/sets the array of indexes into the IonSpeciesList. This allows the
        /// same IonSpeciesList to be shared by many spectra. Must be set only if
        /// SIR is true.
        /// </summary>
        int[] SpeciesIdxArray { get; set; }

        /// <summary>
        /// Gets the peak list associated with this Mass Spectrum. This is created
        /// on demand.
        /// </summary>
        IMsPeakList MsPeakList { get; }

        /// <summary>
        /// Gets a mutable list of Results to associate with this Mass Spectrum when
        /// CreateMassSpectrum is called. The factory class can also set the list.
        /// The list can also be added to after spectrum creation.
        /// </summary>
        List<IResult> Results { get; set; }

        /// <summary>
        /// Gets/sets the CpdMiningAlgorithm used to calculate the contents of the
        /// Results list.
        /// </summary>
        CpdMiningAlgorithm CpdMiningAlgorithm { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        IonizationMode IonizationMode { get; set; }

        /// <summary>
        /// This property is used to create a Mass Spectrum.
        /// </summary>
        double MaxRtInMinutes { get; set; }

        /// <summary>
        /// This property is used to create a Mass Spectrum.
        /// </summary>
        double MinRtInMinutes { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        double MaxMeasuredX { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        double MinMeasuredX { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        double XSamplingPeriod { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        double XUncertainty { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        UncertaintyType UncertaintyType { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        double DelayTimeInMinutes { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        int NumberOfScans { get; set; }

        /// <summary>
        /// Sets the fragmentor voltage status.
        /// </summary>
        bool FragmentorIsDynamic { get; set; }

        /// <summary>
        /// Gets/sets the fragmentor voltage.
        /// </summary>
        double FragmentorVoltage { get; set; }

        /// <summary>
        /// This property is set to define how to round reported abundances during a scan.
        /// 0.0 means no rounding, 1.0 means to report integers, 0.1 means round to 1
        /// significant digit, other values are possible.
        /// </summary>
        double AbundanceLimit { get; set; }

        /// <summary>
        /// Gets the charge state for this spectrum. For full scan and product
        /// ion scans, only one charge state is reported. For MS and CMPD scans, multiple
        /// charge states can be reported. There are as many elements in this array
        /// as there are m/z of interest. For all others, a single value is returned.
        /// </summary>
        int[] ChargeStateArray { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        bool CollisionIsDynamic { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum, the MSMS related information is
        /// derived from the given IFXData object.
        /// </summary>
        double CollisionEnergy { get; set; }

        /// <summary>
        /// This property is used to create the Mass Spectrum.
        /// </summary>
        int ZOfInterest { get; set; }

        /// <summary>
        /// The MFG retention time array.
        /// </summary>
        double[] MfeRtArray { get; set; }

        /// <summary>
        /// The MFG rt width array.
        /// </summary>
        double[] MfeRtWidthArray { get; set; }

        /// <summary>
        /// The MFG saturation array.
        /// </summary>
        bool[] MfeSaturationArray { get; set; }

        /// <summary>
        /// The MFG volume array.
        /// </summary>
        double[] MfeVolumeArray { get; set; }

        /// <summary>
        /// The MFG masses for each m/z.
        /// </summary>
        double[] CalcMzArray { get; set; }

        /// <summary>
        /// Specifies flags for an array of m/z ranges.
        /// </summary>
        bool[] SpecialFlagsArray { get; set; }

        /// <summary>
        /// Ranges of acquisition times that are subtracted when averaging the raw data.
        /// </summary>
        RangeCollection BackgroundAcqTimeRanges { get; set; }

        /// <summary>
        /// Gets or sets the DataSourceType for this spectrum.
        /// </summary>
        DataSourceType DataSourceType { get; set; }

        /// <summary>
        /// Gets or sets the path to the datafile for this spectrum.
        /// </summary>
        string DataSourcePath { get; set; }

        /// <summary>
        /// Gets or sets the DeviceType for this spectrum.
        /// </summary>
        DeviceType DeviceType { get; set; }

        /// <summary>
        /// Gets or sets the Device Number for this spectrum.
        /// </summary>
        int DeviceNumber { get; set; }

        /// <summary>
        /// Gets or sets the Title for this spectrum.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets the Short Title of this spectrum
        /// </summary>
        string ShortTitle { get; set; }
    }
}
