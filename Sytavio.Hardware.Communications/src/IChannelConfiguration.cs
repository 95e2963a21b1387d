namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Configuration of a bus for time splitting.
    /// </summary>
    public interface IChannelConfiguration : IBusTypeChannelId
    {
        TimestampBases TimestampBase { get; set; }
    }
}
