// Stands in for the lightweight chromatogram of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A chromatogram as arrays, with the device and scan type it was read from.
    /// </summary>
    public interface IBDAChromData : ILwXyData
    {
        /// <summary>Retention times in minutes.</summary>
        double[] XArray { get; }

        /// <summary>Abundances, one for each retention time.</summary>
        float[] YArray { get; }

        /// <summary>Kind of chromatogram.</summary>
        ChromType ChromatogramType { get; }

        /// <summary>Device that recorded the data.</summary>
        DeviceType DeviceType { get; }

        /// <summary>Scan types the chromatogram was extracted from.</summary>
        MSScanType MSScanType { get; }

        /// <summary>True when the points are sums over scan cycles.</summary>
        bool IsCycleSummed { get; }

        /// <summary>m/z ranges the chromatogram was extracted from.</summary>
        IRange[] MzOfInterest { get; }

        /// <summary>Ion polarity the chromatogram was extracted from.</summary>
        IonPolarity IonPolarity { get; }

        /// <summary>Ionization mode the chromatogram was extracted from.</summary>
        IonizationMode IonizationMode { get; }

        /// <summary>Fragmentor voltage; zero or less when not filtered on.</summary>
        double FragmentorVoltage { get; }

        /// <summary>Collision energy; below zero when not filtered on.</summary>
        double CollisionEnergy { get; }
    }
}
