using System;
using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.DataAnalysis;

namespace Agilent.MassSpectrometry.DataAnalysis

{
    /// <summary>
    /// MassCalculator is our first and fastest version of the calculator.
    /// 
    /// This object is a device that processes all of the data and returns the results in an allocated MassCalculatorResults class. It does not
    /// contain any internal values that persist outside of the function that performs the calculation.
    /// </summary>
    public class MassCalculator
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        public MassCalculator()
        {
        }

        /// <summary>
        /// Calculate() is the main function that takes in data from the primitive settings class and allocates and
        /// fills in the full result set. This routine basically uses primitive settings class MassCalculatorPset to iterate
        /// through all of the possible options and forms a result set by calling the supporting FormulaMSCalculator functions.
        /// 
        /// </summary>
        /// <param name="pset">The primitive settings class that contains the parameters for the mass calculation.</param>
        /// <returns>A calculated results class that contains a list of results for each charge state and ion species.</returns>
        public ICalculatorResults Calculate(PSetMassCalculator pset)
        {
            // Results are filled in order: first every active Formula species at charge zero, then
            // every other active species once per charge from low to high.
            IMassCalculatorResults calcResults = new MassCalculatorResults();

            // comparison mass is to be included in every mass result
            bool compareMass = (bool)pset.CompareMasses;
            double comparisonMass = (double)pset.ComparisonMz;

            string baseFormula = (string)pset.BaseFormula;
            if (!MSCalculator.FormulaIsValid(baseFormula))
            {
                throw new ArgumentException("The specified formula is not valid.");
            }

            // get charge range
            IRange chargeRange = (IRange)pset.ChargeRange;
            // The range ends are doubles and get rounded to the nearest whole charge by adding 0.5
            // and truncating. For example, 0.6 to 3.4 gives charges 1 to 3. Truncation goes toward
            // zero, so a start of -0.7 gives 0 and not -1.
            int chargeCheckLow = (int)(chargeRange.Start + 0.5);
            int chargeCheckHigh = (int)(chargeRange.End + 0.5);

            // get ion polarity
            IonPolarity polarity = (IonPolarity)pset.ActivePolarity;

            // select the active polarity
            ICoreList<ISpeciesDefinition> speciesDefinitions = null;
            // Only one polarity's species list is used per call. Any value other than Negative
            // takes the positive list.
            if (polarity == IonPolarity.Negative)
            {
                speciesDefinitions = pset.NegativeSpeciesDefinitions;
            }
            else
            {
                speciesDefinitions = pset.PositiveSpeciesDefinitions;
            }

            // first do the parent peak, which has charge of zero
            for (int index = 0; index < speciesDefinitions.Count; index++)
            {
                ISpeciesDefinition speciesDef = speciesDefinitions[index];

                // only produce results for active settings
                if (speciesDef.Active && speciesDef.SpeciesType == SpeciesType.Formula)
                {
                    ICalculatedMass result = new CalculatedMass();

                    // Formula species are calculated with their definition as given, with no
                    // electron count applied. Their mass defect is taken against the nominal mass
                    // of the bare base formula.
                    result.CalculatedMz = MSCalculator.CalculateLowestIsotopeMZ(baseFormula, speciesDef);
                    result.MonoisotopicMz = MSCalculator.CalculateMonoisotopicMZ(baseFormula, speciesDef);
                    result.IonSpecies = speciesDef.ShorthandSpeciesFormula;

                    if (compareMass)
                    {
                        result.ReferenceMz = comparisonMass;
                    }

                    // calculate m/z difference from the nominal mass as the mass defect
                    double nominalMass = MSCalculator.CalculateLowestIsotopeNominalMass(baseFormula);
                    // Mass defect is the calculated m/z minus the nominal mass. For example,
                    // 180.063 - 180 = 0.063.
                    result.MassDefect = result.CalculatedMz - nominalMass;

                    calcResults.Add(result);
                }
            }

            // next do the fragment results
            for (int chargeNumber = chargeCheckLow; chargeNumber <= chargeCheckHigh; chargeNumber++)
            {
                // The charge loop always counts up from low to high. For negative polarity each
                // charge is mirrored here, so charge 2 becomes -2.
                int adjustedChargeNumber = chargeNumber;
                if (polarity == IonPolarity.Negative)
                {
                    adjustedChargeNumber = -adjustedChargeNumber;
                }

                for (int index = 0; index < speciesDefinitions.Count; index++)
                {
                    ISpeciesDefinition speciesDef = speciesDefinitions[index];

                    // ignore any results that are not active
                    if (speciesDef.Active && speciesDef.SpeciesType != SpeciesType.Formula)
                    {
                        // only create results for species that are adding, subtracting, or no modification gains (not modifier compounds)
                        if (speciesDef.SpeciesType == SpeciesType.Ion || 
                            speciesDef.SpeciesType == SpeciesType.LossFormula || 
                            speciesDef.SpeciesType == SpeciesType.Modifier)
                        {
                            // do the species multiple times based on the number of species defined for this factor
                            ISpeciesDefinition clonedSpeciesDef = speciesDef.Clone();
                            // The electron count is the opposite of the signed charge. Charge +2
                            // removes two electrons, giving -2, and charge -2 gives +2.
                            clonedSpeciesDef.ElectronCount = -adjustedChargeNumber;
                            if (speciesDef.SpeciesType == SpeciesType.Modifier)
                            {
                                // A modifier is repeated once per unit of charge, and a loss
                                // formula is removed once per unit. The unsigned charge is used,
                                // so the count is the same for both polarities.
                                clonedSpeciesDef.ModifierCount = chargeNumber;
                            }

                            if (speciesDef.SpeciesType == SpeciesType.LossFormula)
                            {
                                clonedSpeciesDef.ModifierCount = -chargeNumber;
                            }

                            // A species that cannot combine with the base formula aborts the whole
                            // calculation. No partial result set is returned.
                            ICalculatedMass result = new CalculatedMass();

                            // check to see if the species is compatible before attempting to calculate mass
                            if (!MSCalculator.IonSpeciesIsCompatible(baseFormula, clonedSpeciesDef))
                            {
                                UserMessage msg = new UserMessage(
                                    0,
                                    string.Empty,
                                    ProgramModule.CoreTypes,
                                    CoreTypesMessages.Msg_MassCalcBadCombinations,
                                    new object[] { clonedSpeciesDef.ShorthandSpeciesFormula, baseFormula });
                                throw new MSDAApplicationException(msg);
                            }

                            // The clone is used so the stored species definition keeps its own
                            // electron and modifier counts.
                            result.CalculatedMz = MSCalculator.CalculateLowestIsotopeMZ(baseFormula, clonedSpeciesDef);
                            result.MonoisotopicMz = MSCalculator.CalculateMonoisotopicMZ(baseFormula, clonedSpeciesDef);
                            result.IonSpecies = clonedSpeciesDef.ShorthandSpeciesFormula;

                            if (compareMass)
                            {
                                result.ReferenceMz = comparisonMass;
                            }

                            // calculate m/z difference from the substituted nominal mass as the mass defect
                            if (clonedSpeciesDef.ElectronCount != 0)
                            {
                                Molecule moleculeIon = MSCalculator.GetIonMolecule(baseFormula, clonedSpeciesDef);
                                string fragment = moleculeIon.Formula;
                                // The ion's nominal mass is divided by the absolute charge to put
                                // it on an m/z scale. For example, 360 at charge 2 gives 180.
                                double nominalMass =
                                    MSCalculator.CalculateLowestIsotopeNominalMass(fragment) / Math.Abs(clonedSpeciesDef.ElectronCount);
                                result.MassDefect = result.CalculatedMz - nominalMass;
                            }

                            calcResults.Add(result);
                        }
                    }
                }
            }

            return calcResults;
        }
    }

}
