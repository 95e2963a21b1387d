/*
 * Holds the setup for traffic replay: buffer limits, port, statistics interval, flags and the list
 * of replayed channel IDs. It produces this setup either as a packed byte array or as the native
 * record. ChannelID starts as a 255-byte array, and its first ChannelCount bytes are the active
 * channel IDs.
 */
using System;
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications
{
    public class ReplayConfiguration
    {
        public enum FlagValue : int
        {
            NONE = 0,
            USE_SEQUENCES = 1
        };

        public ReplayConfiguration()
        {
            BufferEntriesLimit  = 0;
            BufferSizeLimit     = 0;
            Port                = 0;
            StatisticsInterval  = 0;
            ChannelCount        = 0;
            Flags               = 0; 
            ChannelID           = new byte[255];
        }
        public uint BufferEntriesLimit { get; set; }
        public uint BufferSizeLimit { get; set; }
        public UInt16 Port { get; set; }
        public UInt16 StatisticsInterval { get; set; }
        public byte ChannelCount { get; set; }
        public byte Flags { get; set; }
        public byte[] ChannelID { get; set; }

        /// <summary>
        /// The layout is bytes 0-3 BufferEntriesLimit, 4-7 BufferSizeLimit, 8-9 Port, 10-11
        /// StatisticsInterval, 12 ChannelCount and 13 Flags, then ChannelCount channel IDs. All
        /// fields are in the platform's byte order from BitConverter. For example, ChannelCount 3
        /// gives a 17-byte array. A ChannelID array shorter than ChannelCount makes the copy throw.
        /// </summary>
        public virtual byte[] ToByteArray()
        {
            int chanCount      = (int)ChannelCount;
            byte[] comArray     = new byte[14 + chanCount];
            byte[] chanID       = new byte[chanCount];

            byte[] bufEntry     = BitConverter.GetBytes(BufferEntriesLimit);
            byte[] bufSize      = BitConverter.GetBytes(BufferSizeLimit);
            byte[] port         = BitConverter.GetBytes(Port);
            byte[] interval     = BitConverter.GetBytes(StatisticsInterval);
            byte[] channelCount = { ChannelCount };
            byte[] flags        = { Flags };

            Array.Copy(ChannelID,   0, chanID,      0, chanCount);

            Array.Copy(bufEntry,    0, comArray,    0, 4);
            Array.Copy(bufSize,     0, comArray,    4, 4);
            Array.Copy(port,        0, comArray,    8, 2);
            Array.Copy(interval,    0, comArray,    10, 2);
            Array.Copy(channelCount,0, comArray,    12, 1);
            Array.Copy(flags,       0, comArray,    13, 1);
            Array.Copy(chanID,      0, comArray,    14, chanCount);

            return comArray;
        }
        /// <summary>
        /// Pads the IDs into a fresh 255-byte array and leaves the unused slots at 0. A ChannelID
        /// array longer than 255 makes CopyTo throw.
        /// </summary>
        internal COM_ReplayConfigure ToComReplayConfig()
        {
            byte[] channelIDs   = new byte[255];
            ChannelID.CopyTo(channelIDs, 0);

            var configuration = new COM_ReplayConfigure()
            {
                BufferEntriesLimit = BufferEntriesLimit,
                BufferSizeLimit = BufferSizeLimit,
                Port = Port,
                StatisticsInterval = StatisticsInterval,
                ChannelCount = ChannelCount,
                Flags = Flags,
                ChannelID = channelIDs
            };
            return configuration;
        }
    }
}
