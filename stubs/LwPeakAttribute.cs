// Stands in for the peak attributes of the outside lightweight data types.

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The attributes of a lightweight peak.
    /// </summary>
    public enum LwPeakAttribute
    {
        Height = 0,
        Area = 1,
        ApexY = 2,
        CenterX = 3,
        kCenterX = CenterX,
        DataX = CenterX,
        PeakStartMz = CenterX,
        StartX = 4,
        EndX = 5,
        StartY = 6,
        EndY = 7,
        StartIndex = 8,
        EndIndex = 9,
        Fwhm = 10,
        BaseStartY = 11,
        BaseEndY = 12,
        BaseStartFlag = 13,
        BaseEndFlag = 14,
        Warning = 15,
        kWarning = Warning,
        Charge = 16,
        kZ = Charge,
        ClusterId = 17,
        kClusterId = ClusterId,
        IonSpecies = 18,
        kIonSpecies = IonSpecies
    }
}
