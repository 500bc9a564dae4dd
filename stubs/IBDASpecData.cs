// Stands in for the lightweight spectrum of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A spectrum as arrays, with how and by which device it was recorded.
    /// </summary>
    public interface IBDASpecData : ILwXyData
    {
        /// <summary>X values (m/z or flight time).</summary>
        double[] XArray { get; }

        /// <summary>Abundances, one for each X value.</summary>
        float[] YArray { get; }

        /// <summary>Kind of spectrum.</summary>
        SpecType SpectrumType { get; }

        /// <summary>Profile or peak data.</summary>
        MSStorageMode MSStorageMode { get; }

        /// <summary>Device that recorded the data.</summary>
        DeviceType DeviceType { get; }

        /// <summary>MS level of the scans.</summary>
        MSLevel MSLevelInfo { get; }

        /// <summary>Highest abundance the detector can record.</summary>
        double AbundanceLimit { get; }

        /// <summary>True when X is in m/z.</summary>
        bool IsDataInMassUnit { get; }

        /// <summary>TOF calibration of the spectrum, or null.</summary>
        ITofCal TofCalibration { get; }
    }
}
