/*
 * Base for per-bus channel settings: it holds the bus type, channel ID and timestamp base, and
 * each subclass supplies ToByteArray to encode its own bus-specific payload.
 */
using System.Globalization;

namespace Sytavio.Hardware.Communications
{
    public abstract class ChannelConfiguration : IChannelConfiguration, IBusTypeChannelId
    {
        public BusTypes BusType { get; set; }
        public byte ChannelId { get; set; }

        public TimestampBases TimestampBase { get; set; }

        public abstract byte[] ToByteArray();

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "BusType: {0} ChannelId: {1} TimestampBase: {2}", BusType, ChannelId, TimestampBase);
        }
    }
}
