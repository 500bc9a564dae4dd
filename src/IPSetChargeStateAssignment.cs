/*
 * Declares typed access to charge state assignment settings: absolute and relative tolerances, an
 * isotope model, deisotoping options, and minimum and maximum charge states with a flag to limit
 * the maximum.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the charge state assignment parameters.
    /// </summary>
    public interface IPSetChargeStateAssignment : IParameterSet
    {
        new IPSetChargeStateAssignment Clone();
        double AbsoluteTolerance { get; set; }
        bool Deisotope { get; set; }
        IsotopeModelType IsotopeModel { get; set; }
        bool LimitMaxChargeState { get; set; }
        long MaximumChargeState { get; set; }
        long MinimumChargeState { get; set; }
        double RelativeTolerance { get; set; }
        bool SumDeisotopedAbundances { get; set; }
        bool TreatUnknownAsSinglyCharged { get; set; }
        /// <summary>
        /// This typed Equals overload sits beside object.Equals and takes this interface, so two
        /// sets compare without a cast.
        /// </summary>
        bool Equals(IPSetChargeStateAssignment other);
    }
}
