namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// How the mass defect tolerance is given.
    /// </summary>
    public enum MassDefectToleranceType
    {
        Constant = 0,
        DefectDependent = 1,
        Asymetric = 2
    }
}
