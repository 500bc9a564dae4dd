using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A list that notifies its listeners when it or one of its items changes.
    /// </summary>
    public interface ICoreList<T> : IList<T>, IChangeNotify
    {
        /// <summary>
        /// Returns a copy of the list.
        /// </summary>
        ICoreList<T> Clone();

        /// <summary>
        /// True when the other list holds equal items in the same order.
        /// </summary>
        bool Equals(ICoreList<T> other);
    }
}
