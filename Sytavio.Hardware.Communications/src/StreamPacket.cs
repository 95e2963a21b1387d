namespace Sytavio.Hardware.Communications
{
    /// <summary>
    ///     A class which provides information, about a received StreamPacket.
    /// </summary>
    public class StreamPacket
    {
        /// <summary>
        ///     The timestamp.
        /// </summary>
        private readonly ulong timeStamp;

        /// <summary>
        ///     The bus type.
        /// </summary>
        private readonly BusTypes busType;

        /// <summary>
        ///     The channel id.
        /// </summary>
        private readonly byte channelId;

        /// <summary>
        ///     The direction.
        /// </summary>
        private readonly Direction direction;

        /// <summary>
        ///     Initializes a new instance of the <see cref="StreamPacket" /> class.
        /// </summary>
        /// <param name="comStreamPacket">The COM stream packet.</param>
        internal StreamPacket(NativeDatatypes.COM_StreamPacket comStreamPacket)
        {
            this.timeStamp = comStreamPacket.TimeStamp;
            this.busType = comStreamPacket.BusType;
            this.channelId = comStreamPacket.ChannelId;
            this.direction = comStreamPacket.Direction;
        }

        /// <summary>
        ///     Gets the timestamp.
        /// </summary>
        /// <value>
        ///     The timestamp.
        /// </value>
        public ulong TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
        }

        /// <summary>
        ///     Gets the type of the bus.
        /// </summary>
        /// <value>
        ///     The type of the bus.
        /// </value>
        public BusTypes BusType
        {
            get
            {
                return this.busType;
            }
        }

        /// <summary>
        ///     Gets the channel identifier.
        /// </summary>
        /// <value>
        ///     The channel identifier.
        /// </value>
        public byte ChannelId
        {
            get
            {
                return this.channelId;
            }
        }

        /// <summary>
        ///     Gets the direction.
        /// </summary>
        /// <value>
        ///     The direction.
        /// </value>
        public Direction Direction
        {
            get
            {
                return this.direction;
            }
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return "Timestamp: {" + this.TimeStamp + "} BusType: {" + this.BusType + "} ChannelId: {" + this.ChannelId + "} Direction: {" + this.Direction + "}";
        }
    }
}
