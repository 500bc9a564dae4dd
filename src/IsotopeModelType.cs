/*
 * Isotope model kinds used to assign charge states, each a fixed number.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The isotope model used to assign charge states.
    /// </summary>
    public enum IsotopeModelType
    {
        None = 0,
        Carbon = 1,
        Complete = 2,
        /// <summary>
        /// Same value as Complete, 2; PeptideUnlabeled likewise equals Peptide, 6, and neither pair
        /// can be told apart once stored.
        /// </summary>
        LowColumbicChargeState = Complete,
        XFR_BasedOnCarbon = 3,
        Metabolim = 4,
        Normal = 5,
        Peptide = 6,
        PeptideUnlabeled = Peptide,
        PeptideEnriched = 7,
        Moat = 8,
        SolidSlope = 9,
        StepFunction = 10,
        SimpleEstimate = 11,
        ModifiedSimpleEstimate = 12,
        IsotopeSpacing = 13
    }
}
