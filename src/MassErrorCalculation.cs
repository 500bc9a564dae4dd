namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The sign convention of mass errors.
    /// </summary>
    public enum MassErrorCalculation
    {
        ObservedMinusCalculated = 0, // (observed - calculated), relative to the calculated mass
        ObservedCalculated = ObservedMinusCalculated,
        Reverse = ObservedMinusCalculated,
        RelativeError = ObservedMinusCalculated,
        CalculatedMinusObserved = 1, // (calculated - observed), relative to the observed mass
        CalculatedObserved = CalculatedMinusObserved,
        Absolute = CalculatedMinusObserved,
        AbsoluteError = CalculatedMinusObserved
    }
}
