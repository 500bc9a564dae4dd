using System;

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
            m_s_attrDefs = CopyOfDefinitions("IsotopologueMsPeak", MfeMsPeakAttributeDefinitions);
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
