namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A compound found in a data file by one of the compound finders.
    /// </summary>
    public class Compound
    {
        /// <summary>
        /// Category of the identification attributes, which are shown whatever the configuration hides.
        /// </summary>
        public const string c_Bio = "Bio";

        private IAcqMetaData m_acqMetaData;

        /// <summary>
        /// The acquisition data of the file the compound was found in.
        /// </summary>
        public IAcqMetaData AcquisitionMetaData
        {
            get { return m_acqMetaData; }
            set { m_acqMetaData = value; }
        }
    }
}
