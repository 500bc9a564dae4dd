using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Raises events on the calling thread.
    /// </summary>
    public static class EventHelper
    {
        /// <summary>
        /// Calls each handler of the event in turn with the arguments; nothing when no handler is
        /// registered.
        /// </summary>
        public static void FireEventSynchronously(Delegate eventDelegate, params object[] args)
        {
            if (eventDelegate == null)
            {
                return;
            }
            foreach (Delegate handler in eventDelegate.GetInvocationList())
            {
                try
                {
                    handler.DynamicInvoke(args);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                }
            }
        }
    }
}
