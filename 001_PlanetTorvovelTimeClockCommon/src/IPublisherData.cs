namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Marks the records that a publisher sends out: decisions, their batches and dates.
    /// </summary>
    public interface IPublisherData
    {
    }
}
