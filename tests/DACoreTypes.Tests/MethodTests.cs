/*
 * Tests for saving and loading analysis methods and application settings. A private subclass of
 * the method base class holds two groups of parameter sets, with one XML file per group. The tests
 * round-trip it through a folder and through an embedded XML fragment, and check that a method
 * marked as factory-installed cannot be written over. Further tests cover the method info file,
 * per-application settings with a lock around a shared settings value, and a bounded stack of
 * parameter sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class MethodTests
    {
        /// <summary>
        /// Puts smoothing, units and chromatogram filter sets in the "Processing" group and the
        /// pane count in "Display". Sets are then found by their key alone through the method
        /// indexer, whichever group they belong to.
        /// </summary>
        private class TestMethod : DAMethod
        {
            public TestMethod()
            {
                AddMethodSubGroup("Processing", new Dictionary<string, Type> { { "Smoothing", typeof(PSetSmoothing) }, { "Units", typeof(PSetUnits) }, { "Filter", typeof(PSetChromPeakFilter) } });
                AddMethodSubGroup("Display", new Dictionary<string, Type> { { "Panes", typeof(PSetPaneCount) } });
            }

            private TestMethod(TestMethod source) : base(source) { }

            /// <summary>
            /// Reads and writes must use the same file names and flags as each other. The true flag
            /// goes with Processing.xml, and that is the file the first test edits to find the
            /// factoryInstalledMethod parameter.
            /// </summary>
            public override void ReadSubClassMethod(string dir)
            {
                ReadFromXmlFile(Path.Combine(dir, "Processing.xml"), true, "Processing");
                ReadFromXmlFile(Path.Combine(dir, "Display.xml"), false, "Display");
            }

            public override void WriteSubClassMethod(string dir)
            {
                // The folder is created first because the round-trip test writes into a fresh
                // temporary path and into a "copy" subfolder that does not exist yet.
                Directory.CreateDirectory(dir);
                WriteToXmlFile(Path.Combine(dir, "Processing.xml"), true, "Processing");
                WriteToXmlFile(Path.Combine(dir, "Display.xml"), false, "Display");
            }

            public override DAMethod CreateSubClassMethod() { return new TestMethod(); }
            public override bool Persisted { get { return true; } }
            public override object Clone() { return new TestMethod(this); }

            /// <summary>
            /// MoveToContent skips anything before the first element, so the fragment written by
            /// WriteXml can be read without a document wrapper.
            /// </summary>
            public void ReadEmbedded(XmlReader reader)
            {
                reader.MoveToContent();
                ReadXml(reader, true, "Processing");
            }
        }

        private class AppSettings : CommonAppSettingsMethod
        {
            public AppSettings(string appSubDirectory) : base(appSubDirectory) { }
            public override DAMethod CreateSubClassMethod() { return new AppSettings(m_AppSubDir); }
            public override object Clone() { throw new NotSupportedException(); }
        }

        /// <summary>
        /// A new GUID in each name keeps parallel or repeated runs from sharing a folder, and each
        /// test deletes its folder in a finally block.
        /// </summary>
        private static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), "methodtests-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void MethodWithTwoGroupsRoundTripsAndFactoryMethodsAreReadOnly()
        {
            string dir = NewFolder();
            try
            {
                var method = new TestMethod { MethodName = "Screening.m" };
                // Each set is read, changed and then assigned back through the indexer, so the
                // change is in the method before WriteMethod runs.
                var smoothing = (PSetSmoothing)method["Smoothing"];
                smoothing.FunctionWidth = 11;
                method["Smoothing"] = smoothing;
                var panes = (PSetPaneCount)method["Panes"];
                panes.ChromResultsPlots = 5;
                method["Panes"] = panes;
                var filter = (PSetChromPeakFilter)method["Filter"];
                filter.MaximumPeakCount = 3;
                method["Filter"] = filter;
                method.WriteMethod(dir);

                var read = new TestMethod();
                read.ReadMethod(dir);
                // Checks equality as a whole, then single values, so a field lost in the files
                // fails even if Equals misses it.
                Assert.True(read.Equals(method));
                Assert.Equal("Screening.m", read.MethodName);
                Assert.Equal(11, ((PSetSmoothing)read["Smoothing"]).FunctionWidth);
                Assert.Equal(5, ((PSetPaneCount)read["Panes"]).ChromResultsPlots);
                Assert.Equal(3, ((PSetChromPeakFilter)read["Filter"]).MaximumPeakCount);

                var text = new StringWriter();
                // A fragment conformance level is needed because WriteXml writes elements without
                // an XML declaration or a single document root.
                using (var writer = XmlWriter.Create(text, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
                {
                    method.WriteXml(writer, true, "Processing");
                }
                var embedded = new TestMethod();
                embedded.ReadEmbedded(XmlReader.Create(new StringReader(text.ToString()),
                    new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true }));
                Assert.Equal("Screening.m", embedded.MethodName);
                Assert.True(embedded.Equals(method));

                string header = Path.Combine(dir, "Processing.xml");
                XDocument doc = XDocument.Load(header);
                // Sets the factoryInstalledMethod parameter to true in the saved Processing file,
                // so that the next read produces a factory-installed method.
                doc.Descendants("Parameter").Single(e => (string)e.Attribute("id") == "factoryInstalledMethod").Element("Value").Value = "true";
                doc.Save(header);
                var factory = new TestMethod();
                factory.ReadMethod(dir);
                Assert.True(factory.IsFactoryInstalledMethod);
                // The test expects both the factory method and a new, unflagged method to be
                // refused when writing into the folder that holds the factory method. Writing to
                // the "copy" subfolder succeeds and clears the flag.
                Assert.Throws<MSDAApplicationException>(() => factory.WriteMethod(dir));
                Assert.Throws<MSDAApplicationException>(() => new TestMethod().WriteMethod(dir));
                string copy = Path.Combine(dir, "copy");
                factory.WriteMethod(copy);
                Assert.False(factory.IsFactoryInstalledMethod);
            }
            finally
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void MethodInfoWritesInfoFileIntoTheFolder()
        {
            string dir = NewFolder();
            Directory.CreateDirectory(dir);
            try
            {
                // The test expects true to be written as "1" and the timeout of 30 as the text
                // "30". ProgramPath and TimeOut are looked up as descendants at any depth, while
                // WorklistAutomation must be a direct child of the root.
                new MethodInfo { SupportsWorkListAutomation = true, ProgramPath = "bin/qual", TimeOut = 30 }.WriteMethodInfo(dir);
                XElement info = XDocument.Load(Path.Combine(dir, "info.xml")).Root;
                Assert.Equal("1", info.Element("WorklistAutomation").Value);
                Assert.Equal("bin/qual", info.Descendants("ProgramPath").Single().Value);
                Assert.Equal("30", info.Descendants("TimeOut").Single().Value);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CommonAppSettingsAreStoredForTheApplication()
        {
            // The sub-directory name is unique, so the settings are stored under a folder that
            // only this run uses.
            string sub = "methodtests-" + Guid.NewGuid().ToString("N");
            var settings = new AppSettings(sub);
            try
            {
                var units = (IPSetUnits)settings[CommonAppSettingsMethod.ParamKeyXUnits];
                units.ChromXValueUnitType = DataUnit.Seconds;
                settings[CommonAppSettingsMethod.ParamKeyXUnits] = units;
                settings.WriteMethod(settings.MethodDirectoryPath);
                Assert.True(settings.Persisted);

                var again = new AppSettings(sub);
                again.ReadMethod(again.MethodDirectoryPath);
                Assert.Equal(DataUnit.Seconds, ((IPSetUnits)again[CommonAppSettingsMethod.ParamKeyXUnits]).ChromXValueUnitType);
                // A second sub-directory that was never written reads back with its default unit
                // of minutes. This shows the seconds value was kept per application.
                Assert.Equal(DataUnit.Minutes, ((IPSetUnits)new AppSettings(sub + "x")[CommonAppSettingsMethod.ParamKeyXUnits]).ChromXValueUnitType);
            }
            finally
            {
                // Both deletes remove the parent of each method directory, so the folders created
                // for the two application names are cleaned up.
                Directory.Delete(Path.GetDirectoryName(settings.MethodDirectoryPath), true);
                Directory.Delete(Path.GetDirectoryName(new AppSettings(sub + "x").MethodDirectoryPath), true);
            }

            // A reader that takes the lock after another thread has created the settings lets go of it.
            Type settingsType = typeof(DAMethod).Assembly.GetType("Agilent.MassSpectrometry.DataAnalysis.DACoreTypesProperties.Settings");
            // Reaches the non-public static fields m_Value and m_SyncObject by reflection, so the
            // test can clear the value and hold the same lock the Value getter uses.
            System.Reflection.BindingFlags statics = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
            System.Reflection.FieldInfo valueField = settingsType.GetField("m_Value", statics);
            object syncObject = settingsType.GetField("m_SyncObject", statics).GetValue(null);
            valueField.SetValue(null, null);
            Thread reader = new Thread(() => settingsType.GetProperty("Value").GetValue(null));
            lock (syncObject)
            {
                reader.Start();
                // Polls until the reader thread is blocked while the test still holds the lock.
                // Only then is a new value stored, so the reader meets a value that already exists
                // once it gets the lock.
                while ((reader.ThreadState & System.Threading.ThreadState.WaitSleepJoin) == 0)
                {
                    Thread.Sleep(1);
                }
                valueField.SetValue(null, Activator.CreateInstance(settingsType));
            }
            reader.Join();
            // If the reader had kept the lock after returning, TryEnter would time out after one
            // second and the test would fail.
            Assert.True(Monitor.TryEnter(syncObject, 1000));
            Monitor.Exit(syncObject);
        }

        [Fact]
        public void StackKeepsTheNewestSetsOnTopAndRoundTripsThroughXml()
        {
            var stack = new PsetStackAndResults<PSetSmoothing, MassCalculatorResults>();
            // With a limit of 3, adding widths 3, 5, 7, 9 and 11 drops the two oldest. This leaves
            // 7, 9, 11, with the newest at the highest index.
            stack.MAX_PSET_COUNT = 3;
            for (long width = 3; width <= 11; width += 2)
            {
                stack.AddPset(new PSetSmoothing { FunctionWidth = width });
            }
            Assert.Equal(3, stack.Count);
            Assert.Equal(7, ((PSetSmoothing)stack[0]).FunctionWidth);
            Assert.Equal(11, ((PSetSmoothing)stack[2]).FunctionWidth);

            // Raising the limit to 10 and adding the seven widths 13 to 25 gives exactly 10 sets
            // (7 to 25). Lowering it to 4 trims at once to 19, 21, 23, 25.
            stack.MAX_PSET_COUNT = 10;
            for (long width = 13; width <= 25; width += 2)
            {
                stack.AddPset(new PSetSmoothing { FunctionWidth = width });
            }
            Assert.Equal(10, stack.Count);
            stack.MAX_PSET_COUNT = 4;
            Assert.Equal(4, stack.Count);
            Assert.Equal(19, ((PSetSmoothing)stack[0]).FunctionWidth);
            Assert.Equal(25, ((PSetSmoothing)stack[3]).FunctionWidth);
            Assert.True(stack.Validate());

            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                stack.WriteXml(writer);
            }
            // The reader is given the same limit of 4 before reading, so the four written sets can
            // all be kept. Equals is then checked against a null stack and against an object of
            // another type.
            var back = new PsetStackAndResults<PSetSmoothing, MassCalculatorResults> { MAX_PSET_COUNT = 4 };
            back.ReadXml(XmlReader.Create(new StringReader(text.ToString())));
            Assert.True(back.Equals(stack));
            Assert.Equal(25, ((PSetSmoothing)back[3]).FunctionWidth);
            Assert.False(back.Equals((IPsetStackAndResults)null));
            Assert.False(back.Equals(new PSetSmoothing()));

            // Back to defaults, the stack holds one default set again.
            back.SetToDefault();
            Assert.Equal(1, back.Count);
            Assert.Equal(new PSetSmoothing().DisplayName, back.DisplayName);
        }
    }
}
