/*
 * Lists the forms a resource text can take. Each of the first three forms has alias names that
 * share its number, while the values from Reporting onward stand alone.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The form of a resource text.
    /// </summary>
    public enum StringType
    {
        Display = 0,
        DisplayName = Display,
        Name = Display,
        Abbreviated = 1,
        Abbreviation = Abbreviated,
        ShortString = Abbreviated,
        ShortDescription = Abbreviated,
        Description = 2,
        FullyExpanded = Description,
        LongString = Description,
        Reporting = 3,
        UnitsString = 4,
        Simple = 5,
        INFO = 6,
        GENERAL = 7,
        EnumText = 8
    }
}
