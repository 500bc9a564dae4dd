/*
 * Runs the compound finders end to end on synthetic in-memory LC/MS data. Small helpers build
 * Gaussian intensities, scans from interleaved m/z and height pairs, and compounds with mass,
 * retention time and height. Each finder test sets a data source and parameter sets on its
 * parameter object, calls FindCompounds through IFindCompounds, and inspects the compounds and
 * data objects in the returned ICpdResult list. Other tests cover ion species generation for
 * doubly charged ions, MS/MS scan and spectrum extraction, and the differential and grouped
 * compound containers with their numbering, cloning, serialization and statistics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class CompoundTests
    {
        /// <summary>
        /// Gaussian peak with a fixed width of 0.02 min. At the apex it returns height, and 0.02
        /// min away it returns height × exp(−0.5), about 0.607 × height.
        /// </summary>
        private static float Gauss(double rt, double apex, double height)
        {
            return (float)(height * Math.Exp(-0.5 * Math.Pow((rt - apex) / 0.02, 2)));
        }

        /// <summary>
        /// mzHeights alternates m/z and height, and integer division drops a trailing odd value.
        /// For example, (150.0, 100, 195.0877, h) gives mz {150.0, 195.0877} and heights {100, h}.
        /// </summary>
        private static InMemoryScan Scan(double rt, MSLevel level, double precursor, params double[] mzHeights)
        {
            double[] mz = Enumerable.Range(0, mzHeights.Length / 2).Select(i => mzHeights[2 * i]).ToArray();
            float[] heights = Enumerable.Range(0, mzHeights.Length / 2).Select(i => (float)mzHeights[2 * i + 1]).ToArray();
            return new InMemoryScan(rt, level, IonPolarity.Positive, precursor, mz, heights);
        }

        private static Compound Cpd(double mass, double rt, double height)
        {
            Compound cpd = new Compound();
            cpd.Mass = mass;
            cpd.RetentionTime = rt;
            cpd.Height = height;
            return cpd;
        }

        /// <summary>
        /// Keeps only the mass spectra from a result's data list, skipping chromatograms and other
        /// data types.
        /// </summary>
        private static List<IMassSpectrum> Spectra(ICpdResult result)
        {
            return result.FxDataList.OfType<IMassSpectrum>().ToList();
        }

        [Fact]
        public void FindByFormulaFindsThePresentFormulaOnly()
        {
            // Caffeine's [M+H]+ (195.0877) elutes at 1.2 min over a steady background ion.
            List<InMemoryScan> scans = new List<InMemoryScan>();
            // A scan every 0.02 min, one peak width, with a constant background ion at 150.0. The
            // +1 keeps peak heights nonzero far from the apex.
            for (double rt = 0.5; rt < 2.0; rt += 0.02)
            {
                scans.Add(Scan(rt, MSLevel.MS, double.NaN, 150.0, 100, 195.0877, Gauss(rt, 1.2, 1e5) + 1, 196.0910, Gauss(rt, 1.2, 1e4) + 1));
            }
            PSetFindCpdsFormula pset = new PSetFindCpdsFormula();
            // The second formula has no ions in the data. The finder is still expected to return a
            // result for it, second in order, but with no retention time and no spectrum.
            pset.SpecifiedFormulas = new CoreList<string> { "C8H10N4O2", "C17H19NO3" };
            FindCpdsByFormulaParameters parameters = new FindCpdsByFormulaParameters();
            // DataAccess and FirstCompoundNumber are set through the IFindCompoundsParameters view
            // of the same object.
            IFindCompoundsParameters common = parameters;
            common.DataAccess = new InMemoryDataFile("formula.d", DeviceType.QTOF, MSStorageMode.PeakDetectedSpectrum, scans);
            common.FirstCompoundNumber = 1;
            parameters.PSetFindCpdsFormula = pset;
            parameters.PositiveProbableSpecies = new PSetProbablePosSpecies();
            parameters.NegativeProbableSpecies = new PSetProbableNegSpecies();
            // The remaining parameter sets get default instances, with the RTE integrator
            // selected.
            parameters.PSetIntegratorSelection = new PSetIntegratorSelection();
            parameters.PSetIntegratorSelection.UseRTEIntegrator = true;
            parameters.PSetRteIntegrator = new PSetRTEIntegrator();
            parameters.PSetPeakFilterChromatogram = new PSetChromPeakFilter();
            parameters.PSetPeakSpectrumExtraction = new PSetPeakSpectrumExtraction(PeakSpectrumDataType.MS);
            parameters.IPSetTofPeakFinder = new PSetTofPeakFinder();
            parameters.PSetPeakFilterMsSpectrum = new PSetMSPeakFilter();
            parameters.PSetChargeStateAssignment = new PSetChargeStateAssignment();
            parameters.PsetTimeRangeFilters = new PSetTimeRangeCollection();

            ICoreList<ICpdResult> results = ((IFindCompounds)new FindCpdsByFormula()).FindCompounds(parameters).CpdResultList;

            Assert.Equal(2, results.Count);
            ICompound caffeine = results[0].Compound;
            Assert.Equal(1.2, caffeine.RetentionTime, 1);
            // The reported mass is neutral: the [M+H]+ m/z 195.0877 minus a proton of 1.0073 gives
            // 194.0804.
            Assert.Equal(194.0804, caffeine.Mass, 3);
            Assert.Single(Spectra(results[0]));
            Assert.False(results[1].Compound.HasValue(ResultAttribute.RetentionTime));
            Assert.Empty(Spectra(results[1]));

            // A 1.5 to 2.0 min window excludes the 1.2 min apex. The range list is read, extended
            // and assigned back, then enabled, and the formula's result is then expected to have
            // no retention time.
            IPSetRangeCollection late = parameters.PsetTimeRangeFilters;
            RangeCollection ranges = late.Ranges;
            ranges.Add(new MinMaxRange(1.5, 2.0));
            late.Ranges = ranges;
            late.UseRanges = true;
            Assert.False(((IFindCompounds)new FindCpdsByFormula()).FindCompounds(parameters).CpdResultList[0].Compound.HasValue(ResultAttribute.RetentionTime));
        }

        /// <summary>
        /// MS1 scans every 0.02 min carry both precursors. An MS/MS scan is added 0.005 min after
        /// every MS1 scan that lies within 0.1 min of that precursor's apex. The largest fragments
        /// are 120.05 for 300.1 and 250.1 for 450.2.
        /// </summary>
        private static InMemoryDataFile AutoMsMsFile()
        {
            // Precursors 300.1 (apex 1.0 min) and 450.2 (apex 2.0 min), each fragmented while it elutes.
            List<InMemoryScan> scans = new List<InMemoryScan>();
            for (double rt = 0.5; rt < 2.5; rt += 0.02)
            {
                scans.Add(Scan(rt, MSLevel.MS, double.NaN, 150.0, 100, 300.1, Gauss(rt, 1.0, 1e5) + 1, 450.2, Gauss(rt, 2.0, 1e5) + 1));
                if (Math.Abs(rt - 1.0) < 0.1)
                {
                    scans.Add(Scan(rt + 0.005, MSLevel.MSMS, 300.1, 120.05, 5000, 200.1, 2000));
                }
                if (Math.Abs(rt - 2.0) < 0.1)
                {
                    scans.Add(Scan(rt + 0.005, MSLevel.MSMS, 450.2, 180.0, 1000, 250.1, 6000));
                }
            }
            return new InMemoryDataFile("auto.d", DeviceType.QTOF, MSStorageMode.PeakDetectedSpectrum, scans);
        }

        [Fact]
        public void AutoMsMsMakesOneCompoundForEachPrecursor()
        {
            FindCpdsAutoMsMsParameters parameters = new FindCpdsAutoMsMsParameters();
            parameters.DataAccess = AutoMsMsFile();
            // Only a data source and the auto MS/MS parameter set are given; everything else is
            // left at its default.
            parameters.FindCpdParameters = new PSetFindCpdsAutoMsMs();

            ICoreList<ICpdResult> results = ((IFindCompounds)new FindCpdsAutoMsMs()).FindCompounds(parameters).CpdResultList;

            Assert.Equal(2, results.Count);
            // Results are expected in precursor order, with SignificantIonMz rounding to the
            // precursor m/z and BasePeakMz at the tallest fragment.
            Assert.Equal(new[] { 300.1, 450.2 }, results.Select(r => Math.Round(r.Compound.SignificantIonMz, 1)));
            Assert.Equal(new[] { 120.05, 250.1 }, results.Select(r => r.Compound.BasePeakMz));
            Assert.All(results, r => Assert.Single(Spectra(r)));
            // Each result must carry a chromatogram peak centred within 0.02 min of its compound's
            // retention time, which is one MS1 scan step.
            Assert.All(results, r => Assert.Contains(r.FxDataList.OfType<IChromatogram>().Where(c => c.PeakList != null)
                .SelectMany(c => c.PeakList.Cast<IPeak>()), p => Math.Abs(p.CenterX - r.Compound.RetentionTime) < 0.02));

            // A time range that is given but switched off keeps both compounds.
            IPSetRangeCollection off = new PSetTimeRangeCollection();
            RangeCollection ranges = off.Ranges;
            ranges.Add(new MinMaxRange(1.5, 2.5));
            off.Ranges = ranges;
            off.UseRanges = false;
            parameters.TimeRangeFilters = off;
            Assert.Equal(2, ((IFindCompounds)new FindCpdsAutoMsMs()).FindCompounds(parameters).CpdResultList.Count);
        }

        [Fact]
        public void WaterLossOfDoublyChargedIonsMovesByHalfTheWaterMass()
        {
            PSetProbablePosSpecies pset = new PSetProbablePosSpecies();
            // The charge range is cloned, changed and assigned back, allowing charges up to 2.
            // Dimers are included and the first neutral loss is switched on.
            IMinMaxRange charges = (IMinMaxRange)pset.ChargeStateRange.Clone();
            charges.Max = 2;
            pset.ChargeStateRange = charges;
            pset.IncludeDimers = true;
            ICoreList<ISpeciesDefinition> losses = pset.NeutralLosses;
            losses[0].Active = true;
            pset.NeutralLosses = losses;

            List<IonSearchSpecies> species = IonSearchSpecies.FormSearchSpeciesList("C11H12N2O2", pset);
            // Expected species masses for the (M+2X)+2 water-loss ions. For H: (204.0899 − 18.0106
            // + 2 × 1.0073) / 2 = 94.0469, so at charge 2 the water loss shifts the m/z by half of
            // 18.0106.
            Assert.Equal(18, species.Count);
            Assert.Equal(new[] { 94.0469, 116.0289, 111.0735 }, new[] { "H", "Na", "NH4" }
                .Select(c => Math.Round(species.Single(s => s.SpeciesString == "(M+2" + c + ")+2[-H2O]").LowestMz, 4)));
        }

        [Fact]
        public void MsMsExtractUtilsExtractsOneSpectrumForEachPrecursorFound()
        {
            IDataAccess file = AutoMsMsFile();
            double[] precursors = { 300.1, 450.2, 600.3 };
            IBdaMsScanRecordCollection records = null;
            // Scans between 0 and 3 min are searched for the three precursors within 10 ppm. The
            // data file has no MS/MS scans for 600.3, so its array is expected to be empty.
            IMsMsScanInfo[][] scans = MsMsExtractUtils.GetDdeMsMsScanInfoArrays(file, ref records, 0.0, 3.0, precursors,
                ToleranceWindowMzPpm.Ppm, 10.0, 0.0);
            Assert.True(scans[0].Length > 1 && scans[1].Length > 1);
            Assert.Empty(scans[2]);

            List<IMassSpectrum> spectra = new List<IMassSpectrum>();
            // Only the two precursors that have scans yield a spectrum. Each spectrum's first
            // point is its lowest fragment, 120.05 and 180.0.
            MsMsExtractUtils.ExtractMsMsSpectra(true, new[] { 1, 1, 1 }, precursors, scans, file, DesiredMSStorageType.Default,
                new AlgorithmInfo("Extract", "MS/MS", "1.0", string.Empty, new List<IParameterSet>()), ref spectra);
            Assert.Equal(new[] { 300.1, 450.2 }, spectra.Select(s => s.Description.MSDetails.MZOfInterest[0].Start));
            Assert.Equal(new[] { 120.05, 180.0 }, spectra.Select(s => s.XYStore.GetX(0)));
        }

        [Fact]
        public void TargetedMsMsFindsThePrecursorPeakAndItsSpectrum()
        {
            // One targeted precursor, 300.1, whose fragments peak at 1.0 min.
            List<InMemoryScan> scans = new List<InMemoryScan>();
            // Only MS/MS scans, every 0.01 min, for a single precursor, with both fragments
            // peaking together at 1.0 min.
            for (double rt = 0.5; rt < 1.5; rt += 0.01)
            {
                scans.Add(Scan(rt, MSLevel.MSMS, 300.1, 120.05, Gauss(rt, 1.0, 5000) + 1, 200.1, Gauss(rt, 1.0, 2000) + 1));
            }
            FindCpdsManualMsMsParameters parameters = new FindCpdsManualMsMsParameters();
            parameters.DataAccess = new InMemoryDataFile("targeted.d", DeviceType.QTOF, MSStorageMode.PeakDetectedSpectrum, scans);
            // Chromatogram integration is supplied as an algorithm plus its parameters: the RTE
            // peak finder and a chromatogram peak filter.
            parameters.IntegratorAlgorithm = new FindPeaksGeneralChrom();
            FindPeaksGeneralChromParameters integration = new FindPeaksGeneralChromParameters();
            integration.PeakFinderParameters = new PSetRTEIntegrator();
            integration.PeakFilterParameters = new PSetChromPeakFilter();
            parameters.IntegratorParameters = integration;
            parameters.MsMsPeakSpectrumExtractPSet = new PSetPeakSpectrumExtraction(PeakSpectrumDataType.MSMS);
            parameters.FindCpdsPSet = new PSetFindCpdsTargetedMsMs();

            ICoreList<ICpdResult> results = ((IFindCompounds)new FindCpdsManualMsMs()).FindCompounds(parameters).CpdResultList;

            ICpdResult result = Assert.Single(results);
            Assert.Equal(1.0, result.Compound.RetentionTime, 1);
            // The compound's ion m/z is expected to match the scans' precursor, and its base peak
            // the larger fragment.
            Assert.Equal(300.1, result.Compound.SignificantIonMz, 3);
            Assert.Equal(120.05, result.Compound.BasePeakMz);
            Assert.Single(Spectra(result));
        }

        [Fact]
        public void DifferentialCompoundComparesReferenceAndSample()
        {
            DifferentialCompoundList list = new DifferentialCompoundList();
            // The reference is the first argument and the sample the second. Heights 1000 and 3000
            // give an abundance ratio of 3 and an upward fold change.
            DifferentialCompound both = new DifferentialCompound(Cpd(300.1000, 5.0, 1000), Cpd(300.1003, 5.2, 3000),
                ResultAttribute.Height, list.UnitDictionary);
            ((IDifferentialCompoundList)list).Add(both);
            // The ID is 1 after the first add to the list.
            Assert.Equal(1, both.CompoundID);
            Assert.Equal(Found.Both, both.Found);
            Assert.Equal(3.0, both.AbundanceRatio, 6);
            Assert.Equal(FoldChangeDirection.Up, both.UpDownRegulation);
            IResultAttributes values = both;
            // Mass difference 300.1003 − 300.1000 = 0.0003, reported as 0.3, that is scaled by
            // 1000 under the list's unit dictionary. Retention time difference is 5.2 − 5.0 = 0.2.
            Assert.Equal(0.3, (double)values.Value(ResultAttribute.MzDifference), 3);
            Assert.Equal(0.2, (double)values.Value(ResultAttribute.RtDifference), 6);

            // Found follows which side is non-null: the reference alone or the sample alone.
            Assert.Equal(Found.Reference, new DifferentialCompound(Cpd(300.1, 5.0, 1000), null, ResultAttribute.Height, list.UnitDictionary).Found);
            Assert.Equal(Found.Sample, new DifferentialCompound(null, Cpd(300.1, 5.0, 1000), ResultAttribute.Height, list.UnitDictionary).Found);

            DifferentialCompoundList copy = (DifferentialCompoundList)((ICloneable)list).Clone();
            DifferentialCompound added = new DifferentialCompound(Cpd(400.2, 6.0, 500), null, ResultAttribute.Height, copy.UnitDictionary);
            ((IDifferentialCompoundList)copy).Add(added);
            // Adding to the clone gives ID 2, so numbering continues after the one compound copied
            // from the original list.
            Assert.Equal(2, added.CompoundID);

            // Each stored value is of the type it is stored under.
            SerializationInfo info = new SerializationInfo(typeof(DifferentialCompoundList), new FormatterConverter());
            list.GetObjectData(info, new StreamingContext());
            foreach (SerializationEntry entry in info)
            {
                // Each serialized entry's value must be an instance of its declared ObjectType;
                // the entry name is used as the failure message.
                Assert.True(entry.ObjectType.IsInstanceOfType(entry.Value), entry.Name);
            }
        }

        [Fact]
        public void CompoundGroupAveragesItsCompounds()
        {
            CompoundGroup group = new CompoundGroup();
            group.Add("a", Cpd(300.0, 5.0, 1000));
            group.Add("b", Cpd(300.0003, 5.1, 2000));
            group.Add("c", Cpd(300.0006, 5.2, 3000));
            ICompoundGroup stats = group;

            // The averages of heights 1000/2000/3000, masses 300.0000/300.0003/300.0006 and times
            // 5.0/5.1/5.2 are the middle values.
            Assert.Equal(2000, stats.HeightAverage);
            Assert.Equal(300.0003, stats.MassAverage, 6);
            Assert.Equal(5.1, stats.RetentionTimeAverage, 6);
            // The mass deviations are ±0.0003. The sample standard deviation, sqrt(1.8e-7 / 2) =
            // 0.0003, divided by 300.0003 gives 1.0 ppm. Dividing by n would give about 0.82
            // instead.
            Assert.Equal(1.0, stats.MassPpmRSD, 3);

            // The label policy keeps its own copy of the configuration it is given.
            IPSetLabelConfiguration labels = new PSetLabelConfiguration();
            // The setter stores a copy, so the policy's configuration equals the one passed in but
            // is not the same object. CpdLabelPolicy is static, so this setting persists for other
            // tests.
            CpdLabelPolicy.LabelConfiguration = labels;
            Assert.NotSame(labels, CpdLabelPolicy.LabelConfiguration);
            Assert.True(labels.Equals(CpdLabelPolicy.LabelConfiguration));
        }
    }
}
