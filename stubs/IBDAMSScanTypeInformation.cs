// Stands in for the scan type information of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What the scans of one scan type hold.
    /// </summary>
    public interface IBDAMSScanTypeInformation
    {
        /// <summary>The precursor m/z values, in increasing order.</summary>
        double[] MzOfInterest { get; }

        /// <summary>The polarity of the scans, Mixed when both are present.</summary>
        IonPolarity IonPolarities { get; }
    }
}
