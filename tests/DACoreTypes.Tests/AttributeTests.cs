/*
 * Tests for the result-attribute containers. AttributeDefinitions registers attributes with their
 * value and data-value types, and the same object is then queried through
 * IResultAttributeDefinitions for names, descriptions and reverse lookups. One test serializes the
 * definitions by hand and rebuilds them to check that resource lookups survive. Other tests check
 * how ResultAttributeValueDictionary formats and converts values while updating the UnitDictionary
 * it was given, how UnitDictionary helpers store units, and how ResultAttributeBoolDictionary
 * keeps flags by key and by position.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using Agilent.MassSpectrometry.DataAnalysis;
using Xunit;

namespace DACoreTypes.Tests
{
    public class AttributeTests
    {
        [Fact]
        public void AttributeDefinitionsGiveNamesFromTheEmbeddedStrings()
        {
            AttributeDefinitions defs = new AttributeDefinitions("CpdGroup");
            defs.Add(ResultAttribute.AreaMax, typeof(double), DataValueType.AreaCounts);
            // Lookups go through the interface view of the same instance, so attributes added to
            // defs later also show up in names.
            IResultAttributeDefinitions names = defs;

            Assert.Equal("Max area across individual compounds", names.DisplayName(ResultAttribute.AreaMax, StringCasing.Unchanged));
            Assert.Equal("Max peak area across all samples.", names.AbbreviatedName(ResultAttribute.AreaMax));
            Assert.StartsWith("Max of compound peak areas", names.Description(ResultAttribute.AreaMax));
            Assert.Equal(ResultAttribute.AreaMax, names.AttributeFromDisplayName("Max area across individual compounds"));
            // Misses fail in two different ways: an unknown display name throws ArgumentException,
            // and asking for Area, which was never added to defs, throws
            // ArgumentOutOfRangeException instead of returning a default.
            Assert.Throws<ArgumentException>(() => names.AttributeFromDisplayName("no such name"));
            Assert.Throws<ArgumentOutOfRangeException>(() => names.DisplayName(ResultAttribute.Area, StringCasing.Unchanged));

            // This overload takes an explicit name and three flags; SupportedAttributes is
            // expected in the order the attributes were added.
            defs.Add(ResultAttribute.RetentionTime, "Time", typeof(double), DataValueType.AcqTime, false, false, true);
            Assert.Equal(new[] { ResultAttribute.AreaMax, ResultAttribute.RetentionTime }, names.SupportedAttributes);

            // Serialization is driven by hand: GetObjectData fills the info, and the non-public
            // (SerializationInfo, StreamingContext) constructor is then invoked by reflection, as
            // a formatter would do.
            SerializationInfo info = new SerializationInfo(typeof(AttributeDefinitions), new FormatterConverter());
            ((ISerializable)defs).GetObjectData(info, new StreamingContext());
            IResultAttributeDefinitions reread = (IResultAttributeDefinitions)Activator.CreateInstance(typeof(AttributeDefinitions),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { info, new StreamingContext() }, null);
            // The copy must resolve the same resource assembly and resource string as the
            // original, so the round trip has to keep what is needed to find the embedded strings.
            Assert.Equal(names.ResourceAssembly(ResultAttribute.AreaMax, StringType.Name), reread.ResourceAssembly(ResultAttribute.AreaMax, StringType.Name));
            Assert.Equal(defs.FindResourceString(ResultAttribute.AreaMax, StringType.Name, DataValueType.AreaCounts),
                ((AttributeDefinitions)reread).FindResourceString(ResultAttribute.AreaMax, StringType.Name, DataValueType.AreaCounts));
        }

        [Fact]
        public void AttributeWithSeveralSpellingsGetsItsResourceName()
        {
            // The expected display names are not the enum identifiers, so they have to come from
            // resource entries rather than from formatting the identifier.
            AttributeDefinitions defs = new AttributeDefinitions("Cpd");
            defs.Add(ResultAttribute.RetentionTime, typeof(double), DataValueType.AcqTime);
            defs.Add(ResultAttribute.Width, typeof(double), DataValueType.AcqTime);
            IResultAttributeDefinitions names = defs;

            Assert.Equal("Retention time", names.DisplayName(ResultAttribute.RetentionTime, StringCasing.Unchanged));
            Assert.Equal("Peak width at base", names.DisplayName(ResultAttribute.Width, StringCasing.Unchanged));
        }

        [Fact]
        public void ValueDictionaryFormatsRoundsAndConvertsMassError()
        {
            AttributeDefinitions defs = new AttributeDefinitions("MsPeak");
            defs.Add(ResultAttribute.Difference, typeof(double), DataValueType.MzDifference);
            defs.Add(ResultAttribute.Resolution, typeof(double), DataValueType.Resolution);
            // The value dictionary keeps this UnitDictionary instance, and each conversion below
            // is checked by reading the unit back from units itself.
            UnitDictionary units = new UnitDictionary();
            units.Add(DataValueType.MzDifference, DataUnit.Daltons);
            ResultAttributeValueDictionary values = new ResultAttributeValueDictionary(defs, units);
            values[ResultAttribute.Difference] = 1.23456;
            values[ResultAttribute.Resolution] = 0.5;
            IResultAttributes result = values;

            // The stored value stays 1.23456; only the formatted string and RoundedValue are cut
            // to two decimals.
            Assert.Equal(1.23.ToString("0.00"), result.ValueString(ResultAttribute.Difference));
            Assert.Equal(1.23, (double)result.RoundedValue(ResultAttribute.Difference));

            // Only the m/z difference unit is changed. Resolution has no entry in units, yet the
            // conversion still reports true.
            IPSetUnits newUnits = new PSetUnits();
            newUnits.MzDifferenceUnitType = DataUnit.PartsPerMillion;
            Assert.True(values.ConvertUnitsWithExceptions(newUnits, new AcquisitionMetaData(), false, null));
            Assert.Equal(2.46912, (double)values[ResultAttribute.Difference], 10);
            Assert.Equal(DataUnit.PartsPerMillion, units[DataValueType.MzDifference]);

            // A fresh PSetUnits converts the value back to 1.23456 and the unit back to Daltons,
            // so the ppm step loses nothing at 10 places.
            Assert.True(values.ConvertUnitsWithExceptions(new PSetUnits(), new AcquisitionMetaData(), false, null));
            Assert.Equal(1.23456, (double)values[ResultAttribute.Difference], 10);
            Assert.Equal(DataUnit.Daltons, units[DataValueType.MzDifference]);

            // Daltons to milliDaltons multiplies by 1000: 1.23456 becomes 1234.56, checked to 9
            // places.
            newUnits.MzDifferenceUnitType = DataUnit.MilliDaltons;
            Assert.True(values.ConvertUnitsWithExceptions(newUnits, new AcquisitionMetaData(), false, null));
            Assert.Equal(1234.56, (double)values[ResultAttribute.Difference], 9);
            Assert.Equal(DataUnit.MilliDaltons, units[DataValueType.MzDifference]);
        }

        [Fact]
        public void UnitDictionaryKeepsOneUnitPerValueType()
        {
            UnitDictionary units = new UnitDictionary();
            // Of these three calls, only the MzDifference entry is expected to be stored, so Count
            // stays 1.
            UnitDictionary.AddToDictionary(units, DataValueType.MzDifference, DataUnit.MilliDaltons, false);
            UnitDictionary.AddToDictionary(units, DataValueType.MassError, DataUnit.Ppm, false);
            UnitDictionary.UpdateDictionaryUnits(units, DataValueType.ChromXValue, DataUnit.Minutes, false);
            Assert.Equal(1, units.Count);
            Assert.Equal(DataUnit.MilliDaltons, units[DataValueType.MzDifference]);

            // Changing the copy leaves the original at MilliDaltons, so the copy constructor gives
            // the new dictionary its own entries.
            UnitDictionary copy = new UnitDictionary(units);
            UnitDictionary.UpdateDictionaryUnits(copy, DataValueType.MzDifference, DataUnit.Ppm, false);
            Assert.Equal(DataUnit.Ppm, copy[DataValueType.MzDifference]);
            Assert.Equal(DataUnit.MilliDaltons, units[DataValueType.MzDifference]);
        }

        [Fact]
        public void BoolDictionaryKeepsAndClearsFlags()
        {
            ResultAttributeBoolDictionary flags = new ResultAttributeBoolDictionary();
            flags.Add(ResultAttribute.AreaMax, true);
            flags.Add(ResultAttribute.RetentionTime, true);
            // Setting an existing key overwrites its flag instead of adding an entry, so Count
            // stays 2.
            flags[ResultAttribute.AreaMax] = false;

            Assert.Equal(2, flags.Count);
            Assert.False(flags[ResultAttribute.AreaMax]);
            Assert.True(flags[ResultAttribute.RetentionTime]);
            // The integer indexer returns the key at that position in insertion order, here the
            // second key added.
            Assert.Equal(ResultAttribute.RetentionTime, flags[1]);
            Assert.False(flags.ContainsKey(ResultAttribute.Area));
            // A missing key throws ArgumentOutOfRangeException rather than KeyNotFoundException.
            Assert.Throws<ArgumentOutOfRangeException>(() => flags[ResultAttribute.Area]);
        }
    }
}
