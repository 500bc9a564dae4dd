using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// The results attached to a data object.
    /// </summary>
    public interface IResultList : ICoreList<IResult>
    {
        IResult ResultOfType(Type theType);
        IResultChangeNotify NotificationReference { get; set; }
        void ItemHasChanged(IResult item);
        new IResultList Clone();
    }
}
