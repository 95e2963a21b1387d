namespace Sytavio.Hardware.Communications
{
    using System;

    /// <summary>
    ///     A class which provides basic configurations for sending a bus message.
    /// </summary>
    public class SendMessageConfiguration : ISendMessageConfiguration, IBusTypeChannelId
    {
        /// <summary>
        ///     Gets or sets the type of the bus.
        /// </summary>
        /// <value>
        ///     The type of the bus.
        /// </value>
        public BusTypes BusType { get; set; }

        /// <summary>
        ///     Gets or sets the channel identifier.
        /// </summary>
        /// <value>
        ///     The channel identifier.
        /// </value>
        public byte ChannelId { get; set; }

        /// <summary>
        ///     Gets or sets the data bytes of the configuration.
        /// </summary>
        /// <value>
        ///     The data.
        /// </value>
        public byte[] Data { get; set; }

        /// <summary>
        /// Converts this instance to a byte array.
        /// </summary>
        /// <returns>
        /// A byte array from this instance.
        /// </returns>
        public virtual byte[] ToByteArray()
        {
            return new[] { this.ChannelId, Convert.ToByte(this.BusType) };
        }
    }
}
