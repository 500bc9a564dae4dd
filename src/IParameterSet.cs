using System.Collections;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding other parameters under their usage keys; enumerates them.
    /// </summary>
    public interface IParameterSet : IParameter, IEnumerable
    {
        /// <summary>Raised when parameters of the set change.</summary>
        event ParameterChangedEventHandler ParameterChangedEvent;

        /// <summary>Number of parameters held.</summary>
        int Count { get; }

        /// <summary>The parameter stored under the key.</summary>
        IParameter this[string parameterUsageKey] { get; }

        /// <summary>Applies a changed feature configuration to the parameters.</summary>
        bool UpdateForAppFeatureConfigChanges();
    }
}
