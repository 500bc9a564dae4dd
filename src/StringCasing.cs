/*
 * Lists six casings of a resource text. Most of them carry alias names bound to the same number,
 * so any of those spellings selects the same casing.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The casing applied to a resource text.
    /// </summary>
    public enum StringCasing
    {
        Unchanged = 0,
        None = Unchanged,
        NaturalCase = Unchanged,
        Upper = 1,
        UpperCase = Upper,
        Lower = 2,
        LowerCase = Lower,
        NoCapital = Lower,
        FirstUpper = 3,
        FirstLetterCapital = FirstUpper,
        Sentence = FirstUpper,
        Title = 4,
        TitleCase = Title,
        AllFirstUpper = Title,
        Camel = 5
    }
}
