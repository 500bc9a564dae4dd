using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A mass spectral peak of a molecular feature: an MsPeak with the feature's retention time,
    /// retention width, volume and lowest isotope m/z.
    /// </summary>
    [Serializable]
    public class MfeMsPeak : MsPeak, IMfeMsPeak
    {
        private static AttributeDefinitions m_s_attrDefs;

        /// <summary>
        /// Gets the AttributeDefinitions of the MfeMsPeak class.
        /// </summary>
        public static AttributeDefinitions MfeMsPeakAttributeDefinitions
        {
            get { return m_s_attrDefs; }
        }

        static MfeMsPeak()
        {
            m_s_attrDefs = CopyOfDefinitions("MfeMsPeak", MSPeakAttributeDefinitions);
            m_s_attrDefs.Add(ResultAttribute.Center2D, typeof(double), DataValueType.AcqTime, true, false);
            m_s_attrDefs.Add(ResultAttribute.Width2D, typeof(double), DataValueType.AcqTime, true, false);
            m_s_attrDefs.Add(ResultAttribute.LowestIsotopeMz, typeof(double), DataValueType.Mz, false, false);
            m_s_attrDefs.Add(ResultAttribute.Volume, typeof(double), DataValueType.PeakVolume, true, false);
        }

        /// <summary>
        /// Initializes an empty peak.
        /// </summary>
        public MfeMsPeak()
        {
        }

        /// <summary>
        /// Initializes a new peak as a copy of the specified peak.
        /// </summary>
        public MfeMsPeak(MfeMsPeak source)
            : base(source)
        {
        }

        /// <summary>
        /// Adds the default units of the feature attributes.
        /// </summary>
        protected override void VInitializeUnitDictionary()
        {
            base.VInitializeUnitDictionary();
            UnitDictionary.AddToDictionary(UnitsDictionary, DataValueType.AcqTime, DataUnit.Minutes, true);
            UnitDictionary.AddToDictionary(UnitsDictionary, DataValueType.PeakVolume, DataUnit.Counts, true);
        }

        protected override PeakBase VClone()
        {
            return new MfeMsPeak(this);
        }

        protected override AttributeDefinitions VGetAttributeDefinitions()
        {
            return m_s_attrDefs;
        }

        /// <summary>
        /// Gets or sets the retention width in minutes (the same value as Width2D).
        /// </summary>
        public double Width2dInMinutes
        {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.Width2dInMinutes]; }
            set { ResultAttributeValueDictionary[ResultAttribute.Width2dInMinutes] = value; }
        }

        double IMfeMsPeak.Center2D
        {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.Center2D]; }
            set { ResultAttributeValueDictionary[ResultAttribute.Center2D] = value; }
        }

        double IMfeMsPeak.Width2D
        {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.Width2D]; }
            set { ResultAttributeValueDictionary[ResultAttribute.Width2D] = value; }
        }

        double IMfeMsPeak.LowestIsotopeMz
        {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.LowestIsotopeMz]; }
            set { ResultAttributeValueDictionary[ResultAttribute.LowestIsotopeMz] = value; }
        }

        double IMfeMsPeak.Volume
        {
            get { return (double)ResultAttributeValueDictionary[ResultAttribute.Volume]; }
            set { ResultAttributeValueDictionary[ResultAttribute.Volume] = value; }
        }
    }
}
