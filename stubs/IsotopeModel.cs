// Stands in for the isotope models of the outside charge-state assignment.

namespace Agilent.MassSpectrometry
{
    /// <summary>
    /// The isotope model of the charge-state assignment.
    /// </summary>
    public enum IsotopeModel
    {
        Unknown = 0,
        None = Unknown,
        Normal = 1,
        Peptide = 2,
        PeptideUnlabeled = Peptide,
        PeptideEnriched = 3,
        Moat = 4,
        SolidSlope = 5,
        StepFunction = 6,
        kTofTmls = 7
    }
}
