/*
 * Holds one schedule-table entry and packs it into an 8-byte array in field order.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Sytavio.Hardware.Communications
{
    public class ScheduleTableEntry
    {
        public byte FrameID { get; set; }
        public byte Empty_1 { get; set; }
        public ushort TimingOffset { get; set; }
        public ushort TimingPeriod { get; set; }
        public Int16 Empty_2 { get; set; }

        /// <summary>
        /// FrameID and Empty_1 take one byte each, then TimingOffset, TimingPeriod and Empty_2 take
        /// two bytes each in the host's byte order.
        /// </summary>
        public byte[] ToByteArray()
        {
            return new[] { this.FrameID, this.Empty_1 }.Concat(BitConverter.GetBytes(this.TimingOffset)).Concat(BitConverter.GetBytes(this.TimingPeriod)).Concat(BitConverter.GetBytes(this.Empty_2)).ToArray();
        }
    }
}
