/*
 * Defines a mass spectral peak whose values live in a per-instance attribute dictionary, described
 * by one static set of attribute definitions that every instance shares. The static constructor
 * copies the base peak definitions, then adds the stored attributes and the computed ones such as
 * Height, Mz and IonSpecies. Reads by attribute go through VAttributeValue or
 * VCalculatedAttributeValues. These first check that the stored values behind the attribute exist,
 * then read through the explicit IPeak and IMsPeak members. The parameterless constructor attaches
 * the definitions and default units; the copy constructor does not call InitializeInstance and
 * leaves copying to PeakBase(source).
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A peak of a mass spectrum: position (m/z), height and the identification attributes.
    /// </summary>
    /// <remarks>
    /// The height is stored under YValue and the apex under YValueMax; Height, Abundance and
    /// MaxY are computed views of them, and Mz is a computed view of CenterX, so readers that ask
    /// for any of these names see what the writers set.
    /// </remarks>
    [Serializable]
    public class MsPeak : PeakBase, IMsPeak
    {
        /// <summary>
        /// Built once in the static constructor and returned by both static properties; MfeMsPeak
        /// builds its own definitions from a copy of this set instead of adding to it.
        /// </summary>
        private static AttributeDefinitions m_s_attrDefs;
        /// <summary>
        /// Returned by VGetUnitChangeTypes, so m/z is the only value type this peak lists for unit
        /// changes.
        /// </summary>
        private static readonly DataValueType[] m_s_unitChangeTypes = new DataValueType[] { DataValueType.Mz };

        /// <summary>
        /// Gets the AttributeDefinitions of the MsPeak class.
        /// </summary>
        public static AttributeDefinitions MSPeakAttributeDefinitions
        {
            get { return m_s_attrDefs; }
        }

        /// <summary>
        /// Gets the attribute definitions of the MsPeak class.
        /// </summary>
        public static IResultAttributeDefinitions PeakAttributeDefs
        {
            // The same object as MSPeakAttributeDefinitions, exposed through the
            // IResultAttributeDefinitions interface.
            get { return m_s_attrDefs; }
        }

        static MsPeak()
        {
            // Starting from a copy keeps the MS-specific additions out of the base peak
            // definitions; the copy drops each source category (see CopyOfDefinitions).
            m_s_attrDefs = CopyOfDefinitions("MsPeak", PeakBaseAttributeDefinitions);
            // CenterX holds the observed m/z; the computed Mz attribute and both m/z difference
            // values read it.
            m_s_attrDefs.Add(ResultAttribute.CenterX, typeof(double), DataValueType.Mz, true, true);
            // YValue holds the height and YValueMax the apex; IPeak.Height and IPeak.MaxY read and
            // write these keys, and the computed Height, Abundance and MaxY attributes report a
            // value only when the keys are present.
            m_s_attrDefs.Add(ResultAttribute.YValue, typeof(double), DataValueType.Abundance, false, false, false);
            m_s_attrDefs.Add(ResultAttribute.YValueMax, typeof(double), DataValueType.Abundance, false, false, false);
            m_s_attrDefs.Add(ResultAttribute.ResolutionStandardCentroid, typeof(double), DataValueType.Ratio, false, false);
            m_s_attrDefs.Add(ResultAttribute.ChargeState, typeof(int), DataValueType.Int32, true, false);
            m_s_attrDefs.Add(ResultAttribute.IsotopeCluster, typeof(int), DataValueType.Int32, true, false);
            m_s_attrDefs.Add(ResultAttribute.SaturationWarning, typeof(bool), DataValueType.None, true, false);
            // Together with CenterX, this gives the absolute and relative m/z differences computed
            // further down.
            m_s_attrDefs.Add(ResultAttribute.CalculatedMz, typeof(double), DataValueType.Mz, true, false);
            m_s_attrDefs.Add(ResultAttribute.CalcMzIsAnchorYesNo, typeof(bool), DataValueType.None, false, false);
            m_s_attrDefs.Add(ResultAttribute.ObservedIonType, typeof(ObservedIonType), DataValueType.None, false, false);
            m_s_attrDefs.Add(ResultAttribute.CompoundName, typeof(string), DataValueType.None, true, false);
            // The target, generated and reference species and formulas are the candidates that
            // IonSpecies and SummaryMolecularFormula choose among, target first and reference
            // last.
            m_s_attrDefs.Add(ResultAttribute.GeneratedFormulaIonSpecies, typeof(string), DataValueType.None, true, false);
            m_s_attrDefs.Add(ResultAttribute.GeneratedMolecularFormula, typeof(string), DataValueType.None, true, false);
            m_s_attrDefs.Add(ResultAttribute.NeutralLossFormula, typeof(string), DataValueType.None, true, false);
            m_s_attrDefs.Add(ResultAttribute.ProductIonName, typeof(string), DataValueType.None, true, false);
            m_s_attrDefs.Add(ResultAttribute.ReferenceIonSpecies, typeof(string), DataValueType.None, true, false);
            m_s_attrDefs.Add(ResultAttribute.ReferenceMolecularFormula, typeof(string), DataValueType.None, true, false);
            m_s_attrDefs.Add(ResultAttribute.TargetCpdIonSpecies, typeof(string), DataValueType.None, true, false);
            m_s_attrDefs.Add(ResultAttribute.TargetMolecularFormula, typeof(string), DataValueType.None, true, false);
            m_s_attrDefs.Add(ResultAttribute.SignalToNoise, typeof(double), DataValueType.Ratio, true, false);
            m_s_attrDefs.Add(ResultAttribute.RetentionTime, typeof(double), DataValueType.AcqTime, false, false);
            m_s_attrDefs.Add(ResultAttribute.ChargedMonoisotopicMass, typeof(double), DataValueType.Mass, true, false);
            m_s_attrDefs.Add(ResultAttribute.NeutralMonoisotopicMass, typeof(double), DataValueType.NeutralMonoisotopicMass, true, false);

            // Computed views: stored under another attribute, read under these names.
            ResultAttribute[] computed = new ResultAttribute[] { ResultAttribute.Height, ResultAttribute.MaxY,
                ResultAttribute.Abundance, ResultAttribute.Mz, ResultAttribute.IonSpecies, ResultAttribute.SummaryMolecularFormula,
                ResultAttribute.AbsoluteMzDifference, ResultAttribute.RelativeMzDifference };
            // The three arrays run in parallel: types[i] and dvTypes[i] describe computed[i], so
            // adding a computed attribute needs an entry at the same position in each array.
            Type[] types = new Type[] { typeof(double), typeof(double), typeof(double), typeof(double), typeof(string), typeof(string), typeof(double), typeof(double) };
            DataValueType[] dvTypes = new DataValueType[] { DataValueType.Abundance, DataValueType.Abundance, DataValueType.Abundance,
                DataValueType.Mz, DataValueType.None, DataValueType.None, DataValueType.MzDifference, DataValueType.Ratio };
            for (int i = 0; i < computed.Length; i++)
            {
                // Entries 0 to 3 are Height, MaxY, Abundance and Mz, and among them only Height is
                // flagged; every entry after index 3 is. Example: i = 0 gives true, i = 1 (MaxY)
                // false, i = 4 (IonSpecies) true.
                bool forTable = computed[i] == ResultAttribute.Height || i > 3;
                // Going by the argument order used in CopyOfDefinitions, each computed attribute
                // gets an empty category, is not a key, is marked computed, and takes forTable
                // both for object-label and for table suitability.
                m_s_attrDefs.Add(computed[i], String.Empty, types[i], dvTypes[i], forTable, false, forTable, true);
            }
        }

        /// <summary>
        /// New definitions under the resource prefix, holding every definition of the source
        /// with no category.
        /// </summary>
        protected static AttributeDefinitions CopyOfDefinitions(string resourcePrefix, AttributeDefinitions source)
        {
            AttributeDefinitions defs = new AttributeDefinitions(resourcePrefix);
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in source.Dictionary)
            {
                ResultAttributeInfo info = kvp.Value;
                // Each entry is re-added with an empty category and every other property
                // unchanged, IsComputed included, so computed attributes of the source stay
                // computed in the copy.
                defs.Add(kvp.Key, String.Empty, info.Type, info.DataValueType, info.SuitableForObjectLabel, info.IsAKey, info.SuitableForTable, info.IsComputed);
            }
            return defs;
        }

        /// <summary>
        /// Initializes an empty peak with the default units.
        /// </summary>
        public MsPeak()
        {
            // The copy constructor below skips this call, so definitions and units for a copy come
            // only from PeakBase(source).
            InitializeInstance();
        }

        /// <summary>
        /// Initializes a new peak as a copy of the specified peak.
        /// </summary>
        public MsPeak(MsPeak source)
            : base(source)
        {
        }

        private void InitializeInstance()
        {
            // VGetAttributeDefinitions is virtual, so an MfeMsPeak gets its larger definitions
            // here; its static field is already set, because a static constructor runs before any
            // instance constructor.
            ResultAttributeValueDictionary.AttrDefDictionary = VGetAttributeDefinitions();
            // Also virtual: the MfeMsPeak override adds minutes and counts after this class adds
            // Thomsons for m/z.
            VInitializeUnitDictionary();
        }

        /// <summary>
        /// Adds the default m/z unit to the unit dictionary.
        /// </summary>
        protected override void VInitializeUnitDictionary()
        {
            // Base units go in first, so a derived override that calls this method gets the m/z
            // unit before it adds its own units.
            base.VInitializeUnitDictionary();
            UnitDictionary.AddToDictionary(UnitsDictionary, DataValueType.Mz, DataUnit.Thomsons, true);
        }

        #region PeakBase overrides

        protected override PeakBase VClone()
        {
            // Uses the copy constructor; MfeMsPeak overrides this method so that its clones keep
            // the derived type.
            return new MsPeak(this);
        }

        protected override AttributeDefinitions VGetAttributeDefinitions()
        {
            // Returns the shared static definitions, not a per-instance copy, so any change made
            // through the result applies to every MsPeak.
            return m_s_attrDefs;
        }

        protected override DataValueType[] VGetUnitChangeTypes()
        {
            // Returns the static array itself, so every instance reports the same single entry,
            // Mz.
            return m_s_unitChangeTypes;
        }

        /// <summary>
        /// Height, MaxY and CenterX go through the IPeak members, which derived peaks may
        /// re-implement; everything else is read from the value dictionary.
        /// </summary>
        protected override object VAttributeValue(ResultAttribute attribute)
        {
            // Each case checks the stored key before reading, because the explicit getters unbox
            // the dictionary value to double. Example: with no YValue stored, asking for Abundance
            // gives null.
            switch (attribute)
            {
                case ResultAttribute.Height:
                case ResultAttribute.Abundance:
                    // Height and Abundance are both the stored YValue, read through IPeak.Height
                    // so that a re-implementation in a derived peak is used.
                    return HasStoredValue(ResultAttribute.YValue) ? (object)((IPeak)this).Height : null;
                case ResultAttribute.MaxY:
                    return HasStoredValue(ResultAttribute.YValueMax) ? (object)((IPeak)this).MaxY : null;
                case ResultAttribute.CenterX:
                case ResultAttribute.Mz:
                    // CenterX is checked by its key and read through IPeak.CenterX, which this
                    // class does not implement itself; Mz is the same value under another name.
                    return HasStoredValue(ResultAttribute.CenterX) ? (object)((IPeak)this).CenterX : null;
                default:
                    // Every other attribute is looked up directly by its key.
                    return ResultAttributeValueDictionary[attribute];
            }
        }

        /// <summary>
        /// Decides whether a computed attribute can be derived from the stored attributes it
        /// depends on.
        /// </summary>
        protected override bool VCalculatedAttributeHasValue(ResultAttribute attribute)
        {
            switch (attribute)
            {
                case ResultAttribute.Height:
                case ResultAttribute.Abundance:
                    return HasStoredValue(ResultAttribute.YValue);
                case ResultAttribute.MaxY:
                    return HasStoredValue(ResultAttribute.YValueMax);
                case ResultAttribute.Mz:
                    return HasStoredValue(ResultAttribute.CenterX);
                case ResultAttribute.IonSpecies:
                    // True when any of the three species strings is non-empty; FirstString tries
                    // target, then generated, then reference.
                    return FirstString(ResultAttribute.TargetCpdIonSpecies, ResultAttribute.GeneratedFormulaIonSpecies, ResultAttribute.ReferenceIonSpecies).Length > 0;
                case ResultAttribute.SummaryMolecularFormula:
                    return FirstString(ResultAttribute.TargetMolecularFormula, ResultAttribute.GeneratedMolecularFormula, ResultAttribute.ReferenceMolecularFormula).Length > 0;
                case ResultAttribute.AbsoluteMzDifference:
                case ResultAttribute.RelativeMzDifference:
                    // Both m/z values must be stored, because the difference getters unbox
                    // CalculatedMz and CenterX.
                    return HasStoredValue(ResultAttribute.CalculatedMz) && HasStoredValue(ResultAttribute.CenterX);
                default:
                    // Attributes not computed here fall back to PeakBase.
                    return base.VCalculatedAttributeHasValue(attribute);
            }
        }

        protected override object VCalculatedAttributeValues(ResultAttribute attribute)
        {
            // The guard means each getter below runs only when its inputs exist. For IonSpecies
            // with all three strings empty, this returns null rather than the empty string
            // FirstString would give.
            if (!VCalculatedAttributeHasValue(attribute))
            {
                return null;
            }
            switch (attribute)
            {
                case ResultAttribute.IonSpecies:
                    return ((IMsPeak)this).IonSpecies;
                case ResultAttribute.SummaryMolecularFormula:
                    return ((IMsPeak)this).SummaryMolecularFormula;
                case ResultAttribute.AbsoluteMzDifference:
                    return ((IMsPeak)this).AbsoluteMzDifference;
                case ResultAttribute.RelativeMzDifference:
                    return ((IMsPeak)this).RelativeMzDifference;
                case ResultAttribute.Height:
                case ResultAttribute.Abundance:
                    // Height and Abundance both return the YValue through IPeak.Height.
                    return ((IPeak)this).Height;
                case ResultAttribute.MaxY:
                    return ((IPeak)this).MaxY;
                case ResultAttribute.Mz:
                    return ((IPeak)this).CenterX;
                default:
                    return base.VCalculatedAttributeValues(attribute);
            }
        }

        #endregion

        /// <summary>
        /// Presence is tested by key only; the stored value itself is not examined.
        /// </summary>
        private bool HasStoredValue(ResultAttribute attribute)
        {
            return ResultAttributeValueDictionary.ContainsKey(attribute);
        }

        /// <summary>
        /// Returns the first string that is neither null nor empty, in the order given, or
        /// String.Empty if there is none; the as cast skips any stored value that is not a string.
        /// Example: target empty, generated set and reference set gives the generated value.
        /// </summary>
        private string FirstString(params ResultAttribute[] attributes)
        {
            foreach (ResultAttribute attribute in attributes)
            {
                string s = ResultAttributeValueDictionary[attribute] as string;
                if (!String.IsNullOrEmpty(s))
                {
                    return s;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Casts the stored value straight to string, with no fallback to other attributes, unlike
        /// FirstString.
        /// </summary>
        private string StringValue(ResultAttribute attribute)
        {
            return (string)ResultAttributeValueDictionary[attribute];
        }

        #region IPeak members stored under other attributes

        double IPeak.Height
        {
            // Setting Height writes YValue, which also makes the computed Height and Abundance
            // attributes report a value.
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.YValue]; }
            set { ResultAttributeValueDictionary[ResultAttribute.YValue] = value; }
        }

        double IPeak.MaxY
        {
            // Setting MaxY writes YValueMax, after which the computed MaxY attribute reports a
            // value.
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.YValueMax]; }
            set { ResultAttributeValueDictionary[ResultAttribute.YValueMax] = value; }
        }

        #endregion

        #region IMsPeak Members

        double IMsPeak.AbsoluteMzDifference
        {
            // Calculated minus observed, in m/z units. Example: CalculatedMz 500.0 and CenterX
            // 499.999 give about 0.001.
            get { return ((IMsPeak)this).CalculatedMz - ((IPeak)this).CenterX; }
        }

        double IMsPeak.RelativeMzDifference
        {
            get
            {
                double centerX = ((IPeak)this).CenterX;
                // Parts per million relative to the observed m/z. Example: CalculatedMz 500.001
                // and CenterX 500.0 give 1e6 * 0.001 / 500.0, about 2.0 ppm. A CenterX of 0 gives
                // infinity or NaN under double arithmetic, not an exception.
                return 1e6 * (((IMsPeak)this).CalculatedMz - centerX) / centerX;
            }
        }

        double IMsPeak.CalculatedMz
        {
            // Both difference getters read the calculated m/z through this member.
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.CalculatedMz]; }
            set { ResultAttributeValueDictionary[ResultAttribute.CalculatedMz] = value; }
        }

        bool IMsPeak.CalculatedMzIsAnchor
        {
            // Stored under CalcMzIsAnchorYesNo, a key whose name differs from this member's name.
            get { return (bool)ResultAttributeValueDictionary[ResultAttribute.CalcMzIsAnchorYesNo]; }
            set { ResultAttributeValueDictionary[ResultAttribute.CalcMzIsAnchorYesNo] = value; }
        }

        int IMsPeak.ChargeState
        {
            get { return (int)ResultAttributeValueDictionary[ResultAttribute.ChargeState]; }
            set { ResultAttributeValueDictionary[ResultAttribute.ChargeState] = value; }
        }

        int IMsPeak.IsotopeCluster
        {
            get { return (int)ResultAttributeValueDictionary[ResultAttribute.IsotopeCluster]; }
            set { ResultAttributeValueDictionary[ResultAttribute.IsotopeCluster] = value; }
        }

        bool IMsPeak.SaturationWarning
        {
            get { return (bool)ResultAttributeValueDictionary[ResultAttribute.SaturationWarning]; }
            set { ResultAttributeValueDictionary[ResultAttribute.SaturationWarning] = value; }
        }

        ObservedIonType IMsPeak.ObservedIonType
        {
            get { return (ObservedIonType)ResultAttributeValueDictionary[ResultAttribute.ObservedIonType]; }
            set { ResultAttributeValueDictionary[ResultAttribute.ObservedIonType] = value; }
        }

        /// <summary>
        /// The target species when set, else the generated one, else the reference one.
        /// </summary>
        string IMsPeak.IonSpecies
        {
            // VCalculatedAttributeValues reads this only after VCalculatedAttributeHasValue has
            // found a non-empty candidate.
            get { return FirstString(ResultAttribute.TargetCpdIonSpecies, ResultAttribute.GeneratedFormulaIonSpecies, ResultAttribute.ReferenceIonSpecies); }
        }

        string IMsPeak.CompoundName
        {
            get { return StringValue(ResultAttribute.CompoundName); }
            set { ResultAttributeValueDictionary[ResultAttribute.CompoundName] = value; }
        }

        string IMsPeak.GeneratedFormulaIonSpecies
        {
            get { return StringValue(ResultAttribute.GeneratedFormulaIonSpecies); }
            set { ResultAttributeValueDictionary[ResultAttribute.GeneratedFormulaIonSpecies] = value; }
        }

        string IMsPeak.GeneratedMolecularFormula
        {
            get { return StringValue(ResultAttribute.GeneratedMolecularFormula); }
            set { ResultAttributeValueDictionary[ResultAttribute.GeneratedMolecularFormula] = value; }
        }

        string IMsPeak.NeutralLossFormula
        {
            get { return StringValue(ResultAttribute.NeutralLossFormula); }
            set { ResultAttributeValueDictionary[ResultAttribute.NeutralLossFormula] = value; }
        }

        string IMsPeak.ProductIonName
        {
            get { return StringValue(ResultAttribute.ProductIonName); }
            set { ResultAttributeValueDictionary[ResultAttribute.ProductIonName] = value; }
        }

        string IMsPeak.ReferenceIonSpecies
        {
            get { return StringValue(ResultAttribute.ReferenceIonSpecies); }
            set { ResultAttributeValueDictionary[ResultAttribute.ReferenceIonSpecies] = value; }
        }

        string IMsPeak.ReferenceMolecularFormula
        {
            get { return StringValue(ResultAttribute.ReferenceMolecularFormula); }
            set { ResultAttributeValueDictionary[ResultAttribute.ReferenceMolecularFormula] = value; }
        }

        /// <summary>
        /// The target formula when set, else the generated one, else the reference one.
        /// </summary>
        string IMsPeak.SummaryMolecularFormula
        {
            // Same priority as IonSpecies, applied to the three formula attributes.
            get { return FirstString(ResultAttribute.TargetMolecularFormula, ResultAttribute.GeneratedMolecularFormula, ResultAttribute.ReferenceMolecularFormula); }
        }

        string IMsPeak.TargetCpdIonSpecies
        {
            // Because target values come first in IonSpecies and SummaryMolecularFormula, a
            // non-empty target hides the generated and reference values in those summaries.
            get { return StringValue(ResultAttribute.TargetCpdIonSpecies); }
            set { ResultAttributeValueDictionary[ResultAttribute.TargetCpdIonSpecies] = value; }
        }

        string IMsPeak.TargetMolecularFormula
        {
            get { return StringValue(ResultAttribute.TargetMolecularFormula); }
            set { ResultAttributeValueDictionary[ResultAttribute.TargetMolecularFormula] = value; }
        }

        #endregion
    }
}
