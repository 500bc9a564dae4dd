/*
 * Finds targeted MS/MS compounds in a data file. For each MS/MS scan type it reads the recorded
 * m/z values of interest, groups nearby values into candidates, extracts and integrates a
 * chromatogram per candidate and polarity, and turns every kept peak into its own compound.
 * FindCompounds runs the stages in a fixed order: candidate setup, storage-type choice,
 * chromatogram extraction, integration, an optional height cap, scan-record lookup, retention-time
 * sort and numbering, compound creation, result assembly, then optional MS/MS and MS spectra. The
 * private CpdInfo record carries each candidate through those stages. TargetedMsMsCpdDetails is
 * stored on each compound so that GetCpdDataObjects can later rebuild one compound's chromatogram
 * and spectra, and the instance fields set early in FindCompounds are read by the helpers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;

#region BaseFramework

using Agilent.MassSpectrometry;
#endregion BaseFramework

#region CoreFramework
#endregion CoreFramework




namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Algorithm to find target MsMs compounds in a file
    /// </summary>
    public class FindCpdsManualMsMs : IFindCompounds, IInterruptAlgorithm
    {
        #region ManualMsMs Variables/Constants
        /// <summary>
        /// Strings
        /// </summary>
        const string STR_START = "Finding MS/MS ions of interest";
        /// <summary>
        /// Each progress format takes the zero-based loop index and the total, so the last message
        /// of a stage with 8 items reads 7/8; the stage's 100 percent is only implied by the next
        /// stage's first message.
        /// </summary>
        const string STR_CGRAM = "Extracting chromatogram {0}/{1}";
        const string STR_INTEGRATE = "Integrating chromatogram {0}/{1}";
        const string STR_CPDS = "Initializing compounds {0}/{1}";
        const string STR_MS_SPECTRA = "Extracting MS spectrum {0}/{1}";
        const string STR_MSMS_SPECTRA = "Extracting MS/MS spectrum {0}/{1}";
        /// <summary>
        /// Filled with the number of entries in the result list when the run ends without being
        /// cancelled.
        /// </summary>
        const string STR_DONE = "Found {0} compounds";


        /// <summary>
        /// Percentages of complete by stage
        /// </summary>
        private const double m_pc_ExamineData = 5.0;
        /// <summary>
        /// The six stage weights add up to 100 (5+30+15+10+20+20). Each stage reports the sum of
        /// the earlier weights plus its own weight times the fraction done: integrating item 3 of
        /// 10 gives 5+30+0.3*15 = 39.5, which rounds to 40.
        /// </summary>
        private const double m_pc_ExtractCgrams = 30.0;
        private const double m_pc_IntegrateCgrams = 15.0;
        private const double m_pc_AssembleCompounds = 10.0;
        /// <summary>
        /// The weights are fixed even when a stage is turned off, so MS spectrum progress starts at
        /// 80 whether or not MS/MS spectra were extracted.
        /// </summary>
        private const double m_pc_ExtractMsMsSpectra = 20.0;
        private const double m_pc_ExtractMsSpectra = 20.0;
        #region InternalClasses
        /// <summary>
        /// Detail record attached to each compound that holds everything needed to re-extract its
        /// chromatogram and spectra. It serializes itself through ISerializable under keys with a
        /// class prefix and a version number.
        /// </summary>
        [Serializable]
        public class TargetedMsMsCpdDetails : ICpdDetails, ISerializable
        {
            #region Constructor/De-Constructor
            /// <summary>
            /// Deserialization constructor. A stream with no version key makes GetInt32 throw; that
            /// stream is then read as version 0 with unprefixed keys. Version 1 streams use
            /// prefixed keys and also carry the storage type.
            /// </summary>
            protected TargetedMsMsCpdDetails( SerializationInfo info, StreamingContext context )
            {
                // The prefix must match the one written in GetObjectData, or every key lookup
                // below throws.
                string prefix = "TargetedMsMsCpdDetails+";
                int version = -1;
                try
                {
                    try
                    {
                        // An exception here only selects the version-0 path. Exceptions from the
                        // later reads go to the outer catch, which rethrows them unchanged.
                        version = info.GetInt32( prefix + "m_version" );
                    }
                    catch
                    {
                        // the version number was not set for the very first version, so make up a fake name for the version
                        // and set the version to be 0. This is not a real prefix name.
                        // to differentiate between version 0 and versions with real versions.
                        prefix = string.Empty;
                        version = 0;
                    }
                    // Only versions 0 and 1 are accepted. Any other stored number, such as 2, ends
                    // deserialization with a SerializationException before any field is read.
                    if( (version != 0) && (version != 1) )
                    {
                        throw new SerializationException( "Unrecognized m_version for TargetedMsMsCpdDetails deserialization: " + version.ToString() );
                    }

                    // Enums are stored as their integer values and cast back here. The cast does
                    // not check that the integer is a defined member.
                    m_scanType = (MSScanType)info.GetInt32( prefix + "m_scanType" );
                    m_ionPolarity = (IonPolarity)info.GetInt32( prefix + "m_ionPolarity" );
                    m_mzOfInterest = info.GetDouble( prefix + "m_mzOfInterest" );
                    m_mzWidth = info.GetDouble( prefix + "m_mzWidth" );
                    m_minRtInMinutes = info.GetDouble( prefix + "m_minRtInMinutes" );
                    m_maxRtInMinutes = info.GetDouble( prefix + "m_maxRtInMinutes" );
                    m_minMsRtInMinutes = info.GetDouble( prefix + "m_minMsRtInMinutes" );
                    m_maxMsRtInMinutes = info.GetDouble( prefix + "m_maxMsRtInMinutes" );
                    // Peak list and extraction settings are restored as object graphs, so their
                    // own types must be serializable as well.
                    m_peakList = (IPeakList)info.GetValue( prefix + "m_peakList", typeof( IPeakList ) );
                    m_pSetAPSE = (IPSetPeakSpectrumExtraction)info.GetValue( prefix + "m_pSetAPSE", typeof( IPSetPeakSpectrumExtraction ) );
                    // Version-0 streams have no storage-type key, so Default is used; trying to
                    // read the key would throw.
                    if( version == 0 )
                    {
                        m_desiredMsStorageType = DesiredMSStorageType.Default;
                    }
                    else
                    {
                        m_desiredMsStorageType = (DesiredMSStorageType)info.GetInt32( prefix + "m_desiredMsStorageType" );
                    }
                }
                catch
                {
                    throw;
                }
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="scanType"></param>
            /// <param name="ionPolarity"></param>
            /// <param name="desiredStorage"></param>
            /// <param name="mz"></param>
            /// <param name="width"></param>
            /// <param name="minRtInMinutes"></param>
            /// <param name="maxRtInMinutes"></param>
            /// <param name="minMsRtInMinutes"></param>
            /// <param name="maxMsRtInMinutes"></param>
            /// <param name="peakList"></param>
            /// <param name="pSetAPSE"></param>
            public TargetedMsMsCpdDetails(
                MSScanType scanType, 
                IonPolarity ionPolarity,
                DesiredMSStorageType desiredStorage,
                double mz,
                double width,
                double minRtInMinutes,
                double maxRtInMinutes,
                double minMsRtInMinutes,
                double maxMsRtInMinutes,
                IPeakList peakList,
                IPSetPeakSpectrumExtraction pSetAPSE)
            {
                // Stores the arguments as given, with no range or null checks.
                // CpdInfo.SetNewCpdDetail builds the record this way from a candidate's final
                // state.
                m_scanType = scanType;
                m_ionPolarity = ionPolarity;
                m_desiredMsStorageType = desiredStorage;
                m_mzOfInterest = mz;
                m_mzWidth = width;
                m_minRtInMinutes = minRtInMinutes;
                m_maxRtInMinutes = maxRtInMinutes;
                m_minMsRtInMinutes = minMsRtInMinutes;
                m_maxMsRtInMinutes = maxMsRtInMinutes;
                m_peakList = peakList;
                m_pSetAPSE = pSetAPSE;

            }

            #endregion Constructor/De-Constructor


            #region Properites
            /// <summary>
            /// Scan type of the MS/MS data the chromatogram and spectra are extracted from.
            /// </summary>
            public MSScanType ScanType
            {
                get
                {
                    return m_scanType;
                }
                set
                {
                    m_scanType = value;
                }
            }

            public IonPolarity IonPolarity
            {
                get
                {
                    return m_ionPolarity;
                }
                set
                {
                    m_ionPolarity = value;
                }
            }
            /// <summary>
            /// Storage type chosen per polarity in FindCompounds and passed to every chromatogram
            /// and spectrum read for this compound.
            /// </summary>
            public DesiredMSStorageType DesiredMSStorageType
            {
                get
                {
                    return m_desiredMsStorageType;
                }
                set
                {
                    m_desiredMsStorageType = value;
                }
            }

            /// <summary>
            /// Center of the m/z window used to filter MS/MS scans for the chromatogram and the
            /// MS/MS spectrum.
            /// </summary>
            public double MzOfInterest
            {
                get
                {
                    return m_mzOfInterest;
                }
                set
                {
                    m_mzOfInterest = value;
                }
            }

            /// <summary>
            /// Full width of the m/z window around MzOfInterest. GetInitialCpdInfo sets it to twice
            /// its half-width, for example 0.8 for the fixed half-width of 0.4.
            /// </summary>
            public double MzWidth
            {
                get
                {
                    return m_mzWidth;
                }
                set
                {

                    m_mzWidth = value;
                }
            }

            /// <summary>
            /// Chromatogram extraction time limits in minutes. When both limits are 0,
            /// ExtractChromatograms reads the whole run.
            /// </summary>
            public double MinRtInMinutes
            {
                get
                {
                    return m_minRtInMinutes;
                }
                set
                {
                    
                    m_minRtInMinutes = value;
                }
            }

            public double MaxRtInMinutes
            {
                get 
                { 
                    return m_maxRtInMinutes; 
                }
                set 
                { 
         
                    m_maxRtInMinutes = value;
                }
            }

            /// <summary>
            /// Holds the compound's single integrated peak. GetCpdDataObjects attaches it to the
            /// re-extracted chromatogram instead of integrating again.
            /// </summary>
            public IPeakList PeakList
            {
                get
                {
                    return m_peakList;
                }
                set
                {
                    m_peakList = value;
                }
            }

            public IPSetPeakSpectrumExtraction PSetAPSE
            {
                get
                {
                    return m_pSetAPSE;
                }
                set
                {
                    m_pSetAPSE = value;
                }
            }

            /// <summary>
            /// Time window in minutes for the MS spectrum, taken from the full-scan records that
            /// fall inside the peak or lie nearest to it. Both limits stay 0 when no such record
            /// was found.
            /// </summary>
            public double MinMsRtInMinutes 
            { 
                 get 
                { 
                    return m_minMsRtInMinutes; 
                }
                set 
                { 
                    
                    m_minMsRtInMinutes = value;
                }
            }

            public double MaxMsRtInMinutes 
            {
                get 
                { 
                    return m_maxMsRtInMinutes; 
                }
                set 
                { 
                    
                    m_maxMsRtInMinutes = value;
                }
            }

            /// <summary>
            /// Get the type of the algorithm supported by this object
            /// </summary>
            Type ICpdDetails.AlgorithmType
            {
                get
                {
                    // GetCpdDataObjects checks this value to reject detail objects that belong to
                    // another algorithm.
                    return typeof( FindCpdsManualMsMs );
                }
            }

            #endregion Members


            #region ISerializable Members

            /// <summary>
            /// Writes every field under a prefixed key together with the version. Because m_version
            /// is 1, whatever is written here is read back through the version-1 branch, including
            /// the storage type.
            /// </summary>
            void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
            {
                string prefix = "TargetedMsMsCpdDetails+";

                // Field initializers run in every constructor, so an object read from a version-0
                // stream is written back out as version 1 with prefixed keys.
                info.AddValue( prefix + "m_version", m_version );
                info.AddValue( prefix + "m_scanType", (int)m_scanType );
                info.AddValue( prefix + "m_ionPolarity", (int)m_ionPolarity );
                info.AddValue( prefix + "m_desiredMsStorageType", (int)m_desiredMsStorageType );
                info.AddValue( prefix + "m_mzOfInterest", m_mzOfInterest );
                info.AddValue( prefix + "m_mzWidth", m_mzWidth );
                info.AddValue( prefix + "m_minRtInMinutes", m_minRtInMinutes );
                info.AddValue( prefix + "m_maxRtInMinutes", m_maxRtInMinutes );
                info.AddValue( prefix + "m_minMsRtInMinutes", m_minMsRtInMinutes );
                info.AddValue( prefix + "m_maxMsRtInMinutes", m_maxMsRtInMinutes );
                info.AddValue( prefix + "m_peakList", m_peakList );
                info.AddValue( prefix + "m_pSetAPSE", m_pSetAPSE );
            }

            #endregion

            #region Members
            /// <summary>
            /// Backing fields for the properties above, all written by GetObjectData.
            /// </summary>
            private MSScanType m_scanType;
            private IonPolarity m_ionPolarity;
            private DesiredMSStorageType m_desiredMsStorageType;
            private double m_mzOfInterest;
            private double m_mzWidth;
            private double m_minRtInMinutes;
            private double m_maxRtInMinutes;
            private double m_minMsRtInMinutes;
            private double m_maxMsRtInMinutes;
            private IPeakList m_peakList;
            private IPSetPeakSpectrumExtraction m_pSetAPSE;
            /// <summary>
            /// Written with every serialization; the deserialization constructor reads the stored
            /// number into a local and never assigns this field.
            /// </summary>
            private readonly int m_version = 1;
            #endregion
        }
        

        /// <summary>
        /// Compound Information
        /// </summary>
        private class CpdInfo
        {

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="type"></param>
            /// <param name="polarity"></param>
            /// <param name="mz"></param>
            /// <param name="mzWidth"></param>
            /// <param name="pSetAPSE"></param>
            public CpdInfo( MSScanType type, IonPolarity polarity, double mz, double mzWidth, IPSetPeakSpectrumExtraction pSetAPSE )
            {
                // Starting state for a fresh candidate. RT limits of 0 mean no time restriction
                // until the caller sets them, and 0 for base peak and charge means unknown.
                ScanType = type;
                IonPolarity = polarity;
                MzOfInterest = mz;
                MzWidth = mzWidth;
                MinRtInMinutes = 0.0;
                MaxRtInMinutes = 0.0;
                MinMsRtInMinutes = 0.0;
                MaxMsRtInMintues = 0.0;
                BasePeakMz = 0.0;
                ChargeState = 0;
                CompoundNumber = 0;
                CpdDetails = null;
                Chromatogram = null;
                PeakList = null;
                PSetAPSE = pSetAPSE;
                DesiredMsStorageType = DesiredMSStorageType.Default;
            }

            /// <summary>
            /// Set from results object instead of UIObject
            /// </summary>
            /// <param name="compound"></param>
            /// <param name="details"></param>
            public CpdInfo( ICompound compound, TargetedMsMsCpdDetails details )
            {
                // Rebuilds a candidate from a stored compound and its details. Base peak and
                // charge stay 0 unless the compound reports a value for them.
                IResultAttributes ra = compound as IResultAttributes;

                ScanType = details.ScanType;
                IonPolarity = details.IonPolarity;
                MzOfInterest = details.MzOfInterest;
                MzWidth = details.MzWidth;
                MinRtInMinutes = details.MinRtInMinutes;
                MaxRtInMinutes = details.MaxRtInMinutes;
                MinMsRtInMinutes = details.MinMsRtInMinutes;
                MaxMsRtInMintues = details.MaxMsRtInMinutes;
                PSetAPSE = details.PSetAPSE;
                PeakList = details.PeakList;
                Compound = compound;
                BasePeakMz = 0.0;
                ChargeState = 0;
                DesiredMsStorageType = details.DesiredMSStorageType;
                CompoundNumber = compound.CompoundNumber;

                // Takes the base peak only when the compound actually holds one, rather than a
                // default value.
                if( ra.HasValue( ResultAttribute.BasePeakMz ) )
                {
                    BasePeakMz = compound.BasePeakMz;
                }
                if( ra.HasValue( ResultAttribute.MinZ ) )
                {
                    // for MSMS, MinZ == MaxZ, and ZCount should be 1
                    ChargeState = compound.MinZ;
                }

                // Chromatogram stays null so that GetCpdDataObjects extracts it again whenever a
                // chromatogram or an MS/MS spectrum is requested.
                CpdDetails = details;
                Chromatogram = null;
            }

            /// <summary>
            /// Copy constructor
            /// </summary>
            /// <param name="source"></param>
            public CpdInfo( CpdInfo source )
            {
                // Member-wise copy. Chromatogram, peak list, compound and details are reference
                // assignments, so the copy and the source share those objects until one of them is
                // reassigned.
                ScanType = source.ScanType;
                IonPolarity = source.IonPolarity;
                MzOfInterest = source.MzOfInterest;
                MzWidth = source.MzWidth;
                MinRtInMinutes = source.MinRtInMinutes;
                MaxRtInMinutes = source.MaxRtInMinutes;
                MinMsRtInMinutes = source.MinMsRtInMinutes;
                MaxMsRtInMintues = source.MaxMsRtInMintues;
                BasePeakMz = source.BasePeakMz;
                ChargeState = source.ChargeState;
                Compound = source.Compound;
                CompoundNumber = source.CompoundNumber;
                
                CpdDetails = source.CpdDetails;
                // Because the chromatogram is shared, IntegrateChromatograms clones it before
                // giving several copies their own peak lists.
                Chromatogram = source.Chromatogram;
                PeakList = source.PeakList;
                PSetAPSE = source.PSetAPSE;
                DesiredMsStorageType = source.DesiredMsStorageType;
            }

            /// <summary>
            /// Set
            /// </summary>
            public void SetNewCpdDetail()
            {
                // Takes a snapshot of the candidate's current values. CreateCompoundObjects calls
                // this after ExtractSpectrumHeaderInformation, so the stored details include the
                // MS time window and the final one-peak list.
                CpdDetails = new TargetedMsMsCpdDetails(ScanType, IonPolarity, DesiredMsStorageType, MzOfInterest, MzWidth, MinRtInMinutes,
                    MaxRtInMinutes, MinMsRtInMinutes, MaxMsRtInMintues, PeakList, PSetAPSE);
            }
            /// <summary>
            /// Members
            /// </summary>
            public MSScanType ScanType;
            /// <summary>
            /// Public fields that each stage fills in turn: scan setup first, then chromatogram,
            /// peak list, scan-record data, compound number and finally the compound itself.
            /// </summary>
            public IonPolarity IonPolarity;
            public double MzOfInterest;
            public double MzWidth;
            public double MinRtInMinutes;
            public double MaxRtInMinutes;
            public IPeakList PeakList;
            /// <summary>
            /// A value of 0 means not found. CreateCompoundObjects copies charge only when it is
            /// non-zero and base peak only when it is positive.
            /// </summary>
            public double BasePeakMz;
            public int ChargeState;
            /// <summary>
            /// The misspelled name MaxMsRtInMintues is the one used throughout this class and must
            /// be kept as written.
            /// </summary>
            public double MinMsRtInMinutes;
            public double MaxMsRtInMintues;
            public DesiredMSStorageType DesiredMsStorageType;
            public int CompoundNumber;
            /// <summary>
            /// Stays null until SetNewCpdDetail runs; CreateCompoundObjects reads it right after
            /// that call.
            /// </summary>
            public TargetedMsMsCpdDetails CpdDetails;
            public IMSChromatogram Chromatogram;
            public IPSetPeakSpectrumExtraction PSetAPSE;
            /// <summary>
            /// Set by CreateCompoundObjects. ExtractMsMsSpectra later writes the spectrum's base
            /// peak m/z onto this object.
            /// </summary>
            public ICompound Compound = null;

       }

        #endregion InternalClasses


        /// <summary>
        /// 
        /// </summary>
        /// <param name="pset"></param>
        public static void SetToAlgorithmDefaults(IParameterSet pset)
        {
            // Applies this algorithm's defaults to whichever parameter-set type is passed. The
            // integrator-selection and first peak-filter matches return at once; a
            // PSetChromPeakFilter2 match does not return, so the extraction cast below is still
            // tried on the same object.
            PSetIntegratorSelection integratorSelect = pset as PSetIntegratorSelection;
            if (integratorSelect != null)
            {
                integratorSelect.UseRTEIntegrator = false;
                return;
            }
            // Default filter keeps peaks by percent area and height, with a 5 percent area
            // threshold and at most 10 peaks.
            PSetChromPeakFilter chromPeakFilter = pset as PSetChromPeakFilter;
            if (chromPeakFilter != null)
            {
                chromPeakFilter.PeakFilter = PeakFilterType.PctAreaAndHeightMinMax;
                chromPeakFilter.PeakAreaPctThreshold = 5.0;
                chromPeakFilter.MaximumPeakCount = 10;
                return;
            }
            // The second filter type keeps peaks by percent area, by height or by absolute area:
            // 10 percent, 2000 absolute, at most 5 peaks.
            PSetChromPeakFilter2 chromPeakFilter2 = pset as PSetChromPeakFilter2;
            if (chromPeakFilter2 != null)
            {
                chromPeakFilter2.PeakFilter = PeakFilterType.PctAreaOrHeightOrAbs;
                chromPeakFilter2.PeakAreaPctThreshold = 10.0;
                chromPeakFilter2.PeakAreaAbsThreshold = 2000.0;
                chromPeakFilter2.MaximumPeakCount = 5;
            }

            // Peak spectrum extraction parameters...
            PSetPeakSpectrumExtraction apsePSet = pset as PSetPeakSpectrumExtraction;
            if (apsePSet != null)
            {
                // Only full-scan extraction settings are changed; other spectrum types keep
                // whatever values they already have.
                if (apsePSet.PeakSpectrumType == PeakSpectrumDataType.FullScan)
                {
                    apsePSet.UseApexScan = false;         // average spectra across peak for full scan, QTOF data
                    apsePSet.PeakHeightThreshold = 10.0;
                    apsePSet.UseTofSaturationFilter = true;
                    apsePSet.TofSaturationThreshold = 80.0;
                    apsePSet.UseTofSaturationMzRange = false;
                    apsePSet.MsMsBackgroundSource = BackgroundSourceType.Off; // subtract no drop or voltage 
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dataFile"></param>
        /// <returns></returns>
        public static bool IsAlgorithmApplicableForData(IDataAccess dataFile)
        {
            // Applicable only when the file holds MS data and its scan-type bitmask overlaps at
            // least one MS/MS scan type.
            bool ret = false;
            IBDAFileInformation fileInfo = dataFile.FileInformation; 
            if (fileInfo.IsMSDataPresent())
            {
                IBDAMSScanFileInformation scanInfo = fileInfo.MSScanFileInformation;
                // Bitwise test on the flags: a file with full scans and product-ion scans passes,
                // while a file with full scans alone does not.
                if( ( scanInfo.ScanTypes & MSScanType.AnyMsMsScanTypes ) != 0 )
                {
                    return true;
                }
            }

            return ret;
        }




        #region IFindCompounds members

        /// <summary>
        /// 
        /// </summary>
        ICreateFXDataList IFindCompounds.FXDataCoreListCreator
        {
            get
            {
                // Optional factory for result lists. When it is null, FindCompounds and
                // GetCpdDataObjects fall back to a plain CoreList.
                return m_fxDataCoreListCreator;
            }
            set
            {
                m_fxDataCoreListCreator = value;
            }
        }

        /// <summary>
        /// Do the algorithm function call for incremental processing for the incremental case
        /// Return CpdResult object
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        IFindCpdResults IFindCompounds.FindCompounds(IFindCompoundsParameters parameters)
        {
            // On cancellation at any checkpoint the method returns this result object as filled so
            // far, rather than throwing. Missing or wrongly typed inputs throw before any work is
            // done.
            IFindCpdResults returnValue = new FindCpdResults();
 
            // Only the algorithm's own parameter type is accepted; any other
            // IFindCompoundsParameters throws ArgumentException.
            FindCpdsManualMsMsParameters cpdParams = parameters as FindCpdsManualMsMsParameters;
            if (cpdParams == null)
            {
                throw new ArgumentException("Required FindCpdsManualMsMsParameters");
            }
            IDataAccess dataAccess = cpdParams.DataAccess;
            if (dataAccess == null)
            {
                throw new ArgumentException("No DataAccess was specified");
            }
            // get source file information for the MS Scans
            IBDAFileInformation fileUberInfo = dataAccess.FileInformation;
            if (!fileUberInfo.IsMSDataPresent())
            {
                throw new ArgumentException("No Ms/Ms or Ms data present, Manual MS/MS can not proceed");
            }
            List<ISerializedTimeSegmentRange> timeSegments = dataAccess.GetTimeSegmentRanges();

            // The supplied integrator is used in IntegrateChromatograms for chromatograms with at
            // least 100 points.
            IFindPeaks integratorFind = cpdParams.IntegratorAlgorithm;
            if (integratorFind == null)
            {
                throw new ArgumentNullException("no Peakfinder found");
            }

            // get Peak spectrum extraction PSet
            if (cpdParams.MsMsPeakSpectrumExtractPSet == null)
            {
                throw new ArgumentNullException("No PSetPeakSpectrumExtraction");
            }
            // The cloned extraction settings are handed to every candidate built in
            // GetInitialCpdInfo, and later used by ReadSpectrum in ExtractMsMsSpectra.
            m_pSetAPSE = cpdParams.MsMsPeakSpectrumExtractPSet.Clone();

            // Get targeted MS/MS parameters

            m_extractMsMsSpectrum = false;
            // Defaults when no targeted parameter set is given: no spectra, no chromatogram in the
            // results, a maximum peak width of 0.25 minutes, and 0 for the compound cap, meaning
            // no cap.
            m_extractMsMsTic = false;
            m_extractMsSpectrum = false;
            m_maxWidthInMinutes = 0.25;
            m_maxCompounds = 0;

            // Without this parameter set, the results contain compounds only.
            if (cpdParams.FindCpdsPSet != null)
            {
                IPSetFindCpdsTargetedMsMs pset = cpdParams.FindCpdsPSet;
                m_extractMsMsSpectrum = pset.ExtractMsMsSpectrum;
                // MS spectra are extracted only if they were requested and the file has full-scan
                // data.
                m_extractMsSpectrum = pset.ExtractMsSpectrum && FileHasMsData(dataAccess);
                m_extractMsMsTic = pset.ExtractMsMsChromatogram;
                m_maxWidthInMinutes = pset.MaximumChromPeakWidth;
                if (pset.LimitCompounds)
                {
                    // The cap applies only when LimitCompounds is set; otherwise it stays 0 and
                    // the height cap after integration is skipped.
                    m_maxCompounds = pset.MaxCompounds;
                }
            }

            // Get parameters for manual mz peak-finder
            IFindPeaksParameters integratorParams = cpdParams.IntegratorParameters;
            // The integrator parameters also supply the optional time ranges read below.
            if (integratorParams == null)
            {
                throw new ArgumentNullException("No integrator parameters");
            }
            // get min and max RTs from the parameter input
            m_minChromRtInMinutes = 0.0;
            m_maxChromRtInMinutes = 0.0;

            // Unit converter and chromatogram x unit; ranges given in units other than minutes are
            // converted through this converter.
            IAcqMetaData instrumentInfo = dataAccess.AcquisitionMetaData;
            IUnitsConverter timeConvertor = instrumentInfo as IUnitsConverter;
            DataUnit xValueType = dataAccess.DataUnit.ChromXValueUnitType;

            bool limitedTimeRange = false;
            double minUnits = 0.0;
            double maxUnits = 0.0;
            List<double> startAllowedRangesInMinutes = new List<double>();
            List<double> endAllowedRangesInMinutes = new List<double>();
            // Time ranges come from the integrator parameters. Without them the range unit is
            // taken as minutes and no time limit applies.
            IPSetRangeCollection timeRangeCollection = (integratorParams.ParameterSetByType(typeof(PSetTimeRangeCollection)) as IPSetRangeCollection);
            DataUnit rangeDataUnit = (timeRangeCollection != null) ? timeRangeCollection.Ranges.DataUnit : DataUnit.Minutes;

            // Each range with distinct ends is stored in minutes for peak filtering, and an
            // overall envelope is kept in the ranges' own unit. For ranges 2–5 and 8–6 minutes the
            // lists become {2,6} and {5,8} and the envelope is 2 to 8.
            if (timeRangeCollection != null &&
                timeRangeCollection.UseRanges &&
                timeRangeCollection.Ranges.Count > 0)
            {
                RangeCollection ranges = timeRangeCollection.Ranges;
                // Start and end may be given in either order; min and max put them in ascending
                // order.
                for (int rangeIx = 0; rangeIx < ranges.Count; rangeIx++)
                {
                    IRange range = ranges[rangeIx];
                    double minVal = Math.Min(range.Start, range.End);
                    double maxVal = Math.Max(range.Start, range.End);

                    // Zero-width ranges, such as 4 to 4, are skipped entirely and do not turn on
                    // limitedTimeRange.
                    if (minVal != maxVal)
                    {
                        double startMinutes = minVal;
                        double endMinutes = maxVal;
                        // Conversion is needed because integrated peak centers are compared in
                        // minutes.
                        if (rangeDataUnit != DataUnit.Minutes)
                        {
                            startMinutes = timeConvertor.Convert(rangeDataUnit, DataUnit.Minutes, startMinutes);
                            endMinutes = timeConvertor.Convert(rangeDataUnit, DataUnit.Minutes, endMinutes);
                        }
                        startAllowedRangesInMinutes.Add(startMinutes);
                        endAllowedRangesInMinutes.Add(endMinutes);

                        // The first accepted range sets the envelope; later ranges can only widen
                        // it.
                        if (!limitedTimeRange)
                        {
                            minUnits = minVal;
                            maxUnits = maxVal;
                            limitedTimeRange = true;
                        }
                        else
                        {
                            if (minVal < minUnits)
                            {
                                minUnits = minVal;
                            }

                            if (maxVal > maxUnits)
                            {
                                maxUnits = maxVal;
                            }
                        }
                    }
                }
            }
            
            double minChromRtInMinutes = minUnits;
            double maxChromRtInMinutes = maxUnits;

            // A 0..0 envelope means no ranges, so the RT limits stay 0. Otherwise the envelope is
            // converted to minutes and widened by one minute on each side: 2–8 becomes 1–9, and
            // 0–3 becomes −1–4.
            if ((minUnits != 0.0) || (maxUnits != 0.0))
            {
                if( rangeDataUnit != DataUnit.Minutes )
                {
                    minChromRtInMinutes = timeConvertor.Convert(rangeDataUnit, DataUnit.Minutes, minUnits);
                    maxChromRtInMinutes = timeConvertor.Convert(rangeDataUnit, DataUnit.Minutes, maxUnits);
                }
                // Add a little buffer for safety
                m_minChromRtInMinutes = (minChromRtInMinutes - 1.0);
                // The widening only affects chromatogram extraction; IntegrateChromatograms still
                // filters peak centers against the exact ranges.
                m_maxChromRtInMinutes = (maxChromRtInMinutes + 1.0);
               
            }

            // Notify
            m_pctComplete = 0.0;

            // A cancellation requested before the run starts returns an empty result without
            // raising any progress event.
            if (m_cancelIndicator.Cancel == true)
            {
                return returnValue;
            }
            NotifyAlgorithmProgress(ProgressStage.Start, STR_START, 0);


            // Get a list of the MS/MS scans
            IBDAMSScanFileInformation scanInfo = fileUberInfo.MSScanFileInformation;
            // The scan-type bitmask of the file is broken into separate MS/MS types; a file with
            // none of them throws.
            MSScanType scanTypesPresent = scanInfo.ScanTypes;
            List<MSScanType> msMsScanTypes = GetMsMsScanTypes(scanTypesPresent);
            if (msMsScanTypes.Count == 0)
            {
                throw new ArgumentNullException("No MS/MS scan types found");
            }

            // Get list of mz of interest from methods, set up Cpd info, and choose the desired mass storage
            List<CpdInfo> cpds = GetInitialCpdInfo(scanInfo, msMsScanTypes);
            // With no m/z of interest in any MS/MS scan type, ThrowUserMessage throws, so the
            // lines below never run with an empty list.
            if (cpds.Count == 0)
            {
                ThrowUserMessage(UserMessageType.Critical, "MSG_NO_MZ_OF_INTEREST", null);
            }
            // Marks the examine-data stage (5 percent) as done.
            m_pctComplete = m_pc_ExamineData;

            // Storage type is looked up once per polarity and cached. Default also means not yet
            // resolved, so a lookup that returns Default is repeated for the next candidate of
            // that polarity.
            DesiredMSStorageType msStorageType_Pos = DesiredMSStorageType.Default;
            DesiredMSStorageType msStorageType_Neg = DesiredMSStorageType.Default;
            bool MRMFile = false;

            foreach (CpdInfo cInfo in cpds)
            {
                IMSChromatogram cgram;

                // Candidates from GetInitialCpdInfo are only Positive or Negative; any value other
                // than Positive takes the negative branch.
                if(cInfo.IonPolarity == IonPolarity.Positive == true)
                {
                    if (msStorageType_Pos == DesiredMSStorageType.Default)
                    {
                           msStorageType_Pos = FindCpdsUtilities.GetStorageTypeToUse(dataAccess, IonPolarity.Positive, MRMFile, MSLevel.MSMS, out cgram);
                    }
                    cInfo.DesiredMsStorageType = msStorageType_Pos;

                }
                else
                {
                    if (msStorageType_Neg == DesiredMSStorageType.Default)
                    {
                           msStorageType_Neg = FindCpdsUtilities.GetStorageTypeToUse(dataAccess, IonPolarity.Negative, MRMFile, MSLevel.MSMS, out cgram);
                    }
                    cInfo.DesiredMsStorageType = msStorageType_Neg;
                }
            }


            if (m_cancelIndicator.Cancel == true)
            {
                return returnValue;
            }

            // Get the XICs
            if (!ExtractChromatograms(ref cpds, dataAccess))
            {
                // ExtractChromatograms returns false only on cancellation. The candidate list it
                // leaves behind holds one entry per non-empty chromatogram, so it can shrink or
                // grow.
                return returnValue;
            }

            // Integration replaces the list with one candidate per peak, each carrying a one-peak
            // list; candidates whose chromatogram yields no peaks drop out.
            if (!IntegrateChromatograms(ref cpds, dataAccess, integratorFind, 
                                                  integratorParams, limitedTimeRange,
                                                  startAllowedRangesInMinutes, endAllowedRangesInMinutes))
            {
                return returnValue;
            }

            // 50 percent: examine, extract and integrate are done.
            m_pctComplete = m_pc_ExamineData + m_pc_ExtractCgrams + m_pc_IntegrateCgrams;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(STR_CPDS, 0, cpds.Count);
            NotifyAlgorithmProgress(ProgressStage.IncrementalProgress, sb.ToString(), (int)(m_pctComplete + 0.5));

            // See if too many compounds found, and if so, use peaks w/ large heights
            if (m_maxCompounds > 0 && cpds.Count > m_maxCompounds)
            {
                // Sorting by first-peak height in ascending order and then reversing puts the
                // tallest peaks first. With 12 candidates and a cap of 10, RemoveRange drops the
                // two smallest.
                cpds.Sort(new CpdInfoHeightComparer());
                cpds.Reverse();
                cpds.RemoveRange((int)m_maxCompounds, cpds.Count - (int)m_maxCompounds);
            }

            // Fills in charge, base peak and the MS time window from the scan records; the helper
            // only returns true.
            if (!ExtractSpectrumHeaderInformation(msMsScanTypes, cpds, dataAccess))
            {
                return returnValue;
            }

            // Sorted by peak center, so compound numbers increase with retention time, starting at
            // FirstCompoundNumber: with a first number of 5 and three compounds, they get 5, 6 and
            // 7.
            cpds.Sort(new CpdInfoRTComparer());

            int iCpdNum = cpdParams.FirstCompoundNumber;
            foreach (CpdInfo info in cpds)
            {
                info.CompoundNumber = iCpdNum;
                iCpdNum++;
                // Chromatogram history is written only when the chromatogram will be part of the
                // results, and only after the number is assigned, since that number goes into the
                // description.
                if (m_extractMsMsTic)
                {
                    // Add information about how the prescursor chromatogram was made
                    AddProcessingInfoToCgram(info);
                }
            }
            // Sets info.Compound for every candidate, which the result loop and the spectrum
            // helpers below read.
            CreateCompoundObjects(cpds, cpdParams.AnalysisFileName, dataAccess);

            // Create the CpdResult objects
            for (int cpdIx = 0; cpdIx < cpds.Count; cpdIx++) 
            {
                if (m_cancelIndicator.Cancel == true)
                {
                    return returnValue;
                }

                // Progress for item 5 of 20 here is 50 + 0.25*10 = 52.5, which rounds to 53.
                int lastPctComplete = 0;
                m_pctComplete = m_pc_ExamineData + m_pc_ExtractCgrams
                              + m_pc_IntegrateCgrams + (double)cpdIx / (double)cpds.Count * m_pc_AssembleCompounds;
                int pctComplete = (int)( m_pctComplete + 0.5 );
                if (pctComplete > lastPctComplete)
                {
                    StringBuilder sb2 = new StringBuilder();
                    sb2.AppendFormat(STR_CPDS, cpdIx, cpds.Count);
                    lastPctComplete = pctComplete;
                    NotifyAlgorithmProgress(ProgressStage.IncrementalProgress,
                                            sb2.ToString(),
                                            lastPctComplete);
                }

                // Create the results object
                CpdInfo info = cpds[cpdIx];
                // Results are added in candidate order, so cpdResults[i] belongs to cpds[i]; both
                // spectrum helpers depend on that index alignment.
                ICpdResult result = new CpdResult();
                result.Compound = info.Compound;
                ICoreList<IFXData> resultPeaks = null;
                if (m_fxDataCoreListCreator != null)
                {
                    resultPeaks = m_fxDataCoreListCreator.CreateFXCoreList();
                }
                else
                {
                    resultPeaks = new CoreList<IFXData>();
                }
                result.FxDataList = resultPeaks;

                if (m_extractMsMsTic)
                {
                    // The chromatogram is added first, so each result's list runs chromatogram,
                    // then MS/MS spectrum, then MS spectrum, for whichever of them were requested.
                    resultPeaks.Add(info.Chromatogram);
                }
                returnValue.CpdResultList.Add(result);
            }
            
            // Extract the MS/MS spectra
            if (m_extractMsMsSpectrum)
            {
                // A cancel during spectrum extraction returns results that already contain the
                // compounds but only some of the spectra.
                if (!ExtractMsMsSpectra(cpds, returnValue.CpdResultList, dataAccess))
                {
                    return returnValue;
                }
            }

            // Extract the MS spectra
            if (m_extractMsSpectrum)
            {
                if (!ExtractMsSpectra(cpds, returnValue.CpdResultList, dataAccess))
                {
                    return returnValue;
                }
            }


            // Complete
            StringBuilder sb3 = new StringBuilder();
            // The count comes from the result list, which by this point has one entry per kept
            // candidate.
            int cpdCount = 0;
            if (returnValue.CpdResultList != null)
            {
                cpdCount = ((ICollection<ICpdResult>)returnValue.CpdResultList).Count;
            }
            sb3.AppendFormat(STR_DONE, cpdCount);
            // Reports 100 even when the spectrum stages were skipped.
            NotifyAlgorithmProgress(ProgressStage.IncrementalProgress,
                                    sb3.ToString(),
                                    100);
            
            return returnValue;
        }

        /// <summary>
        /// Get the data objects associated with a compound and indicated via type
        /// </summary>
        /// <param name="compound"></param>
        /// <param name="details"></param>
        /// <param name="type"></param>
        /// <param name="dataAccess"></param>
        /// <returns></returns>
        List<IFXData> IFindCompounds.GetCpdDataObjects(ICompound compound, ICpdDetails details,
                                                       CpdDataObjectType type, IDataAccess dataAccess)
        
        {
            // Rebuilds display data for one stored compound from its details, reusing the batch
            // helpers on a one-element list.
            List<IFXData> returnList = new List<IFXData>();

            // The MS spectrum is offered only when the file has full-scan data; the other two
            // flags depend only on the requested type bits.
            bool showTargetedMSMS = (((type & CpdDataObjectType.PlotForMSSpectrum) > 0) && FileHasMsData(dataAccess));
            bool showTargetedMSMSPeakFinderCgram = (((type & CpdDataObjectType.PlotForPrecusor) > 0));
            bool showTargetedMSMSMS = ((type & CpdDataObjectType.PlotForMSMSSpectrum) > 0);

            
            if (compound == null || details == null)
            {
                throw new ArgumentNullException("Null ICompound or ICpdDetails in FindCpdsAutoMsMs");
            }
            if (dataAccess == null)
            {
                throw new ArgumentNullException("Null IDataAccess in FindCpdsAutoMsMs");
            }
            // Both checks must pass: the details must name this algorithm and must really be
            // TargetedMsMsCpdDetails, or ArgumentException is thrown.
            if ((details.AlgorithmType != typeof(FindCpdsManualMsMs)) ||
                                        ((details as TargetedMsMsCpdDetails) == null))
            {
                throw new ArgumentException("Incorrect type of ICpdDetails for FindCpdsManualMsMs");
            }
            // The rebuilt candidate has no chromatogram, so the extraction below runs whenever a
            // chromatogram or an MS/MS spectrum is requested.
            CpdInfo info = new CpdInfo(compound, details as TargetedMsMsCpdDetails);
            // Create a CpdResult because I want preexisting code, but it does not have to be
            // stored
            ICpdResult result = new CpdResult();
            // A throwaway result whose list collects the data objects so the batch helpers can be
            // reused; only that list's contents are returned.
            result.Compound = info.Compound;
            ICoreList<IFXData> resultPeaks = null;
            if (m_fxDataCoreListCreator != null)
            {
                resultPeaks = m_fxDataCoreListCreator.CreateFXCoreList();
            }
            else
            {
                resultPeaks = new CoreList<IFXData>();
            }
            result.FxDataList = resultPeaks;

            // A one-element result list lines up with cpdList, so the spectrum helpers' index 0
            // matches.
            ICoreList<ICpdResult> resultList = new CoreList<ICpdResult>();
            resultList.Add(result);

            // Copy the info into a list so we can use code that is setup to deal with lists of
            // compounds the primary case
            List<CpdInfo> cpdList = new List<CpdInfo>();
            cpdList.Add(info);

            // Need a cancel indicator, so just make one up -- there isn't an option to cancel
            // even if I make one, so it doesn't matter that it doesn't get set externally
            m_cancelIndicator = new CancelIndicator();
            // This replaces any indicator set through the CancelIndicator property. The helpers
            // read m_cancelIndicator.Cancel in their loops, so it must not be null.
            m_cancelIndicator.Cancel = false;

            // Extraction uses the stored time limits, m/z window, polarity and storage type, which
            // together select the same MS/MS chromatogram as the original run.
            if (showTargetedMSMSPeakFinderCgram || (showTargetedMSMSMS && info.Chromatogram == null))
            {
                // Get the XICs
                ExtractChromatograms(ref cpdList, dataAccess);
                // only one info returned in list
                info = cpdList[0];
                // ExtractChromatograms may have replaced cpdList, so the candidate is read back
                // from it.
                IMSChromatogram cgram = info.Chromatogram;

                // The stored peak is attached instead of integrating again, so the chromatogram
                // shows the same peak as the compound and the MS/MS read uses that peak.
                cgram.PeakList = info.PeakList;

                // Add processing information about the extraction to the chromatogram
                // so I can show it on the UI and regenerate it if wanted
                if (showTargetedMSMSPeakFinderCgram)
                {
                    AddProcessingInfoToCgram(info);
                    resultList[0].FxDataList.Add(cgram);
                }
            }
            // The MS/MS read also writes the spectrum's base peak m/z onto the passed-in compound.
            if (showTargetedMSMSMS)
            {
                ExtractMsMsSpectra(cpdList, resultList, dataAccess);
            }
            // Uses the MS time window saved in the details, not one computed again here.
            if( showTargetedMSMS )
            {
                ExtractMsSpectra(cpdList, resultList, dataAccess);
            }
            // Copied into a plain List, in the order the data objects were added.
            foreach (IFXData iCore in resultList[0].FxDataList)
            {
                returnList.Add(iCore);
            }
            
            return returnList;
        }
        #endregion IFindCompounds members


        #region IInterruptAlgorithm members
        /// <summary>
        /// 
        /// </summary>
        public CancelIndicator CancelIndicator
        {
            // The same indicator is checked by every stage loop; setting Cancel makes the current
            // stage return false at its next item.
            get
            {
                return m_cancelIndicator;
            }
            set
            {
                m_cancelIndicator = value;
            }
        }
        #endregion IInterruptAlgorithm members

        /// <summary>
        /// 
        /// </summary>
        public event ProgressEventHandler ProgressEvent;



        #region Members to Create CpdResults
        /// <summary>
        /// Fallback peak finder for short chromatograms. It pads the data, runs a low-level peak
        /// finder with no thresholds, moves each found peak's bounds inward to local minima, and
        /// builds each peak by manual integration between those points. The gathered peaks are then
        /// filtered and sorted by center.
        /// </summary>
        private IPeakList ShortChromPeakFind(IChromatogram theChrom, IFindPeaksParameters ifpParms)
        {
            IDataUnits cgramUnits = theChrom.DataUnits;
            IXYStore rawYStore = theChrom.XYStore;
            List<IUnitsAndPrecision> unitsList = new List<IUnitsAndPrecision>();
            unitsList.Add(new DvTypeAndUnits(cgramUnits.XValueType, cgramUnits.XUnit));
            IPeakList peakList = new ChromPeakList<ChromPeak>(unitsList);

            // An empty list with the chromatogram's x units is returned when the data is not
            // array-backed or has fewer than 3 points.
            IFXArrayStore xystore = rawYStore as IFXArrayStore;
            if (xystore == null)
            {
                return peakList;
            }
            // Arrays are made two longer than the data for the padding points added below.
            int count = rawYStore.Limits.Count;
            if (count < 3)
            {
                return peakList;
            }

            TofPfWrap peakFinder = new TofPfWrap();

            // For x = 1.0, 1.1, 1.2, 1.3 (count 4, step 0.1), padding sets x[4] = 1.3 + 10*0.1 =
            // 2.3 with y 0, and x[5] = 2.4 with y 1. A peak still rising at the last real point
            // can then close inside the padding.
            double[] xData = new double[count + 2];
            float[] yData = new float[count + 2];

            xystore.GetXArray().CopyTo(xData, 0);
            xystore.GetYArray().CopyTo(yData, 0);

            // The step is taken from the first two points only, so the padding spacing follows the
            // first interval.
            double diff = Math.Abs(xData[1] - xData[0]);

            xData[count] = xData[count - 1] + ((double)10.0 * diff);
            yData[count] = 0;

            xData[count + 1] = xData[count] + diff;
            yData[count + 1] = 1;

            double thruport = 0;
            double sampStart = xData[0];
            // The sample end includes the padding, so the finder can place a peak's end index at
            // count or count+1.
            double sampEnd = xData[xData.Length - 1];
            bool isPeakList = false;
            bool forChrom = true;
            bool doFindBaselines1 = true;
            bool doFindBaselines2 = true;

            // Baseline, spike and filter settings are all zero, so the finder applies no height
            // filtering; that is left to the peak-filter parameter set at the end.
            BaselineParamWrapper baselineParams = new BaselineParamWrapper();
            baselineParams.FracSkip = 0;
            baselineParams.FracUse = 0;
            baselineParams.NumZeroes = 0;
            PeakLocateParamWrapper peakLocateParams = new PeakLocateParamWrapper();
            peakLocateParams.MaxSpikeWidth = 1;
            PeakFilterParamWrapper peakFilterParams = new PeakFilterParamWrapper();
            peakFilterParams.PkHtThresholdAbs = 0.0;
            peakFilterParams.PkHtThresholdPct = 0.0;
            peakFilterParams.MaxPeakCount = 0;
            peakFilterParams.SummedSpectra = 1;
            peakFinder.SetParameters(baselineParams, peakLocateParams, peakFilterParams);
            // Each result gives start and end indices into the padded arrays; those indices drive
            // the trimming below.
            PeakInfoWrapper[] peaks = peakFinder.FindPeaks(xData, yData, thruport, sampStart, sampEnd, isPeakList, forChrom, doFindBaselines1, doFindBaselines2);


            IPSetPeakFilter peakFilterPSet = null;
            // PSetChromPeakFilter is used when present, otherwise PSetChromPeakFilter2.
            peakFilterPSet = ifpParms.ParameterSetByType(typeof(PSetChromPeakFilter)) as IPSetPeakFilter;
            if (peakFilterPSet == null)
            {
                peakFilterPSet = ifpParms.ParameterSetByType(typeof(PSetChromPeakFilter2)) as IPSetPeakFilter;
            }

            // These parameter objects are shared by all peaks; pSetMan gets new baseline points
            // before each FindManualPeak call.
            IPSetRTEIntegrator pSetRTE = new PSetRTEIntegrator();
            IPSetManualIntegration pSetMan = new PSetManualIntegration();
            FindPeaksManualGeneralChromParameters manParams = new FindPeaksManualGeneralChromParameters();
            manParams.PeakFilterParameters = peakFilterPSet;
            manParams.PeakFinderParameters = pSetRTE;


            // Stays null until manual integration produces a list; if it stays null, the empty
            // list built above is returned.
            IPeakList manualPListToUse = null;

            for(int newIx = 0; newIx < peaks.Length; newIx++)
            {
                bool acceptPeak = true;

                int startIx = peaks[newIx].StartIdx;
                int endIx = peaks[newIx].EndIdx;
                double startValue = yData[startIx];
                double endValue = yData[endIx];
                // A peak that ends in the padding is moved back one point and kept only if some
                // point strictly inside it rises above both end values. With start value 5, end
                // value 3 and inside values no higher than 4, the peak is rejected.
                if (endIx >= count)
                {
                    endIx--;
                    endValue = yData[endIx];
                    // guarding against peaks that have a 
                    // start=end=data size
                    // or start= data size 
                    bool hasPeakInside = false;
                    for (int ix = (startIx + 1);
                             ix < endIx;
                             ix++)
                    {
                        double tempVal = yData[ix];
                        if (tempVal > startValue && tempVal > endValue)
                        {
                            hasPeakInside = true;
                            break;
                        }
                    }
                    if (!hasPeakInside)
                    {
                        acceptPeak = false; // peaks with no width or a peak that starts at the end
                    }
                }
                // Accepted peaks have both bounds moved inward toward lower points before
                // integration.
                if( acceptPeak)
                {
                    

                    // The end moves back toward the apex while values keep falling. For y = …, 8,
                    // 3, 2, 4 with the end on 4, it moves to 2 and stops at 3, because 3 ≥ 2.
                    for (int ix = (endIx - 1); ix > startIx; ix--)
                    {
                        double tempVal = yData[ix];
                        if (tempVal >= endValue)
                        {
                            break;
                        }
                        else
                        {
                            endIx = ix;
                            endValue = tempVal;
                        }
                    }
                    // The start is walked forward towards the end while values keep falling, so the
                    // baseline starts at the local minimum nearest the apex side.
                    for (int ix = (startIx + 1); ix < endIx; ix++)
                    {
                        double tempVal = yData[ix];
                        if (tempVal >= startValue)
                        {
                            break;
                        }
                        else
                        {
                            startIx = ix;
                            startValue = tempVal;
                        }
                    }
                    // The trimmed bounds become the two baseline points of a manual integration,
                    // with checks for bad baselines turned on.
                    pSetMan.Baseline1X = xData[startIx];
                    pSetMan.Baseline1Y = (double)yData[startIx];
                    pSetMan.Baseline2X = xData[endIx];
                    pSetMan.Baseline2Y = (double)yData[endIx];
                    pSetMan.TestForBadBaselines = true;
                   
                    manParams.ManualPeakParameters = pSetMan;

                    // A new integrator object is made for each peak, while manParams and the
                    // output list reference are reused.
                    FindPeaksGeneralChrom manPeakAlg = new FindPeaksGeneralChrom();
                  
                    int numFound = 0;
                    // The same list variable is passed by reference on every pass and checked for
                    // null only after the loop.
                    manPeakAlg.FindManualPeak(theChrom, manParams, ref manualPListToUse, out numFound);
                }
            }
            // The filter set chosen above is applied once to all gathered peaks, then the list is
            // sorted by center before it replaces the empty default.
            if (manualPListToUse != null)
            {
                manualPListToUse.FilterPeaks(peakFilterPSet);
                manualPListToUse.Sort(ResultAttribute.CenterX);
                peakList = manualPListToUse;
            }

            return peakList;

        }
        /// <summary>
        /// Notify that the progress is more complete
        /// </summary>
        /// <param name="stage"></param>
        /// <param name="message"></param>
        /// <param name="intPctComplete"></param>
        private void NotifyAlgorithmProgress( ProgressStage stage, string message, int intPctComplete )
        {
            // Wraps stage, message and rounded percent into event arguments and raises
            // ProgressEvent with this object as the sender.
            ProgressEventArgs e = new ProgressEventArgs( stage, message, intPctComplete );
            EventHelper.FireEventSynchronously(this.ProgressEvent, new object[] { this, e });
        
        }



        /// <summary>
        /// Impliment the "ManualMsMs" part of the Targeted MS/MS algorithm which can be seen on the PSet form -- a list of mz's
        /// </summary>
        /// <param name="scanFileInfo"></param>
        /// <param name="msMsScanTypes"></param>
        /// <returns></returns>
        private List<CpdInfo> GetInitialCpdInfo(
            IBDAMSScanFileInformation scanFileInfo,
            List<MSScanType> msMsScanTypes)
        {
            // Builds candidates from the m/z values of interest stored for each MS/MS scan type,
            // one candidate per group of close values and per polarity.
            List<CpdInfo> cpdInfo = new List<CpdInfo>();

            // If we have QTOF data, just make peaks from any relatively narrow profile data.
            bool isQTOF = false;
            double varWidth = 0;
            double minWidth = 10000;
            // Device types in the first group, and any unlisted type, use a fixed half-width of
            // 0.4. Quadrupole types use m/z/10000/2, so 500 gives 0.025 (full width 0.05).
            switch (scanFileInfo.DeviceType)
            {
                case DeviceType.MassHunter:
                case DeviceType.MH_UnknownType:
                case DeviceType.Tofms:
                    isQTOF = true;
                    varWidth = 0.4;
                    break;
                case DeviceType.Quadrupole:
                case DeviceType.Triplequad:
                    isQTOF = false;
                    minWidth = 10000;
                    break;
                default:
                    isQTOF = true;
                    varWidth = 0.4; // Trail this as a  QTOF?
                    break;
            }

            // Candidates from different scan types are never merged, even when their m/z values
            // match.
            for (int scanTypeIx = 0; scanTypeIx < msMsScanTypes.Count; scanTypeIx++)
            {
                MSScanType scanType = msMsScanTypes[scanTypeIx];
                IBDAMSScanTypeInformation scanTypeInfo = scanFileInfo.GetMSScanTypeInformation(scanType);
                // Scan types with no recorded m/z values add no candidates.
                double[] mzArray = scanTypeInfo.MzOfInterest;
                if (mzArray.Length > 0)
                {
                    // Sorting lets the grouping below make one ascending pass.
                    Array.Sort(mzArray); // Force this to get consolidated.

                    // Greedy grouping: each group starts at the smallest ungrouped value and takes
                    // the following values no more than the half-width above that first value.
                    // Setting i to end makes the loop continue after the group. With half-width
                    // 0.4, the values 300.0, 300.3, 300.5 and 301.0 give groups {300.0, 300.3},
                    // {300.5} and {301.0}.
                    for( int i= 0; i< mzArray.Length; i += 1 )
                    {
                        int start = i;
                        int end = start;
                        double initMz = mzArray[start];
                        double mzVal = initMz;
                        if( !isQTOF )
                        {
                            // For quadrupole devices the half-width is recomputed from each
                            // group's first value, so higher m/z values get wider windows.
                            varWidth = (initMz)/minWidth/2.0;
                        }
                        for (int j = (start + 1); j < mzArray.Length; j++)
                        {
                            double newMz = mzArray[j];
                            // Values are compared with the group's first value, not the running
                            // average, so a chain of values each 0.3 apart still splits every 0.4.
                            bool desiredWidth = (newMz <= initMz + varWidth);
                            if (desiredWidth)
                            {
                                mzVal += newMz;
                                end = j;
                            }
                            else
                            {
                                break;
                            }
                        }
                        // The candidate's m/z is the plain mean of its group: 300.0 and 300.3 give
                        // 300.15.
                        double avg = mzVal / (end - start + 1);
                        IonPolarity polarity = scanTypeInfo.IonPolarities;
                        // A scan type marked Any polarity yields two candidates with the same m/z
                        // and width, one for each polarity.
                        if (polarity == IonPolarity.Positive || polarity == IonPolarity.Any)
                        {
                            CpdInfo info =
                                new CpdInfo(
                                scanType,
                                IonPolarity.Positive,
                                avg,
                                varWidth * 2.0, // full width presumption
                                                // Use RT limits that were specified in range parameters, if
                                                // exist, otherwise use all Rts in file
                                m_pSetAPSE);
                            // Every candidate gets the same buffered RT limits from FindCompounds,
                            // or 0..0 when no time ranges were given.
                            info.MinRtInMinutes = m_minChromRtInMinutes;
                            info.MaxRtInMinutes = m_maxChromRtInMinutes;
                            cpdInfo.Add(info);
                        }
                        // Runs separately from the positive test, so Any adds a second, negative
                        // candidate here.
                        if (polarity == IonPolarity.Negative || polarity == IonPolarity.Any)
                        {
                            CpdInfo info =
                                new CpdInfo(
                                scanType,
                                IonPolarity.Negative,
                                avg,
                                varWidth * 2.0, // full width presumption

                                // Use RT limits that were specified in range parameters, if
                                // exist, otherwise use all Rts specified in file
                                m_pSetAPSE);
                            info.MinRtInMinutes = m_minChromRtInMinutes;
                            info.MaxRtInMinutes = m_maxChromRtInMinutes;
                            cpdInfo.Add(info);

                        }
                        i = end;
                    }
                }
            }
            

            return cpdInfo;
        }

        /// <summary>
        /// Extract the XICs for the given MS/MS scan types
        /// </summary>
        /// <param name="cpds"></param>
        /// <param name="dataAccess"></param>
        /// <returns></returns>
        private bool ExtractChromatograms(ref List<CpdInfo> cpds, IDataAccess dataAccess)
        {
            // Make a new list for storage
            List<CpdInfo> returnInfo = new List<CpdInfo>();
            // Extracts one MS/MS total-ion chromatogram per candidate that lacks one, filtered by
            // scan type, polarity, storage type and the candidate's m/z window. An empty input
            // returns true and leaves the list as it was.
            if (cpds == null || cpds.Count == 0)
            {
                return true;
            }

            // One m/z range object and one collection are reused: for each candidate the center
            // and width are overwritten and the collection is emptied and refilled.
            IRange cwr = new CenterWidthRange(0, 0.1);
            cwr.DataUnit = DataUnit.MassToChargeRatio;
            cwr.DataValueType = DataValueType.Double;
            cwr.PrecisionType = DisplayPrecisionType.SignificantDigits;
            RangeCollection rangeCollection = new RangeCollection();
            rangeCollection.DataUnit = DataUnit.MassToChargeRatio;
            rangeCollection.DataValueType = DataValueType.Double;
            rangeCollection.PrecisionType = DisplayPrecisionType.SignificantDigits; 
            
            // Set up extract chromatograms params 
            IPSetExtractChrom pSetExtractParams = new PSetExtractChrom();
            // Total-ion chromatogram over the MS/MS scans that pass the m/z-of-interest filter, as
            // a single chromatogram.
            pSetExtractParams.ChromatogramType = ChromType.TotalIon;
            pSetExtractParams.IncludeMassRanges.SetEmpty();
            pSetExtractParams.IonizationMode = IonizationMode.Electrospray;
            pSetExtractParams.FragmentorVoltage.SetEmpty();
            pSetExtractParams.SingleChromatogram = true;
            pSetExtractParams.MSLevelFilter = MSLevel.MSMS;
            pSetExtractParams.DoCycleSum = false;
            pSetExtractParams.DesiredMSStorage = DesiredMSStorageType.Default;

            // Get scan range from params (we got them already)
            IAcqMetaData instrumentInfo = dataAccess.AcquisitionMetaData;
            IUnitsConverter unitConverterTo = instrumentInfo as IUnitsConverter;

            DataUnit fileUnit = dataAccess.DataUnit.ChromXValueUnitType;
            // The first candidate's limits set the starting scan range; a later candidate with
            // different limits replaces it inside the loop.
            double minUnits = cpds[0].MinRtInMinutes;
            double maxUnits = cpds[0].MaxRtInMinutes;

            IRange range = null;
            // Limits of 0 and 0 mean the whole run, so the scan range is left empty.
            if ((minUnits == 0.0) && (maxUnits == 0.0))
            {
                pSetExtractParams.ScanRange.SetEmpty();
            }
            else
            {
                range = new MinMaxRange(minUnits, maxUnits);
                range.DataValueType = DataValueType.Double;
                range.DataUnit = DataUnit.Minutes;
                // Limits are kept in minutes and converted to the file's chromatogram unit before
                // being used as the scan range.
                unitConverterTo.Convert(DataUnit.Minutes, fileUnit, range);
                range.DataUnit = fileUnit;
                pSetExtractParams.ScanRange = range;
            }
            try
            {
                // Progress for item 10 of 40 is 5 + 0.25*30 = 12.5, which rounds to 13.
                for (int cpdIx = 0; cpdIx < cpds.Count; cpdIx++)
                {
                    // Update and test for cancel.
                    if (m_cancelIndicator.Cancel == true)
                    {
                        
                        return false;
                    }
                    int lastPctComplete = 0;
                    m_pctComplete = m_pc_ExamineData + (double)cpdIx / (double)cpds.Count * m_pc_ExtractCgrams;
                    int pctComplete = (int)( m_pctComplete + 0.5 );
                    if (pctComplete > lastPctComplete)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat(STR_CGRAM, cpdIx, cpds.Count);
                        lastPctComplete = pctComplete;
                        NotifyAlgorithmProgress(ProgressStage.IncrementalProgress,
                                                sb.ToString(),
                                                lastPctComplete);
                    }

                    CpdInfo info = cpds[cpdIx];
                    // If we're already done, store and go to the next
                    if (info.Chromatogram != null)
                    {
                        // Candidates that already have a chromatogram are passed through
                        // unchanged.
                        returnInfo.Add(info);
                        continue;
                    }

                    // Polarity is set here and again after the scan-type setup below, so the
                    // candidate's polarity is the value in force for the read.
                    pSetExtractParams.IonPolarityFilter = info.IonPolarity;

                    // Update the scan range as required
                    double startMinutesForRT = info.MinRtInMinutes;
                    double endMinutesForRT = info.MaxRtInMinutes;

                    // A candidate with 0..0 limits empties the shared scan range, and that empty
                    // range stays in place for the next candidate whose limits equal the first
                    // candidate's.
                    if ((startMinutesForRT == 0.0) && (endMinutesForRT == 0.0))
                    {
                        pSetExtractParams.ScanRange.SetEmpty();
                    }
                    else if (startMinutesForRT != minUnits || endMinutesForRT != maxUnits)
                    {
                        // A new range is built only when the limits differ from the first
                        // candidate's; equal limits reuse whatever range is currently set.
                        range = new MinMaxRange(startMinutesForRT, endMinutesForRT);
                        range.DataUnit = DataUnit.Minutes;
                        range.DataValueType = DataValueType.Double;
                        unitConverterTo.Convert(DataUnit.Minutes, fileUnit, range);
                        range.DataUnit = fileUnit;
                        pSetExtractParams.ScanRange = range;
                    }
                    // Update the m/z filter if needed
                    ((CenterWidthRange)cwr).Center = info.MzOfInterest;
                    ((CenterWidthRange)cwr).Width = info.MzWidth;
                    // Emptied before adding so the filter holds only this candidate's m/z window.
                    rangeCollection.SetEmpty();
                    rangeCollection.Add(cwr);
                    pSetExtractParams.MzOfInterestFilter = rangeCollection;

                    // Use the parameters for MSMS to go from Mz of interest ranges
                    FilterPropagator.SetupExtractChromForMSScanType(pSetExtractParams, info.ScanType);

                    // Use polarity
                    pSetExtractParams.IonPolarityFilter = info.IonPolarity;

                    // Set the DesiredMSStorageType
                    pSetExtractParams.DesiredMSStorage = info.DesiredMsStorageType;

                    // Extract the chromatogram
                    IChromatogram[] cgramArray = dataAccess.ReadChromatogram(pSetExtractParams);
                    // Each non-empty chromatogram gets its own copy of the candidate, so one read
                    // can yield several candidates.
                    if (cgramArray != null)
                    {
                        for (int cgramIx = 0; cgramIx < cgramArray.Length; cgramIx++)
                        {

                            IMSChromatogram cgram = cgramArray[cgramIx] as IMSChromatogram;

                            // Chromatograms with no points are dropped; a candidate whose reads
                            // are all empty is not carried forward.
                            if (cgram.Limits.Count > 0)
                            {
                                CpdInfo newInfo = new CpdInfo(info);
                                newInfo.Chromatogram = cgram;
                                returnInfo.Add(newInfo);
                            }
                        }
                    }
                }
                
            }
            catch
            {
                throw;
            }

            // Cycle through the input, and pass it back...
            cpds = returnInfo;
            // The caller's list has been replaced through the ref parameter with the candidates
            // that have chromatograms.
            return true;
        }
        /// <summary>
        /// Integrate the given chromatograms 
        /// </summary>
        /// <param name="cpds"></param>
        /// <param name="dataAccess"></param>
        /// <param name="intAlgo"></param>
        /// <param name="iFindPksParams"></param>
        /// <param name="limitedTimeRange"></param>
        /// <param name="startAllowedRangesInMinutes"></param>
        /// <param name="endAllowedRangesInMinutes"></param>
        /// <returns></returns>
        private bool IntegrateChromatograms(ref List<CpdInfo> cpds, 
                                            IDataAccess dataAccess, 
                                            IFindPeaks intAlgo, 
                                            IFindPeaksParameters iFindPksParams,
                                            bool limitedTimeRange,
                                            List<double> startAllowedRangesInMinutes, 
                                            List<double> endAllowedRangesInMinutes)
        {
            

            // Make a new list for storage
            List<CpdInfo> returnInfo = new List<CpdInfo>();

            // Turns each chromatogram's peaks into separate candidates, after hiding peaks that
            // are too wide or whose centers fall outside the allowed time ranges.
            IAcqMetaData instrumentInfo = dataAccess.AcquisitionMetaData;
            IUnitsConverter timeConvertor = instrumentInfo as IUnitsConverter;
            DataUnit xValueType = dataAccess.DataUnit.ChromXValueUnitType;

            // The count is fixed before the loop for the progress fraction: item 3 of 10 reports 5
            // + 30 + 0.3*15 = 39.5, which rounds to 40.
            int cpdCount = cpds.Count;
            
            for (int cpdIx = 0; cpdIx < cpds.Count; cpdIx++)
            {
                // Update and test for cancel.
                if (m_cancelIndicator.Cancel == true)
                {
                    return false;
                }
                int lastPctComplete = 0;
                m_pctComplete = m_pc_ExamineData + m_pc_ExtractCgrams
                              + (double)cpdIx / (double)cpdCount * m_pc_IntegrateCgrams;
                int pctComplete = (int)(m_pctComplete + 0.5);
                if (pctComplete > lastPctComplete)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(STR_INTEGRATE, cpdIx, cpdCount);
                    lastPctComplete = pctComplete;
                    NotifyAlgorithmProgress(ProgressStage.IncrementalProgress,
                                            sb.ToString(),
                                            lastPctComplete);
                }

                // Get the chromatogram
                CpdInfo info = cpds[cpdIx];
                IMSChromatogram cgram = info.Chromatogram;
                
                // Perform the integration
                IFXLimits cgramLimits = cgram.Limits;
                IPeakList peaks = null;
                // Chromatograms with no points keep a null peak list and are dropped at the
                // storage step.
                if (cgramLimits.Count > 0)
                {
                    // The supplied integrator runs only on chromatograms with at least 100 points.
                    if( cgramLimits.Count >= 100 )
                    {
                        intAlgo.FindPeaks(cgram, iFindPksParams, out peaks);
                    }
                    // With 6 to 99 points and no peaks yet, ExtendAndIntegrate is tried, so a
                    // 50-point chromatogram skips the integrator and starts here.
                    if (peaks == null || peaks.Count < 1)
                    {
                        if (cgramLimits.Count < 100 && cgramLimits.Count > 5)
                        {
                            peaks = FindPeaksUtilities.ExtendAndIntegrate(cgram, intAlgo, iFindPksParams);
                        }
                    }
                    // The last fallback runs when there is no list at all, or when the list is
                    // empty and the chromatogram has fewer than 100 points; a 4-point chromatogram
                    // reaches it directly.
                    if (peaks == null || peaks.Count < 1 && cgram.Limits.Count < 100)
                    {
                        peaks = ShortChromPeakFind(cgram, iFindPksParams);
                    }
                    // another check, in case the integration didn't work
                    if (peaks != null && peaks.Count > 0)
                    {
                        // Guard the peaks, since we are hiding them...
                        IConsistency consis = peaks as IConsistency;
                        // Consistency checks are paused while hiding peaks and put back to their
                        // earlier setting afterwards.
                        bool oldConsis = consis.CheckingSuspended;
                        consis.CheckingSuspended = true;
                        // All new, so start from the end to avoid destroying the index order
                        for (int peakIx = (peaks.Count - 1); peakIx >= 0; peakIx--)
                        {
                            // The peak center starts in the chromatogram's x unit and is converted
                            // only inside the width branch below.
                            IChromPeak cPeak = peaks[peakIx] as IChromPeak;
                            double centerXInMinutes = cPeak.CenterX;
                            double peakWidth = 0.0;

                            // Trap any peaks that have NaN values in them, these can break the result.
                            IResultAttributes resultCsAttributes = cPeak as IResultAttributes;
                            // A peak that has start and end but no width gets width = end − start,
                            // so it can be tested against the width limit.
                            if (!resultCsAttributes.HasValue(ResultAttribute.Width) &&
                                             resultCsAttributes.HasValue(ResultAttribute.EndX) &&
                                             resultCsAttributes.HasValue(ResultAttribute.StartX))
                            {
                                cPeak.Width = (cPeak.EndX - cPeak.StartX);
                            }
                            if (resultCsAttributes.HasValue(ResultAttribute.Width))
                            {
                                peakWidth = cPeak.Width;
                                // Scan-number data uses the peak's width in minutes and an
                                // interpolated center. Seconds are divided by 60, so a 30-second
                                // peak is 0.5 minutes and is hidden under the default 0.25-minute
                                // limit.
                                if (xValueType == DataUnit.ScanNumber)
                                {
                                    peakWidth = cPeak.WidthInMinutes;
                                    centerXInMinutes = timeConvertor.Interpolate(xValueType, DataUnit.Minutes, centerXInMinutes);
                                }
                                else if (xValueType == DataUnit.Seconds)
                                {
                                    peakWidth /= 60.0;
                                    centerXInMinutes /= 60.0;
                                }
                            }

                            // A peak without a width keeps 0 here, so it is never hidden for being
                            // too wide.
                            if (peakWidth > m_maxWidthInMinutes)
                            {
                                peaks.HideByIdx(peakIx, peakIx);
                            }

                            else if (limitedTimeRange)
                            {
                                // With time ranges set, a peak is kept only if its center lies
                                // inside at least one allowed range, ends included. With ranges
                                // 2–5 and 6–8, a center of 5.5 is hidden.
                                bool desiredPeak = false;
                                for (int rangeIx = 0;
                                     rangeIx < startAllowedRangesInMinutes.Count;
                                     rangeIx++)
                                {
                                    // Double.Epsilon is the smallest positive double, so this
                                    // widening only matters for exact comparisons at the bounds.
                                    double startVal = startAllowedRangesInMinutes[rangeIx] - Double.Epsilon;
                                    double endVal = endAllowedRangesInMinutes[rangeIx] + Double.Epsilon;
                                    if (centerXInMinutes >= startVal && centerXInMinutes <= endVal)
                                    {
                                        desiredPeak = true;
                                    }
                                }
                                if (!desiredPeak)
                                {
                                    peaks.HideByIdx(peakIx, peakIx);
                                }
                            }
                        }
                        // Restores whatever checking state the list had before.
                        consis.CheckingSuspended = oldConsis;
                    }
                }

                // Store the result
                if (peaks != null)
                {
                    // A cleared clone serves as an empty template with the same units and type for
                    // the one-peak lists built below.
                    IPeakList peakUnique = peaks.Clone() as IPeakList;
                    peakUnique.Clear();
                    
                    // Create a new set of results for each peak
                    for (int peakIx = 0; peakIx < peaks.Count; peakIx++)
                    {
                        // Each peak gets its own list and its own candidate, so three peaks in one
                        // chromatogram become three candidates with the same m/z.
                        IPeakList peakSet = peakUnique.Clone() as IPeakList;
                        peakSet.Add(peaks[peakIx].Clone() as IPeak);
                        CpdInfo newCpdInfo = new CpdInfo(info);

                        newCpdInfo.PeakList = peakSet;
                        // A single peak can share the original chromatogram. With several peaks
                        // each candidate gets a cloned chromatogram, so setting PeakList below
                        // does not overwrite the others.
                        if (peaks.Count == 1)
                        {
                            newCpdInfo.Chromatogram = info.Chromatogram;
                        }
                        else
                        {
                            newCpdInfo.Chromatogram = info.Chromatogram.Clone() as IMSChromatogram;
                        }
                        newCpdInfo.Chromatogram.PeakList = peakSet;
                        
                        returnInfo.Add(newCpdInfo);

                    }
                }
            }

            // Cycle through the input list, removing anything without a returned value, and
            // sending the valid ones along and pass it back
            cpds = returnInfo;
            // Only cancellation returns false; finishing returns true with the list replaced.
            return true;
        }
        /// <summary>
        /// Create a user message
        /// </summary>
        /// <param name="type"></param>
        /// <param name="messageKey"></param>
        /// <param name="innerException"></param>
        private void ThrowUserMessage(UserMessageType type,
                                      string messageKey,
                                      Exception innerException)
        {
            // Throws every time: wraps the message key, with no arguments, in
            // MSDAApplicationException, adding the inner exception when one is given.
            MSDAApplicationException appEx = null;
            UserMessage userMessage = new UserMessage(type, 0, String.Empty, messageKey, new object[] { } );
            if (innerException != null)
            {
                appEx = new MSDAApplicationException(userMessage, innerException);
            }
            else
            {
                appEx = new MSDAApplicationException(userMessage);
            }
            throw appEx;
        }
        /// <summary>
        /// Extract and store MS/MS spectra in given results
        /// </summary>
        /// <param name="cpds"></param>
        /// <param name="cpdResults"></param>
        /// <param name="dataAccess"></param>
        /// <returns></returns>
        private bool ExtractMsMsSpectra(List<CpdInfo> cpds, ICoreList<ICpdResult> cpdResults, IDataAccess dataAccess)
        {
            // Build the peak finder
            IPSetPeakFilter peakFilter = new PSetMSPeakFilter();
            // MS peak filter for locating the base peak in profile spectra: keeps peaks of at
            // least 50 percent of the tallest, at most 5.
            IPSetTofPeakFinder pSetTOFPeakFinder = new PSetTofPeakFinder();
            peakFilter.PeakHeightPctThreshold = 50.0;
            peakFilter.MaximumPeakCount = 5;
            peakFilter.PeakFilter = PeakFilterType.PctHeightOrAbsMinMax;
            FindPeaksMSParameters peakFindAlgoParms = new FindPeaksMSParameters();
            peakFindAlgoParms.PeakFilterParameters = peakFilter;
            peakFindAlgoParms.TOFParameters = pSetTOFPeakFinder;

            IFindPeaks peakFinder = new FindPeaksMS();

            // Build the extraction params
            IPSetExtractSpectrum pSetExtractParams = new PSetExtractSpectrum();
            // Template settings for MS/MS spectra; per-compound values go into a clone inside the
            // loop.
            pSetExtractParams.MSLevelFilter = MSLevel.MSMS;
            pSetExtractParams.IonizationMode = IonizationMode.Electrospray;
            pSetExtractParams.FragmentorVoltage.SetEmpty();
            pSetExtractParams.CollisionEnergy.SetEmpty();
            // Cycle-based extraction is off and the scan range is left empty; the m/z window and
            // the chromatogram peak decide which scans are used.
            pSetExtractParams.ExtractByCycle = false; // we do not have an operating scan type in targeted MSMS
            pSetExtractParams.ScanMethodNumber = 0; 
            // We average a range centered at the given mass value
            // Don't specify scan range, but DO specify the bounds in terms of MZ
            pSetExtractParams.ScanRange.SetEmpty();
            pSetExtractParams.DesiredMSStorage = DesiredMSStorageType.Default;

            // The m/z collection holds a single center-width range, which each clone fills with
            // the compound's window.
            RangeCollection mzOfInterestParam = new RangeCollection();
            mzOfInterestParam.DataUnit = DataUnit.MassToChargeRatio;
            mzOfInterestParam.DataValueType = DataValueType.Double;
            mzOfInterestParam.PrecisionDigits = 2;
            mzOfInterestParam.PrecisionType = DisplayPrecisionType.SignificantDigits;
            CenterWidthRange range = new CenterWidthRange();
            IUnitsAndPrecision unitsPrecision = range;
            unitsPrecision.CopyFrom(mzOfInterestParam.UnitsAndPrecision);
            mzOfInterestParam.Add(range);
            pSetExtractParams.MzOfInterestFilter = mzOfInterestParam;

            // History parameter list shared by all spectra in this call; it gets only the first
            // extracted compound's extraction settings.
            List<IParameterSet> msmsParams = new List<IParameterSet>();
            IPSetExtractSpectrum pSetExtractParamsTmp = null;
            // Loop to extract a spectra for each compound
            for (int cpdIx = 0; cpdIx < cpds.Count; cpdIx++)
            {
                // Update and test for cancel.
                if (m_cancelIndicator.Cancel == true)
                {
                    return false;
                }
                // Progress for item 2 of 4 is 60 + 0.5*20 = 70.
                int lastPctComplete = 0;
                m_pctComplete = m_pc_ExamineData + m_pc_ExtractCgrams + m_pc_IntegrateCgrams
                              + m_pc_AssembleCompounds + (double)cpdIx / (double)cpds.Count * m_pc_ExtractMsMsSpectra;
                int pctComplete = (int)(m_pctComplete + 0.5);
                if (pctComplete > lastPctComplete)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(STR_MSMS_SPECTRA, cpdIx, cpds.Count);
                    lastPctComplete = pctComplete;
                    NotifyAlgorithmProgress(ProgressStage.IncrementalProgress,
                                            sb.ToString(),
                                            lastPctComplete);
                }

                // Get the chromatogram
                CpdInfo info = cpds[cpdIx];
                // The chromatogram carries this compound's single peak as its PeakList; in
                // FindCompounds, IntegrateChromatograms set it.
                IMSChromatogram cgram = info.Chromatogram;

                // Set parameters specific to this compound

                pSetExtractParamsTmp = pSetExtractParams.Clone() as IPSetExtractSpectrum;
                // Working on a clone keeps one compound's scan type, polarity, storage and m/z
                // window from carrying into the next.
                pSetExtractParamsTmp.MSScanTypeFilter = info.ScanType;
                pSetExtractParamsTmp.IonPolarityFilter = info.IonPolarity;
                pSetExtractParamsTmp.DesiredMSStorage = info.DesiredMsStorageType;

                // The clone's first m/z range is the center-width range added to the template.
                CenterWidthRange cwRange = (pSetExtractParamsTmp.MzOfInterestFilter[0] as CenterWidthRange);
                cwRange.Center = info.MzOfInterest;
                cwRange.Width = info.MzWidth;

                // Extract the spectrum corresponding to this peak in the parent chromatogram
                IPeakList peaks = info.PeakList;

                IPeak cPeak = peaks[0];
                IMassSpectrum msmsSpec = null;
                ISpectrum[] eSpecArray = null;
                ISpectrum[] _bkgndSubtrSpecs = new ISpectrum[0];
                long backgroundMode = 0L;
                // Reads with the compound's peak-spectrum extraction settings and its
                // chromatogram, with no background spectra and mode 0; only the first returned
                // spectrum is used.
                eSpecArray = dataAccess.ReadSpectrum(info.PSetAPSE, pSetExtractParamsTmp, cgram,
                                                    _bkgndSubtrSpecs, backgroundMode);
                if (eSpecArray != null && eSpecArray.Length >= 1)
                {
                    msmsSpec = eSpecArray[0] as IMassSpectrum;
                }

                // Find peaks in the spectrum if the spectrum is profile or base peak if it is line
                if (msmsSpec != null)
                {
                    // Profile spectra are peak-picked and the tallest picked peak sets the
                    // compound's base peak m/z. Line spectra use the x of the highest point over
                    // their full range.
                    if (msmsSpec.IsProfile)
                    {
                        // An empty peak list leaves the base peak m/z as it was set in
                        // CreateCompoundObjects.
                        IPeakList peakList = null; ;
                        peakFinder.FindPeaks(msmsSpec, peakFindAlgoParms, out peakList);
                        if (peakList != null && ((ICollection<IPeak>)peakList).Count > 0)
                        {
                            ((ISortByAttribute)peakList).Sort(ResultAttribute.Height);
                            ((ISortByAttribute)peakList).Reverse();
                            // This replaces any base peak m/z taken from the scan records in
                            // CreateCompoundObjects.
                            info.Compound.BasePeakMz = ((IList<IPeak>)peakList)[0].CenterX;
                        }
                    }

                    else
                    {
                        // Line spectra are not peak-picked; an empty store leaves the base peak
                        // unchanged.
                        IXYStore store = msmsSpec.XYStore;
                        IXYLimits limits = store.Limits;
                        if (limits.Count > 0)
                        {
                            double minX = store.Limits.XMin;
                            double maxX = store.Limits.XMax;
                            int ix = store.IndexOfMaximumY(minX, maxX);
                            info.Compound.BasePeakMz = store.GetX(ix);
                        }
                    }
                    // Add processing history node so we can see where this came from
                    if (msmsParams.Count == 0)
                    {
                        // Added once, so every spectrum's history points to the same extraction
                        // settings object.
                        msmsParams.Add(info.PSetAPSE);
                    }
                    // The cloned description gets the compound number and algorithm tag, so the
                    // spectrum can be matched to its compound.
                    IMassSpecDescription oldDesc = msmsSpec.Description.Clone() as IMassSpecDescription;
                    oldDesc.CompoundNumber = info.CompoundNumber;
                    oldDesc.CpdMiningAlgorithm = CpdMiningAlgorithm.ManualMSMS;

                    List<IFXData> operands = new List<IFXData>();
                    operands.Add(msmsSpec);
                    // The spectrum is both the operand and the result of its own history node.
                    UpdateProcessingHistoryInfoNode(msmsSpec, oldDesc, operands, msmsParams);

                    // The processing history nodes get downcast so we need to reset the "infoOnly" bit to avoid recalc problems...
                    msmsSpec.XYProcessingHistory.InfoOnly = true;

                    // Add the spectrum into the result
                    cpdResults[cpdIx].FxDataList.Add(msmsSpec);
                }
            }
            // Returns false only on cancellation; spectra that could not be read are simply left
            // out of their results.
            return true;
        }
        /// <summary>
        /// Extract MS Spectra for a given compound
        /// </summary>
        /// <param name="cpds"></param>
        /// <param name="cpdResults"></param>
        /// <param name="dataAccess"></param>
        /// <returns></returns>
        private bool ExtractMsSpectra(List<CpdInfo> cpds, ICoreList<ICpdResult> cpdResults, IDataAccess dataAccess)
        {
            // Build the extraction params
            IPSetExtractSpectrum pSetExtract = new PSetExtractSpectrum();
            // Builds MS spectra from full scans over each compound's MS time window, with no m/z
            // filter.
            pSetExtract.MSLevelFilter = MSLevel.MS;
            pSetExtract.MSScanTypeFilter = MSScanType.Full; // really should be user-driven...
            pSetExtract.IonizationMode = IonizationMode.Electrospray;
            pSetExtract.FragmentorVoltage.SetEmpty();
            pSetExtract.CollisionEnergy.SetEmpty();
            pSetExtract.ExtractByCycle = false; // we do not have an operating scan type in targeted MSMS
            pSetExtract.ScanMethodNumber = 0;
            pSetExtract.MzOfInterestFilter.SetEmpty();
            pSetExtract.DesiredMSStorage = DesiredMSStorageType.Default;

            // Time-range collection in minutes with one min-max range that each clone sets to the
            // compound's window.
            RangeCollection timeOfInterestParam = new RangeCollection();
            timeOfInterestParam.DataUnit = DataUnit.Minutes;
            timeOfInterestParam.DataValueType = DataValueType.Double;
            timeOfInterestParam.PrecisionDigits = 2;
            timeOfInterestParam.PrecisionType = DisplayPrecisionType.SignificantDigits;
            MinMaxRange timeRange = new MinMaxRange();
            IUnitsAndPrecision unitsPrecision = timeRange;
            unitsPrecision.CopyFrom(timeOfInterestParam.UnitsAndPrecision);
            timeOfInterestParam.Add(timeRange);
            pSetExtract.ScanRange = timeOfInterestParam;

            // Stays empty, so MS spectrum history nodes list no parameter sets.
            List<IParameterSet> msmsParams = new List<IParameterSet>();
            IPSetExtractSpectrum pSetExtractTmp = null;

            // Loop for all the compounds
            for (int cpdIx = 0; cpdIx < cpds.Count; cpdIx++)
            {
                // Update and test for cancel.
                if (m_cancelIndicator.Cancel == true)
                {
                    return false;
                }
                int lastPctComplete = 0;
                m_pctComplete = m_pc_ExamineData + m_pc_ExtractCgrams + m_pc_IntegrateCgrams
                              + m_pc_AssembleCompounds + m_pc_ExtractMsMsSpectra
                              + (double)cpdIx / (double)cpds.Count * m_pc_ExtractMsSpectra;
                int pctComplete = (int)(m_pctComplete + 0.5);
                if (pctComplete > lastPctComplete)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(STR_MS_SPECTRA, cpdIx, cpds.Count);
                    lastPctComplete = pctComplete;
                    NotifyAlgorithmProgress(ProgressStage.IncrementalProgress,
                                            sb.ToString(),
                                            lastPctComplete);
                }

                // Progress for item 1 of 2 is 80 + 0.5*20 = 90.
                CpdInfo info = cpds[cpdIx];

                pSetExtractTmp = pSetExtract.Clone() as IPSetExtractSpectrum;
                pSetExtractTmp.IonPolarityFilter = info.IonPolarity;
               
                pSetExtractTmp.DesiredMSStorage = info.DesiredMsStorageType;
                // Only info that is different
                MinMaxRange scanRangeTime = pSetExtractTmp.ScanRange[0] as MinMaxRange;
                // A compound without a matching full-scan record keeps 0 for both limits, so its
                // window is 0 to 0 minutes.
                scanRangeTime.Min = info.MinMsRtInMinutes;
                scanRangeTime.Max = info.MaxMsRtInMintues;

                ISpectrum[] eSpecArray = null;
                IMassSpectrum massSpec = null;
                // Only the first returned spectrum is used; none returned means no MS spectrum for
                // this compound.
                eSpecArray = dataAccess.ReadSpectrum(pSetExtractTmp);
                if (eSpecArray != null && eSpecArray.Length >= 1)
                {
                    massSpec = eSpecArray[0] as IMassSpectrum;
                }

                // Add the spectrum into the result
                if (massSpec != null)
                {
                    // Add processing history node so we can see where this came from
                    IMassSpecDescription oldDesc = massSpec.Description.Clone() as IMassSpecDescription;
                    oldDesc.CompoundNumber = info.CompoundNumber;
                    oldDesc.CpdMiningAlgorithm = CpdMiningAlgorithm.ManualMSMS;

                    List<IFXData> operands = new List<IFXData>();
                    operands.Add(massSpec);
                    // The history node records the compound number and algorithm tag on the
                    // spectrum.
                    UpdateProcessingHistoryInfoNode(massSpec, oldDesc, operands, msmsParams);

                    // The processing history nodes get downcast so we need to reset the "infoOnly" bit to avoid recalc problems...
                    massSpec.XYProcessingHistory.InfoOnly = true;

                    // Add to the results
                    cpdResults[cpdIx].FxDataList.Add(massSpec);
                }
            }

            // Returns false only on cancellation.
            return true;
        }

        /// <summary>
        /// Fill in header spectrum information for the compiund
        /// </summary>
        /// <param name="scanTypes"></param>
        /// <param name="cpds"></param>
        /// <param name="dataAccess"></param>
        /// <returns></returns>
        private bool ExtractSpectrumHeaderInformation(
            List<MSScanType> scanTypes,
            List<CpdInfo> cpds,
            IDataAccess dataAccess)
        {
            // For each MS/MS scan type and candidate, converts the peak's bounds to minutes, takes
            // charge and base peak from the MS/MS record closest in time, and sets the MS time
            // window from full-scan records. It only returns true.
            IUnitsConverter unitConverter = dataAccess.AcquisitionMetaData as IUnitsConverter;

            // A single m/z range wrapped in an array is refilled for each candidate as the record
            // selection filter.
            CenterWidthRange cwr = new CenterWidthRange();
            IRange[] cwir = new IRange[1];
            cwir[0] = cwr;
            foreach (MSScanType scanType in scanTypes)
            {
                MSScanRecordCollection recMsInfo = dataAccess.GetScanRecordsInfo(scanType);
                // Full-scan records are read for every MS/MS scan type, so with several types each
                // candidate's MS window is worked out again with the same inputs.
                MSScanRecordCollection recMSInfo = dataAccess.GetScanRecordsInfo(MSScanType.Full);

                foreach (CpdInfo cpd in cpds)
                {
                    cwr.Center = cpd.MzOfInterest;
                    cwr.Width = cpd.MzWidth;

                    // After integration every candidate has exactly one peak, so index 0 is its
                    // peak.
                    IChromPeak peak = cpd.PeakList[0] as IChromPeak;
                    double startMin = peak.StartX;
                    double endMin = peak.EndX;
                    double centerMin = peak.CenterX;

                    // Bounds in other units, such as scan numbers or seconds, are interpolated to
                    // minutes so they match the record scan times.
                    DataUnit peakUnit = peak.UnitsAndPrecision(DataValueType.Double).DataUnit;
                    DataUnit reqUnit = DataUnit.Minutes;
                    if (peakUnit != reqUnit)
                    {
                        startMin = unitConverter.Interpolate(peakUnit, reqUnit, startMin);
                        centerMin = unitConverter.Interpolate(peakUnit, reqUnit, centerMin);
                        endMin = unitConverter.Interpolate(peakUnit, reqUnit, endMin);
                    }

                    // Epsilon-wide padding only affects exact comparisons at the bounds.
                    startMin -= Double.Epsilon;
                    endMin += Double.Epsilon;
                    // Get base peak Z from MS/MS or average from MS scan records
                    // Find the closest retention time and use its base peak MSScanRecord

                    List<MSScanRecInfo> scanList = recMsInfo.Select(
                                                         cpd.IonPolarity,
                                                         MSLevel.MSMS,
                                                         // Use MSMS as the level since we are moving from MS 
                                                         // explicitly go back to MSMS if needed below
                                                         cwir); // Get the precursor info for this ion");
                    // The MS/MS records are those matching the candidate's polarity and m/z
                    // window. A later scan type with a positive charge overwrites the values set
                    // by an earlier one.
                    if (scanList.Count > 0)
                    {

                        // Seeded from the first record; only a strictly closer record replaces it,
                        // so ties keep the earlier record. With center 3.00 and records at 2.95
                        // and 3.05, the record at 2.95 wins.
                        double basePeakMz = scanList[0].BasePeakMz;
                        int chargeState = scanList[0].ChargeStateInfo;
                        double closestTime = Math.Abs(scanList[0].ScanTimeInfo - centerMin);
                        foreach (MSScanRecInfo scanRecord in scanList)
                        {
                            double scanMassOfInterest = cpd.MzOfInterest;
                            double scanMz = scanRecord.MzOfInterest;
                            double curTime = Math.Abs(scanRecord.ScanTimeInfo - centerMin);
                            if (curTime < closestTime)
                            {
                                basePeakMz = scanRecord.BasePeakMz;
                                chargeState = scanRecord.ChargeStateInfo;
                                closestTime = curTime;
                            }
                        }
                        // Only set these values if we have a nonzero charge
                        //
                        if (chargeState > 0)
                        {
                            cpd.ChargeState = chargeState;
                            cpd.BasePeakMz = basePeakMz;
                        }
                    }
                    // MS scan range
                    // Find records for MS scans
                    scanList = recMSInfo.Select(
                                      cpd.IonPolarity,
                                      MSLevel.MS); // now asking for just precursor scans

                    // and get the closest time before/after, but we should make sure these are consistent with the MS/MS data
                    if (scanList.Count > 0)
                    {

                        // Full-scan records inside the peak bounds set the window's min and max;
                        // otherwise the nearest record is tracked. For a peak from 2.9 to 3.1 with
                        // scans at 2.8, 2.95, 3.05 and 3.2, the window is 2.95 to 3.05.
                        double closestTime = scanList[0].ScanTimeInfo;
                        double diffTime = Math.Abs(centerMin - scanList[0].ScanTimeInfo);
                        double minTime = Double.MaxValue;
                        double maxTime = Double.MinValue;
                        foreach (MSScanRecInfo scanRecord in scanList)
                        {
                            double scanTime = scanRecord.ScanTimeInfo;
                            double curTime = Math.Abs(centerMin - scanTime);
                            // Records inside the bounds never update the nearest-record tracking;
                            // the window takes its value from them alone.
                            if (scanTime >= startMin && scanTime <= endMin)
                            {
                                if (scanTime < minTime)
                                {
                                    minTime = scanTime;
                                }
                                if (scanTime > maxTime)
                                {
                                    maxTime = scanTime;
                                }
                            }
                            else if (curTime < diffTime)
                            {
                                diffTime = curTime;
                                closestTime = scanRecord.ScanTimeInfo;
                            }
                        }
                        // With no record inside the peak, the nearest one sets both ends. Scans
                        // only at 2.5 and 3.3 around a center of 3.0 give 3.3 to 3.3.
                        if (minTime == Double.MaxValue)
                        {
                            minTime = closestTime;
                            maxTime = closestTime;
                        }
                        cpd.MinMsRtInMinutes = minTime;
                        cpd.MaxMsRtInMintues = maxTime;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Add information about an extracted chromatogram to the object 
        /// This algorithm is not simple pass through, so need to document the history
        /// </summary>
        /// <param name="info"></param>
        private void AddProcessingInfoToCgram(CpdInfo info)
        {
                // Marks the chromatogram with its compound number and the algorithm tag through a
                // history node without parameter sets. CompoundNumber must already be assigned, as
                // it is in the FindCompounds numbering loop.
                IChromatogram chrom = info.Chromatogram;

                // A clone of the description is edited, and the history node is built from it.
                IMSChromDescription msmsDesc = chrom.Description.Clone() as IMSChromDescription;
                msmsDesc.CompoundNumbers.Add(info.CompoundNumber);
                msmsDesc.CpdMiningAlgorithm = CpdMiningAlgorithm.ManualMSMS;
                List<IFXData> operandList = new List<IFXData>();
                operandList.Add(chrom);
                List<IParameterSet> psetList = new List<IParameterSet>();
                UpdateProcessingHistoryInfoNode(chrom, msmsDesc,
                                                operandList, psetList);
                // Set after the node is built, as the spectrum helpers also do.
                chrom.XYProcessingHistory.InfoOnly = true;
        }
        /// <summary>
        /// Create compound objects to describe each object
        /// </summary>
        /// <param name="cpdInfoList"></param>
        /// <param name="analysisFileName"></param>
        /// <param name="dataAccess"></param>
        private void CreateCompoundObjects(List<CpdInfo> cpdInfoList, string analysisFileName, IDataAccess dataAccess)
        {
            // Builds one Compound per candidate from its details, identity, charge, base peak and
            // single peak, with times shifted by the MS device delay when the file reports one.
            IPSetUnits dataUnits = dataAccess.DataUnit;
            DataUnit fileUnit = dataUnits.ChromXValueUnitType;
            IAcqMetaData instrumentInfo = dataAccess.AcquisitionMetaData;
            IUnitsConverter unitConverterTo = instrumentInfo as IUnitsConverter;

            foreach (CpdInfo cpdInfo in cpdInfoList)
            {
                // Details are saved first because SetCpdDetails stores them on the compound below.
                cpdInfo.SetNewCpdDetail();
                ICpdDetails details = cpdInfo.CpdDetails;
                Compound cpd = new Compound();
                ICompound compound = cpd;
                cpd.AcquisitionMetaData = instrumentInfo;
                compound.CpdMiningAlgorithm = CpdMiningAlgorithm.ManualMSMS;
                // The details are stored under the algorithm type, which GetCpdDataObjects later
                // checks.
                compound.SetCpdDetails(details.AlgorithmType, details);
                compound.CpdSpectralTypes = CpdSpectralTypes.Ms | CpdSpectralTypes.MsMs;
                compound.CompoundNumber = cpdInfo.CompoundNumber;
                compound.CompoundName = String.Format("Compound {0}", cpdInfo.CompoundNumber);
                compound.IonPolarity = cpdInfo.IonPolarity;
                compound.SignificantIonMz = cpdInfo.MzOfInterest;
                // Charge is written as MinZ = MaxZ with a count of 1; CpdInfo's compound
                // constructor reads it back from MinZ.
                if (cpdInfo.ChargeState != 0)
                {
                    compound.MinZ = cpdInfo.ChargeState;
                    compound.MaxZ = cpdInfo.ChargeState;
                    compound.ZCount = 1;
                }
                // Base peak is written only when a positive value was found in the scan records.
                if (cpdInfo.BasePeakMz > 0.0)
                {
                    compound.BasePeakMz = cpdInfo.BasePeakMz;
                }
                // The algorithm name shown on compounds is the localized variation name.
                compound.AlgorithmName = m_algorithmVariationName;
                compound.DataFileName = analysisFileName;
                IConvertibleValueContainer convertibleContainer = cpd;
                convertibleContainer.ConvertUnits(dataUnits, instrumentInfo as IUnitsConverter);

                // Take the first peak as the best peak that overlaped with the desired mass...
                IChromPeak peak = cpdInfo.PeakList[0] as IChromPeak;
                // Area, height and width come from the candidate's only peak; width is copied only
                // when the peak has one.
                IResultAttributes attrib = peak as IResultAttributes;
                compound.Area = peak.Area;
                compound.Height = peak.Height;
                if (attrib.HasValue(ResultAttribute.Width))
                {
                    compound.Width = peak.Width;
                }

                // Without a delay time the offset stays 0 and the peak times are used as they are.
                double deviceDelayTime = 0.0;
                double adjustTimeRelativeTo = 0.0;

                // A delay in minutes is converted to the file's x unit before being added to the
                // peak times.
                bool hasDelayTime = dataAccess.GetMsDeviceDelayTime(out deviceDelayTime);
                if (hasDelayTime)
                {
                    if (fileUnit != DataUnit.Minutes)
                    {
                        adjustTimeRelativeTo = unitConverterTo.Convert(DataUnit.Minutes, fileUnit, deviceDelayTime);
                    }
                    else
                    {
                        adjustTimeRelativeTo = deviceDelayTime;
                    }
                }
                // With times in minutes and a delay of 0.1, a peak centered at 3.0 gets a
                // retention time of 3.1, and its start and end move by the same amount.
                compound.EndTime = peak.EndX + adjustTimeRelativeTo;
                compound.RetentionTime = peak.CenterX + adjustTimeRelativeTo;
                compound.StartTime = peak.StartX + adjustTimeRelativeTo;
                // AdjustToDelay is also given the delay after the times have been shifted.
                if (hasDelayTime)
                {
                    (compound as IDelayTimeContainer).AdjustToDelay(deviceDelayTime);
                }

                cpdInfo.Compound = compound;
            }
        }
        /// <summary>
        /// Lists each concrete MS/MS scan type whose flag is set in the file's bitmask, in the
        /// order Enum.GetValues returns them.
        /// </summary>
        private List<MSScanType> GetMsMsScanTypes(MSScanType typesPresent)
        {
            List<MSScanType> types = new List<MSScanType>();
            // Aggregate flags are excluded so only concrete MS/MS scan types present in the file
            // are listed, each once although the enum spells some of them several ways.
            foreach (MSScanType scanType in Enum.GetValues(typeof(MSScanType)))
            {
                if (BaseUtilities.IsScanTypeMSMS(scanType) &&
                    scanType != MSScanType.AnyScanTypes &&
                    scanType != MSScanType.AnyMsScanTypes &&
                    scanType != MSScanType.AnyMsMsScanTypes &&
                    (typesPresent & scanType) > 0 && !types.Contains(scanType))
                {
                    types.Add(scanType);
                }
            }
            return types;
        }
        /// <summary>
        /// Record processing history info...
        /// </summary>
        /// <param name="resultObject"></param>
        /// <param name="desc"></param>
        /// <param name="operands"></param>
        /// <param name="pSetList"></param>
        private void UpdateProcessingHistoryInfoNode(IFXData resultObject,
                                                    IDescription desc,
                                                    List<IFXData> operands,
                                                    List<IParameterSet> pSetList)
        {

            // At least one operand is needed; every caller in this class passes the data object
            // itself.
            if (operands == null || operands.Count == 0)
            {
                throw new ArgumentException(" No operands available for the info node.");
            }

            // Algorithm info is built from the instance's name, variation, version and author
            // fields plus the given parameter sets.
            IAlgorithmInfo algDesc = new AlgorithmInfo(m_algorithmName,
                                                             m_algorithmVariationName,
                                                             m_algorithmVersion,
                                                             m_algorithmAuthor,
                                                             pSetList);
            // Builds the history node for resultObject from the algorithm info, the edited
            // description and the operands.
            XYProcessingHistory.CreateAndFillProcessingHistory(algDesc,
                                                               desc,
                                                               operands,
                                                               resultObject);
        }
   

        /// <summary>
        /// Orders candidates by the height of their first peak, smallest first; FindCompounds
        /// reverses the result to keep the tallest.
        /// </summary>
        class CpdInfoHeightComparer : IComparer<CpdInfo>
        {
            /// <summary>
            /// Null sorts before any candidate. A candidate with a null or empty peak list cannot
            /// be compared here.
            /// </summary>
            public int Compare(CpdInfo x, CpdInfo y)
            {
                if (Object.ReferenceEquals(x, y))
                {
                    return 0;
                }
                if (x == null && y == null)
                {
                    return 0;
                }
                if (x == null)
                {
                    return -1;
                }
                if (y == null)
                {
                    return +1;
                }

                IPeakList xPeaks = x.PeakList;
                IPeakList yPeaks = y.PeakList;

                // A NaN height fails both comparisons below and is treated as equal to anything.
                double xHgt = xPeaks[0].Height;
                double yHgt = yPeaks[0].Height;

                if (xHgt < yHgt)
                {
                    return -1;
                }
                else if (xHgt > yHgt)
                {
                    return +1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Orders candidates by their first peak's center in the peak's x unit, earliest first, for
        /// compound numbering.
        /// </summary>
        class CpdInfoRTComparer: IComparer<CpdInfo>
        {
            public int Compare(CpdInfo x, CpdInfo y)
            {
                if (Object.ReferenceEquals(x, y))
                {
                    return 0;
                }
                if (x == null && y == null)
                {
                    return 0;
                }
                if (x == null)
                {
                    return -1;
                }
                if (y == null)
                {
                    return +1;
                }

                // Ties return 0, so List.Sort keeps no particular order among peaks with the same
                // center.
                IPeakList xPeaks = x.PeakList;
                IPeakList yPeaks = y.PeakList;

                double xRt = xPeaks[0].CenterX;
                double yRt = yPeaks[0].CenterX;

                if (xRt < yRt)
                {
                    return -1;
                }
                else if (xRt > yRt)
                {
                    return +1;
                }
                return 0;
            }
        }



        #endregion
        

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dataFile"></param>
        /// <returns></returns>
        private bool FileHasMsData(IDataAccess dataFile)
        {
            // Only the full-scan flag counts as MS data here; a file that has MS data but no full
            // scans returns false.
            bool ret = false;
            IBDAFileInformation fileInfo = dataFile.FileInformation;
            if (fileInfo.IsMSDataPresent())
            {
                IBDAMSScanFileInformation scanInfo = fileInfo.MSScanFileInformation;
                MSScanType scanTypesPresent = scanInfo.ScanTypes;
                // Bitwise test of the Full flag in the file's scan-type bitmask.
                if ((scanTypesPresent & MSScanType.Full) != 0)
                {
                    return true;
                }
            }
            
            return ret;
        }
        #endregion ManualMsMs Variables/Constants

        #region Members
        /// <summary>
        /// Non-null from the start; replaced through the CancelIndicator setter or by
        /// GetCpdDataObjects.
        /// </summary>
        private CancelIndicator m_cancelIndicator = new CancelIndicator();
        /// <summary>
        /// Overall progress shared by all stages, written before each progress event.
        /// </summary>
        private double m_pctComplete;
        /// <summary>
        /// Used by FindCompounds and GetCpdDataObjects to create each result's data list; when it
        /// is null, a plain CoreList is used instead.
        /// </summary>
        private ICreateFXDataList m_fxDataCoreListCreator;
        /// <summary>
        /// Buffered RT limits in minutes from FindCompounds, copied into every candidate by
        /// GetInitialCpdInfo; 0 for both means no limit.
        /// </summary>
        private double m_minChromRtInMinutes = 0.0;
        private double m_maxChromRtInMinutes = 0.0;

        /// <summary>
        /// Clone made in FindCompounds and passed to every candidate for MS/MS spectrum reads.
        /// </summary>
        private IPSetPeakSpectrumExtraction m_pSetAPSE;

        /// <summary>
        /// Run options read from the targeted parameter set and reset at the start of each
        /// FindCompounds call.
        /// </summary>
        private bool m_extractMsMsTic;
        private bool m_extractMsMsSpectrum;
        private bool m_extractMsSpectrum;
        /// <summary>
        /// Peaks wider than this many minutes are hidden during integration.
        /// </summary>
        private double m_maxWidthInMinutes;
        /// <summary>
        /// 0 means no cap on the number of compounds.
        /// </summary>
        private long m_maxCompounds;

        /// <summary>
        /// These values go into every history node written by UpdateProcessingHistoryInfoNode.
        /// </summary>
        private string m_algorithmName = "Find Compound";
        /// <summary>
        /// Also used as the AlgorithmName on every compound this class creates.
        /// </summary>
        private string m_algorithmVariationName = BaseUtilities.GetResourceString("ManualMsMs", true);
        private string m_algorithmVersion = "1.0.0.0";
        private string m_algorithmAuthor = "Example Labs Corp.";
        #endregion
    }
}
