using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A text annotation on a plot, with a body and a tip anchored in the data.
    /// </summary>
    [Serializable]
    public class GenericAnnotation : ICloneable
    {
        private double m_bodyXDC;
        private AnchoredProperties m_anchoredProperties = new AnchoredProperties();

        /// <summary>
        /// Gets or sets the X of the body, in data units.
        /// </summary>
        public double BodyXDC
        {
            get { return m_bodyXDC; }
            set { m_bodyXDC = value; }
        }

        /// <summary>
        /// Gets the anchoring of the tip.
        /// </summary>
        public AnchoredProperties AnchoredProperties
        {
            get { return m_anchoredProperties; }
        }

        /// <summary>
        /// Copies the annotation and its anchoring.
        /// </summary>
        public object Clone()
        {
            GenericAnnotation copy = (GenericAnnotation)MemberwiseClone();
            copy.m_anchoredProperties = new AnchoredProperties();
            copy.m_anchoredProperties.TipDataX = m_anchoredProperties.TipDataX;
            return copy;
        }
    }
}
