using System;
using System.Data;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class FormulaTests
    {
        [Fact]
        public void SpeciesParseGivesChargeMultimerIonFormulaAndNeutralMass()
        {
            ISpeciesDefinition mh = SpeciesDefinition.Parse("M+H+");
            Assert.Equal(-1, mh.ElectronCount);
            Assert.Equal(SpeciesType.Cation, mh.SpeciesType);
            Assert.Equal("C6H13O6", mh.MolecularFormula("C6H12O6"));
            Assert.Equal(180.06339, mh.NeutralMassOfM(181.070665), 5);
            Assert.True(mh.Equals(SpeciesDefinition.Parse(mh.ShorthandSpeciesFormula)));

            ISpeciesDefinition dimer = SpeciesDefinition.Parse("2M+Na+");
            Assert.Equal(2, dimer.BaseCount);
            Assert.Equal("C12H24NaO12", dimer.MolecularFormula("C6H12O6"));
            Assert.Equal(180.06339, dimer.NeutralMassOfM(383.115997), 5);

            ISpeciesDefinition loss = SpeciesDefinition.Parse("M-H-[-H2O]");
            Assert.Equal(1, loss.ElectronCount);
            Assert.Equal("H2O", loss.NeutralLoss);
            Assert.Equal("C6H9O5", loss.MolecularFormula("C6H12O6"));
            Assert.Equal(180.06339, loss.NeutralMassOfM(161.045547), 5);

            Assert.Throws<ArgumentException>(() => SpeciesDefinition.Parse("H+"));
            Assert.False(((IElementLimit)new ElementLimit("Xx", 0, 3)).IsValid());
            Assert.False(((IElementLimit)new ElementLimit("C", 5, 2)).IsValid());
        }

        [Fact]
        public void MassCalculatorGivesMzPerSpeciesWithErrorsInMDaAndPpm()
        {
            PSetMassCalculator pset = new PSetMassCalculator();
            pset.BaseFormula = "C6H12O6";
            ICoreList<ISpeciesDefinition> species = pset.PositiveSpeciesDefinitions;
            foreach (ISpeciesDefinition sd in species)
            {
                sd.Active = sd.ModifierFormula == "H" || sd.ModifierFormula == "Na";
            }
            pset.PositiveSpeciesDefinitions = species;
            pset.CompareMasses = true;
            pset.ComparisonMz = 181.0712;

            IMassCalculatorResults results = (IMassCalculatorResults)new MassCalculator().Calculate(pset);
            Assert.Equal(2, results.Count);
            Assert.Equal("(M+H)+", results[0].IonSpecies);
            Assert.Equal(181.0707, results[0].CalculatedMz, 0.0005);
            Assert.Equal(203.0526, results[1].CalculatedMz, 0.0005);
            Assert.Equal(0.0707, results[0].MassDefect, 0.0005);

            Assert.Equal(0.535, results[0].Difference, 0.01);
            Assert.Equal(results[0].Difference / 181.0707 * 1000, results[0].RelativeDifference, 0.001);

            DataTable table = results.DataSet.Tables[0];
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(3.0, (double)table.Rows[0][ResultAttribute.RelativeDifference.ToString()], 0.5);
            Assert.Throws<SystemException>(() => pset.BaseFormula = "C6Xx");
        }

        [Fact]
        public void FormulaCalculatorRanksGlucoseFirstForTypedMz()
        {
            PSetFormulaCalculator pset = new PSetFormulaCalculator();
            pset.ObservedMz = 181.0707;
            pset.ChargeState = 1;
            pset.FilterOnMassError = true;
            ICoreList<IElementLimit> limits = new CoreList<IElementLimit>();
            foreach (string element in new[] { "C", "H", "O", "N" })
            {
                limits.Add(new ElementLimit(element, 0, 30));
            }
            pset.ElementLimits = limits;

            IFormulaCalculatorResults results = (IFormulaCalculatorResults)new FormulaCalculator().Calculate(pset, new PSetIdentityScoring());
            IFormulaList list = results[0];
            Assert.Equal("(M+H)+", list.IonSpecies);
            Assert.True(list.Count > 1);
            IFormula best = list.BestFormula;
            Assert.Equal("C6 H12 O6", best.MolecularFormula);
            Assert.Equal("C6 H13 O6", best.IonFormula);
            Assert.All(list, f => Assert.True(f.OverallMatchScore <= best.OverallMatchScore));
            Assert.All(list, f => Assert.True(Math.Abs(f.RelativeDifference) <= pset.MaximumMzError));
            Assert.Equal(best.Difference / best.Mass * 1000, best.RelativeDifference, 0.001);
            Assert.Equal(list.Count, results.DataSet.Tables["FormulaTable"].Rows.Count);

            limits.RemoveAt(3);
            limits.RemoveAt(2);
            limits.RemoveAt(1);
            pset.ElementLimits = limits;
            Assert.Throws<MSDAApplicationException>(() => new FormulaCalculator().Calculate(pset, null));
        }
    }
}
