/*
 * Finds compounds from a parameter set and returns the data objects of one type for a compound and
 * its details.
 */
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A compound finder.
    /// </summary>
    public interface IFindCompounds
    {
        ICreateFXDataList FXDataCoreListCreator { get; set; }
        IFindCpdResults FindCompounds(IFindCompoundsParameters parameters);
        List<IFXData> GetCpdDataObjects(ICompound compound, ICpdDetails details, CpdDataObjectType type, IDataAccess dataAccess);
    }
}
