/*
 * Tests formula work of the library. It covers parsing of species notation, the mass calculator
 * with its errors in mDa and ppm, formula generation for a typed m/z under element limits, formula
 * finding from a simulated TOF isotope profile and MS/MS fragments, and reading of version 0
 * serialized result details. The Spectrum helper builds a spectrum through the factory and
 * attaches the peaks found by FindPeaksMS. Deserialize calls a type's non-public
 * (SerializationInfo, StreamingContext) constructor directly, as a formatter would, so the tests
 * can hand it field sets written by hand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class FormulaTests
    {
        [Fact]
        public void SpeciesParseGivesChargeMultimerIonFormulaAndNeutralMass()
        {
            // One added proton leaves the ion one electron short, so ElectronCount is -1 and the
            // species is a cation.
            ISpeciesDefinition mh = SpeciesDefinition.Parse("M+H+");
            Assert.Equal(-1, mh.ElectronCount);
            Assert.Equal(SpeciesType.Cation, mh.SpeciesType);
            Assert.Equal("C6H13O6", mh.MolecularFormula("C6H12O6"));
            // The neutral mass is the ion m/z minus a proton: 181.070665 − 1.007276 = 180.063389.
            Assert.Equal(180.06339, mh.NeutralMassOfM(181.070665), 5);
            // Parsing the shorthand form again gives an equal definition.
            Assert.True(mh.Equals(SpeciesDefinition.Parse(mh.ShorthandSpeciesFormula)));

            ISpeciesDefinition dimer = SpeciesDefinition.Parse("2M+Na+");
            Assert.Equal(2, dimer.BaseCount);
            Assert.Equal("C12H24NaO12", dimer.MolecularFormula("C6H12O6"));
            // For the dimer, the Na+ mass is subtracted and the rest halved: (383.115997 −
            // 22.989221) / 2 = 180.063388.
            Assert.Equal(180.06339, dimer.NeutralMassOfM(383.115997), 5);

            // A deprotonated ion with a water loss. The ion formula is C6H12O6 − H − H2O = C6H9O5.
            ISpeciesDefinition loss = SpeciesDefinition.Parse("M-H-[-H2O]");
            Assert.Equal(1, loss.ElectronCount);
            Assert.Equal("H2O", loss.NeutralLoss);
            Assert.Equal("C6H9O5", loss.MolecularFormula("C6H12O6"));
            // The loss is added back: 161.045547 + 1.007276 + 18.010565 = 180.063388.
            Assert.Equal(180.06339, loss.NeutralMassOfM(161.045547), 5);

            // The shorthand puts the species in parentheses with the charge sign after them.
            Assert.Equal("(M+NH4)+", ((ISpeciesDefinition)SpeciesDefinition.Parse("M+NH4+")).ShorthandSpeciesFormula);
            ISpeciesDefinition radical = SpeciesDefinition.Parse("M*");
            Assert.Equal(SpeciesType.Radical, radical.SpeciesType);
            Assert.Equal(-1, radical.ElectronCount);
            Assert.Equal("H", ((ISpeciesDefinition)SpeciesDefinition.Parse("M+H*")).ModifierFormula);
            // Notation without an M base is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => SpeciesDefinition.Parse("H+"));
            // "Xx" is an unknown element symbol, and the next limit has a minimum of 5 above its
            // maximum of 2; both are invalid.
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
                // Only the proton and sodium carriers stay active, which gives the two results
                // asserted below.
                sd.Active = sd.ModifierFormula == "H" || sd.ModifierFormula == "Na";
            }
            pset.PositiveSpeciesDefinitions = species;
            pset.CompareMasses = true;
            pset.ComparisonMz = 181.0712;

            IMassCalculatorResults results = (IMassCalculatorResults)new MassCalculator().Calculate(pset);
            Assert.Equal(2, results.Count);
            Assert.Equal("(M+H)+", results[0].IonSpecies);
            // M+H is 180.0634 + 1.0073 = 181.0707; M+Na is 180.0634 + 22.9892 = 203.0526.
            Assert.Equal(181.0707, results[0].CalculatedMz, 0.0005);
            Assert.Equal(203.0526, results[1].CalculatedMz, 0.0005);
            // The mass defect is the part after the decimal point of 181.0707.
            Assert.Equal(0.0707, results[0].MassDefect, 0.0005);

            // Difference is in mDa: (181.0712 − 181.070665) × 1000 = 0.535.
            Assert.Equal(0.535, results[0].Difference, 0.01);
            // The relative difference is in ppm: 0.535 / 181.0707 × 1000 ≈ 2.95. The table row
            // below shows it as about 3.
            Assert.Equal(results[0].Difference / 181.0707 * 1000, results[0].RelativeDifference, 0.001);

            DataTable table = results.DataSet.Tables[0];
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(3.0, (double)table.Rows[0][ResultAttribute.RelativeDifference.ToString()], 0.5);
            Assert.Equal(181.0707, (double)table.Rows[0][ResultAttribute.Mz.ToString()], 4);
            // A base formula with an unknown element makes the setter throw exactly
            // SystemException.
            Assert.Throws<SystemException>(() => pset.BaseFormula = "C6Xx");
        }

        [Fact]
        public void FormulaCalculatorRanksGlucoseFirstForTypedMz()
        {
            PSetFormulaCalculator pset = new PSetFormulaCalculator();
            pset.ObservedMz = 181.0707;
            pset.ChargeState = 1;
            pset.FilterOnMassError = true;
            // Carbon, hydrogen, oxygen and nitrogen are each allowed 0 to 30 atoms.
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
            // Formulas come back with spaces between the element counts.
            Assert.Equal("C6 H12 O6", best.MolecularFormula);
            Assert.Equal("C6 H13 O6", best.IonFormula);
            Assert.All(list, f => Assert.True(f.OverallMatchScore <= best.OverallMatchScore));
            // FilterOnMassError keeps every candidate within MaximumMzError ppm.
            Assert.All(list, f => Assert.True(Math.Abs(f.RelativeDifference) <= pset.MaximumMzError));
            Assert.Equal(best.Difference / best.Mass * 1000, best.RelativeDifference, 0.001);
            // The data set holds one FormulaTable row for each candidate.
            Assert.Equal(list.Count, results.DataSet.Tables["FormulaTable"].Rows.Count);

            // Removing in descending index order keeps the remaining indices valid, leaving carbon
            // as the only element.
            limits.RemoveAt(3);
            limits.RemoveAt(2);
            limits.RemoveAt(1);
            pset.ElementLimits = limits;
            // With carbon as the only element and null scoring, Calculate throws exactly
            // MSDAApplicationException.
            Assert.Throws<MSDAApplicationException>(() => new FormulaCalculator().Calculate(pset, null));
        }

        /// <summary>
        /// Builds a positive spectrum of the given kind and stage, then runs FindPeaksMS with null
        /// parameters. The peaks it finds become the spectrum's PeakList.
        /// </summary>
        private static IMassSpectrum Spectrum(SpecType type, MSStorageMode mode, XSamplingType sampling, int stage, double[] x, float[] y)
        {
            IMassSpectrumFactory factory = new MassSpectrumFactory();
            factory.SpecType = type;
            factory.MSStorageMode = mode;
            factory.XSamplingType = sampling;
            factory.IonPolarity = IonPolarity.Positive;
            factory.MSStage = stage;
            factory.XArray = x;
            factory.YArray = y;
            IMassSpectrum spectrum = factory.CreateMassSpectrum();
            IPeakList peaks;
            ((IFindPeaks)new FindPeaksMS()).FindPeaks(spectrum, null, out peaks);
            spectrum.PeakList = peaks;
            return spectrum;
        }

        [Fact]
        public void FindFormulasRanksIsotopePatternFormulaFirstAndExplainsFragments()
        {
            // TOF profile of the [M+H]+ isotope peaks of C6H12O6
            double[] centers = { 181.07066, 182.07411, 183.07529 };
            // Peak heights relative to the monoisotopic peak. The centres are the glucose [M+H]+
            // isotope positions.
            double[] heights = { 100000, 6868, 1434 };
            // 3000 points, 0.002 Da apart, covering m/z 179.5 to 185.498.
            double[] x = Enumerable.Range(0, 3000).Select(i => 179.5 + 0.002 * i).ToArray();
            // Each point is the sum of three Gaussians, each with a sigma of 0.004 Da.
            float[] y = x.Select(v => (float)Enumerable.Range(0, 3).Sum(k => heights[k] * Math.Exp(-0.5 * Math.Pow((v - centers[k]) / 0.004, 2)))).ToArray();
            IMassSpectrum ms = Spectrum(SpecType.TofSpectrum, MSStorageMode.ProfileSpectrum, XSamplingType.NonUniform, 1, x, y);
            FormulaCalculator calculator = new FormulaCalculator();

            IFormulaCalculatorResults results = calculator.FindFormulas(ms, new[] { 181.0707 }, FormulaCalculator.PeaksInterpretation.EachIsACompound,
                new PSetFormulaCalculator(), new PSetIdentityScoring(), new PSetTofPeakFinder(), new PSetChargeStateAssignment());
            IFormula best = results[0].BestFormula;
            Assert.Equal("C6 H12 O6", best.MolecularFormula);
            // The calculated isotope m/z values of the best formula, rounded to five places, equal
            // the simulated centres.
            Assert.Equal(centers, best.Select(d => Math.Round(d.CalculatedMz, 5)));
            Assert.True(best.IsotopeAbundanceMatch > 95);
            // Some candidates fall at or below 95 for isotope match, so the isotope score
            // separates the candidates.
            Assert.True(results[0].Count(f => f.IsotopeAbundanceMatch > 95) < results[0].Count);

            // Fragments at 163.0601, 145.0495 and 127.0390 are 181.0707 minus one, two and three
            // waters (18.0106 each).
            IMassSpectrum msms = Spectrum(SpecType.Spectrum, MSStorageMode.PeakDetectedSpectrum, XSamplingType.Discrete, 2,
                new[] { 127.03897, 145.04954, 163.06010 }, new[] { 3000f, 8000f, 5000f });
            results = calculator.FindFormulas(181.0707, 1, ms, msms, new PSetFormulaCalculator(), new PSetIdentityScoring(),
                new PSetTofPeakFinder(), new PSetChargeStateAssignment(), new PSetChargeStateAssignment());
            best = results[0].BestFormula;
            Assert.Equal("C6 H12 O6", best.MolecularFormula);
            // A Coverage of 100 means all three fragments are explained.
            Assert.Equal(100, best.Coverage, 1);
            Assert.Equal(new[] { "C6 H7 O3", "C6 H9 O4", "C6 H11 O5" }, best.MsMsDetails.Select(d => d.IonFormula));
            // Each formula difference is the precursor ion C6H13O6 minus the fragment ion; for
            // example, C6H13O6 − C6H7O3 = H6O3.
            Assert.Equal(new[] { "H6 O3", "H4 O2", "H2 O" }, best.MsMsDetails.Select(d => d.FormulaDifference));
            Assert.True(results[0].Where(f => f != best).All(f => f.FragmentMatchScore < best.FragmentMatchScore));

            IFragmentFormulaCalculatorResults fragments = calculator.FindFragmentFormulas(msms, new PSetFormulaCalculator(), "C6H12O6",
                new PSetIdentityScoring(), new PSetTofPeakFinder(), new PSetChargeStateAssignment(), new PSetMSPeakFilter(), false);
            // The results are sorted by Mz before comparing, because only this sort fixes their
            // order here.
            Assert.Equal(new[] { "C6 H7 O3", "C6 H9 O4", "C6 H11 O5" }, fragments.OrderBy(l => l.Mz).Select(l => l.BestFormula.MolecularFormula));

            // With one positive carrier active, a positive spectrum gets each fragment once.
            PSetFormulaCalculator onlyH = new PSetFormulaCalculator();
            ICoreList<ISpeciesDefinition> carriers = onlyH.PositiveSpeciesCollection;
            foreach (ISpeciesDefinition sd in carriers)
            {
                // Only the proton carrier stays active, so each fragment is matched under one
                // species.
                sd.Active = sd.ModifierFormula == "H";
            }
            onlyH.PositiveSpeciesCollection = carriers;
            calculator.FindAllFragIonsFromMassSpectrum(msms, onlyH, "C6H12O6", new PSetIdentityScoring(), new PSetTofPeakFinder(),
                new PSetChargeStateAssignment(), new PSetMSPeakFilter());
            // FindAllFragIonsFromMassSpectrum adds its results to the spectrum's ResultList;
            // Single requires exactly one such entry.
            Assert.Equal(new[] { "C6 H7 O3", "C6 H9 O4", "C6 H11 O5" }, msms.ResultList.OfType<IFragmentFormulaCalculatorResults>().Single()
                .OrderBy(l => l.Mz).Select(l => l.BestFormula.MolecularFormula));

            // A detail read from the version 0 format and written again keeps its flags, values and units.
            SerializationInfo v0 = new SerializationInfo(typeof(FormulaMsDetail), new FormatterConverter());
            // Field names and values of the version 0 layout.
            v0.AddValue("m_version", 0);
            v0.AddValue("m_hasValues", new Dictionary<ResultAttribute, bool> { { ResultAttribute.Mz, true } });
            v0.AddValue("m_upList", new Dictionary<DataValueType, IUnitsAndPrecision> { { DataValueType.AccurateMass, new UnitsAndPrecision(DataValueType.AccurateMass, DataUnit.Daltons) } });
            v0.AddValue("m_lastID", 0);
            // A null parent still needs a declared type for the entry.
            v0.AddValue("m_parentList", null, typeof(IFormula));
            v0.AddValue("m_calculatedMz", 0.0);
            v0.AddValue("m_calculatedHeight", 0.0);
            v0.AddValue("m_Height", 0.0);
            v0.AddValue("m_id", 0);
            v0.AddValue("m_mz", 181.0707);
            // Receives the current layout, written by GetObjectData from the object read out of
            // version 0.
            SerializationInfo v2 = new SerializationInfo(typeof(FormulaMsDetail), new FormatterConverter());
            ((ISerializable)Deserialize<FormulaMsDetail>(v0)).GetObjectData(v2, new StreamingContext());
            // As on first use in a process, the shared attribute table is not built yet.
            typeof(FormulaMsDetail).GetField("m_s_attrDefs", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            IResultAttributes reread = Deserialize<FormulaMsDetail>(v2);
            // ValuedAttributes is built from m_hasValues, so only Mz is listed.
            Assert.Equal(new[] { ResultAttribute.Mz }, reread.ValuedAttributes);
            Assert.Equal(181.0707, (double)reread.Value(ResultAttribute.Mz));
            Assert.Equal(DataUnit.Daltons, reread.UnitsAndPrecision(DataValueType.AccurateMass).DataUnit);

            SerializationInfo msmsV0 = new SerializationInfo(typeof(FormulaMsMsDetail), new FormatterConverter());
            msmsV0.AddValue("m_version", 0);
            msmsV0.AddValue("m_hasValues", new Dictionary<ResultAttribute, bool>());
            // In this version 0 layout the unit dictionary is stored under m_unitDict, not under
            // m_upList as in the detail above.
            msmsV0.AddValue("m_unitDict", new Dictionary<DataValueType, IUnitsAndPrecision> { { DataValueType.MassDifference, new UnitsAndPrecision(DataValueType.MassDifference, DataUnit.Daltons) } });
            msmsV0.AddValue("m_chargeState", (short)1);
            msmsV0.AddValue("m_groupID", (short)0);
            msmsV0.AddValue("m_formulaDifference", "");
            msmsV0.AddValue("m_empiricalFormula", "");
            // The six numeric fields of the layout, all zero.
            foreach (string key in new[] { "m_height", "m_heightPercent", "m_neutralLossMass", "m_mass", "m_mz", "m_calculatedMass" })
            {
                msmsV0.AddValue(key, 0.0);
            }
            SerializationInfo msmsV2 = new SerializationInfo(typeof(FormulaMsMsDetail), new FormatterConverter());
            ((ISerializable)Deserialize<FormulaMsMsDetail>(msmsV0)).GetObjectData(msmsV2, new StreamingContext());
            Assert.Equal(DataUnit.Daltons, ((IResultAttributes)Deserialize<FormulaMsMsDetail>(msmsV2)).UnitsAndPrecision(DataValueType.MassDifference).DataUnit);

            // A version 0 formula confirmation already held the target mass.
            SerializationInfo confirmV0 = new SerializationInfo(typeof(FormulaConfirmResults), new FormatterConverter());
            // Each key is prefixed with its declaring class, so the base class and the derived
            // class each keep their own m_version in the same info.
            confirmV0.AddValue("SpecialMsPeakResults+m_version", 0);
            confirmV0.AddValue("SpecialMsPeakResults+m_peakValueList", new CoreList<IMsPeakInfo>(), typeof(ICoreList<IMsPeakInfo>));
            confirmV0.AddValue("FormulaConfirmResults+m_version", 0);
            confirmV0.AddValue("FormulaConfirmResults+m_targetFormula", "");
            confirmV0.AddValue("FormulaConfirmResults+m_targetMass", 194.0804);
            // TargetMass is read straight from the version 0 field.
            Assert.Equal(194.0804, ((IFormulaConfirmResults)Deserialize<FormulaConfirmResults>(confirmV0)).TargetMass);
        }

        /// <summary>
        /// Uses reflection to call the non-public deserialization constructor of T with the given
        /// info and an empty context.
        /// </summary>
        private static T Deserialize<T>(SerializationInfo info)
        {
            return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { info, new StreamingContext() }, null);
        }
    }
}
