/*
 * Declares the formula calculator settings: observed m/z and charge state, element limits and
 * generation rules, and DBE, mass error and score filters with their limits. It also holds a cap
 * on hits and assumed charge carriers for each polarity.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the formula calculator parameters.
    /// </summary>
    public interface IPSetFormulaCalculator : IParameterSet
    {
        /// <summary>
        /// Hides the base Clone with a copy typed to this interface.
        /// </summary>
        new IPSetFormulaCalculator Clone();
        long ChargeState { get; set; }
        ICoreList<IElementLimit> ElementLimits { get; set; }
        bool FilterOnDBE { get; set; }
        bool FilterOnMassError { get; set; }
        bool FilterOnScore { get; set; }
        FormulaGenerationRules FormulaGenerationRules { get; set; }
        bool LimitNumberOfHits { get; set; }
        long MaxHits { get; set; }
        double MaximumDBE { get; set; }
        double MaximumMass { get; set; }
        double MaximumMzError { get; set; }
        double MinimumDBE { get; set; }
        double MinimumScore { get; set; }
        DataUnit MzErrorUnits { get; set; }
        string NegativeAssumedChargeCarrier { get; set; }
        /// <summary>
        /// Has only a getter: the list of carrier choices is read here, while the chosen carrier is
        /// the settable string above.
        /// </summary>
        ICoreList<string> NegativeAssumedChargeCarrierCollection { get; }
        NitrogenRule NitrogenRule { get; set; }
        double ObservedMz { get; set; }
        string PositiveAssumedChargeCarrier { get; set; }
        ICoreList<string> PositiveAssumedChargeCarrierCollection { get; }
    }
}
