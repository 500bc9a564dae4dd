namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The symbol drawn for an annotation.
    /// </summary>
    public enum AnnotationSymbol
    {
        Undefined = 0,
        Vee = 1,
        Rectangle = 2,
        DownArrow = 3
    }
}
