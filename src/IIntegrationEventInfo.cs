namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// One timed integration event.
    /// </summary>
    public interface IIntegrationEventInfo
    {
        IntegrationEventType Event { get; }
        bool IsTimeEvent { get; set; }
        IIntegrationEventInfo Clone();
    }
}
