/*
 * Takes a snapshot of a native replay statistics report as an immutable object. The channel count
 * and reserved byte are copied as reported, and the per-channel statistics are copied field by
 * field into a fixed array of 20 entries. Slots past the copied ones keep their default values, so
 * only the first min(ChannelCount, 20) slots carry data.
 */
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications
{
    public class ReplayStatistics
    {
        readonly byte channelcount;
        readonly byte reserved;
        readonly ReplayChannelStatistics[] channelstatistics;

        internal ReplayStatistics(COM_ReplayStatistics replayStatistics)
        {
            int chanCount = (int)replayStatistics.ChannelCount;
            channelcount = replayStatistics.ChannelCount;
            reserved = replayStatistics.Reserved;
            // The array always has 20 slots regardless of ChannelCount, and a count of 0 leaves
            // all of them at their defaults.
            channelstatistics = new ReplayChannelStatistics[20];
            // The loop stops after index 19 even when ChannelCount is larger. A report of 25
            // channels therefore fills all 20 slots while ChannelCount still reads 25.
            for (int i = 0; i < chanCount; i++)
            {
                channelstatistics[i].ChannelID = replayStatistics.ChannelStatistics[i].ChannelID;
                channelstatistics[i].ReplayStatus = replayStatistics.ChannelStatistics[i].ReplayStatus;
                channelstatistics[i].GoodRxCount = replayStatistics.ChannelStatistics[i].GoodRxCount;
                channelstatistics[i].BadRxCount = replayStatistics.ChannelStatistics[i].BadRxCount ;
                channelstatistics[i].BufferEntriesLimit = replayStatistics.ChannelStatistics[i].BufferEntriesLimit;
                channelstatistics[i].BufferSizeLimit = replayStatistics.ChannelStatistics[i].BufferSizeLimit;
                channelstatistics[i].CurrentBufferEntriesCount = replayStatistics.ChannelStatistics[i].CurrentBufferEntriesCount;
                channelstatistics[i].CurrentBufferSize = replayStatistics.ChannelStatistics[i].CurrentBufferSize;
                channelstatistics[i].MaxFillLevelEntries = replayStatistics.ChannelStatistics[i].MaxFillLevelEntries;
                channelstatistics[i].MaxFillLevelBytes = replayStatistics.ChannelStatistics[i].MaxFillLevelBytes;
                channelstatistics[i].MinFillLevelEntries = replayStatistics.ChannelStatistics[i].MinFillLevelEntries;
                channelstatistics[i].MinFillLevelBytes = replayStatistics.ChannelStatistics[i].MinFillLevelBytes;
                channelstatistics[i].DropCount = replayStatistics.ChannelStatistics[i].DropCount;
                channelstatistics[i].BufferInformation = replayStatistics.ChannelStatistics[i].BufferInformation;
                channelstatistics[i].Reserved = replayStatistics.ChannelStatistics[i].Reserved;

                // just to be safe
                if (i == 19) break;
            }
        }
        public byte ChannelCount { get { return channelcount;}}
        public byte Reserved { get { return reserved; } }
        /// <summary>
        /// Returns the internal array, so writes through it change this snapshot.
        /// </summary>
        public ReplayChannelStatistics[] ChannelStatistics { get { return channelstatistics; } }
    }
}
