namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding a list of collection elements.
    /// </summary>
    public interface ICollectionParameter<T> : IParameter
    {
        /// <summary>The value.</summary>
        ICoreList<T> Value { get; }

        /// <summary>The default value.</summary>
        ICoreList<T> DefaultValue { get; }
    }
}
