/*
 * Lists where a report can be sent, numbered without gaps from zero to seven.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Where a report goes.
    /// </summary>
    public enum ReportDestination
    {
        WindowPreview = 0,
        Printer = 1,
        CSVFile = 2,
        BMPFile = 3,
        EMFFile = 4,
        MSXmlFile = 5,
        Controller = 6,
        Archive = 7
    }
}
