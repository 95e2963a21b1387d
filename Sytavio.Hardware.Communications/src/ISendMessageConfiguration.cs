namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Configuration of a bus message to send.
    /// </summary>
    public interface ISendMessageConfiguration : IBusTypeChannelId
    {
    }
}
