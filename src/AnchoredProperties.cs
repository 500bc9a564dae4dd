using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Where an annotation's tip is anchored in the data.
    /// </summary>
    [Serializable]
    public class AnchoredProperties
    {
        private double m_tipDataX;

        /// <summary>
        /// Gets or sets the X of the tip, in data units.
        /// </summary>
        public double TipDataX
        {
            get { return m_tipDataX; }
            set { m_tipDataX = value; }
        }
    }
}
