namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Returns the current unit for the given data value type.
    /// </summary>
    public delegate DataUnit CurrentUnitDelegate(DataValueType dvType);
}
