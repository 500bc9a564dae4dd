/*
 * Declares the candidate formulas of one ion as a cloneable list of IFormula. The list also
 * carries result attributes, separate attribute definitions for items and for the list, and unit
 * conversion.
 */
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The candidate formulas of one ion.
    /// </summary>
    public interface IFormulaList : ICoreList<IFormula>, IResultAttributes, IResultAttributeDefinitions, IConvertibleValueContainer, ICloneable
    {
        string MolecularFormula { get; }
        string FormulaOfM { get; }
        double Abundance { get; }
        IFormula BestFormula { get; }
        /// <summary>
        /// This method and RemoveFormula take the formula as a string rather than an IFormula, so
        /// callers pick or drop candidates by their text.
        /// </summary>
        void SetAsBest(string formula);
        void RemoveFormula(string formula);
        new IFormulaList Clone();
        IFormula GetById(int id);
        long ID { get; set; }
        IResultAttributeDefinitions ItemAttributeDefinitions { get; }
        IResultAttributeDefinitions ListAttributeDefinitions { get; }
        double Mz { get; set; }
        string IonSpecies { get; }
        /// <summary>
        /// Declared with new, so it hides a member with the same signature from a base interface.
        /// </summary>
        new IUnitsAndPrecision UnitsAndPrecision(DataValueType dvType);
    }
}
