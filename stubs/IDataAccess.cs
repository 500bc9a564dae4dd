// Stands in for the data file access of the outside raw-data access library.
using System.Collections.Generic;
using System.Data;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Reads chromatograms, spectra, scan records and sample information from a data file.
    /// </summary>
    public interface IDataAccess
    {
        /// <summary>Path of the data file.</summary>
        string DataFileName { get; }

        /// <summary>What the file holds.</summary>
        IBDAFileInformation FileInformation { get; }

        /// <summary>Profile or peak data to read when a request leaves the choice open.</summary>
        DesiredMSStorageType DesiredMSStorageTypeToUse { get; }

        /// <summary>Retention times of the scans, to convert between time and scan units.</summary>
        IAcqMetaData AcquisitionMetaData { get; }

        /// <summary>Units the file's data is in.</summary>
        IPSetUnits DataUnit { get; }

        /// <summary>Reads the chromatograms a request asks for.</summary>
        IChromatogram[] ReadChromatogram(IPSetExtractChrom request);

        /// <summary>Reads the spectrum a request asks for.</summary>
        ISpectrum[] ReadSpectrum(IPSetExtractSpectrum request);

        /// <summary>Reads the spectrum of the given scans.</summary>
        ISpectrum[] ReadSpectrum(SpecType specType, int[] scanIds, DesiredMSStorageType storageType);

        /// <summary>Reads the spectrum under a peak of a chromatogram.</summary>
        ISpectrum[] ReadSpectrum(IPSetPeakSpectrumExtraction peakExtraction, IPSetExtractSpectrum request,
            IChromatogram chromatogram, ISpectrum[] backgroundSpectra, long peakIndex);

        /// <summary>True when MS/MS scans record the MS scan their precursor was chosen from.</summary>
        bool IsDataDependentScanInfoPresent();

        /// <summary>Records of all scans, with the data-dependent parent of each MS/MS scan.</summary>
        MSScanRecordCollection GetDataDependentScanInfo();

        /// <summary>Records of the scans of the given types.</summary>
        MSScanRecordCollection GetScanRecordsInfo(MSScanType scanType);

        /// <summary>The delay of the MS device in minutes; false when none is recorded.</summary>
        bool GetMsDeviceDelayTime(out double delayTime);

        /// <summary>Retention time ranges of the time segments.</summary>
        List<ISerializedTimeSegmentRange> GetTimeSegmentRanges();

        /// <summary>Sample information of a category, or null when the file has none.</summary>
        DataSet GetSampleData(string category);
    }
}
