namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Describing a message which is contained in the generic container (bus independended).
    /// </summary>
    public interface IContainedMessage : IBusTypeChannelId
    {
        ushort Length { get; }
    }
}
