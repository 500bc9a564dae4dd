// Stands in for the scan type information of the outside raw-data access library.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// What the scans of one scan type of an in-memory data file hold.
    /// </summary>
    public class InMemoryMSScanTypeInformation : IBDAMSScanTypeInformation
    {
        /// <summary>
        /// Holds the precursor m/z values and polarity of the scan type.
        /// </summary>
        public InMemoryMSScanTypeInformation(double[] mzOfInterest, IonPolarity polarities)
        {
            MzOfInterest = mzOfInterest;
            IonPolarities = polarities;
        }

        /// <inheritdoc/>
        public double[] MzOfInterest { get; private set; }

        /// <inheritdoc/>
        public IonPolarity IonPolarities { get; private set; }
    }
}
