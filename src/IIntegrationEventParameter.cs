namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A parameter holding an integration event.
    /// </summary>
    public interface IIntegrationEventParameter : IParameter
    {
        /// <summary>The value.</summary>
        IIntegrationEventInfo Value { get; set; }

        /// <summary>The default value.</summary>
        IIntegrationEventInfo DefaultValue { get; }

        /// <summary>Makes a deep copy of the parameter.</summary>
        new IIntegrationEventParameter Clone();

        /// <summary>True when value, default and base state are equal.</summary>
        bool Equals(IIntegrationEventParameter other);
    }
}
