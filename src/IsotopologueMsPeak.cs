using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A molecular feature peak of an isotopologue, which also holds the height corrected for
    /// the natural isotope abundance.
    /// </summary>
    [Serializable]
    public class IsotopologueMsPeak : MfeMsPeak, IIsotopologueMsPeak
    {
        private static AttributeDefinitions m_s_attrDefs;

        static IsotopologueMsPeak()
        {
            m_s_attrDefs = new AttributeDefinitions("IsotopologueMsPeak");
            foreach (KeyValuePair<ResultAttribute, ResultAttributeInfo> kvp in MfeMsPeakAttributeDefinitions.Dictionary)
            {
                ResultAttributeInfo info = kvp.Value;
                m_s_attrDefs.Add(kvp.Key, String.Empty, info.Type, info.DataValueType, info.SuitableForObjectLabel, info.IsAKey, info.SuitableForTable, info.IsComputed);
            }
            m_s_attrDefs.Add(ResultAttribute.CorrectedHeight, typeof(double), DataValueType.Abundance, true, false);
        }

        /// <summary>
        /// Initializes an empty peak.
        /// </summary>
        public IsotopologueMsPeak()
        {
        }

        /// <summary>
        /// Initializes a new peak as a copy of the specified peak.
        /// </summary>
        public IsotopologueMsPeak(IsotopologueMsPeak source)
            : base(source)
        {
        }

        protected override PeakBase VClone()
        {
            return new IsotopologueMsPeak(this);
        }

        protected override AttributeDefinitions VGetAttributeDefinitions()
        {
            return m_s_attrDefs;
        }

        double IIsotopologueMsPeak.CorrectedHeight
        {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.CorrectedHeight]; }
            set { ResultAttributeValueDictionary[ResultAttribute.CorrectedHeight] = value; }
        }
    }
}
