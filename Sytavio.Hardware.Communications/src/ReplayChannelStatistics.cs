/*
 * Holds one channel's replay counters: good and bad receive counts, the buffer limits, and the
 * current, maximum and minimum fill levels, each given both in entries and in bytes. C# lays
 * struct fields out sequentially by default, so the field order matters if the struct is
 * marshalled.
 */
namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Replay statistics of one channel.
    /// </summary>
    public struct ReplayChannelStatistics
    {
        public byte ChannelID;
        public byte ReplayStatus;
        public uint GoodRxCount;
        public uint BadRxCount;
        public uint BufferEntriesLimit;
        public uint BufferSizeLimit;
        public uint CurrentBufferEntriesCount;
        public uint CurrentBufferSize;
        public uint MaxFillLevelEntries;
        public uint MaxFillLevelBytes;
        public uint MinFillLevelEntries;
        public uint MinFillLevelBytes;
        public ushort DropCount;
        public byte BufferInformation;
        public byte Reserved;
    }
}
