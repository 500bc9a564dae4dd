namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The adduct of peptide ions.
    /// </summary>
    public enum PeptideAdduct
    {
        None = 0
    }
}
