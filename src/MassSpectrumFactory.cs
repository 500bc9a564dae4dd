/*
 * Collects the settings and per-point arrays needed to build a mass spectrum, either copied from
 * an existing spectrum or peak list through one of three Initialize overloads or set one at a time
 * through the explicit interface properties. The Initialize paths run a chain of InitFrom helpers
 * that read the spectrum, its description, MS details, XY store and data source into private
 * fields, and later steps can overwrite values set by earlier ones. IsValid checks the collected
 * state and fills in a default sampling type. CreateMassSpectrum passes the factory, through its
 * interface, to static Make helpers that build the spectrum, its metadata, description and
 * processing history. For MFE-style types, the peak list is rebuilt from the same arrays on every
 * read of MsPeakList.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Factory for <see cref="IMassSpectrum"/> and <see cref="IMsPeakList"/> objects.
	/// </summary>
    public class MassSpectrumFactory : IMassSpectrumFactory
	{
        /// <summary>
        /// Set by the Acq, Import or Ref paths. MakeDataSource picks the data source object from it
        /// and throws for any other value, and DoMsCreation picks the processing history label from
        /// it.
        /// </summary>
        private DataSourceType m_dataSourceType;
        private string m_dataSourcePath;

        /// <summary>
        /// SpecType drives most branches: the rules IsValid applies, the x units the SpecType
        /// setter defaults, whether a TofSpectrum object is built, and which peak list MsPeakList
        /// returns.
        /// </summary>
        private SpecType m_specType;
        private SpecSubType m_specSubType;

        private DeviceType m_deviceType;
        private Int32 m_deviceNumber;
	
        /// <summary>
        /// The title is taken from the spectrum only for acquisition sources, and from the import
        /// or reference title for those sources. ShortTitle is read back only when a Ref data
        /// source is made.
        /// </summary>
        private String m_title;
        private String m_shortTitle;

        private IonPolarity m_msIonPolarity;
        private IonizationMode m_msIonizationMode;
        /// <summary>
        /// MS stage. Values above 1 make IsValid require at least one m/z of interest, and make
        /// MakeMSDetails set collision-activated fragmentation and write the m/z ranges.
        /// </summary>
        private Int32 m_msStage;
        private MSScanType m_msScanType;
        private MSStorageMode m_msStorageMode;
        private Double m_msAbundanceLimit;
        private Int32 m_msNumberOfScans;
        private Boolean m_msFragIsDynamic;
        private Double m_msFragVoltage;
        private Boolean m_msCollisionIsDynamic;
        private Double m_msCollisionEnergy;
        /// <summary>
        /// Selection or precursor m/z values. For stage 1 it can be the list the source spectrum's
        /// SelectionIons returns. For higher stages, one range start per m/z of interest is
        /// appended to whatever list is present. The IFXData path resets the fields first, so the
        /// list starts empty there.
        /// </summary>
        private List<Double> m_msMzOfInterest;
        private Int32 m_mzOfInterestZ;

        /// <summary>
        /// Retention time window in minutes, read by InitFromSpecDescription after unit conversion
        /// and delay removal. MakeAcqMetaData and MakeDescription rebuild time ranges from these
        /// two values.
        /// </summary>
        private Double m_specMinRt;
        private Double m_specMaxRt;
        private CpdMiningAlgorithm m_cpdMiningAlgorithm;

        /// <summary>
        /// TOF calibration. When it has at least one step and the type is plain Spectrum, the
        /// IFXData path promotes the type to TofSpectrum. IsValid accepts a TofSpectrum only with a
        /// calibration of one or two steps.
        /// </summary>
        private IPSetTofCalibration m_tofCalibration;

        private Double m_fxSamplingPeriod;
        private Double m_fxDelayTime;

        /// <summary>
        /// NaN in either bound means no measured range was given. MakeMeasuredRange then falls back
        /// to the first and last x value instead of these bounds.
        /// </summary>
        private Double m_xyMeasuredXMin;
        private Double m_xyMeasuredXMax;
        private Double m_xyXUncertainty;
        private UncertaintyType m_xyUncertaintyType;

        /// <summary>
        /// Starts Undefined and is filled from the XY store on the IFXData path. Reading IsValid
        /// replaces Undefined with a value derived from scan type, storage mode and spec type.
        /// </summary>
        private XSamplingType m_xyXSamplingType;
        private DataUnit m_xUnits;

        private Boolean m_xyStoreAsStepped;
        private Double m_xyXStart;
        private Double m_xyXDelta;
        /// <summary>
        /// m_xyXArray and m_xyYArray hold one entry per point. Every per-point array below is
        /// indexed the same way, and IsValid checks the optional ones against the x array length.
        /// </summary>
        private double[] m_xyXArray,  m_xyTArray;
        private float[] m_xyYArray, m_xyFArray;
        /// <summary>
        /// Corrected heights are created only when the source peak list holds isotopologue peaks.
        /// When this array is present, MakeMfePeakList builds isotopologue peaks instead of MFE
        /// peaks.
        /// </summary>
        private float[] m_xyCorrYArray;
        /// <summary>
        /// Volume, RT and RT width arrays use NaN for a missing value. MakeMfePeakList skips NaN
        /// entries instead of copying them to the peak.
        /// </summary>
        private double[] m_xyVolArray;
        private bool[] m_xySatArray;
        private double[] m_xyRtArray;
        private double[] m_xyRtWidthArray;
        /// <summary>
        /// Calculated m/z per point. It is set to null when no source peak had a calculated m/z, so
        /// the peaks built later get none.
        /// </summary>
        private double[] m_calcMzArray;
        /// <summary>
        /// True where the source peak carried a special flag attribute. MakeMfePeakList copies it
        /// to IsSpecial.
        /// </summary>
        private bool[] m_xySpecialFlagsArray;

        /// <summary>
        /// Distinct ion species strings, in first-seen order. m_xySpeciesIdxArray holds, for each
        /// point, an index into this list or -1 when the point has no species. The Make peak list
        /// helpers turn index k into cluster k+1 and derive the point's charge from the parsed
        /// species.
        /// </summary>
        private List<String> m_ionSpeciesList;
        private int[] m_xySpeciesIdxArray;
        /// <summary>
        /// Per-point charge. It is the charge source when the species list is empty, and the
        /// fallback for points without a species index.
        /// </summary>
        private int[] m_chargeStateArray;

        /// <summary>
        /// Results copied onto the created spectrum's result list, after its peak list has been
        /// set.
        /// </summary>
        private List<IResult> m_resultList;

        /// <summary>
        /// Peak list taken from the source spectrum's results or given to Initialize. MsPeakList
        /// returns it unchanged for Spectrum and TofSpectrum.
        /// </summary>
        private IMsPeakList m_msPeakList;
        /// <summary>
        /// Background acquisition time ranges. When non-null, DoMsCreation clones the description,
        /// stores these ranges on it and updates the spectrum's description with them. The
        /// lightweight peak list path stores them only when they are non-empty.
        /// </summary>
        private RangeCollection m_bgAcqTimeRanges;
		
        #region Constructors

        /// <summary>
        /// Creates an instance of MassSpectrumFactory
        /// </summary>
        public MassSpectrumFactory()
        {
            // Puts every field in its default state, the same state that Initialize(IFXData)
            // resets to before reading a spectrum.
            Initialize();
        }

        /// <summary>
        /// Resets all settings: enums to Undefined, numbers to zero, strings to empty, arrays to
        /// null, measured x bounds to NaN, and x units to Thomsons. The m/z of interest and species
        /// lists become new empty lists, which the InitFrom helpers append to.
        /// </summary>
        private void Initialize()
        {
            m_specType = SpecType.Undefined;
            m_specSubType = SpecSubType.Undefined;

            m_dataSourceType = DataSourceType.Acq;
            m_dataSourcePath = String.Empty;
            m_deviceType = DeviceType.Unknown;
            m_deviceNumber = 0;

            m_title = String.Empty;
            m_shortTitle = String.Empty;

            m_msIonPolarity = IonPolarity.Undefined;
            m_msIonizationMode = IonizationMode.Undefined;
            m_msStage = 0;
            m_msScanType = MSScanType.Undefined;
            m_msStorageMode = MSStorageMode.Undefined;
            m_msAbundanceLimit = 0.0;
            m_msNumberOfScans = 0;
            m_msFragIsDynamic = false;
            m_msFragVoltage = 0.0;
            m_msCollisionIsDynamic = false;
            m_msCollisionEnergy = 0.0;
            m_msMzOfInterest = new List<Double>();
            m_mzOfInterestZ = 0;

            m_specMinRt = 0.0;
            m_specMaxRt = 0.0;

            m_cpdMiningAlgorithm = CpdMiningAlgorithm.Undefined;

            m_tofCalibration = null;

            m_fxSamplingPeriod = 0.0;
            m_fxDelayTime = 0.0;

            m_xyMeasuredXMin = double.NaN;
            m_xyMeasuredXMax = double.NaN;
            m_xyXUncertainty = 0.0;
            m_xyUncertaintyType = UncertaintyType.Undefined;

            m_xyXSamplingType = XSamplingType.Undefined;
            m_xUnits = DataUnit.Thomsons;

            m_xyStoreAsStepped = false;
            m_xyXStart = 0.0;
            m_xyXDelta = 0.0;
            m_xyXArray = null;
            m_xyTArray = null;
            m_xyFArray = null;
            m_xyYArray = null;
            m_xyCorrYArray = null;
            m_xyVolArray = null;
            m_xySatArray = null;
            m_xyRtArray = null;
            m_calcMzArray = null;
            m_xyRtWidthArray = null;
            m_xySpeciesIdxArray = null;
            m_chargeStateArray = null;
            m_calcMzArray = null;
            m_xySpecialFlagsArray = null;
            m_msPeakList = null;

            m_ionSpeciesList = new List<String>();
            m_resultList = null;
            m_bgAcqTimeRanges = null;
        }

        private void Validate()
        {
        }
        #endregion Constructors

        #region IMassSpectrumFactory

        /// <summary>
        /// Copies settings, points, peak list and results from an existing mass spectrum; any other
        /// data throws ArgumentException. Fields are reset first, then filled from the FX data
        /// chain and afterwards from the XY store. Because of that order, the store's x units and
        /// sampling type, and any polarity inferred from peak species, override what the
        /// description gave.
        /// </summary>
        void IMassSpectrumFactory.Initialize(IFXData massSpectrum)
        {
            if (massSpectrum as IMassSpectrum == null)
            {
                throw new System.ArgumentException("Argument is not a mass spectrum", "msSpectrum");
            }

            IMassSpectrum ms = massSpectrum as IMassSpectrum;
            Initialize();

            double massSpecOldDelay = 0.0;

            try
            {
                // [rev_for_xml] Peaks' RT are incorrect and depend on delayTime - patch
                massSpecOldDelay = massSpectrum.DelayTime;
                // Only a nonzero delay is cleared, and the finally block restores it only in that
                // case. A spectrum with zero delay is never written to, and a nonzero delay is put
                // back even if one of the init steps throws.
                if (massSpecOldDelay != 0.0)
                    massSpectrum.DelayTime = 0.0;

                // Make inits from the FX data parent class
                InitFromFxData(massSpectrum as FXDataBase);

                // The normalization info is passed on so that InitFromFxStore can apply its offset
                // and scale to the y values itself.
                INormalizationInfo normInfo = massSpectrum.NormalizationInfo;

                InitFromFxStore(ms, normInfo);

                // A plain Spectrum whose source carried a TOF calibration with at least one step
                // is treated as a TofSpectrum. CreateMassSpectrum will then build a TofSpectrum
                // carrying that calibration.
                if (m_tofCalibration != null &&
                   m_tofCalibration.StepCount > 0 &&
                   m_specType == SpecType.Spectrum)
                {
                    m_specType = SpecType.TofSpectrum;
                }

                // The subtype is read again from the spectrum's description after the possible
                // type promotion.
                m_specSubType = ms.Description.SpecSubType;

                // Every result is copied. When several results are peak lists, the last one met
                // becomes the factory's peak list.
                m_resultList = new List<IResult>();
                foreach (IResult rslt in massSpectrum.ResultList)
                {
                    // Keep track of m_msPeaklist 
                    if (rslt is IMsPeakList)
                    {
                        m_msPeakList = rslt as IMsPeakList;
                    }
                    m_resultList.Add(rslt);
                }
            }
            finally
            {
                // [rev_for_xml] Peaks' RT are incorrect and depend on delayTime - put the delay back in place
                if (massSpecOldDelay != 0.0)
                    massSpectrum.DelayTime = massSpecOldDelay;
            }
        }

        /// <summary>
        /// Loads the point arrays, species and polarity from a full peak list and keeps the list
        /// itself. Spec type, stage, units and all other settings stay as they were before the
        /// call. A null list throws ArgumentException, and the result list is replaced by an empty
        /// one.
        /// </summary>
        void IMassSpectrumFactory.Initialize(IMsPeakList pkList)
        {
            if (pkList == null)
            {
                throw new System.ArgumentException("Argument is not a ImsPeakList", "pkList");
            }

            InitFromMsPeakList(pkList);
            m_msPeakList = pkList;

            m_resultList = new List<IResult>();
        }

        /// <summary>
        /// Loads points, species and polarity from a lightweight peak list, using defaultPolarity
        /// to seed the polarity inference. Background ranges are kept only when non-null and
        /// non-empty, otherwise cleared, so DoMsCreation marks the spectrum as background
        /// subtracted only in the first case. This overload stores no peak list object, and results
        /// start empty.
        /// </summary>
        void IMassSpectrumFactory.Initialize(ILwMsPeakList pkList, IonPolarity defaultPolarity, RangeCollection bgAcqTimeRanges)
        {
            if (pkList == null)
            {
                throw new System.ArgumentException("Argument is not a ILwMsPeakList", "pkList");
            }

            InitFromMsPeakList(pkList, defaultPolarity);
            if (bgAcqTimeRanges != null && !bgAcqTimeRanges.IsEmpty())
            {
                m_bgAcqTimeRanges = bgAcqTimeRanges;
            }
            else
            {
                m_bgAcqTimeRanges = null;
            }
            m_resultList = new List<IResult>();
        }

		/// <summary>
		/// True if the variables have been configured so that the request spectrum can be obtained.
		/// </summary>
		Boolean IMassSpectrumFactory.IsValid
		{
			// Runs the checks in a fixed order and stops at the first failure, so true is returned
			// only after every check passes. Reading this property can also change the factory: an
			// Undefined sampling type is replaced by a derived one before the unit checks.
			get
			{
                String invalidReason = String.Empty;
                Boolean isValid = false;

                IMassSpectrumFactory factory = this;

                // Validate all required parameters
                if (m_specType == SpecType.Undefined ||
                    m_specType == SpecType.RuddyClawSpectrum ||
                    m_specType == SpecType.MspSpectrum)
                {
                    invalidReason = "Bad SpecType";
                }
                else
                {
                    // Deconvoluted spectra need a charge state array, and MFE spectra a species
                    // index array, each exactly as long as the x array.
                    if (m_specType == SpecType.DeconvolutedSpectrum)
                    {
                        if (m_chargeStateArray == null || m_chargeStateArray.Length != m_xyXArray.Length)
                        {
                            invalidReason = "Deconvoluted spectrum must have charge state array with length == x array";
                            return false;
                        }
                    }

                    if (m_specType == SpecType.MfeSpectrum)
                    {
                        if (m_xySpeciesIdxArray == null || m_xySpeciesIdxArray.Length != m_xyXArray.Length)
                        {
                            invalidReason = "MFE spectrum must have species index array with length == x array";
                            return false;
                        }
                    }

                    // NearestPeakUnion is exempt from the polarity, stage and scan type checks.
                    // For every other type, Mixed or Undefined polarity fails, as does a stage of
                    // 0 or less or an Undefined scan type.
                    if (m_specType != SpecType.NearestPeakUnion)
                    {
                        if (m_msIonPolarity == IonPolarity.Mixed ||
                            m_msIonPolarity == IonPolarity.Undefined)
                        {
                            invalidReason = "Bad IonPolarity";
                            return false;
                        }
                    }

                    if ((m_specType != SpecType.NearestPeakUnion) &&
                        (m_msStage <= 0))
                    {
                        invalidReason = "Bad MSStage";
                    }
                    else
                    {
                        if ((m_specType != SpecType.NearestPeakUnion) &&
                            (m_msScanType == MSScanType.Undefined))
                        {
                            invalidReason = "Bad MSScanType";
                        }
                        else
                        {
                            if (m_msStorageMode == MSStorageMode.Mixed ||
                               m_msStorageMode == MSStorageMode.Undefined)
                            {
                                invalidReason = "Bad MSStorageMode";
                            }
                            else
                            {
                                // Data at stage 2 or higher needs at least one m/z of interest.
                                // For example, stage 2 with an empty list fails here, while stage
                                // 1 with an empty list passes.
                                if (m_msStage > 1 && m_msMzOfInterest.Count == 0)
                                {
                                    invalidReason = "No Mz of Interest specified for MS/MS data";
                                }
                                else
                                {
                                    if (m_specType == SpecType.TofSpectrum &&
                                       m_tofCalibration == null)
                                    {
                                        invalidReason = "TofCalibration not specified for TOF spectrum";
                                    }
                                    else
                                    {
                                        // A TofSpectrum calibration is accepted only with one or
                                        // two steps; for example, a three-step calibration fails
                                        // here.
                                        if (m_specType == SpecType.TofSpectrum &&
                                           m_tofCalibration.StepCount != 1 &&
                                           m_tofCalibration.StepCount != 2)
                                        {
                                            invalidReason = "Incorrect no. of calibration steps for TOF spectrum";
                                        }
                                        else
                                        {
                                            // Derives a sampling type when none is set. Single or
                                            // MultipleIonMonitoring scans give Multipoint;
                                            // otherwise profile storage gives Stepped; otherwise a
                                            // TofSpectrum gives UniformTime; anything else gives
                                            // Unspecified. For example, a profile TofSpectrum with
                                            // another scan type gets Stepped, because storage mode
                                            // is tested before spec type. The derived value stays
                                            // in the field after this getter returns.
                                            if (m_xyXSamplingType == XSamplingType.Undefined)
                                            {
                                                if (m_msScanType == MSScanType.Single ||
                                                    m_msScanType == MSScanType.MultipleIonMonitoring)
                                                {
                                                    m_xyXSamplingType = XSamplingType.Multipoint;
                                                }
                                                else if (m_msStorageMode == MSStorageMode.ProfileSpectrum)
                                                {
                                                    m_xyXSamplingType = XSamplingType.Stepped;
                                                }
                                                else if (m_specType == SpecType.TofSpectrum)
                                                {
                                                    m_xyXSamplingType = XSamplingType.UniformTime;
                                                }
                                                else
                                                {
                                                    m_xyXSamplingType = XSamplingType.Unspecified;
                                                }
                                            }

                                            // Units must match the type: Daltons for deconvoluted
                                            // spectra, Thomsons for TOF, plain and MFE spectra.
                                            // Other types have no unit check.
                                            if (m_specType == SpecType.DeconvolutedSpectrum &&
                                                m_xUnits != DataUnit.Daltons)
                                            {
                                                invalidReason = "Bad XUnits for deconvoluted spectrum";
                                            }
                                            else
                                            {
                                                if (m_specType == SpecType.TofSpectrum)
                                                {
                                                    if (m_xUnits != DataUnit.Thomsons ||
                                                       m_xUnits == DataUnit.Undefined)
                                                    {
                                                        invalidReason = "Bad XUnits for TOF spectrum";
                                                        return false;
                                                    }
                                                }
                                                if (m_specType == SpecType.Spectrum &&
                                                    m_xUnits != DataUnit.Thomsons)
                                                {
                                                    invalidReason = "Bad XUnits for mass spectrum";
                                                }
                                                else
                                                {
                                                    if (m_specType == SpecType.MfeSpectrum &&
                                                        m_xUnits != DataUnit.Thomsons)
                                                    {
                                                        invalidReason = "Bad XUnits for MFE mass spectrum";
                                                    }
                                                    else
                                                    {
                                                        // Point data must exist, and x and y must have
                                                        // equal, nonzero length, so a spectrum with zero
                                                        // points is invalid.
                                                        if (m_xyXArray == null ||
                                                            m_xyYArray == null ||
                                                            m_xyXArray.Length != m_xyYArray.Length ||
                                                            m_xyXArray.Length == 0)
                                                        {
                                                            invalidReason = "Bad X,Y data for spectrum (none or mis-matched)";
                                                        }
                                                        else
                                                        {
                                                            // Optional per-point arrays may be null, but when
                                                            // present they must match the x array length.
                                                            if (m_calcMzArray != null && m_calcMzArray.Length != m_xyXArray.Length)
                                                            {
                                                                invalidReason = "Calculated m/z array doesn't match length of XArray";
                                                            }
                                                            else
                                                            {
                                                                if (m_xySpecialFlagsArray != null && m_xySpecialFlagsArray.Length != m_xyXArray.Length)
                                                                {
                                                                    invalidReason = "Special flag array doesn't match length of XArray";
                                                                }
                                                                else
                                                                {
                                                                    // The saturation, volume, RT and RT width arrays are
                                                                    // length-checked only for MfeSpectrum; other types
                                                                    // pass these arrays unchecked.
                                                                    if (m_specType == SpecType.MfeSpectrum)
                                                                    {
                                                                        if (m_xySatArray != null && m_xySatArray.Length != m_xyXArray.Length)
                                                                        {
                                                                            invalidReason = "MfeSaturationArray doesn't match length of XArray)";
                                                                            return false;
                                                                        }

                                                                        if (m_xyVolArray != null && m_xyVolArray.Length != m_xyXArray.Length)
                                                                        {
                                                                            invalidReason = "MfeVolumeArray doesn't match length of XArray)";
                                                                            return false;
                                                                        }

                                                                        if (m_xyRtArray != null && m_xyRtArray.Length != m_xyXArray.Length)
                                                                        {
                                                                            invalidReason = "MfeRTArray doesn't match length of XArray)";
                                                                            return false;
                                                                        }

                                                                        if (m_xyRtWidthArray != null && m_xyRtWidthArray.Length != m_xyXArray.Length)
                                                                        {
                                                                            invalidReason = "MfeRTWidthArray doesn't match length of XArray)";
                                                                            return false;
                                                                        }
                                                                    }

                                                                    isValid = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return isValid;
            }
		}

		/// <summary>
		/// Create an instance of an <see cref="IMassSpectrum"/> using the properties of the
		/// factory.
		/// </summary>
		/// <returns>An instance of an <see cref="IMassSpectrum"/>.</returns>
		IMassSpectrum IMassSpectrumFactory.CreateMassSpectrum()
		{
            Validate();

			// DoMsCreation uses the sampling type as it stands, so it is the derived one only if
			// IsValid was read before this call.
			return DoMsCreation(this);
		}

		/// <summary>
		/// Returns an instance of an <see cref="IMsPeakList"/> object containing peaks
		/// for all of the ions found in the observed data by the factory. The 
		/// factory does <B>not</B> find isotope envelopes or perform any other 
		/// peak analysis. 
		/// </summary>
		IMsPeakList IMassSpectrumFactory.MsPeakList
		{
			get
			{
                // Spectrum and TofSpectrum return the stored peak list, which can be null. The MFE
                // types, deconvoluted spectra, Xic and NearestPeakUnion get a new list built from
                // the point arrays on each read. Every other type gets null.
                switch (m_specType)
                {
                    case SpecType.Spectrum:
                    case SpecType.TofSpectrum:

                        return m_msPeakList;

                    case SpecType.DeconvolutedSpectrum:
                    case SpecType.MfeSpectrum:
                    case SpecType.Xic:
                    case SpecType.MfeBackgroundSpectrum:
                    case SpecType.NearestPeakUnion:

                        return MakeMfePeakList(this);

                    default:
                        return null;
                }
			}
		}

		/// <summary>
		/// Type of data source 
		/// </summary>
		DataSourceType IMassSpectrumFactory.DataSourceType
		{
			get{return m_dataSourceType;}
			set {m_dataSourceType = value;}
		}

        /// <summary>
        /// File path of the data source
        /// </summary>
        string IMassSpectrumFactory.DataSourcePath
        {
            get { return m_dataSourcePath; }
            set { m_dataSourcePath = value; }
        }

        /// <summary>
        /// The primary spectrum type property.
        /// </summary>
        SpecType IMassSpectrumFactory.SpecType
		{
			get{return m_specType;}

			set
			{
				// Setting the type also sets x units: Thomsons for Spectrum and MfeSpectrum,
				// Daltons for DeconvolutedSpectrum. Units set before this are overwritten, so
				// XUnits has to be set after SpecType to keep a different unit for those types.
				m_specType = value;
				// Set default X-Units for some scenarios.
				switch(m_specType)
				{
					case SpecType.Spectrum:
                    case SpecType.MfeSpectrum:
					{	
						m_xUnits = DataUnit.Thomsons;
						break;
					}
                    case SpecType.DeconvolutedSpectrum:
					{
						m_xUnits = DataUnit.Daltons;
						break;
					}
					case SpecType.TofSpectrum:
					case SpecType.MspSpectrum:

						// x units are left unchanged
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// For an IMassSpectrum: BackgroundSpectrumType Undefined, ProfileSpectrum,...
		/// </summary>
		SpecSubType IMassSpectrumFactory.SpecSubType
		{
			get{return m_specSubType;}

			set{m_specSubType = value;}

		}

        DeviceType IMassSpectrumFactory.DeviceType
        {
            get { return m_deviceType; }
            set { m_deviceType = value; }
        }

        Int32 IMassSpectrumFactory.DeviceNumber
        {
            get { return m_deviceNumber; }
            set { m_deviceNumber = value; }
        }

        String IMassSpectrumFactory.Title
        {
            get { return m_title; }
            set { m_title = value; }
        }


        String IMassSpectrumFactory.ShortTitle
        {
            get{return m_shortTitle;}
            set { m_shortTitle = value; }
        }

        IonPolarity IMassSpectrumFactory.IonPolarity
        {
            get { return m_msIonPolarity; }
            set { m_msIonPolarity = value; }
        }

        IonizationMode IMassSpectrumFactory.IonizationMode
        {
            get { return m_msIonizationMode; }
            set { m_msIonizationMode = value; }
        }

        Int32 IMassSpectrumFactory.MSStage
        {
            get { return m_msStage; }
            set { m_msStage = value; }
        }

        MSScanType IMassSpectrumFactory.MSScanType
        {
            get { return m_msScanType; }
            set { m_msScanType = value; }
        }

        MSStorageMode IMassSpectrumFactory.MSStorageMode
        {
            get { return m_msStorageMode; }
            set { m_msStorageMode = value; }
        }

        Double IMassSpectrumFactory.AbundanceLimit
        {
            get { return m_msAbundanceLimit; }
            set { m_msAbundanceLimit = value; }
        }

        Int32 IMassSpectrumFactory.NumberOfScans
        {
            get { return m_msNumberOfScans; }
            set { m_msNumberOfScans = value; }
        }

        Boolean IMassSpectrumFactory.FragmentorIsDynamic
        {
            get { return m_msFragIsDynamic; }
            set { m_msFragIsDynamic = value; }
        }

        Double IMassSpectrumFactory.FragmentorVoltage
        {
            get { return m_msFragVoltage; }
            set { m_msFragVoltage = value; }
        }

        int[] IMassSpectrumFactory.ChargeStateArray
        {
            get { return m_chargeStateArray; }
            set { m_chargeStateArray = value; }
        }
        
        Boolean IMassSpectrumFactory.CollisionIsDynamic
        {
            get { return m_msCollisionIsDynamic; }
            set { m_msCollisionIsDynamic = value; }
        }

        Double IMassSpectrumFactory.CollisionEnergy
        {
            get { return m_msCollisionEnergy; }
            set { m_msCollisionEnergy = value; }
        }

        /// <summary>
        /// Returns the factory's own list object, so adding to the returned list changes the
        /// factory. InitFromMsDetails appends through it.
        /// </summary>
        List<Double> IMassSpectrumFactory.MzOfInterest
        {
            get { return m_msMzOfInterest; }
            set { m_msMzOfInterest = value; }
        }

        Int32 IMassSpectrumFactory.ZOfInterest
        {
            get { return m_mzOfInterestZ; }
            set { m_mzOfInterestZ = value; }
        }

        Double IMassSpectrumFactory.MaxRtInMinutes
        {
            get { return m_specMaxRt; }
            set { m_specMaxRt = value; }
        }

        Double IMassSpectrumFactory.MinRtInMinutes
        {
            get { return m_specMinRt; }
            set { m_specMinRt = value; }
        }

        CpdMiningAlgorithm IMassSpectrumFactory.CpdMiningAlgorithm
        {
            get { return m_cpdMiningAlgorithm; }
            set { m_cpdMiningAlgorithm = value; }
        }

        IPSetTofCalibration IMassSpectrumFactory.TofCalibration
        {
            get { return m_tofCalibration; }
            set { m_tofCalibration = value; }
        }

        Double IMassSpectrumFactory.XSamplingPeriod
        {
            get { return m_fxSamplingPeriod; }
            set { m_fxSamplingPeriod = value; }
        }

        Double IMassSpectrumFactory.DelayTimeInMinutes
        {
            get { return m_fxDelayTime; }
            set { m_fxDelayTime = value; }
        }

        Double IMassSpectrumFactory.MaxMeasuredX
        {
            get { return m_xyMeasuredXMax; }
            set { m_xyMeasuredXMax = value; }
        }
      
        Double IMassSpectrumFactory.MinMeasuredX
        {
            get { return m_xyMeasuredXMin; }
            set { m_xyMeasuredXMin = value; }
        }
       
        Double IMassSpectrumFactory.XUncertainty
        {
            get { return m_xyXUncertainty; }
            set { m_xyXUncertainty = value; }
        }

        UncertaintyType IMassSpectrumFactory.UncertaintyType
        {
            get { return m_xyUncertaintyType; }
            set { m_xyUncertaintyType = value; }
        }

        
        XSamplingType IMassSpectrumFactory.XSamplingType
        {
            get { return m_xyXSamplingType; }
            set { m_xyXSamplingType = value; }
        }

        /// <summary>
        /// The units of the x-values of the mass spectrum
        /// </summary>
        DataUnit IMassSpectrumFactory.XUnits
        {
            get { return m_xUnits; }
            set { m_xUnits = value; }
        }


        Double[] IMassSpectrumFactory.XArray
        {
            get { return m_xyXArray; }
            set { m_xyXArray = value; }
        }
       
        Single[] IMassSpectrumFactory.YArray
        {
            get { return m_xyYArray; }
            set { m_xyYArray = value; }
        }

        Single[] IMassSpectrumFactory.CorrectedYArray
        {
            get { return m_xyCorrYArray; }
            set { m_xyCorrYArray = value; }
        }

        Double[] IMassSpectrumFactory.MfeVolumeArray
        {
            get { return m_xyVolArray; }
            set { m_xyVolArray = value; }
        }

        RangeCollection IMassSpectrumFactory.BackgroundAcqTimeRanges
        {
            get { return m_bgAcqTimeRanges; }
            set { m_bgAcqTimeRanges = value; }
        }

        Boolean[] IMassSpectrumFactory.MfeSaturationArray
        {
            get { return m_xySatArray; }
            set { m_xySatArray = value; }
        }

        Double[] IMassSpectrumFactory.MfeRtArray
        {
            get{return m_xyRtArray;}
            set { m_xyRtArray = value; }
        }

        Double[] IMassSpectrumFactory.MfeRtWidthArray
        {
            get { return m_xyRtWidthArray; }
            set { m_xyRtWidthArray = value; }
        }

        Int32[] IMassSpectrumFactory.SpeciesIdxArray
        {
            get
            {
                return m_xySpeciesIdxArray;
            }
            set
            {
                m_xySpeciesIdxArray = value;
            }
        }

        Double[] IMassSpectrumFactory.CalcMzArray
        {
            get { return m_calcMzArray; }
            set { m_calcMzArray = value; }
        }
        
        Boolean[] IMassSpectrumFactory.SpecialFlagsArray
        {
            get { return m_xySpecialFlagsArray; }
            set { m_xySpecialFlagsArray = value; }
        }

        List<String> IMassSpectrumFactory.IonSpeciesList
        {
            get { return m_ionSpeciesList; }
            set { m_ionSpeciesList = value; }
        }

        List<IResult> IMassSpectrumFactory.Results
        {
            get { return m_resultList; }
            set { m_resultList = value; }
        }

        #endregion IMassSpectrumFactory

        #region Helper Methods

        #region Init

        /// <summary>
        /// Reads the sampling period and delay, then the titles, then the spectrum and description
        /// chains. A null argument leaves all fields untouched. For import and reference sources,
        /// InitFromDataSource later sets the title from the source.
        /// </summary>
        private void InitFromFxData(FXDataBase spectrum)
        {
            if (spectrum == null) return;
            m_fxSamplingPeriod = spectrum.SamplingPeriod;
            m_fxDelayTime = spectrum.DelayTime;

            IDataSource source = spectrum.Description.DataSource;
            if (source.DataSourceType == DataSourceType.Acq)
            {
                m_title = spectrum.Title;
                // The short title is the spectrum's string form, and like the title it is taken
                // only for acquisition data.
                m_shortTitle = spectrum.ToString();
            }

            // Make inits from the ISpectrum base interface
            InitFromSpectrum(spectrum as ISpectrum);

            // The acquisition metadata is used as the unit converter when the description's time
            // range is turned into minutes.
            IUnitsConverter iuc = spectrum.AcquisitionMetaData;

            InitFromDescription(spectrum.Description, iuc);
        }
        
        /// <summary>
        /// Recreates every per-point array at the peak list's count, clears the species list, then
        /// fills one slot per peak. Missing attributes leave these defaults: NaN for volume, RT and
        /// width, false for saturation, -1 for species index, 0 for charge. The calculated m/z
        /// array is dropped when no peak had one, and polarity is inferred from the species
        /// strings.
        /// </summary>
        public void InitFromMsPeakList(IMsPeakList pkList)
        {
            if (pkList == null) return;

            int pkCount = pkList.Count;

            m_xyXArray = new double[pkCount];
            m_xyYArray = new float[pkCount];
            // Corrected heights start as null and are created below only when an isotopologue peak
            // is met.
            m_xyCorrYArray = null;
            m_xyVolArray = new double[pkCount];
            m_xyRtArray = new double[pkCount];
            m_xyRtWidthArray = new double[pkCount];
            m_xySatArray = new bool[pkCount];
            m_xySpeciesIdxArray = new int[pkCount];
            m_chargeStateArray = new int[pkCount];
            m_calcMzArray = new double[pkCount];
            m_xySpecialFlagsArray = new bool[pkCount];
            m_ionSpeciesList.Clear();

            int i = 0;
            bool polaritySeenPositive = false;
            bool polaritySeenNegative = false;
            bool polaritySeenCalcMz = false;

            foreach (IMsPeak peak in pkList)
            {
                // Null peaks and peaks that do not expose result attributes are passed over.
                if (peak == null) continue;

                IResultAttributes attrSrc = peak as IResultAttributes;
                if (attrSrc == null) continue;

                if (peak is IIsotopologueMsPeak)
                    if (m_xyCorrYArray == null)
                        m_xyCorrYArray = new float[pkCount];
                
                // A peak with a non-empty species string adds it to the list once and stores its
                // index. For example, species A, B, A in that order give indices 0, 1, 0 and a
                // list of two entries.
                if (attrSrc.HasValue(ResultAttribute.TargetCpdIonSpecies) && (attrSrc.Value(ResultAttribute.TargetCpdIonSpecies) as string) != string.Empty)
                {
                    string species = attrSrc.Value(ResultAttribute.TargetCpdIonSpecies) as string;
                    if (species == string.Empty) continue;

                    if (!m_ionSpeciesList.Contains(species))
                    {
                        m_ionSpeciesList.Add(species);
                    }

                    // A species containing ')-' counts as negative and one containing ')+' as
                    // positive, each optionally followed by digits. For example, '(M+H)+' sets the
                    // positive flag and '(M-H)-' the negative one, and seeing both gives Mixed
                    // below.
                    polaritySeenNegative = polaritySeenNegative || Regex.IsMatch(species, "\\)-\\d*");
                    polaritySeenPositive = polaritySeenPositive || Regex.IsMatch(species, "\\)\\+\\d*");

                    int idx = m_ionSpeciesList.IndexOf(species);

                    m_xySpeciesIdxArray[i] = idx;
                }
                else
                {
                    m_xySpeciesIdxArray[i] = -1;
                }

                if (attrSrc.HasValue(ResultAttribute.ChargeState))
                {
                    m_chargeStateArray[i] = (Int32)attrSrc.Value(ResultAttribute.ChargeState);
                }

                // X is stored as an absolute value, so a negative center x becomes positive.
                m_xyXArray[i] = Math.Abs(peak.CenterX);
                m_xyYArray[i] = (Single)peak.Height;

                if (attrSrc.HasValue(ResultAttribute.CorrectedHeight))
                {
                    m_xyCorrYArray[i] = Convert.ToSingle(attrSrc.Value(ResultAttribute.CorrectedHeight));
                }
                m_xyVolArray[i] = double.NaN;
                if(attrSrc.HasValue(ResultAttribute.Volume))
                    m_xyVolArray[i] = (Double)attrSrc.Value(ResultAttribute.Volume);

                m_xySatArray[i] = false;
                if(attrSrc.HasValue(ResultAttribute.SaturationWarning))
                    m_xySatArray[i] = (bool)attrSrc.Value(ResultAttribute.SaturationWarning);

                m_xyRtArray[i] = double.NaN;
                if(attrSrc.HasValue(ResultAttribute.PeakRt))
                    m_xyRtArray[i] = (Double)attrSrc.Value(ResultAttribute.PeakRt);
                
                m_xyRtWidthArray[i] = double.NaN;
                if(attrSrc.HasValue(ResultAttribute.Width2dInMinutes))
                    m_xyRtWidthArray[i] = (Double)attrSrc.Value(ResultAttribute.Width2dInMinutes);
                
                // Note that CalculatedMz may be double.NaN. This is okay
                // since an MsPeak's CalculatedMz is nullable. However,
                // we definitely should not include the CalculatedMz array
                // if none of the peaks have a calculatedMz
                if (attrSrc.HasValue(ResultAttribute.CalculatedMz))
                {
                    m_calcMzArray[i] = (Double)attrSrc.Value(ResultAttribute.CalculatedMz);
                    polaritySeenCalcMz = true;
                }

                // The flag records only whether the attribute is present, not its value.
                m_xySpecialFlagsArray[i] = attrSrc.HasValue(ResultAttribute.SpecialFlag);

                i++;
            }

            // Keeping the array only when some peak had a calculated m/z lets MakeMfePeakList
            // leave CalculatedMz unset on all of its peaks otherwise.
            if (!polaritySeenCalcMz) m_calcMzArray = null;

            // Polarity is changed only when a signed species was seen. With no signed species, the
            // polarity from earlier settings stays.
            if (polaritySeenNegative && polaritySeenPositive)
            {
                IMassSpectrumFactory factory = this;
                factory.IonPolarity = IonPolarity.Mixed;
            }
            else if (polaritySeenNegative)
            {
                IMassSpectrumFactory factory = this;
                factory.IonPolarity = IonPolarity.Negative;
            }
            else if (polaritySeenPositive)
            {
                IMassSpectrumFactory factory = this;
                factory.IonPolarity = IonPolarity.Positive;
            }
        }

        /// <summary>
        /// Fills the same arrays as the full peak list overload, but from lightweight peaks. The
        /// default polarity seeds the flags, so a Positive default plus one negative species gives
        /// Mixed. Volume, RT and width are set to NaN for every point, and saturation comes from
        /// the warning bit flags.
        /// </summary>
        private void InitFromMsPeakList(ILwMsPeakList pkList, IonPolarity defaultPolarity)
        {
            if (pkList == null) return;

            int pkCount = pkList.Count;

            m_xyXArray = new double[pkCount];
            m_xyYArray = new float[pkCount];
            m_xyVolArray = new double[pkCount];
            m_xyRtArray = new double[pkCount];
            m_xyRtWidthArray = new double[pkCount];
            m_xySatArray = new bool[pkCount];
            m_xySpeciesIdxArray = new int[pkCount];
            m_chargeStateArray = new int[pkCount];
            m_ionSpeciesList.Clear();

            bool polaritySeenPositive = defaultPolarity == IonPolarity.Positive;
            bool polaritySeenNegative = defaultPolarity == IonPolarity.Negative;

            for (int i = 0; i < pkList.Count; i++)
            {
                ILwMsPeak peak = pkList[i];
                if (peak == null) continue;

                // Species are read only from peaks that carry a cluster id. A clustered peak with
                // an empty species string gets index -1.
                if (peak.HasValue(LwPeakAttribute.ClusterId))
                {
                    String species = peak.IonSpecies;
                    if (species != String.Empty && species.Length > 0)
                    {
                        if (!m_ionSpeciesList.Contains(species))
                        {
                            m_ionSpeciesList.Add(species);
                        }

                        polaritySeenNegative = polaritySeenNegative || Regex.IsMatch(species, "\\)-\\d*");
                        polaritySeenPositive = polaritySeenPositive || Regex.IsMatch(species, "\\)\\+\\d*");

                        int idx = m_ionSpeciesList.IndexOf(species);
                        m_xySpeciesIdxArray[i] = idx;
                    }
                    else
                    {
                        m_xySpeciesIdxArray[i] = -1; // Ion has cluster id but empty species string
                    }
                }
                if (peak.HasValue(LwPeakAttribute.Charge))
                {
                    m_chargeStateArray[i] = peak.Z;
                }

                // Unlike the full peak list overload, x is copied as is, without taking the
                // absolute value.
                m_xyXArray[i] = peak.CenterX;
                m_xyYArray[i] = (Single)peak.Height;
                m_xyVolArray[i] = double.NaN;
                m_xyRtArray[i] = double.NaN;
                m_xyRtWidthArray[i] = double.NaN;
                m_xySatArray[i] = false;
                if (peak.HasValue(LwPeakAttribute.Warning))
                {
                    // Saturation is one bit of the warning flags, so a peak with other warnings
                    // set alongside it still counts as saturated.
                    if ((peak.Warning & LwPeakWarning.Saturation) > 0)
                    {
                        m_xySatArray[i] = true;
                    }
                }
            }

            if (polaritySeenNegative && polaritySeenPositive)
            {
                IMassSpectrumFactory factory = this;
                factory.IonPolarity = IonPolarity.Mixed;
            }
            else if (polaritySeenNegative)
            {
                IMassSpectrumFactory factory = this;
                factory.IonPolarity = IonPolarity.Negative;
            }
            else if (polaritySeenPositive)
            {
                IMassSpectrumFactory factory = this;
                factory.IonPolarity = IonPolarity.Positive;
            }
        }
        
        /// <summary>
        /// Passes on to the mass spectrum step. A spectrum that is not an IMassSpectrum contributes
        /// nothing here.
        /// </summary>
        private void InitFromSpectrum(ISpectrum spectrum)
        {
            if (spectrum == null) return;

            InitFromMassSpectrum(spectrum as IMassSpectrum);
        }

        private void InitFromMassSpectrum(IMassSpectrum spectrum)
        {
            if (spectrum == null) return;

            IMassSpecDescription desc = spectrum.Description;
            IMSDetails msDetails = desc.MSDetails;

            // Selection ions are taken only for stage 1 spectra that are not deconvoluted, and
            // only when the spectrum returns a list. That list then replaces the factory's m/z
            // list.
            if (msDetails.MSStage == 1 &&
                desc.SpecType != SpecType.DeconvolutedSpectrum)
            {
                List<Double> mzList = spectrum.SelectionIons;
                if (mzList != null)
                {
                    m_msMzOfInterest = spectrum.SelectionIons;
                }
            }

            InitFromTofSpectrum(spectrum as ITofSpectrum);
        }

        private void InitFromTofSpectrum(ITofSpectrum spectrum)
        {
            if (spectrum == null) return;

            // A calibration of another type becomes null through the 'as' cast, which clears any
            // calibration set before.
            PSetTofCalibration cal = spectrum.Calibration as PSetTofCalibration;
            IMassSpectrumFactory factory = this;
            factory.TofCalibration = cal;
        }

        /// <summary>
        /// Reads the mining algorithm, then the spectrum-level description, then the data source.
        /// Each step returns at once when given a description or source of the wrong kind.
        /// </summary>
        private void InitFromDescription(IDescription description, IUnitsConverter iuc)
        {
            if (description == null) return;

            m_cpdMiningAlgorithm = description.CpdMiningAlgorithm;
            InitFromSpecDescription(description as ISpecDescription, iuc);
            InitFromDataSource(description.DataSource);
        }
        
        private void InitFromSpecDescription(ISpecDescription description, IUnitsConverter iuc)
        {
            if (description == null) return;

            // Setting SpecType through the interface also resets x units by type. On the IFXData
            // path, InitFromFxStore sets the units from the XY store afterwards.
            IMassSpectrumFactory factory = this;

            //Get SpecType and SpecSubType
            factory.SpecType = description.SpecType;
            factory.SpecSubType = description.SpecSubType;

            // Time x Range values - delay time might have to be 
            //factored in
            IRange timeRange = description.OverallAcqTimeRange;
            double dt = description.DelayTime;
            DataUnit overallUnit = timeRange.DataUnit;

            // Need to remove delay time from times and transform to minutes,
            // meaning we need a clone.
            if (overallUnit != DataUnit.Minutes || dt != 0.0)
            {
                timeRange = timeRange.Clone();
                // The value returned here is handed to UnitConverterDelayRestore in the finally
                // block, so the converter is restored even if interpolation throws. The cloned
                // range is then converted to minutes and shifted from delay dt to delay 0.
                double oldDelayTime1 = FXDataBase.UnitConverterDelayChange(ref iuc, dt);
                try
                {
                    iuc.Interpolate(overallUnit, DataUnit.Minutes, timeRange);
                    DelayCalculator.Adjust(dt, 0.0, DataUnit.Minutes, timeRange);
                }
                finally
                {
                    // Restore delay time, if it was saved off above.
                    FXDataBase.UnitConverterDelayRestore(iuc, oldDelayTime1);
                }
            }

            // When the range was already in minutes with zero delay, the description's own range
            // is read directly, without cloning.
            m_specMinRt = timeRange.Start;
            m_specMaxRt = timeRange.End;

            InitFromMassSpecDescription(description as IMassSpecDescription, iuc);
        }

        private void InitFromMassSpecDescription(IMassSpecDescription description, IUnitsConverter iuc)
        {
            if (description == null) return;
            InitFromMsDetails(description.MSDetails);
        }

		/// <summary>
		/// Copies MS settings through the interface properties. Ionization mode is mapped through
		/// MsUtilities.GetSupportedIonizationMode before it is stored.
		/// </summary>
		private void InitFromMsDetails(IMSDetails msDetails)
		{
			if (msDetails == null) return;

			IMassSpectrumFactory factory = this;

            factory.IonPolarity  = msDetails.IonPolarity;
            factory.IonizationMode = MsUtilities.GetSupportedIonizationMode(msDetails.IonizationMode);
			factory.MSStage  = msDetails.MSStage;
			factory.MSScanType = msDetails.MSScanType;
			factory.MSStorageMode  = msDetails.MSStorageMode;
			factory.AbundanceLimit = msDetails.AbundanceLimit;
			factory.NumberOfScans = msDetails.NumScanForExtractSpectrum;
			factory.FragmentorIsDynamic = msDetails.FragmentorIsDynamic;
			// Fragmentor voltage and collision energy are copied only when not dynamic; otherwise
			// they keep their previous value, which is 0 after a reset.
			if(!factory.FragmentorIsDynamic)
				factory.FragmentorVoltage = msDetails.FragmentorVoltage;

			factory.CollisionIsDynamic = msDetails.CollisionEnergyIsDynamic;
			if(!factory.CollisionIsDynamic)
				factory.CollisionEnergy = msDetails.CollisionEnergy;

			// For stage above 1, each m/z of interest range contributes its start to the m/z list.
			// The charge of interest is copied only when at least one range exists.
			if(factory.MSStage > 1)
			{
				RangeCollection rc = msDetails.MZOfInterest;
				if(rc != null && !rc.IsEmpty())
				{
					foreach(IRange r in rc)
					{
						factory.MzOfInterest.Add(r.Start);
					}
					factory.ZOfInterest = msDetails.ChargeState;
				}
			}
		}

        /// <summary>
        /// Reads measured x bounds, uncertainty, sampling type and units from the XY store, then
        /// the points. A spectrum without an XY store leaves all of these as they were, including
        /// null point arrays.
        /// </summary>
        private void InitFromFxStore(IMassSpectrum msSpectrum, INormalizationInfo normInfo)
        {
            IFXStore xys = msSpectrum.XYStore;
            if (xys == null) return;

            IFXLimits limits = xys.Limits;

            m_xyMeasuredXMax = limits.MeasuredXMax;
            m_xyMeasuredXMin = limits.MeasuredXMin;
            m_xyXUncertainty = xys.XUncertainty;
            m_xyUncertaintyType = xys.UncertaintyType;
            m_xyXSamplingType = xys.XSamplingType;
            m_xUnits = xys.XUnitsAndPrecision.DataUnit;

            m_xyStoreAsStepped = false;
            m_xyXStart = 0.0;
            m_xyXDelta = 0.0;

            // MFE spectra with a peak list take their points from the peaks
            SpecType specType = msSpectrum.Description.SpecType;
            IMsPeakList peakList = msSpectrum.PeakList as IMsPeakList;
            // MFE and MFE background spectra with a full peak list take their points, species and
            // polarity from the peaks. Other spectra copy arrays from an array store, or read the
            // points one by one.
            if ((specType == SpecType.MfeSpectrum || specType == SpecType.MfeBackgroundSpectrum) &&
                peakList != null)
            {
                InitFromMsPeakList(peakList);
            }
            else
            {
                IFXArrayStore arrayStore = xys as IFXArrayStore;
                if (arrayStore != null)
                {
                    m_xyXArray = arrayStore.GetXArray();
                    m_xyYArray = arrayStore.GetYArray();
                }
                else
                {
                    // The point count comes from the limits viewed as XY limits. Each point is
                    // read by index, and its y value is narrowed to float.
                    m_xyXArray = new double[((IXYLimits)limits).Count];
                    m_xyYArray = new float[((IXYLimits)limits).Count];
                    for (int i = 0; i < m_xyXArray.Length; i++)
                    {
                        double x;
                        double y;
                        xys.GetPoint(i, out x, out y);
                        m_xyXArray[i] = x;
                        m_xyYArray[i] = (float)y;
                    }
                }
            }

            // If there's normalization info, re-normalize xyYArray
            // (We can't just use the normalized values in the XY Store, because
            // zero values in the FXStore will actually be the baseline of the spectrum
            // after normalization, not actually zero. Also, if estimate (rather than exact)
            // normalization ranges were used, normalized values will not be correct (which
            // is fine, since they weren't correct from the database either).)
            if (normInfo != null && normInfo.NormalizationMode != NormalizationModes.None)
            {
                // Each y becomes (y - offset) * scale; for example, y 1100 with offset 100 and
                // scale 0.5 gives 500. This also applies to points that came from a peak list.
                double yOffset = normInfo.YOffset;
                double xScale = normInfo.ScaleFactor;

                for (int i = 0; i < m_xyYArray.Length; i++)
                {
                    m_xyYArray[i] = (Single)((m_xyYArray[i] - yOffset) * xScale);
                }
            }
        }

        /// <summary>
        /// Type and path are copied for every source. Each specialised step returns at once when
        /// the source does not implement its interface.
        /// </summary>
        private void InitFromDataSource(IDataSource source)
        {
            if (source == null) return;

            m_dataSourceType = source.DataSourceType;
            m_dataSourcePath = source.SourcePath;
            InitFromAcqDataSource(source as IAcqDataSource);
            InitFromImpDataSource(source as IImpDataSource);
            InitFromRefDataSource(source as IRefDataSource);
        }

        private void InitFromAcqDataSource(IAcqDataSource source)
        {
            if (source == null) return;
            m_deviceType = source.DeviceType;
            m_deviceNumber = source.DeviceNumber;
        }

        private void InitFromImpDataSource(IImpDataSource source)
        {
            if (source == null) return;
            // Import and reference titles replace any title taken from the spectrum.
            m_title = source.ImportTitle;
        }

        private void InitFromRefDataSource(IRefDataSource source)
        {
            if (source == null) return;
            m_title = source.RefTitle;
        }


        #endregion Init

		#region Actual Creation

		/// <summary>
		/// Builds a new spectrum from the factory's interface values in a fixed order: object type,
		/// acquisition metadata, display and normalization defaults, points, processing history
		/// with description, background marking, peak list and results, and finally delay. IsValid
		/// is not consulted here. The x and y arrays have to be non-null, and x at least as long as
		/// y, for the metadata and store steps.
		/// </summary>
		private static IMassSpectrum DoMsCreation(IMassSpectrumFactory factory)
		{
			IMassSpectrum spectrum = null;

			// Only TofSpectrum gets the TOF object, and the calibration is attached only when one
			// is set.
			if(factory.SpecType == SpecType.TofSpectrum)
			{
				ITofSpectrum tofSpectrum = new TofSpectrum();
				if(factory.TofCalibration != null)
				{
					tofSpectrum.Calibration = factory.TofCalibration;
				}
				spectrum = tofSpectrum;
			}
			else
			{
				spectrum = new MassSpectrum();
			}
	
			// The acquisition metadata ties the retention time window to the x of the highest
			// point; see MakeAcqMetaData.
			IAcqMetaData acqMetaData;

			// Create the ACQ meta data
			acqMetaData = MakeAcqMetaData(factory);
			((XYDataBase)spectrum).AcquisitionMetaData = acqMetaData;

			// DefaultDrawingMode
			spectrum.BkgrndIndicator = false;
			// Peak-detected data is drawn as sticks, and every other storage mode as lines.
			if(factory.MSStorageMode == MSStorageMode.PeakDetectedSpectrum)
			{
				spectrum.DefaultDrawingMode = DrawingMode.Sticks;
			}
			else
			{
				spectrum.DefaultDrawingMode = DrawingMode.Lines;
			}
			spectrum.DefaultSuppressNegativeYValues = true;

			// Initialize normalization info
			// Normalization mode None, ScaleFactor = 1.0	
			INormalizationInfo normInfo = spectrum.NormalizationInfo;
			// Normalization is reset to none, with scale 1 and an empty x range. The y values,
			// already adjusted in InitFromFxStore on the IFXData path, are therefore not scaled
			// again.
			normInfo.NormalizationMode = NormalizationModes.None;
			normInfo.ScaleFactor = 1.0;
			if(normInfo.XNormalizationRange != null)
				normInfo.XNormalizationRange.SetEmpty();

			// Results start empty and are refilled from the factory near the end.
			spectrum.ResultList.Clear();
		
			// Transfer fragmentation info
			spectrum.SamplingPeriod = factory.XSamplingPeriod;

			// Selection ions are set only for stage 1 with a non-empty m/z list. Higher stages
			// carry their m/z values in the MS details instead.
			if(factory.MSStage == 1 && factory.MzOfInterest.Count > 0)
			{
				spectrum.SelectionIons = factory.MzOfInterest;
			}
									
			// Create the XY 
			IFXArrayStore fxArrayStore = spectrum.XYStore as IFXArrayStore;
			// The same store is used through two views: display settings go through IXYStore, the
			// data itself through IFXArrayStore.
			IXYStore xyStore = spectrum.XYStore;

			// Precision information, temporarily
			xyStore.PrecisionDigits = 2;
			xyStore.PrecisionType = DisplayPrecisionType.DecimalPlaces;
			// xStorage.DataUnits
			DataUnits du = new DataUnits();
			// Deconvoluted spectra store mass in Daltons, and all others store m/z in Thomsons,
			// whatever the factory's XUnits holds.
			if(factory.SpecType == SpecType.DeconvolutedSpectrum)
			{
				du.XValueType = DataValueType.ConvertedMass;
				du.XUnit = DataUnit.Daltons;
				du.YValueType = DataValueType.ChromIntensity; 
				du.YUnit = DataUnit.Counts;
			}
			else
			{
				du.XValueType = DataValueType.Mz;
				du.XUnit = DataUnit.Thomsons; 
				du.YValueType = DataValueType.ChromIntensity; 
				du.YUnit = DataUnit.Counts;
			}
			xyStore.DataUnits = du;
			
			xyStore.XSamplingType = factory.XSamplingType;
	
			// MeasuredXRange
			IMinMaxRange x_range = MakeMeasuredRange(factory);

			// Store the data
			double [] xArray = factory.XArray;
			float [] yArray = factory.YArray;
			// The point count passed to SetData is the y array length.
			int count = yArray.Length;

			fxArrayStore.SetData(xArray, yArray, count, x_range);


			// Create the processing history
			List<IFXData> fxDataList = new List<IFXData>();
			fxDataList.Add(spectrum);

			List<IParameterSet> parms = new List<IParameterSet>();
			
			AlgorithmInfo algoInfo = null;

			// The algorithm label follows the data source: Ref gets library search, Import gets
			// XML import, and every other type, Acq included, gets acquisition reconstruction.
			if (factory.DataSourceType == DataSourceType.Ref)
				algoInfo = new AlgorithmInfo(
					"Data Reference",
					"Library Search",
					"1.0",
					"Agilent Technologies, Inc.",
					parms);
			else if (factory.DataSourceType == DataSourceType.Import)
			{
				if (algoInfo == null)
					algoInfo = new AlgorithmInfo(
						"Data Import", 
						"XML",
						"1.0",
						"Agilent Technologies, Inc.",
						parms);
			}
			else
			{
				if (algoInfo == null)
					algoInfo = new AlgorithmInfo(
						"Data Acquisition", 
						"Reconstruction",
						"1.0",
						"Agilent Technologies, Inc.",
						parms);
			}
					

			// The description built from the factory goes into the processing history, with the
			// spectrum itself as the only data entry.
			IMassSpecDescription metaData = MakeDescription(factory);
            XYProcessingHistory.CreateAndFillProcessingHistory(algoInfo, metaData, fxDataList, spectrum);

			if(factory.BackgroundAcqTimeRanges != null)
			{
				// Make sure we mark the output spectrum as background subtracted,
				// since it may get saved, and it got data from
				// databanks that are not background subtracted
				IMassSpecDescription newDescription = metaData.Clone() as IMassSpecDescription;
				newDescription.BackgroundTimeRanges = factory.BackgroundAcqTimeRanges;
				FXDataBase.UpdateFxDataDescription(spectrum, newDescription,
					"Subtract", "InfoOnly",
					"1.0.0.0", "Agilent Technologies, Inc.");
			}

			// Reading MsPeakList here may build a new MFE peak list from the arrays, depending on
			// SpecType.
			spectrum.PeakList = factory.MsPeakList;
			if (factory.Results != null)
			{
				foreach (IResult r in factory.Results)
				{
					spectrum.ResultList.Add(r);
				}
			}
			// Delay is set last, after the points, peaks and results are in place.
			spectrum.DelayTime = factory.DelayTimeInMinutes;

			return spectrum;
		}

        /// <summary>
        /// Maps a mining algorithm to a 'Find Compounds' label for MFE, chromatographic
        /// deconvolution and manual mining. Undefined maps to the XML import label, and any other
        /// value to null.
        /// </summary>
        private static AlgorithmInfo AlgorithmInfo(CpdMiningAlgorithm cpdAlgo)
        {
            List<IParameterSet> parms = new List<IParameterSet>();

            switch (cpdAlgo)
            {
                case CpdMiningAlgorithm.MFE:

                    return new AlgorithmInfo(
						"Find Compounds",
                        "MFE",
						"1.0",
                        "Agilent Technologies, Inc.",
                        parms);

                case CpdMiningAlgorithm.ChromatographicDeconvolution:

                    return new AlgorithmInfo(
                        "Find Compounds",
						"ChromatographicDeconvolution",
						"1.0",
                        "Agilent Technologies, Inc.",
                        parms);

                case CpdMiningAlgorithm.Manual:

                    return new AlgorithmInfo(
						"Find Compounds", 
						"Manual",
						"1.0",
                        "Agilent Technologies, Inc.",
                        parms);

                case CpdMiningAlgorithm.Undefined:

                    return new AlgorithmInfo(
						"Data Import", 
						"XML",
						"1.0",
                        "Agilent Technologies, Inc.",
                        parms);

                default:

                    return null;
            }
        }

        /// <summary>
        /// Builds one lightweight peak per x point, with apex and height taken from y. Saturated
        /// points get the saturation warning. Charge and cluster are assigned by spec type, species
        /// index or the per-point charge array, as below.
        /// </summary>
        public static ILwMsPeakList MakeLwMsPeakList(IMassSpectrumFactory factory)
        {
            double[] rawX = factory.XArray;
            float[] rawY = factory.YArray;
            double[] mfeVols = factory.MfeVolumeArray;
            double[] mfeRts = factory.MfeRtArray;
            double[] mfeRtWidths = factory.MfeRtWidthArray;
            bool[] sats = factory.MfeSaturationArray;
            int[] ionSpeciesIdxs = factory.SpeciesIdxArray;
            List<String> ionSpecies = factory.IonSpeciesList;

            int[] charges;

            // Without species, the per-point charge array is used directly. With species, one
            // charge per species is derived as the absolute electron count of its parsed
            // definition, and an empty species string keeps charge 0.
            if (ionSpecies.Count == 0)
            {
                charges = factory.ChargeStateArray;
            }
            else
            {
                // Determine the fixed charge from the species
                charges = new int[ionSpecies.Count];
                for (int species = 0; species < ionSpecies.Count; species++)
                {
                    if (ionSpecies[species] != string.Empty)
                    {
                        ISpeciesDefinition sd = SpeciesDefinition.Parse(ionSpecies[species]);
                        charges[species] = System.Math.Abs(sd.ElectronCount);
                    }
                }
            }

            ILwMsPeakList pkList = new LwMsPeakList();
            for (int ptNum = 0; ptNum < rawX.Length; ptNum++)
            {
                ILwMsPeak peak = new LwMsPeak();

                peak.ApexY = rawY[ptNum];
                peak.CenterX = rawX[ptNum];
                peak.Height = rawY[ptNum];

                if (sats != null && sats[ptNum])
                {
                    peak.Warning = LwPeakWarning.Saturation;
                }

                // Xic points get charge 1 before any species or charge array is consulted.
                if (factory.SpecType == SpecType.Xic)
                {
                    // XICs - single species (assumed (M+H)+ singly protonated)
                    peak.Z = 1;
                }
                else
                {
                    if (ionSpeciesIdxs != null &&
                        ptNum < ionSpeciesIdxs.Length &&
                        ionSpeciesIdxs[ptNum] >= 0 &&
                        ionSpecies != null &&
                        ionSpecies.Count > 0)
                    {
                        int speciesIdx = ionSpeciesIdxs[ptNum];
                        if (speciesIdx >= 0)
                        {
                            // Cluster numbers start at 1: species index 0 gives cluster 1, and
                            // index 2 gives cluster 3.
                            int cluster = speciesIdx + 1;
                            peak.ClusterId = (Int16)cluster;
                            if (ionSpecies[speciesIdx] != string.Empty)
                            {
                                peak.IonSpecies = ionSpecies[speciesIdx];
                            }
                            peak.Z = (Int16)charges[speciesIdx];
                        }
                    }
                    else if (factory.ChargeStateArray != null && factory.ChargeStateArray.Length > ptNum)
                    {
                        peak.Z = (Int16) factory.ChargeStateArray[ptNum];
                    }
                }

                pkList.Add(peak);
            }

            return pkList;
        }

        /// <summary>
        /// Builds a full peak per point and adds it to a new list. Optional values are copied only
        /// when not NaN, and charge and cluster are assigned the same way as in MakeLwMsPeakList.
        /// Cross-peak attributes are computed once all peaks are added.
        /// </summary>
        private static IMsPeakList MakeMfePeakList(IMassSpectrumFactory factory)
        {
            double[] rawX = factory.XArray;
            float[] rawY = factory.YArray;
            float[] corrY = factory.CorrectedYArray;
            double[] mfeVols = factory.MfeVolumeArray;
            double[] mfeRts = factory.MfeRtArray;
            double[] mfeRtWidths = factory.MfeRtWidthArray;
            bool[] sats = factory.MfeSaturationArray;
            double[] calcMzs = factory.CalcMzArray;
            bool[] specialFlags = factory.SpecialFlagsArray;
            int[] ionSpeciesIdxs = factory.SpeciesIdxArray;
            List<String> ionSpecies = factory.IonSpeciesList;

            int[] charges;       
            
            if (ionSpecies.Count == 0)
            {
                charges = factory.ChargeStateArray;
            }
            else
            {
                // Determine the fixed charge from the species
                charges = new int[ionSpecies.Count];
                for (int species = 0; species < ionSpecies.Count; species++)
                {
                    if (ionSpecies[species] != string.Empty)
                    {
                        ISpeciesDefinition sd = SpeciesDefinition.Parse(ionSpecies[species]);
                        charges[species] = System.Math.Abs(sd.ElectronCount);
                    }
                }
            }

            List<IUnitsAndPrecision> unitList = new List<IUnitsAndPrecision>();
            unitList.Add(new DvTypeAndUnits(DataValueType.Mz, DataUnit.Thomsons));

            // Determine whether peaks are MfeMsPeaks or IsopologueMsPeaks
            IMsPeakList pkList = null;
            if (corrY != null)
                pkList = new MsPeakList<IsotopologueMsPeak>();
            else
                pkList = new MsPeakList<MfeMsPeak>();

            for (int ptNum = 0; ptNum < rawX.Length; ptNum++)
            {
                // New peaks come from the list's own NewPeak property, so their type matches the
                // list. The isotopologue view is null for plain MFE peaks, which then get no
                // corrected height.
                IMfeMsPeak peak = pkList.NewPeak as IMfeMsPeak;
                IIsotopologueMsPeak corrPeak = peak as IIsotopologueMsPeak;
                peak.CenterX = rawX[ptNum];
                // Center x also serves as the lowest isotope m/z, and height as the maximum y.
                peak.LowestIsotopeMz = rawX[ptNum];
                peak.Height = rawY[ptNum];
                peak.MaxY = rawY[ptNum];
                if(corrPeak!=null)
                    corrPeak.CorrectedHeight = corrY[ptNum];
                peak.SaturationWarning = (sats != null) && (sats[ptNum]);

                // NaN marks a missing value, for example a volume from a peak without a Volume
                // attribute, and leaves that property unset on the peak.
                if (mfeVols != null && !double.IsNaN(mfeVols[ptNum]))
                {
                    peak.Volume = mfeVols[ptNum];
                }
                if (mfeRts != null && !double.IsNaN(mfeRts[ptNum]))
                {
                    peak.Center2D = mfeRts[ptNum];
                }
                if (mfeRtWidths != null && !double.IsNaN(mfeRtWidths[ptNum]))
                {
                    peak.Width2D = mfeRtWidths[ptNum];
                    ((MfeMsPeak)peak).Width2dInMinutes = mfeRtWidths[ptNum]; // Redundant - always will be same values
                }
                if (calcMzs != null && !double.IsNaN(calcMzs[ptNum]))
                {
                    peak.CalculatedMz = calcMzs[ptNum];
                }

                if (specialFlags != null)
                {
                    peak.IsSpecial = specialFlags[ptNum];
                }

                if (factory.SpecType == SpecType.Xic)
                {
                    // XICs - single species (assumed (M+H)+ singly protonated)
                    peak.ChargeState = 1;
                }
                else
                {
                    if (ionSpeciesIdxs != null &&
                        ptNum < ionSpeciesIdxs.Length &&
                        ionSpeciesIdxs[ptNum] >= 0 &&
                        ionSpecies != null &&
                        ionSpecies.Count > 0)
                    {
                        int speciesIdx = ionSpeciesIdxs[ptNum];
                        if (speciesIdx >= 0)
                        {
                            int cluster = speciesIdx + 1;
                            peak.IsotopeCluster = cluster;
                            if (ionSpecies != null && ionSpecies.Count > 0 && ionSpecies[speciesIdx] != string.Empty)
                            {
                                peak.TargetCpdIonSpecies = ionSpecies[speciesIdx];
                            }
                            peak.ChargeState = charges[speciesIdx];
                        }
                    }
                    else if (factory.ChargeStateArray != null && factory.ChargeStateArray.Length > ptNum)
                    {
                        peak.ChargeState = factory.ChargeStateArray[ptNum];
                    }
                        
                }
                pkList.Add(peak);
            }

			// Cross-peak attributes are computed once, after the last peak has been added.
			pkList.ComputeCrossPeakAttributes();

            return pkList;
        }

        /// <summary>
        /// Sets units and precision by type: Daltons with one decimal place for deconvoluted
        /// spectra, Thomsons with two decimal places otherwise.
        /// </summary>
        private static IMinMaxRange MakeMeasuredRange(IMassSpectrumFactory factory)
        {
            IMinMaxRange x_range = new MinMaxRange();

            // X Units, etc.
            if (factory.SpecType == SpecType.DeconvolutedSpectrum)
            {
                x_range.DataUnit = DataUnit.Daltons;
                x_range.DataValueType = DataValueType.ConvertedMass; 
                x_range.PrecisionDigits = 1;
                x_range.PrecisionType = DisplayPrecisionType.DecimalPlaces;
            }
            else
            {
                x_range.DataUnit = DataUnit.Thomsons;
                x_range.DataValueType = DataValueType.Mz;
                x_range.PrecisionDigits = 2;
                x_range.PrecisionType = DisplayPrecisionType.DecimalPlaces;
            }
			// Uses the stored measured bounds when both are numbers; otherwise the first and last
			// x. For example, x values 100.1, 250.3, 900.7 give a range of 100.1 to 900.7.
			if (!double.IsNaN(factory.MaxMeasuredX) && !double.IsNaN(factory.MinMeasuredX))
			{
				x_range.Min = factory.MinMeasuredX;
				x_range.Max = factory.MaxMeasuredX;
			}
			else
			{
				double[] x_values = factory.XArray;

				x_range.Min = x_values[0]; // assumes x-values are sorted
				x_range.Max = x_values[x_values.Length-1];
			}

            return x_range;
        }

        /// <summary>
        /// Finds the x of the highest y, keeping the first one on ties because the comparison is
        /// strict. Since y_max starts at double.MinValue, any real value wins, while an empty y
        /// array leaves x at 0. That x is then paired with the start and end retention times.
        /// </summary>
        private static IAcqMetaData MakeAcqMetaData(IMassSpectrumFactory factory)
        {
            double[] x_values = factory.XArray;
			float[] y_values = factory.YArray;

			double y_max = double.MinValue;
			double x_at_y_max = 0.0;

			for (int i = 0; i < y_values.Length; i++)
			{
				if (y_values[i] > y_max)
				{
					y_max = y_values[i];
					x_at_y_max = x_values[i];
				}
			}

            IAcqMetaData acqMetaData = new AcquisitionMetaData();

			double[] x, y;

			// Initialize linear interpolation,
			// y values are meaningless in this application
			// of IUnitsConverter, but we need to set the array size
			// (bug if an invalid array size is given)

			double fx_start = factory.MinRtInMinutes;
			double fx_end = factory.MaxRtInMinutes;

			// Equal start and end give a single point. Otherwise there are two points with the
			// same x: for example, a window of 2.0 to 3.5 with highest point at x 500.2 gives x
			// values 500.2, 500.2 and times 2.0, 3.5.
			if (fx_start == fx_end)
			{
				x = new double[1];
				x[0] = x_at_y_max;
				y = new double[1];
				y[0] = fx_start;
			}
			else
			{
				x = new double[2];
				x[0] = x_at_y_max;
				x[1] = x_at_y_max;

				y = new double[2];
				y[0] = fx_start;
				y[1] = fx_end;
			}

            acqMetaData.SetData(y, x, -1);
            return acqMetaData;
        }

        /// <summary>
        /// The description holds a single acquisition time range in minutes with three decimal
        /// places. It is used as the time range collection and, cloned, as the overall range,
        /// alongside the mining algorithm, data source, MS details and types taken from the
        /// factory.
        /// </summary>
        private static IMassSpecDescription MakeDescription(IMassSpectrumFactory factory)
        {
            IMassSpecDescription massSpecDescr = new MassSpecDescription();

            // AcqTimeRanges and OverallAcqTimeRange
            RangeCollection rc = new RangeCollection();
            rc.DataValueType = DataValueType.AcquisitionTime;
            rc.DataUnit = DataUnit.Minutes;
            rc.PrecisionDigits = 3;
            rc.PrecisionType = DisplayPrecisionType.DecimalPlaces;
            IRange timeRange = new MinMaxRange(factory.MinRtInMinutes, factory.MaxRtInMinutes);
            timeRange.DataValueType = rc.DataValueType;
            timeRange.DataUnit = rc.DataUnit;
            timeRange.PrecisionDigits = rc.PrecisionDigits;
            timeRange.PrecisionType = rc.PrecisionType;
            rc.Add(timeRange);
            massSpecDescr.AcqTimeRanges = rc;
            massSpecDescr.OverallAcqTimeRange = timeRange.Clone();

            // CpdMiningAlgorithm
            massSpecDescr.CpdMiningAlgorithm = factory.CpdMiningAlgorithm;

            // DataSource
            massSpecDescr.DataSource = MakeDataSource(factory);

            // MS Details
            massSpecDescr.MSDetails = MakeMSDetails(factory);

            // SpecType
            massSpecDescr.SpecType = factory.SpecType;

            // SpecSubType
            massSpecDescr.SpecSubType = factory.SpecSubType;

            return massSpecDescr;
        }

        /// <summary>
        /// Import and Ref sources carry the title, and Ref also the short title. Acq sources carry
        /// device type and number. Any other data source type throws, so CreateMassSpectrum fails
        /// for it.
        /// </summary>
        private static IDataSource MakeDataSource(IMassSpectrumFactory factory)
        {
            if (factory.DataSourceType == DataSourceType.Import)
            {
                IImpDataSource impSource = new ImpDataSource();
                impSource.DataSourceType = DataSourceType.Import;
                impSource.SourcePath = factory.DataSourcePath;
                impSource.ImportTitle = factory.Title;
                return impSource;
            }
            else if (factory.DataSourceType == DataSourceType.Acq)
            {
                IAcqDataSource acqSource = new AcqDataSource() as IAcqDataSource;
                acqSource.DataSourceType = DataSourceType.Acq;
                acqSource.SourcePath = factory.DataSourcePath;
                acqSource.DeviceType = factory.DeviceType;
                acqSource.DeviceNumber = factory.DeviceNumber;
                return acqSource;
            }
            else if (factory.DataSourceType == DataSourceType.Ref)
            {
                IRefDataSource refSource = new RefDataSource();
                refSource.DataSourceType = DataSourceType.Ref;
                refSource.SourcePath = factory.DataSourcePath;
                refSource.RefTitle = factory.Title;
                refSource.RefShortTitle = factory.ShortTitle;
                return refSource;
            }
            else
            {
                throw new Exception("Unknown data source type");
            }
        }

        /// <summary>
        /// Copies MS settings and sets a filter flag for each setting that has a definite value.
        /// Collision energy and fragmentor are marked when fixed and positive. Ionization mode is
        /// marked when defined. Polarity is marked when it is neither Mixed nor Undefined.
        /// </summary>
        private static IMSDetails MakeMSDetails(IMassSpectrumFactory factory)
        {
            IMSDetails msDetails = new MSDetails();

            // Abundance
            msDetails.AbundanceLimit = factory.AbundanceLimit;

            // CollisionEnergyIsDynamic
            msDetails.CollisionEnergyIsDynamic = factory.CollisionIsDynamic;
            if (!factory.CollisionIsDynamic)
            {
                msDetails.CollisionEnergy = factory.CollisionEnergy;
                // A fixed energy of 0 is copied but not marked as filtered; the fragmentor below
                // follows the same rule.
                if(factory.CollisionEnergy > 0.0)
                    msDetails.FilteredOnCollisionEnergy = true;
            }

            // FragmentorIsDynamic
            msDetails.FragmentorIsDynamic = factory.FragmentorIsDynamic;
            if (!factory.FragmentorIsDynamic)
            {
                msDetails.FragmentorVoltage = factory.FragmentorVoltage;
                if(factory.FragmentorVoltage > 0.0)
                    msDetails.FilteredOnFragmentor = true;
            }

            msDetails.IonizationMode = factory.IonizationMode;
            if (factory.IonizationMode != IonizationMode.Undefined)
                    msDetails.FilteredOnIonizationMode = true;

            msDetails.IonPolarity = factory.IonPolarity;
            if(factory.IonPolarity != IonPolarity.Mixed &&
                factory.IonPolarity != IonPolarity.Undefined)
                msDetails.FilteredOnIonPolarity = true;

            // Fragmentation mode starts Undefined and becomes collision-activated dissociation
            // only for stage above 1.
            msDetails.FragmentationMode = FragmentationMode.Undefined;
            msDetails.IonizationMode = factory.IonizationMode;
            msDetails.MSScanType = factory.MSScanType;
            msDetails.MSStorageMode = factory.MSStorageMode;
            msDetails.NumScanForExtractSpectrum = factory.NumberOfScans;

            msDetails.MSStage = factory.MSStage;
            if (factory.MSStage > 1)
            {
                // this must be set before mzofinterest, as Set MzOfInterest will try to calc precmz if this field has not been set
                // yet!
                msDetails.FragmentationMode = FragmentationMode.CollisionActivatedDissociation;

                List<Double> mzList = factory.MzOfInterest;

                if (mzList.Count > 0)
                {
                    RangeCollection rc = new RangeCollection();
                    rc.DataValueType = DataValueType.Mz;
                    rc.DataUnit = DataUnit.Thomsons;
                    rc.PrecisionDigits = 2;
                    rc.PrecisionType = DisplayPrecisionType.DecimalPlaces;

                    foreach (double mz in mzList)
                    {
                        // Each m/z becomes a zero-width range centred on it; for example, 524.3
                        // gives a range from 524.3 to 524.3.
                        IRange r = new CenterWidthRange(mz, 0.0);
                        r.DataValueType = rc.DataValueType;
                        r.DataUnit = rc.DataUnit;
                        r.PrecisionDigits = rc.PrecisionDigits;
                        r.PrecisionType = rc.PrecisionType;
                        rc.Add(r);
                    }
                    msDetails.MZOfInterest = rc;
                }
            }

            // Charge of interest is written only when positive; 0 or a negative value leaves the
            // details' own default.
            if (factory.ZOfInterest > 0)
            {
                msDetails.ChargeState = factory.ZOfInterest;
            }

            return msDetails;
        }
        #endregion Actual Creation
        #endregion Helper Methods    
	}
}
