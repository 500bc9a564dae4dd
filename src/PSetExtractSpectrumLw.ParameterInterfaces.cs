/*
 * Explicit interface implementations that let the spectrum extraction settings be passed where an
 * IParameterSet, IParameter, ICollectionElement or IEnumerable is expected. Only three members
 * act: Applicable reads as true, ConversionSupport reads as None, and UsageKey reads and writes
 * the field m_usageKey. Almost every other member throws NotSupportedException. The exceptions are
 * the ConversionSupport setter, which refuses only one value, and ValueChangedEvent, which drops
 * subscriptions. Because the implementations are explicit, callers reach them only through a
 * reference of the interface type.
 */
using System;
using System.Collections;
using System.Xml;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The IParameterSet, IParameter, ICollectionElement and IEnumerable side of the adapter, as
    /// PSetExtractChromLw has it for its filter: members the spectrum filter cannot back throw
    /// NotSupportedException.
    /// </summary>
    public partial class PSetExtractSpectrumLw
    {
        /// <summary>
        /// Starts empty, so UsageKey reads as an empty string rather than null until something
        /// assigns it; it is the only state this part of the class keeps.
        /// </summary>
        private string m_usageKey = string.Empty;

        #region Implementation of IParameterSet

        /// <summary>
        /// Count, the key indexer and the enumerator all throw, so code that counts, looks up or
        /// walks a generic parameter set cannot inspect this object's contents.
        /// </summary>
        int IParameterSet.Count => throw new NotSupportedException();

        event ParameterChangedEventHandler IParameterSet.ParameterChangedEvent
        {
            add => throw new NotSupportedException();
            remove => throw new NotSupportedException();
        }

        bool IParameterSet.UpdateForAppFeatureConfigChanges()
        {
            throw new NotSupportedException();
        }

        IParameter IParameterSet.this[string parameterUsageKey] => throw new NotSupportedException();

        #endregion Implementation of IParameterSet

        #region Implementation of IParameter

        /// <summary>
        /// Reading always gives true; any attempt to set it, even to true, throws.
        /// </summary>
        bool IParameter.Applicable
        {
            get { return true; }
            set => throw new NotSupportedException();
        }

        ConversionSupport IParameter.ConversionSupport
        {
            get { return ConversionSupport.None; }
            // Only BasedOnDataValueType is refused, and with a plain Exception rather than
            // NotSupportedException; every other value is accepted and discarded, so the getter
            // keeps returning None.
            set
            {
                if (value == ConversionSupport.BasedOnDataValueType)
                {
                    throw new Exception("PSetExtractSpectrumLw cannot do unit conversion");
                }
            }
        }

        string IParameter.DefaultValueString => throw new NotSupportedException();

        string IParameter.DisplayName
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        string IParameter.ExtendedValueString => throw new NotSupportedException();

        long IParameter.FeatureConfigTag
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        string IParameter.GetUnitString(bool abbreviate)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// IsReportable and IsValid both throw on read as well as write, so report or validation
        /// code that queries each parameter of a set fails on this object.
        /// </summary>
        bool IParameter.IsReportable
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        bool IParameter.IsValid
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        string IParameter.LimitString(bool withType)
        {
            throw new NotSupportedException();
        }

        LimitType IParameter.MaximumLimitType
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        LimitType IParameter.MinimumLimitType
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        string IParameter.RecommendedFormat
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        void IParameter.SetToDefault()
        {
            throw new NotSupportedException();
        }

        string IParameter.UsageKey
        {
            // UsageKey is the one IParameter member with real storage; it returns whatever was
            // last assigned, including null.
            get { return m_usageKey; }
            set { m_usageKey = value; }
        }

        event ValidationSetEventHandler IParameter.ValidationSetEvent
        {
            add => throw new NotSupportedException();
            remove => throw new NotSupportedException();
        }

        /// <summary>
        /// Subscriptions are accepted and discarded, so no value-change events are ever raised.
        /// </summary>
        event ValueChangeEventHandler IParameter.ValueChangedEvent
        {
            add { }
            remove { }
        }

        string IParameter.ValueString => throw new NotSupportedException();

        #endregion Implementation of IParameter

        #region Implementation of ICollectionElement

        bool ICollectionElement.IsCollectionElementValid()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reading and writing XML through ICollectionElement both throw, so this object cannot be
        /// stored or restored as a collection element.
        /// </summary>
        void ICollectionElement.ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        void ICollectionElement.WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }

        #endregion Implementation of ICollectionElement

        #region Implementation of IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new NotSupportedException();
        }

        #endregion Implementation of IEnumerable
    }
}
