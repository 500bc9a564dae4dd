/*
 * Runs xUnit facts over display and storage types of the data-analysis library. They cover change
 * tracking and cloning of preferences, plot symbol lists kept per key, spectrum titles, filters
 * carried between chromatograms and spectra, line-colour cycling, report template discovery in a
 * folder, and reloading of the dictionary store when its file changes. Spectrum builds one fixed
 * positive MS1 profile spectrum, which two facts share. NewFolder gives each file-based fact its
 * own temporary folder. The dictionary fact writes the static ChemDataDictionary.DictionaryPath,
 * which is state shared across the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Reflection;
using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class DisplayTests
    {
        /// <summary>
        /// Has no members. Its only use is as an object whose identity is checked after a reload,
        /// through Assert.Same.
        /// </summary>
        private class MethodCdd : IMethodCDD
        {
        }

        /// <summary>
        /// Returns a new, empty folder under the temp path, named by a GUID so that parallel runs
        /// don't collide. None of the facts deletes it.
        /// </summary>
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void DisplayPreferencesMarkThemselvesChanged()
        {
            DisplayPreferences prefs = new DisplayPreferences();
            // Calling it first sets a known baseline, so the checks below don't depend on the
            // state the constructor leaves behind.
            prefs.MakeConsistent();
            Assert.False(prefs.HasChanged);
            prefs.Highlighted = true;
            Assert.True(prefs.HasChanged);
            prefs.MakeConsistent();
            Assert.False(prefs.HasChanged);
            // The clone is taken after the flag was reset, so this shows that Highlighted is
            // copied by value and not through the change flag.
            Assert.True(prefs.Clone().Highlighted);
        }

        [Fact]
        public void PlotPreferencesKeepSymbolsPerKey()
        {
            PlotPreferences prefs = new PlotPreferences();
            List<IPlotSymbol> precursors = new List<IPlotSymbol> { new PlotSymbol() };
            prefs.SetPlotSymbolList(PlotPreferences.KeyPlotSymbol_Precursors, precursors);
            prefs.SetPlotSymbolList(PlotPreferences.KeyPlotSymbol_IsotopeAbundance, new List<IPlotSymbol> { new PlotSymbol(), new PlotSymbol() });
            prefs.AnnotationList.Annotations.Add(new DeltaMassCaliper());

            // Assert.Same shows the setter stores the given list object itself.
            Assert.Same(precursors, prefs.GetPlotSymbolList(PlotPreferences.KeyPlotSymbol_Precursors));
            PlotPreferences copy = (PlotPreferences)prefs.Clone();
            Assert.Equal(2, copy.GetPlotSymbolList(PlotPreferences.KeyPlotSymbol_IsotopeAbundance).Count);
            // Assert.NotSame shows that Clone gives the copy its own annotation instances.
            Assert.NotSame(prefs.AnnotationList.Annotations[0], copy.AnnotationList.Annotations[0]);

            // Setting null removes the key, so the assertion below finds only the
            // isotope-abundance key left.
            prefs.SetPlotSymbolList(PlotPreferences.KeyPlotSymbol_Precursors, null);
            Assert.Null(prefs.GetPlotSymbolList(PlotPreferences.KeyPlotSymbol_Precursors));
            Assert.Equal(new[] { PlotPreferences.KeyPlotSymbol_IsotopeAbundance }, prefs.PlotSymbolKeys);
        }

        /// <summary>
        /// A three-point profile peak centred at m/z 100.5, taken over retention times 1.0 to 1.2
        /// minutes.
        /// </summary>
        private static IMassSpectrum Spectrum()
        {
            IMassSpectrumFactory factory = new MassSpectrumFactory();
            factory.SpecType = SpecType.MassSpectrum;
            factory.IonPolarity = IonPolarity.Positive;
            factory.MSStage = 1;
            factory.MSScanType = MSScanType.Scan;
            factory.MSStorageMode = MSStorageMode.ProfileSpectrum;
            factory.XArray = new[] { 100.0, 100.5, 101.0 };
            factory.YArray = new[] { 1f, 5f, 1f };
            factory.MinRtInMinutes = 1.0;
            factory.MaxRtInMinutes = 1.2;
            return factory.CreateMassSpectrum();
        }

        [Fact]
        public void SpectrumTitlesAreBuiltFromTitleElements()
        {
            IMassSpectrum spectrum = Spectrum();
            // The sign comes from resources, so the check follows whatever the resource text is.
            string sign = BaseUtilities.GetResourceString("PlusSign");
            Assert.StartsWith(sign, spectrum.Title);
            // The retention-time range appears in the title with three decimals.
            Assert.Contains("1.000 - 1.200", spectrum.Title);
            Assert.StartsWith(sign, spectrum.ToString());
        }

        [Fact]
        public void FilterPropagatorCarriesFiltersBetweenChromatogramsAndSpectra()
        {
            // 150 adjacent half-dalton windows: 100–100.5, 101–101.5, up to 249–249.5.
            IRange[] mz = new IRange[150];
            for (int i = 0; i < mz.Length; i++)
            {
                mz[i] = new MinMaxRange(100 + i, 100.5 + i);
            }
            BDAChromData chrom = new BDAChromData(new[] { 1.0, 1.1 }, new[] { 5f, 6f });
            chrom.ChromatogramType = ChromType.ExtractedIon;
            chrom.MSScanType = MSScanType.ProductIon;
            chrom.MzOfInterest = mz;
            chrom.IonPolarity = IonPolarity.Negative;
            chrom.IsCycleSummed = true;
            // The product-ion scan type becomes an MSMS level filter, and IsCycleSummed becomes
            // ExtractByCycle.
            IBDASpecFilter spectrumRequest = new FilterPropagator().CreateSpectrumRequest(DesiredMSStorageType.ProfileOnly, chrom);
            Assert.Equal(MSLevel.MSMS, spectrumRequest.MSLevelFilter);
            Assert.Equal(IonPolarity.Negative, spectrumRequest.IonPolarityFilter);
            Assert.True(spectrumRequest.ExtractByCycle);
            // The 150 windows collapse to a single range, from the first start (100.0) to the last
            // end (249.5).
            IRange collapsed = Assert.Single(spectrumRequest.MzOfInterestFilter);
            Assert.Equal(new[] { 100.0, 249.5 }, new[] { collapsed.Start, collapsed.End });
            // The source chromatogram still holds all 150 ranges.
            Assert.Equal(150, chrom.MzOfInterest.Length);

            // Going the other way, a positive MS1 scan spectrum yields matching polarity,
            // scan-type and level filters for the chromatogram request.
            IPSetExtractChrom chromRequest = new FilterPropagator().CreateChromatogramRequest(new PSetExtractChrom(), new ISpectrum[] { Spectrum() });
            Assert.Equal(IonPolarity.Positive, chromRequest.IonPolarityFilter);
            Assert.Equal(MSScanType.Scan, chromRequest.MSScanTypeFilter);
            Assert.Equal(MSLevel.MS, chromRequest.MSLevelFilter);
        }

        [Fact]
        public void LineCycleHandsOutLinesInTurn()
        {
            // Two line definitions, handed out one after another for each key.
            LineCycle cycle = new LineCycle(new PSetLineDefinitions(2));
            ILineDefinition first = cycle.NextLine("a");
            ILineDefinition second = cycle.NextLine("a");

            Assert.NotEqual(first.Color, second.Color);
            // The third call for "a" wraps around to the first definition.
            Assert.Equal(first, cycle.NextLine("a"));
            // Key "b" has its own position, so its first call gets the first definition.
            Assert.Equal(first, cycle.NextLine("b"));
            cycle.ResetCycle("a");
            Assert.Equal(first, cycle.NextLine("a"));
        }

        [Fact]
        public void ReportTemplatesOfAFolderAreListedWithTheirType()
        {
            string dir = NewFolder();
            // The custom property name is read by reflection from the private static field, so the
            // package carries exactly the name that the parser looks for.
            string property = (string)typeof(ExcelUtilityClass).GetField("ReportTypeProperty", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Builds a minimal Open Packaging file that holds only a custom-properties part naming
            // the report type.
            using (Package package = Package.Open(Path.Combine(dir, "Plot.xltx"), FileMode.Create))
            {
                PackagePart part = package.CreatePart(new Uri("/docProps/custom.xml", UriKind.Relative), "application/xml");
                using (StreamWriter writer = new StreamWriter(part.GetStream()))
                {
                    writer.Write("<Properties xmlns=\"urn:p\"><property name=\"" + property + "\"><s>Plot Window</s></property></Properties>");
                }
            }
            // An .xlt file whose content isn't a compound document; it doesn't appear in the
            // dictionary asserted below.
            File.WriteAllText(Path.Combine(dir, "Old.xlt"), "not a compound document");

            Dictionary<string, string> types = ExcelUtilityClass.GetTemplateNameAndTypes(dir);
            Assert.Single(types);
            Assert.Equal("Plot Window", types["Plot"]);

            PSetAvailableReportTemplates templates = new PSetAvailableReportTemplates();
            templates.Engine = ReportTemplateEngine.Agilent;
            templates.Path = dir;
            // The template list counts three entries. The one at index 2 is the .xltx file, and it
            // is typed Plot from its "Plot Window" property.
            Assert.Equal(3, templates.CountTemplates);
            IPSetReportTemplateDefinition template = templates.GetReportTemplate(2);
            Assert.Equal("Plot", template.TemplateName);
            Assert.Equal(ReportStyleType.Plot, template.ReportTemplate);
        }

        [Fact]
        public void ChemDataDictionaryStoreReloadsWhenTheFileChanges()
        {
            string file = Path.Combine(NewFolder(), "cdd.txt");
            File.WriteAllText(file, "a=1");
            // Back-dating the file by ten minutes makes the later write at UtcNow clearly newer,
            // even with coarse file-time resolution.
            File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddMinutes(-10));
            ChemDataDictionary.DictionaryPath = file;
            IChemDataDictionary first = ChemDataDictionaryStore.Dictionary;
            MethodCdd method = new MethodCdd();
            ChemDataDictionaryStore.MethodDictionary.MethodCDDInformation = method;
            // Assigning method information doesn't replace the cached dictionary.
            Assert.Same(first, ChemDataDictionaryStore.Dictionary);

            File.WriteAllText(file, "a=2");
            File.SetLastWriteTimeUtc(file, DateTime.UtcNow);
            // Once the file is newer, CheckTimeStamp reports a change, and the next read of
            // Dictionary yields a new instance.
            Assert.True(ChemDataDictionaryStore.CheckTimeStamp(DateTime.MinValue));
            ChemDataDictionary second = (ChemDataDictionary)ChemDataDictionaryStore.Dictionary;
            Assert.NotSame(first, second);
            Assert.Equal("2", second.Entries["a"]);
            // The method information assigned earlier is carried over to the reloaded dictionary.
            Assert.Same(method, second.MethodCDDInformation);
        }
    }
}
