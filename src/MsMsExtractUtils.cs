//# includes
using static System.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    #region MsMsExtractUtils
    /// <summary>
    /// Utility class extract MSMS spectra from a Da file.
    /// </summary>
    public class MsMsExtractUtils
    {
        /// <summary>
        /// Returns the scan id's for an accurate-mass, data-depdent MSMS scan
        /// </summary>
        /// <param name="dataAccess">Access to the file.</param>
        /// <param name="ddeScanRecordCollection">Collection of MS and MSMS scans.</param>
        /// <param name="startRT">Retention time in minutes at start of extraction window.</param>
        /// <param name="endRT">Retention time in minutes at end of extraction window.</param>
        /// <param name="precursorMzList">List of precursor masses to extract.</param>
        /// <param name="tolUnit">Tolerance mode.</param>
        /// <param name="tolPpm">Delta M/Z in ppm.</param>
        /// <param name="tolMz">Delta M/Z in M.</param>
        /// <returns>List of scan id's satisfying extraction criteria.</returns>
        public static IMsMsScanInfo[][] GetDdeMsMsScanInfoArrays(
            IDataAccess dataAccess,
            ref IBdaMsScanRecordCollection ddeScanRecordCollection,
            double startRT,
            double endRT,
            double[] precursorMzList,
            ToleranceWindowMzPpm tolUnit,
            double tolPpm, double tolMz)
        {
            // The method returns null rather than an empty array when there is no precursor, no
            // product scan type, or no data-dependent scan info. Callers must check for null.
            IMsMsScanInfo[][] scanInfoArrays = null;

            if (precursorMzList == null || precursorMzList.Length == 0)
            {
                return scanInfoArrays;
            }

            if ((dataAccess.FileInformation.MSScanFileInformation.ScanTypes & MSScanType.Product) == 0)
            {
                return scanInfoArrays;
            }

            if (!dataAccess.IsDataDependentScanInfoPresent())
            {
                return scanInfoArrays;
            }

            // The collection is loaded only when the caller passes null. Through ref, the loaded
            // collection is handed back so later calls can reuse it without reading the file
            // again.
            if (ddeScanRecordCollection == null)
            {
                ddeScanRecordCollection = dataAccess.GetDataDependentScanInfo();
            }

            // Get the parent scan id's
            var parentScanIds = from rec in ddeScanRecordCollection.Values
                                where rec.MsLevel == MSLevel.MS && rec.ScanTime >= startRT && rec.ScanTime <= endRT
                                select rec.ScanId;
            // Join MSMS scan records to parent scan id's
            var childRecords = from rec in ddeScanRecordCollection.Values
                               where rec.MsLevel == MSLevel.MSMS
                               join pScanID in parentScanIds on rec.DdParentScanId equals pScanID
                               select rec;
            // Create individual scanId arrays for each precursorMz
            int lenPrecursorList = precursorMzList.Length;
            // There is one result array per precursor, in the same order as precursorMzList. An
            // array is empty when no scan matched that precursor.
            scanInfoArrays = new MsMsScanInfo[lenPrecursorList][];
            for (int pCount = 0; pCount < lenPrecursorList; pCount++)
            {
                System.Double p = precursorMzList[pCount];
                IMinMaxRange precursorRange = MzOfInterestRange(tolUnit, tolPpm, tolMz, p);
                // The query is built now but runs later, when ToArray is called. The childRecords
                // join is run again for every precursor.
                var scanRecords = from rec in childRecords
                                  where precursorRange.IsValueWithinRange(rec.MzOfInterest)
                                  select new MsMsScanInfo(rec.ScanId, rec.CollisionEnergy, rec.ScanTime);
                scanInfoArrays[pCount] = scanRecords.ToArray<MsMsScanInfo>();
            }
            return scanInfoArrays;
        }

        /// <summary>
        /// Returns the scan id's for an auto-mode MSMS Scan.
        /// </summary>
        /// <param name="dataAccess">Access to the file.</param>
        /// <param name="prodIonScanRecordCollection">Collection of MSMS scans.</param>
        /// <param name="startRT">Retention time in minutes at start of extraction window.</param>
        /// <param name="endRT">Retention time in minutes at end of extraction window.</param>
        /// <param name="precursorMzList">List of precursor masses to extract.</param>
        /// <param name="tolUnit">Tolerance mode.</param>
        /// <param name="tolPpm">Delta M/Z in ppm.</param>
        /// <param name="tolMz">Delta M/Z in M.</param>
        /// <returns>List of scan id's satisfying extraction criteria.</returns>
        public static IMsMsScanInfo[][] GetAllMsMsScanInfoArrays(
            IDataAccess dataAccess,
            ref IBdaMsScanRecordCollection prodIonScanRecordCollection,
            double startRT,
            double endRT,
            double[] precursorMzList,
            ToleranceWindowMzPpm tolUnit,
            double tolPpm, double tolMz)
        {
            // The method returns null when the file has no product scans or the precursor list is
            // null or empty.
            IMsMsScanInfo[][] scanInfoArrays = null;

            if ((dataAccess.FileInformation.MSScanFileInformation.ScanTypes & MSScanType.Product) == 0)
            {
                return scanInfoArrays;
            }

            if (precursorMzList == null || precursorMzList.Length == 0)
            {
                return scanInfoArrays;
            }

            // The product scan records are loaded only when null and are returned through ref for
            // reuse by later calls.
            if (prodIonScanRecordCollection == null)
            {
                prodIonScanRecordCollection = dataAccess.GetScanRecordsInfo(MSScanType.Product);
            }

            // The window is closed at both ends. Each scan is then matched against every
            // precursor, so one scan can appear in the arrays of several precursors.
            var msmsRecords = from item in prodIonScanRecordCollection.Values
                              where (item.ScanTime >= startRT && item.ScanTime <= endRT)
                              select item;

            int lenPrecursorList = precursorMzList.Length;
            scanInfoArrays = new MsMsScanInfo[lenPrecursorList][];
            for (int pCount = 0; pCount < lenPrecursorList; pCount++)
            {
                double p = precursorMzList[pCount];
                IMinMaxRange precursorRange = MzOfInterestRange(tolUnit, tolPpm, tolMz, p);
                var scanRecords = from rec in msmsRecords
                                  where precursorRange.IsValueWithinRange(rec.MzOfInterest)
                                  select new MsMsScanInfo(rec.ScanId, rec.CollisionEnergy, double.NaN);
                scanInfoArrays[pCount] = scanRecords.ToArray<MsMsScanInfo>();
            }
            return scanInfoArrays;
        }

        /// <summary>
        /// Generates the a list of spectrum objects from the specified da file using the specified scan id's.
        /// </summary>
        /// <param name="averageAcrossCe">true for averaged spectra or false for per-CE spectra.</param>
        /// <param name="zArray">List of precursor charges.</param>
        /// <param name="mzArray">List of precursor M/Z.</param>
        /// <param name="scanInfoArrays">List of arrays of scan ID's</param>
        /// <param name="dataAccess">Access to da file.</param>
        /// <param name="storageType">Storage type</param>
        /// <param name="partialAlgoInfo">Algorithm information for generating the processing history of results.</param>
        /// <param name="msMsSpectrumList">List of MSMS spectra.</param>
        public static void ExtractMsMsSpectra(
            bool averageAcrossCe,
            int[] zArray,
            double[] mzArray,
            IMsMsScanInfo[][] scanInfoArrays,
            IDataAccess dataAccess,
            DesiredMSStorageType storageType,
            IAlgorithmInfo partialAlgoInfo,
            ref List<IMassSpectrum> msMsSpectrumList)
        {
            if (averageAcrossCe)
            {
                ExtractAveragedMsMsSpectra(zArray, mzArray, scanInfoArrays, dataAccess, storageType, partialAlgoInfo, ref msMsSpectrumList);
            }
            else
            {
                ExtractPerCeMsMsSpectra(zArray, mzArray, scanInfoArrays, dataAccess, storageType, partialAlgoInfo, ref msMsSpectrumList);
            }
        }
        /// <summary>
        /// Assigns the ion species to the corresponding product ion spectrum.
        /// </summary>
        /// <param name="msMsSpectrumList">List of MSMS spectra.</param>
        /// <param name="msPeakList">List of parent peaks.</param>
        public static void AssignIonSpeciesToProductIonSpectra(List<IMassSpectrum> msMsSpectrumList, IPeakList msPeakList)
        {
            // At least one product ion spectrum and one parent peak are needed. With either
            // missing, nothing is labeled and no exception is thrown.
            if (msMsSpectrumList == null || msMsSpectrumList.Count < 1 ||
                msPeakList == null || msPeakList.Count < 1) //we need at least one Product Ion spectrum and one Parent M/Z to perform this operation
            {
                return;
            }
            foreach (var massSpec in msMsSpectrumList)
            {
                // MS1 spectra, and spectra without a precursor range, are skipped. A NaN precursor
                // is also skipped, so it never matches a parent peak.
                if (massSpec.Description.MSDetails.MSStage > 1 &&
                    massSpec.Description.MSDetails.MZOfInterest != null &&
                    massSpec.Description.MSDetails.MZOfInterest.Count >= 1)
                {
                    // Only the start of the first MZOfInterest range is used as the precursor M/Z.
                    // SetPrecursorMz stores a zero-width range, so its start equals the precursor.
                    double mz = massSpec.Description.MSDetails.MZOfInterest[0].Start;
                    if (!double.IsNaN(mz))
                    {
                        IPeak parentPeak = null;
                        double minDifference = double.MaxValue;
                        foreach (var peak in msPeakList) //for each parent peak in this parent spectrum
                        {
                            // Abs is applied to CenterX before comparing, so a negative peak
                            // center is matched by its size. A strict greater-than keeps the first
                            // peak when two are equally close.
                            if (minDifference > Abs(Abs(peak.CenterX) - mz))
                            {
                                parentPeak = peak;
                                minDifference = Abs(Abs(peak.CenterX) - mz);
                            }
                        }

                        var tofSpectrum = massSpec as TofSpectrum;
                        // Only TofSpectrum instances carry the species name, and other spectrum
                        // types are left unchanged. A parent peak without a SpeciesName value
                        // leaves any species already on the spectrum.
                        if (tofSpectrum != null && parentPeak.HasValue(ResultAttribute.SpeciesName))
                        {
                            tofSpectrum.SpeciesForProductIonSpectra = (string)parentPeak.Value(ResultAttribute.SpeciesName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates the a spectrum object from the specified da file using the specified scan id's.
        /// </summary>
        /// <param name="averageAcrossCe">true for averaged spectra or false for per-CE spectra.</param>
        /// <param name="z">Precursor charge.</param>
        /// <param name="mz">Precursor M/Z.</param>
        /// <param name="scanInfoArray">Array of scan ID's</param>
        /// <param name="dataAccess">Access to da file.</param>
        /// <param name="storageType">Storage type</param>
        /// <param name="partialAlgoInfo">Algorithm information for generating the processing history of results.</param>
        /// <param name="msMsSpectrumList">List of MSMS spectra.</param>
        public static void ExtractMsMsSpectrum(
            bool averageAcrossCe,
            int z,
            double mz,
            IMsMsScanInfo[] scanInfoArray,
            IDataAccess dataAccess,
            DesiredMSStorageType storageType,
            IAlgorithmInfo partialAlgoInfo,
            ref List<IMassSpectrum> msMsSpectrumList)
        {
            // The set stays null here, so a single-spectrum extraction never skips a scan list.
            HashSet<string> extractedScans = null;

            if (averageAcrossCe)
            {
                ExtractAveragedMsMsSpectrum(z, mz, scanInfoArray, dataAccess, storageType, partialAlgoInfo, ref extractedScans, ref msMsSpectrumList);
            }
            else
            {
                ExtractPerCeMsMsSpectrum(z, mz, scanInfoArray, dataAccess, storageType, partialAlgoInfo, ref extractedScans, ref msMsSpectrumList);
            }
        }

        /// <summary>
        /// Deisotopes spectra in a spectrum list
        /// </summary>
        /// <param name="spectrumList">List of spectra.</param>
        /// <param name="peakFinder">Algorithm for peak detection.</param>
        /// <param name="pfParms">Parameterset for peak detection.</param>
        public static void DeisotopeSpectra(List<IMassSpectrum> spectrumList, IFindPeaks peakFinder, FindPeaksMSParameters pfParms)
        {
            foreach (var msmsSpectrum in spectrumList)
            {
                // Deconvolute resulting spectrum
                IPeakList peaks;
                // The peak list is replaced before deisotoping, because the isotope-cluster step
                // works on the spectrum's PeakList. Each spectrum in the list is changed in place.
                peakFinder.FindPeaks(msmsSpectrum, pfParms, out peaks);
                msmsSpectrum.PeakList = peaks;
                DeisotopeMassSpectrum.DeisotopeSpectrumByPeakIsotopeCluster(msmsSpectrum);
            }

        }

        /// <summary>
        /// Returns the M/Z range within which an M/Z value might be found.
        /// </summary>
        /// <param name="toleranceUnit">Tolerance mode.</param>
        /// <param name="tolerancePpm">Delta M/Z in ppm.</param>
        /// <param name="toleranceMz">Delta M/Z in M.</param>
        /// <param name="mzOfInterest">M/Z value.</param>
        /// <returns></returns>
        private static IMinMaxRange MzOfInterestRange(ToleranceWindowMzPpm toleranceUnit, double tolerancePpm, double toleranceMz, double mzOfInterest)
        {
            double minMz;
            double maxMz;

            switch (toleranceUnit)
            {
                case ToleranceWindowMzPpm.Ppm:
                {
                    // The ppm window scales with the mass. For example, 500 M/Z at 10 ppm gives
                    // 500 * 10 / 1000000 = 0.005, so the range is 499.995 to 500.005.
                    double extWindow = mzOfInterest * tolerancePpm / 1000000;
                    minMz = mzOfInterest - extWindow;
                    maxMz = mzOfInterest + extWindow;
                }
                break;

                case ToleranceWindowMzPpm.Mz:
                {
                    // The absolute window has the same width at every mass. For example, 500 M/Z
                    // with a tolerance of 0.01 gives 499.99 to 500.01.
                    minMz = mzOfInterest - toleranceMz;
                    maxMz = mzOfInterest + toleranceMz;
                }
                break;

                default:
                    // Any tolerance mode other than Ppm or Mz throws, so callers must pass one of
                    // those two.
                    throw new Exception("M/Z expansion mode not supported for auto MS/MS merging.");
            }

            return new MinMaxRange(minMz, maxMz);
        }

        /// <summary>
        /// Converts a collection of ints to a string
        /// </summary>
        /// <param name="scanIds">Collection of ints.</param>
        /// <returns>Underscore delimited string representation of the list of ints.</returns>
        private static string GenerateKey(IEnumerable<int> scanIds)
        {
            var sb = new StringBuilder();
            foreach (var id in scanIds)
            {
                // Every id is followed by "_", including the last one, so ids 3 and 45 give
                // "3_45_". The separator stops "3_45_" from matching "34_5_".
                sb.Append(id.ToString() + "_");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Modifies the precursor list for a spectrum
        /// </summary>
        /// <param name="precursorList">Precursor collection.</param>
        /// <param name="precursor">Precursor M/Z.</param>
        private static void SetPrecursorMz(RangeCollection precursorList, double precursor)
        {
            // A zero-width range centered on the precursor replaces every existing entry. The unit
            // and precision settings are copied first, because Clear would otherwise discard them.
            IRange mzOfInterest = new CenterWidthRange(precursor, 0);
            mzOfInterest.DataUnit = precursorList.DataUnit;
            mzOfInterest.DataValueType = precursorList.DataValueType;
            mzOfInterest.PrecisionType = precursorList.PrecisionType;
            mzOfInterest.PrecisionDigits = precursorList.PrecisionDigits;
            precursorList.Clear();
            precursorList.Add(mzOfInterest);
        }

        /// <summary>
        /// Updates the procesing history for a spectrum object from data previously extracted.
        /// </summary>
        /// <param name="resultObject">Spectrum.</param>
        /// <param name="description">Description of Spectrum.</param>
        /// <param name="psets">List of parameters used to perform the MSMS spectrum extraction.</param>
        /// <param name="partialAlgoInfo">Preceeding processing information.</param>
        private static void UpdateProcessingHistory(
            IFXData resultObject,
            IDescription description,
            List<IParameterSet> psets,
            IAlgorithmInfo partialAlgoInfo)
        {
            // partialAlgoInfo is not part of this null check and must not be null.
            if (resultObject == null || description == null || psets == null)
            {
                throw new ArgumentNullException("Input parameter null reference.");
            }

            // the algorithm is still running, update the algorithm's ParameterSets list    
            // NOTE: the following algorithm properties are updated while the algorithm is running
            //      ParameterSets (may be required for "AlgorithmWasRunWith" parameter sets)
            partialAlgoInfo.ParameterSets.Clear();      // NOTE: parameter set is mutable, make sure to clone if this needs to be saved
            for (int j = 0; j < psets.Count; ++j)
            {
                if (psets[j] != null)
                {
                    partialAlgoInfo.ParameterSets.Add(psets[j]);
                }
            }

            // now having updated the algorithm info, update the processing history of the result
            //
            List<IFXData> pHistoryData = new List<IFXData>();
            pHistoryData.Add(resultObject);
            XYProcessingHistory.CreateAndFillProcessingHistory(partialAlgoInfo, description,
                                       pHistoryData, resultObject);
            // The history is marked as information only after it is filled.
            resultObject.XYProcessingHistory.InfoOnly = true;
        }

        /// <summary>
        /// Generates the a list of averaged spectrum objects from the specified da file using the specified scan id's.
        /// </summary>
        /// <param name="zArray">List of precursor charges.</param>
        /// <param name="mzArray">List of precursor M/Z.</param>
        /// <param name="scanInfoArrays">String of arrays of Scan ID's</param>
        /// <param name="dataAccess">Access to da file.</param>
        /// <param name="storageType">Storage type</param>
        /// <param name="partialAlgoInfo">Algorithm information for generating the processing history of results.</param>
        /// <param name="msMsSpectrumList">List of MSMS spectra.</param>
        private static void ExtractAveragedMsMsSpectra(
            int[] zArray,
            double[] mzArray,
            IMsMsScanInfo[][] scanInfoArrays,
            IDataAccess dataAccess,
            DesiredMSStorageType storageType,
            IAlgorithmInfo partialAlgoInfo,
            ref List<IMassSpectrum> msMsSpectrumList)
        {
            // One set is shared across all precursors in the list, so a scan list already read for
            // an earlier precursor is skipped for every later one.
            HashSet<string> extractedScans = new HashSet<string>();

            // zArray and scanInfoArrays are indexed with the mzArray positions, so they must be at
            // least as long as mzArray.
            for (int i = 0; i < mzArray.Length; ++i)
            {
                ExtractAveragedMsMsSpectrum(zArray[i], mzArray[i], scanInfoArrays[i], dataAccess, storageType, partialAlgoInfo, ref extractedScans, ref msMsSpectrumList);
            }
        }

        /// <summary>
        /// Generates an averaged spectrum object from the specified da file using the specified scan id's.
        /// </summary>
        /// <param name="z">Precursor charge.</param>
        /// <param name="mz">Precursor M/Z.</param>
        /// <param name="scanInfoArray">Arrays of Scan ID's</param>
        /// <param name="dataAccess">Access to da file.</param>
        /// <param name="storageType">Storage type</param>
        /// <param name="partialAlgoInfo">Algorithm information for generating the processing history of results.</param>
        /// <param name="extractedScans">List of keys to avoid tracking duplicate extractions.</param>
        /// <param name="msMsSpectrumList">List of MSMS spectra.</param>
        private static void ExtractAveragedMsMsSpectrum(
            int z,
            double mz,
            IMsMsScanInfo[] scanInfoArray,
            IDataAccess dataAccess,
            DesiredMSStorageType storageType,
            IAlgorithmInfo partialAlgoInfo,
            ref HashSet<string> extractedScans,
            ref List<IMassSpectrum> msMsSpectrumList)
        {
            if (scanInfoArray == null || scanInfoArray.Length == 0)
            {
                return;
            }
            IEnumerable<int> scanIds = scanInfoArray.Select(item => (int)item.ScanId);
            // The key keeps the order of scanInfoArray and is not sorted here. Two arrays with the
            // same ids in a different order give different keys and are both read.
            string key = GenerateKey(scanIds);
            // A null set means no duplicate tracking, as in the single-precursor entry point.
            // Otherwise Add returns false when the same scan list was read for an earlier
            // precursor, and the spectrum is not produced again.
            if (extractedScans != null && !extractedScans.Add(key))
            {
                // All spectra were included in a prior spectrum.
                return;
            }
            IPSetExtractSpectrum pset = new PSetExtractSpectrum();
            pset.DesiredMSStorage = storageType;
            pset.ScanIds.AddRange(scanIds);
            var spectrum = dataAccess.ReadSpectrum(pset).FirstOrDefault() as IMassSpectrum;
            // Spectra that are missing or have an empty X array are dropped, and no entry is added
            // for them.
            if (spectrum != null && (spectrum.XYStore as IFXArrayStore).GetXArray().Any())
            {
                var msDetails = spectrum.Description.MSDetails;
                // A negative charge leaves the charge state read from the file unchanged.
                if (z >= 0)
                {
                    msDetails.ChargeState = z;
                }
                // A NaN precursor leaves the precursor range read from the file unchanged.
                if (!double.IsNaN(mz))
                {
                    SetPrecursorMz(msDetails.MZOfInterest, mz);
                }

                spectrum.Description.CpdMiningAlgorithm = CpdMiningAlgorithm.MsMsExtraction;

                // Append processing history
                List<IParameterSet> psetList = new List<IParameterSet>();
                // The parameter sets are cleared and an empty list is passed in, so the recorded
                // history holds no extraction parameter sets.
                partialAlgoInfo.ParameterSets.Clear();
                UpdateProcessingHistory(spectrum, spectrum.Description, psetList, partialAlgoInfo);
                msMsSpectrumList.Add(spectrum);
            }
        }

        /// <summary>
        /// Generates the a list of spectrum objects (one per CE) from the specified da file using the specified scan id's.
        /// </summary>
        /// <param name="zArray">List of precursor charges.</param>
        /// <param name="mzArray">List of precursor M/Z.</param>
        /// <param name="scanInfoArrays">List of list of Collision Energies, ScanId and Start/End retention times.</param>
        /// <param name="dataAccess">Access to da file.</param>
        /// <param name="storageType">Storage type</param>
        /// <param name="partialAlgoInfo">Algorithm information for generating the processing history of results.</param>
        /// <param name="msMsSpectrumList">List of MSMS spectra.</param>
        private static void ExtractPerCeMsMsSpectra(
            int[] zArray,
            double[] mzArray,
            IMsMsScanInfo[][] scanInfoArrays,
            IDataAccess dataAccess,
            DesiredMSStorageType storageType,
            IAlgorithmInfo partialAlgoInfo,
            ref List<IMassSpectrum> msMsSpectrumList)
        {
            // This set is shared across all precursors and all collision energies in the list.
            HashSet<string> extractedScans = new HashSet<string>();

            for (int i = 0; i < mzArray.Length; ++i)
            {
                var scanInfoArray = scanInfoArrays[i];
                ExtractPerCeMsMsSpectrum(zArray[i], mzArray[i], scanInfoArrays[i], dataAccess, storageType, partialAlgoInfo, ref extractedScans, ref msMsSpectrumList);
            }
        }

        /// <summary>
        /// Generates per-CE spectrum objects from the specified da file using the specified scan id's.
        /// </summary>
        /// <param name="z">Precursor charge.</param>
        /// <param name="mz">Precursor M/Z.</param>
        /// <param name="scanInfoArray">List of Collision Energies, ScanId and Start/End retention time.</param>
        /// <param name="dataAccess">Access to da file.</param>
        /// <param name="storageType">Storage type</param>
        /// <param name="partialAlgoInfo">Algorithm information for generating the processing history of results.</param>
        /// <param name="extractedScans">List of keys to avoid tracking duplicate extractions.</param>
        /// <param name="msMsSpectrumList">List of MSMS spectra.</param>
        private static void ExtractPerCeMsMsSpectrum(
            int z,
            double mz,
            IMsMsScanInfo[] scanInfoArray,
            IDataAccess dataAccess,
            DesiredMSStorageType storageType,
            IAlgorithmInfo partialAlgoInfo,
            ref HashSet<string> extractedScans,
            ref List<IMassSpectrum> msMsSpectrumList)
        {
            if (scanInfoArray == null || scanInfoArray.Length == 0)
            {
                return;
            }

            // Find per-ce lists
            var ceList = scanInfoArray.Select(item => item.CollisionEnergy).Distinct();
            foreach (var ce in ceList)
            {
                // Scan ids are sorted before the key is built, so the same scans always give the
                // same key whatever order the records came in. For example, ids 12 and 7 at one
                // energy both give "7_12_".
                IEnumerable<int> scanIds = scanInfoArray.Where(item => item.CollisionEnergy == ce).OrderBy(item => item.ScanId).Select(item => (int)item.ScanId);
                string key = GenerateKey(scanIds);
                // A null set turns off duplicate tracking, so every energy group is read.
                // Otherwise a group whose key was already added by an earlier precursor or energy
                // is skipped, so overlapping tolerance windows never yield the same spectrum
                // twice.
                if (extractedScans == null || extractedScans.Add(key))
                {
                    IPSetExtractSpectrum pset = new PSetExtractSpectrum();
                    pset.DesiredMSStorage = storageType;
                    pset.ScanIds.AddRange(scanIds);
                    // A zero-width energy range limits the read to scans at exactly this collision
                    // energy.
                    pset.CollisionEnergy = new MinMaxRange(ce, ce);
                    var spectrum = dataAccess.ReadSpectrum(pset).FirstOrDefault() as IMassSpectrum;
                    if (spectrum != null && (spectrum.XYStore as IFXArrayStore).GetXArray().Any())
                    {
                        var msDetails = spectrum.Description.MSDetails;
                        if (z >= 0)
                        {
                            msDetails.ChargeState = z;
                        }
                        if (!double.IsNaN(mz))
                        {
                            SetPrecursorMz(msDetails.MZOfInterest, mz);
                        }

                        var description = spectrum.Description as IMassSpecDescription;
                        description.CpdMiningAlgorithm = CpdMiningAlgorithm.MsMsExtraction;
                        // This marks the spectrum as restricted to one collision energy, in
                        // contrast to the averaged variant. This variant does not update
                        // processing history.
                        description.MSDetails.FilteredOnCollisionEnergy = true;

                        msMsSpectrumList.Add(spectrum);
                    }
                }
            }
        }
    }
    #endregion
}
