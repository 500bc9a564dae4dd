/*
 * Holds everything recorded about one compound match: its chromatographic peak measurements,
 * retention time and window, mass, charge range, spectrum, extracted ion chromatogram, identifiers
 * and notes. The class has no logic of its own, and each property reads and writes only its own
 * backing field without validation. Unset numbers are marked with sentinel values instead of
 * nullable types, so readers must test for those sentinels before using a value.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    internal class CompoundMatch
    {
        /// <summary>
        /// Unset doubles start as NaN, not zero. Test them with double.IsNaN, because a comparison
        /// such as x == double.NaN is false even when x is NaN.
        /// </summary>
        private double m_Abundance = double.NaN;
        /// <summary>
        /// Integer fields here and below use -1 to mean "not set", so a real value of -1 cannot be
        /// told apart from an unset one.
        /// </summary>
        private int m_ChromPeakId = -1;
        private double m_RT = double.NaN;
        private ISpectrum m_Spectrum;
        private IPeak m_ChromPeak;
        private IChromatogram m_EIC;
        /// <summary>
        /// Unlike the other doubles, this starts at 0 rather than NaN, so an unscored match reads
        /// the same as a genuine score of zero.
        /// </summary>
        private double m_MatchScore;
        private double m_SignificantIonMz = double.NaN;
        private string m_MolecularFormula;
        /// <summary>
        /// Mixed is the starting polarity until a caller assigns a specific one.
        /// </summary>
        private IonPolarity m_IonPolarity = IonPolarity.Mixed;
        private int m_ionCount = -1;
        private double m_chromPeakHeight = double.NaN;
        private double m_chromPeakWidth = double.NaN;
        private double m_chromPeakArea = double.NaN;
        private double m_basePeakMz = double.NaN;
        private double m_startTime = double.NaN;
        private double m_endTime = double.NaN;
        private double m_mass = double.NaN;
        private string m_KeggId;
        /// <summary>
        /// Nothing checks that MinZ &lt;= MaxZ or that ZCount agrees with that range.
        /// </summary>
        private int minZ = -1;
        private int maxZ = -1;
        private int zCount = -1;
        private string m_CasId;
        /// <summary>
        /// Defaults to false, so a match never checked for saturation reads as unsaturated.
        /// </summary>
        private bool m_isSaturated = false;
        private string m_Notes;

        public double BasePeakMz
        {
            get { return m_basePeakMz; }
            set { m_basePeakMz = value; }
        }

        /// <summary>
        /// Nothing checks that StartTime &lt;= EndTime or that RT falls between them.
        /// </summary>
        public double StartTime
        {
            get { return m_startTime; }
            set { m_startTime = value; }
        }

        public double EndTime
        {
            get { return m_endTime; }
            set { m_endTime = value; }
        }

        public double Mass
        {
            get { return m_mass; }
            set { m_mass = value; }
        }

        public int MinZ { get => minZ; set => minZ = value; }
        public int MaxZ { get => maxZ; set => maxZ = value; }
        public int ZCount { get => zCount; set => zCount = value; }
        public ISpectrum Spectrum
        {
            get { return m_Spectrum; }
            set { m_Spectrum = value; }
        }

        /// <summary>
        /// The peak object and the separate ChromPeakHeight, ChromPeakWidth and ChromPeakArea
        /// values are stored independently. Assigning a new peak leaves those numbers unchanged.
        /// </summary>
        public IPeak ChromPeak
        {
            get { return m_ChromPeak; }
            set { m_ChromPeak = value; }
        }

        public IChromatogram EIC
        {
            get { return m_EIC; }
            set { m_EIC = value; }
        }

        public double MatchScore
        {
            get { return m_MatchScore; }
            set { m_MatchScore = value; }
        }

        public double ChromPeakHeight
        {
            get { return m_chromPeakHeight; }
            set { m_chromPeakHeight = value; }
        }

        public double ChromPeakWidth
        {
            get { return m_chromPeakWidth; }
            set { m_chromPeakWidth = value; }
        }

        public double ChromPeakArea
        {
            get { return m_chromPeakArea; }
            set { m_chromPeakArea = value; }
        }

        public bool IsSaturated { get => m_isSaturated; set => m_isSaturated = value; }
        public int IonCount { get => m_ionCount; set => m_ionCount = value; }
        public IonPolarity IonPolarity { get => m_IonPolarity; set => m_IonPolarity = value; }
        public double Abundance { get => m_Abundance; set => m_Abundance = value; }
        public int ChromPeakId { get => m_ChromPeakId; set => m_ChromPeakId = value; }
        public string MolecularFormula { get => m_MolecularFormula; set => m_MolecularFormula = value; }
        public double SignificantIonMz { get => m_SignificantIonMz; set => m_SignificantIonMz = value; }
        public string KeggId { get => m_KeggId; set => m_KeggId = value; }
        public string CasId { get => m_CasId; set => m_CasId = value; }
        public string Notes { get => m_Notes; set => m_Notes = value; }
        public double RT { get => m_RT; set => m_RT = value; }
    }


}
