/*
 * Holds one species label and five coelution-related scores as plain settable values, reachable
 * only through the IIonSpeciesScores interface. A new instance starts with every score set to NaN
 * and no species. Both clone paths go through the copy constructor, which reads the source through
 * the interface, so it can copy any implementation.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    using System;

    /// <summary>
    /// IonSpeciesScores is a data transfer object (like a structure) that stores
    /// various scores for determining coelution of ion species.
    /// </summary>
    [Serializable]
    public class IonSpeciesScores : IIonSpeciesScores, ICloneable
    {
        private int m_version;
        private int Version
        {
            get
            {
                return m_version;
            }
        }

        private double m_massScore;
        private double m_spacingScore;
        private double m_abundScore;
        private double m_msScore;
        private double m_abundWtdMsScore;
        private string m_species;

        /// <summary>
        /// Every score starts as NaN, not zero, so an unset score compares unequal to every number,
        /// itself included; test it with double.IsNaN. Species stays null until a caller sets it.
        /// </summary>
        public IonSpeciesScores()
        {
            m_massScore = double.NaN;
            m_spacingScore = double.NaN;
            m_abundScore = double.NaN;
            m_msScore = double.NaN;
            m_abundWtdMsScore = double.NaN;
            m_species = null;
        }

        /// <summary>
        /// Copies field by field through the interface getters, so src must not be null, since the
        /// first line already dereferences it. Species is a string and cannot be changed in place,
        /// so sharing its reference still leaves the copy independent of src.
        /// </summary>
        public IonSpeciesScores(IIonSpeciesScores src)
        {
            m_massScore = src.MassScore;
            m_spacingScore = src.SpacingScore;
            m_abundScore = src.AbundanceScore;
            m_msScore = src.MsScore;
            m_abundWtdMsScore = src.AbundWtdMsScore;
            m_species = src.Species;
        }

        #region IIonSpeciesScores Members
        double IIonSpeciesScores.AbundWtdMsScore
        {
            get
            {
                return m_abundWtdMsScore;
            }
            set
            {
                m_abundWtdMsScore = value;
            }
        }

        double IIonSpeciesScores.AbundanceScore
        {
            get
            {
                return m_abundScore;
            }
            set
            {
                m_abundScore = value;
            }
        }

        /// <summary>
        /// Both this and ICloneable.Clone return a new, separate instance built by the copy
        /// constructor. This one returns the interface type, so callers need no cast.
        /// </summary>
        IIonSpeciesScores IIonSpeciesScores.Clone()
        {
            return new IonSpeciesScores(this);
        }

        double IIonSpeciesScores.MassScore
        {
            get
            {
                return m_massScore;
            }
            set
            {
                m_massScore = value;
            }
        }

        double IIonSpeciesScores.MsScore
        {
            get
            {
                return m_msScore;
            }
            set
            {
                m_msScore = value;
            }
        }

        double IIonSpeciesScores.SpacingScore
        {
            get
            {
                return m_spacingScore;
            }
            set
            {
                m_spacingScore = value;
            }
        }

        string IIonSpeciesScores.Species
        {
            get
            {
                return m_species;
            }
            set
            {
                m_species = value;
            }
        }
        #endregion

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return new IonSpeciesScores(this);
        }

        #endregion
        
    }

}
