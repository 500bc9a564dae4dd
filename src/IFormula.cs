/*
 * Describes a candidate formula for an ion as a list of per-ion MS details, together with its
 * masses, its differences from them, match scores and MS/MS details. Through its base interfaces
 * it also carries result attributes, unit conversion, plot annotation and cloning. Clone and
 * UnitsAndPrecision are redeclared with new so that they return formula-specific types.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A candidate formula of an ion.
    /// </summary>
    public interface IFormula : ICoreList<IFormulaMsDetail>, IResultAttributes, IResultAttributeDefinitions, IConvertibleValueContainer, IPlotItemAnnotation, ICloneable
    {
        double AbsoluteRelativeDifference { get; }
        bool Best { get; set; }
        double CalculatedMass { get; set; }
        double CalculatedMz { get; set; }
        new IFormula Clone();
        double DoubleBondEquivalent { get; set; }
        string IonFormula { get; set; }
        string MolecularFormula { get; set; }
        string MolecularFormulaOfSpecies(ISpeciesDefinition species);
        double Coverage { get; set; }
        double FragmentMatchScore { get; set; }
        double CrossSpeciesScore { get; set; }
        /// <summary>
        /// GetById looks up one MS detail of this list by its id.
        /// </summary>
        IFormulaMsDetail GetById(int id);
        bool Highlighted { get; set; }
        long ID { get; set; }
        IResultAttributeDefinitions ItemAttributeDefinitions { get; }
        IResultAttributeDefinitions ListAttributeDefinitions { get; }
        double Difference { get; }
        double RelativeDifference { get; }
        double IsotopeAbundanceMatch { get; set; }
        double IsotopeSpacingMatch { get; set; }
        double MassMatch { get; set; }
        List<IFormulaMsMsDetail> MsMsDetails { get; set; }
        /// <summary>
        /// MsMsDataSet is a get-only System.Data DataSet, next to the settable MsMsDetails list.
        /// </summary>
        DataSet MsMsDataSet { get; }
        double Mass { get; set; }
        double Mz { get; set; }
        double OverallMatchScore { get; set; }
        double MatchScore { get; set; }
        new IUnitsAndPrecision UnitsAndPrecision(DataValueType dvType);
    }
}
