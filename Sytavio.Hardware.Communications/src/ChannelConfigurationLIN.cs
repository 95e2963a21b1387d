/*
 * LIN channel configuration with an optional schedule table, which CreatePackets splits into
 * packets of at most 178 entries. Each packet encodes as a 14-byte header (baud rate, option bits,
 * padding, timing base, entry count) followed by each entry's bytes in insertion order. CF is set
 * on every packet but the last, and CreatePackets sets TimingTable only on packets that carry
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Sytavio.Hardware.Communications
{
    public class ChannelConfigurationLIN : ChannelConfiguration
    {
        public const int MaxNumberOfScheduleTableEntriesPerPacket = 178;

        private readonly List<ScheduleTableEntry> scheduleTableEntries = new List<ScheduleTableEntry>();

        public uint BaudRate { get; set; }
        public bool Master { get; set; }
        public bool RX { get; set; }
        public bool TimingTable { get; set; }
        public bool CF { get; set; }
        public uint TimingBase { get; set; }

        /// <summary>
        /// Typed short but built with Convert.ToByte, so it throws OverflowException above 255
        /// entries. It is written as two bytes in ToByteArray.
        /// </summary>
        public short Count => Convert.ToByte(scheduleTableEntries.Count);
        public IEnumerable<ScheduleTableEntry> ScheduleTableEntries => scheduleTableEntries;

        /// <summary>
        /// Every packet gets ChannelId 0 and the same baud rate, master, RX and timing base values
        /// passed in here.
        /// </summary>
        public static IEnumerable<ChannelConfigurationLIN> CreatePackets(IEnumerable<ScheduleTableEntry> scheduleTableEntries, uint BaudRate, bool Master, bool RX, uint TimingBase)
        {
            var packets = new List<ChannelConfigurationLIN>();
            var i = 0;
            if (scheduleTableEntries != null)
            {
                foreach (var scheduleTableEntry in scheduleTableEntries)
                {
                    // Example: 400 entries give packets of 178, 178 and 44, with CF true, true,
                    // false and TimingTable true on each.
                    if (i % MaxNumberOfScheduleTableEntriesPerPacket == 0)
                    {
                        if (packets.Any())
                        {
                            packets.Last().CF = true;
                        }

                        packets.Add(
                            new ChannelConfigurationLIN
                            {
                                BusType = BusTypes.LIN,
                                ChannelId = 0,
                                BaudRate = BaudRate,
                                Master = Master,
                                RX = RX,
                                TimingBase = TimingBase,
                                TimingTable = true
                            });
                    }
                    packets.Last().AddScheduleTableEntry(scheduleTableEntry);
                    i++;
                }
            }

            // i stays 0 when the entries are null or empty. The caller then still gets exactly one
            // packet, with TimingTable false and no entries, carrying the bus settings.
            if (i == 0)
            {
                packets.Add(
                    new ChannelConfigurationLIN
                    {
                        BusType = BusTypes.LIN,
                        ChannelId = 0,
                        BaudRate = BaudRate,
                        Master = Master,
                        RX = RX,
                        TimingBase = TimingBase,
                        TimingTable = false
                    });
            }

            return packets;
        }

        public void AddScheduleTableEntry(ScheduleTableEntry scheduleTableEntry)
        {
            scheduleTableEntries.Add(scheduleTableEntry);
        }

        public override byte[] ToByteArray()
        {
            // Option bits: bit 0 Master, bit 1 RX, bit 2 TimingTable, bit 3 CF. Example: Master
            // and TimingTable set, with RX and CF clear, give 0b0101 = 5. The result is at most
            // 15, so Convert.ToByte cannot overflow.
            var options = Convert.ToByte(CF) << 3 | Convert.ToByte(TimingTable) << 2 | Convert.ToByte(RX) << 1 | Convert.ToByte(Master);
            // Header layout: 0-3 BaudRate, 4 options, 5-7 zero, 8-11 TimingBase, 12-13 Count, with
            // multi-byte values in host byte order.
            var bytes = new List<byte>()
                .Concat(BitConverter.GetBytes(BaudRate))
                .Concat(new byte[] { 
                    Convert.ToByte(options), 
                    0, 
                    0, 
                    0})
                .Concat(BitConverter.GetBytes(TimingBase))
                .Concat(BitConverter.GetBytes(Count))
                .ToArray();

            return scheduleTableEntries.Aggregate(bytes, (current, scheduleTableEntry) => current.Concat(scheduleTableEntry.ToByteArray()).ToArray());
        }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder(base.ToString());

            stringBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture, "Baudrate: {0} Master: {1} RX Own: {2} Timing Table: {3} CF: {4} Timing Base: {5} Count: {6}", BaudRate, Master, RX, TimingTable, CF, TimingBase, Count));
            
            var counter = 0;
            foreach (var scheduleTableEntry in scheduleTableEntries)
            {
                stringBuilder.AppendLine(string.Format(CultureInfo.InvariantCulture, "[{0}] Frame ID: {1} Timing Offset: {2} Timing Period: {3}", counter, scheduleTableEntry.FrameID, scheduleTableEntry.TimingOffset, scheduleTableEntry.TimingPeriod));
                counter++;
            }

            return stringBuilder.ToString();
        }
    }
}
