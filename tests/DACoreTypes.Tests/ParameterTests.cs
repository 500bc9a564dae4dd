/*
 * Exercises the parameter library through xUnit facts. These cover limit checks on single values,
 * validation messages, cloning, copying and value equality, and defaults across every concrete
 * parameter set found by reflection. They also cover XML round trips, device delay lookup,
 * resetting to defaults, and unit and precision conversion. Two helpers carry the XML traffic: Xml
 * writes any parameter to a string as a fragment, and Read turns such a string back into a set. A
 * round trip is therefore written as Read(Xml(x)) and checked with Equals. Each fact builds the
 * objects it checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class ParameterTests
    {
        /// <summary>
        /// Fragment conformance lets the writer emit the parameter's elements without requiring a
        /// single document root, and Read parses with the same level.
        /// </summary>
        private static string Xml(IParameter p)
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
            {
                p.WriteXml(writer);
            }
            // The writer is disposed by the using block before this line, which flushes its
            // buffered output into the StringWriter; reading the text earlier could give an empty
            // or cut-off string.
            return text.ToString();
        }

        /// <summary>
        /// Turns a fragment written by Xml back into a parameter set; the concrete type is chosen
        /// by CreateParameterSet from the XML, which is why callers check the result with
        /// Assert.IsType.
        /// </summary>
        private static IParameterSet Read(string xml)
        {
            var settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment };
            return ParameterSet.CreateParameterSet(XmlReader.Create(new StringReader(xml), settings));
        }

        /// <summary>
        /// With limits 0 to 10 as Inclusive and Exclusive, 0 is accepted while -0.1 and 10 throw
        /// ArgumentException; the long parameter follows the same pattern from 1.
        /// </summary>
        [Fact]
        public void DoubleAndLongParametersRefuseValuesOutsideEachKindOfLimit()
        {
            var d = new DoubleParameter(5, 5);
            d.SetLimits(new DoubleParameterLimit(0, 10, LimitType.Inclusive, LimitType.Exclusive));
            d.Value = 0;
            Assert.Throws<ArgumentException>(() => d.Value = -0.1);
            Assert.Throws<ArgumentException>(() => d.Value = 10);
            // SetLimits replaces the earlier limit, so with the upper type None the bound of 10 no
            // longer applies and 1e9 is accepted, while an exclusive 0 is refused.
            d.SetLimits(new DoubleParameterLimit(0, 10, LimitType.Exclusive, LimitType.None));
            Assert.Throws<ArgumentException>(() => d.Value = 0);
            d.Value = 1e9;
            Assert.Equal(1e9, d.Value);

            var l = new LongParameter(5, 5);
            l.SetLimits(new LongParameterLimit(1, 10, LimitType.Inclusive, LimitType.Exclusive));
            l.Value = 1;
            Assert.Throws<ArgumentException>(() => l.Value = 0);
            Assert.Throws<ArgumentException>(() => l.Value = 10);
            l.SetLimits(new LongParameterLimit(1, 10, LimitType.Exclusive, LimitType.None));
            Assert.Throws<ArgumentException>(() => l.Value = 1);
            // long.MaxValue is accepted, so no upper check remains even at the type's extreme.
            l.Value = long.MaxValue;
            Assert.Equal(long.MaxValue, l.Value);
            // The clone keeps the limits of 1 and 10; turning only its maximum type back to
            // Inclusive brings the upper bound into force, so 11 is refused.
            var clone = (LongParameter)l.Clone();
            clone.MaximumLimitType = LimitType.Inclusive;
            Assert.Throws<ArgumentException>(() => clone.Value = 11);
        }

        [Fact]
        public void ValidateCloneCopyFromAndValueEquals()
        {
            var d = new DoubleParameter(5, 5);
            d.SetLimits(new DoubleParameterLimit(6, 10, LimitType.Inclusive, LimitType.Inclusive));
            // Setting limits over an existing value of 5 does not throw; Validate then reports the
            // failure, IsValid agrees and the message names the bound as ">= 6".
            Assert.False(d.Validate());
            Assert.False(d.IsValid);
            Assert.Contains(">= 6", d.ValidationMessage);
            d.Value = 7;
            Assert.True(d.Validate());
            Assert.True(d.IsValid);
            // Once valid, the message is the empty string, not null.
            Assert.Equal(string.Empty, d.ValidationMessage);

            var set = new PSetMassRT();
            // A new PSetMassRT fails validation until Mass and RT are given, which is why it
            // appears in the needInput list of the defaults fact.
            Assert.False(set.Validate());
            Assert.False(set.IsValid);
            Assert.NotEqual(string.Empty, set.ValidationMessage);
            set.Mass = 301.14;
            set.RT = 2.5;
            Assert.True(set.Validate());

            IPSetRangeCollection times = new PSetTimeRangeCollection();
            RangeCollection ranges = times.Ranges;
            ranges.Add(new CenterWidthRange(2, 1));
            // The ranges are assigned back through the setter after the Add. With UseRanges on, a
            // single range of center 2 and width 1 is expected to fail validation.
            times.Ranges = ranges;
            times.UseRanges = true;
            Assert.False(times.Validate());

            var clone = (PSetMassRT)set.Clone();
            // The cast selects the IParameter overload of Equals rather than object.Equals.
            Assert.True(clone.Equals((IParameter)set));
            clone.RT = 3;
            Assert.False(clone.Equals((IParameter)set));
            Assert.False(clone.ValueEquals(set));
            set.CopyFrom(clone);
            Assert.Equal(3, set.RT);
            Assert.True(set.Equals((IParameter)clone));
            ((DoubleParameter)clone[PSetMassRT.KeyRT]).DefaultValue = 1;
            // Changing only the default of RT in the clone makes Equals false while ValueEquals
            // stays true, so Equals also compares defaults and ValueEquals compares current values
            // only.
            Assert.False(set.Equals((IParameter)clone));
            Assert.True(set.ValueEquals(clone));
            var correlation = new PSetCpdCorrelation();
            correlation.AddNewMassRT(set);
            // The correlation set takes the values of set, so the first stored entry reads back a
            // mass of 301.14.
            Assert.Equal(301.14, correlation.GetMassRTs<PSetMassRT>()[0].Mass);

            var genie = new PSetGenieIntegratorSettings();
            ICoreList<IPSetIntegrationEvent> events = new CoreList<IPSetIntegrationEvent>();
            events.Add(new PSetIntegrationEvent());
            genie.SetIntegrationEvents(events);
            // One event handed in gives exactly one event read back.
            Assert.Single(genie.GetIntegrationEvents<PSetIntegrationEvent>());

            // The mass range applies only when it is not auto-detected.
            var deconvolution = new PSetDeconvolution();
            deconvolution.AutoDetectMassRange = AutoDetectMassRangeOption.No;
            Assert.True(deconvolution[PSetDeconvolution.KeyMassRange].Applicable);
            deconvolution.AutoDetectMassRange = AutoDetectMassRangeOption.Yes;
            Assert.False(deconvolution[PSetDeconvolution.KeyMassRange].Applicable);
        }

        /// <summary>
        /// Reflection collects every non-abstract, non-generic ParameterSet subclass with a
        /// parameterless constructor in the library assembly; the count above 90 guards against the
        /// filter matching far too little. Each set must validate unless listed in needInput, equal
        /// its clone, survive an XML round trip and validate again after SetToDefault.
        /// </summary>
        [Fact]
        public void EveryParameterSetHasWorkingDefaults()
        {
            // These sets wait for a file, a library or values that the user must give; the chromatogram
            // label set takes its choices from the peak attribute definitions.
            string[] needInput = { "PSetMassRT", "PSetFindByIsotopologue", "PSetSendToPCDL", "PSetAvailableReportTemplates",
                "PSetReportTemplateSelection", "PSetGenieIntegratorSettings", "PSetChemStationIntegratorSettings",
                "PSetManualIDResult", "PSetChromPeakLabel" };
            var types = typeof(ParameterSet).Assembly.GetTypes().Where(t => typeof(ParameterSet).IsAssignableFrom(t) &&
                !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null).ToList();
            Assert.True(types.Count > 90);
            foreach (Type t in types)
            {
                var set = (IParameterSet)Activator.CreateInstance(t);
                // The failure message carries the type name and validation message so the failing
                // set is identified.
                Assert.True(set.Validate() || needInput.Contains(t.Name), t.Name + ": " + set.ValidationMessage);
                Assert.True(set.Clone().Equals(set), t.Name);
                // Empty strings in string lists are not written, by design.
                Assert.True(Read(Xml(set)).Equals(set) || t.Name == "PSetQualCompareDataFiles", t.Name);
                set.SetToDefault();
                Assert.True(set.Validate() || needInput.Contains(t.Name), t.Name);
            }
        }

        [Fact]
        public void SetsRoundTripThroughXmlAndMissingParametersGetDefaults()
        {
            var integrator = new PSetChemStationIntegratorSettings();
            // The count check after the loop expects two timed events once this set has been
            // written and read back.
            integrator.AddNewTimedEvent(null);
            integrator.PeakToValleyRatio = 250;
            IPSetRangeCollection mz = new PSetMzRangeCollection();
            RangeCollection ranges = mz.Ranges;
            ranges.Add(new MinMaxRange(100, 200));
            ranges.Add(new MinMaxRange(300.5, 310));
            mz.Ranges = ranges;
            mz.UseRanges = true;
            IPSetDeviceDelayInfo delays = new PSetDeviceDelayInfo();
            delays.Add(DeviceType.Quadrupole, 1);
            // Every entry gets a delay of 0.2, including the quadrupole entry just added, so the
            // written XML carries non-default values.
            foreach (IDeviceDelayInfoParameter delay in delays)
            {
                delay.Delay = 0.2;
            }
            foreach (IParameterSet set in new IParameterSet[] { integrator, mz, delays })
            {
                IParameterSet back = Read(Xml(set));
                Assert.IsType(set.GetType(), back);
                // All three comparisons must hold: the read-back set equals the original, a clone
                // equals it, and values match under ValueEquals.
                Assert.True(back.Equals(set) && set.Clone().Equals(set) && ((ParameterSet)back).ValueEquals(set), set.GetType().Name);
            }
            Assert.Equal(2, ((PSetChemStationIntegratorSettings)Read(Xml(integrator))).GetTimedEventsTable<PSetIntegrationEvent>().Count);
            // The second range keeps its position and its end of 310 after reading.
            Assert.Equal(310, ((IPSetRangeCollection)Read(Xml(mz))).Ranges[1].End);

            // Limits come back with the parameter that wrote them.
            T Back<T>(T p) where T : Parameter, new()
            {
                var back = new T();
                back.ReadXml(XmlReader.Create(new StringReader(Xml(p)), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment }));
                return back;
            }
            var limited = new DoubleParameter(5, 0);
            limited.SetLimits(new DoubleParameterLimit(0, 10, LimitType.Inclusive, LimitType.Exclusive));
            Assert.True(Back(limited).Equals(limited));
            var limitedList = new DoubleListParameter();
            // The list parameter reuses the same double limit of 0 to 10.
            limitedList.SetLimits(limited.Limits);
            Assert.True(Back(limitedList).Equals(limitedList));
            var limitedRanges = new RangeCollectionParameter();
            // The range collection limit combines the 0 to 10 limit with a second limit of 0 to 1.
            limitedRanges.SetLimits(new RangeCollectionParameterLimit(limited.Limits, new DoubleParameterLimit(0, 1)));
            Assert.True(Back(limitedRanges).Equals(limitedRanges));
            var limitedRange = new RangeParameter();
            limitedRange.SetLimits(new RangeParameterLimit(0, 10));
            Assert.True(Back(limitedRange).Equals(limitedRange));

            // An edit made to a cloned chromatogram definition is what gets written.
            var definitions = new PSetChromDefinitions();
            definitions.Append(new PSetExtractChrom());
            var edited = (PSetChromDefinitions)definitions.Clone();
            // Negating whatever value the original holds guarantees a change no matter what the
            // default is.
            edited.GetPSetExtractChrom(0).DoCycleSum = !definitions.GetPSetExtractChrom(0).DoCycleSum;
            Assert.True(Read(Xml(edited)).Equals(edited));

            var peakFilter = new PSetChromPeakFilter2();
            peakFilter.UsedForFragmentFormulaAnnotation = true;
            // The flag set to true must survive the round trip.
            Assert.True(((PSetChromPeakFilter2)Read(Xml(peakFilter))).UsedForFragmentFormulaAnnotation);

            var isotopologue = new PSetFindByIsotopologue();
            isotopologue.EicCoreAreaThresholdPct = 50;
            isotopologue.MzMatchTolerancePpm = 7;
            XElement element = XElement.Parse(Xml(isotopologue));
            // Removing the Parameter element whose id is the threshold key produces XML that lacks
            // that one parameter.
            element.Descendants("Parameter").Single(e => (string)e.Attribute("id") == PSetFindByIsotopologue.KeyEicCoreAreaThresholdPct).Remove();
            var older = (PSetFindByIsotopologue)Read(element.ToString());
            // The missing threshold reads back as 20, while the tolerance that was present keeps
            // its written value of 7.
            Assert.Equal(20, older.EicCoreAreaThresholdPct);
            Assert.Equal(7, older.MzMatchTolerancePpm);
        }

        [Fact]
        public void MsDeviceDelayIsFoundUnderMs1()
        {
            // Built for a QTOF with a delay of 0.3, the entry is found under the key "MS1" rather
            // than under a device type name.
            IPSetDeviceDelayInfo delays = new PSetDeviceDelayInfo(DeviceType.QTOF, 1, 0.3);
            IDeviceDelayInfoParameter ms1 = delays["MS1"] as IDeviceDelayInfoParameter;
            Assert.NotNull(ms1);
            Assert.Equal(0.3, ms1.Delay);
        }

        /// <summary>
        /// Resetting must restore values without changing the defaults themselves, checked by
        /// comparing with freshly constructed sets.
        /// </summary>
        [Fact]
        public void SetToDefaultLeavesTheDefaultsUntouched()
        {
            IPSetPrecision precision = new PSetPrecision();
            ((IParameterSet)precision).SetToDefault();
            precision.SetPrecisionInfo(DataValueType.XData, DataUnit.Minutes, new PrecisionInfo(DisplayPrecisionType.Digits, 6));
            ((IParameterSet)precision).SetToDefault();
            // After a custom minutes precision is reset, the set equals a new PSetPrecision.
            Assert.True(((IParameterSet)precision).Equals(new PSetPrecision()));

            var integrationEvent = new PSetIntegrationEvent();
            integrationEvent.SetToDefault();
            integrationEvent.IntegrationEvent.IsTimeEvent = !integrationEvent.IntegrationEvent.IsTimeEvent;
            integrationEvent.SetToDefault();
            Assert.True(integrationEvent.Equals(new PSetIntegrationEvent()));

            var titles = (ITitleElementListParameter)new PSetOtherChromPlotTitleDef()[PSetOtherChromPlotTitleDef.KeyElementList];
            titles.Value = titles.DefaultValue;
            // Even after the default list itself is assigned as the value, a reset still leaves
            // four title elements.
            titles.SetToDefault();
            Assert.Equal(4, titles.Value.Count);

            IPSetDeviceDelayInfo delays = new PSetDeviceDelayInfo();
            delays.Add(DeviceType.QTOF, 1);
            var qtof = delays.Cast<IDeviceDelayInfoParameter>().Single(p => p.DeviceType == DeviceType.QTOF);
            qtof.Delay = 0.35;
            qtof.SetToDefault();
            Assert.Equal(0, qtof.Delay);
            qtof.Delay = 0.35;
            // Both a reset of the single entry and a reset of the whole set bring the delay from
            // 0.35 back to 0.
            delays.SetToDefault();
            Assert.Equal(0, qtof.Delay);

            // Plot limits of 2 - 10 seconds, converted to minutes once.
            var report = new PSetCommonReportSettings();
            report.SetToDefault();
            Assert.True(report.ConvertUnits(new PSetUnits(), new AcquisitionMetaData()));
            // The upper plot limit of 10 becomes 10 / 60 ≈ 0.1667 minutes, compared to nine
            // decimal places.
            Assert.Equal(10 / 60.0, ((IRangeParameter)report[PSetCommonReportSettings.KeyUserChromPlotLimits]).Value.End, 9);
        }

        [Fact]
        public void UnitsAndPrecisionChangeWhatAParameterShows()
        {
            // The default precision shows minutes with 3 digits and seconds with 1.
            var time = new DoubleParameter(1.5, 1.5, DataValueType.XData, DataUnit.Minutes);
            // Format strings use the current culture on both sides, so the checks hold under any
            // locale.
            Assert.True(time.UpdatePrecision());
            Assert.Equal(1.5.ToString("F3"), time.ValueString);
            IPSetUnits units = new PSetUnits();
            units.ChromXValueUnitType = DataUnit.Seconds;
            Assert.True(time.ConvertUnits(units, new AcquisitionMetaData()));
            // Switching the chromatogram X unit to seconds turns 1.5 minutes into 90, shown with
            // one digit.
            Assert.Equal(90.0.ToString("F1"), time.ValueString);
            // The test expects a peak filter set to report false from ConvertUnits.
            Assert.False(new PSetChromPeakFilter().ConvertUnits(units, new AcquisitionMetaData()));

            IPSetPrecision precision = new PSetPrecision();
            precision.SetPrecisionInfo(DataValueType.XData, DataUnit.Nanometers, new PrecisionInfo(DisplayPrecisionType.Digits, 4));
            // The nanometer precision of 4 digits is registered through PrecisionLibrary, and
            // UpdatePrecision on a new parameter picks it up, giving "254.0000" in an invariant
            // culture.
            PrecisionLibrary.UpdatePrecisions(precision);
            var wavelength = new DoubleParameter(254, 254, DataValueType.XData, DataUnit.Nanometers);
            Assert.True(wavelength.UpdatePrecision());
            Assert.Equal(254.0.ToString("F4"), wavelength.ValueString);
        }
    }
}
