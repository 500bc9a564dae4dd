namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// An object that calls its registered delegates whenever it changes.
    /// </summary>
    public interface IChangeNotify
    {
        /// <summary>
        /// Registers a delegate called on each change.
        /// </summary>
        void AddDelegate(ChangeNotifyDelegate notifyDelegate);

        /// <summary>
        /// Removes a delegate registered with AddDelegate.
        /// </summary>
        void RemoveDelegate(ChangeNotifyDelegate notifyDelegate);
    }
}
