namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Combination of minimum identification for the Communication device.
    /// BusType and ChannelId.
    /// </summary>
    public interface IBusTypeChannelId
    {
        /// <summary>
        /// Type of the bus.
        /// </summary>
        BusTypes BusType { get; set; }

        /// <summary>
        /// Internal Channel ID of the bus.
        /// </summary>
        byte ChannelId { get; set; }

        /// <summary>
        /// Converting object to byte array for the use in a C-interface.
        /// </summary>
        /// <returns>BusTypes (2 bytes); ChannelId(1 byte) = 3 bytes </returns>
        byte[] ToByteArray();
    }
}
