using System.Collections;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Implemented by an object which enumerates ParameterSet objects. Each time a 
    /// new key and parameter set is enumerated, one of the delegates is called.
    /// If a consumer cannot handle the key or parameter set, it throws an exception,
    /// which causes non-trivial portions of the system to shutdown.
    /// </summary>
    public interface IParameterSetEnumerator : IEnumerator
    {
        /// <summary>
        /// Gets the valid usage key at the current position.
        /// </summary>
        string UsageKey { get; }

        /// <summary>
        /// Gets the parameter set value at the current position.
        /// </summary>
        IParameterSet ParameterSet { get; }

        /// <summary>
        /// Returns the enumerator.
        /// </summary>
        /// <returns></returns>
        IEnumerator GetEnumerator();
    }
}
