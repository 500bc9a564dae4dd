namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Typed access to the integration event parameters.
    /// </summary>
    public interface IPSetIntegrationEvent : IParameterSet
    {
        IntegrationEventType[] EventValueChoices { get; set; }
        IIntegrationEventInfo IntegrationEvent { get; set; }
        double Time { get; set; }
    }
}
