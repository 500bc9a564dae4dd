namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The fields a compound database search matches.
    /// </summary>
    public enum CpdDbSearchFields
    {
        FormulaAndAcqReten = 0,
        FormulaAndTables = 1,
        IdentAndAcqReten = 2
    }
}
