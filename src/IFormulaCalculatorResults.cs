/*
 * Declares formula calculator results as a cloneable list of formula lists, with lookup by id and
 * marking by formula string.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The results of a formula calculation.
    /// </summary>
    public interface IFormulaCalculatorResults : ICoreList<IFormulaList>, ICalculatorResults, ICloneable
    {
        /// <summary>
        /// This typed Clone hides ICloneable's object-returning Clone, so callers need no cast.
        /// </summary>
        new IFormulaCalculatorResults Clone();
        IFormulaList FirstListWithBest { get; }
        IFormulaList MostAbundantWithBest { get; }
        IFormulaList GetById(int id);
        bool SetAsHighlighted(string formula);
        bool SetAsSelected(string formula);
        void ClearHighlights();
    }
}
