/*
 * SENT channel settings packed into a fixed 20-byte payload for the device, with a readable
 * summary for logging.
 */
using System;
using System.Globalization;
using System.Text;

namespace Sytavio.Hardware.Communications
{
    public class ChannelConfigurationSENT : ChannelConfiguration
    {
        public bool Direction { get; set; }
        public bool SlowMessage { get; set; }
        public bool SlowMessageEnh { get; set; }
        public bool PausePulse { get; set; }
        public bool IdlePolHigh { get; set; }
        public bool CRC { get; set; }
        public bool ContinuousMode { get; set; }
        public bool SPCMode { get; set; }
        public byte DataNibbles { get; set; }
        public UInt16 TxID { get; set; }
        public uint ClockTickLength { get; set; } //UInt32
        public UInt16 ClockTickCount { get; set; }
        public UInt16 SPCPulseWidth { get; set; }

        public override byte[] ToByteArray()
        {
            // Layout: offsets 0-7 hold the eight bool flags in property order, one byte each as 1
            // or 0; then 8 DataNibbles, 10-11 TxID, 12-15 ClockTickLength, 16-17 ClockTickCount
            // and 18-19 SPCPulseWidth.
            var bytes = new byte[20];
            byte[] byte2 = BitConverter.GetBytes(Direction);
            byte[] byte3 = BitConverter.GetBytes(SlowMessage);
            byte[] byte4 = BitConverter.GetBytes(SlowMessageEnh);
            byte[] byte5 = BitConverter.GetBytes(PausePulse);
            byte[] byte6 = BitConverter.GetBytes(IdlePolHigh);
            byte[] byte7 = BitConverter.GetBytes(CRC);
            byte[] byte8 = BitConverter.GetBytes(ContinuousMode);
            byte[] byte9 = BitConverter.GetBytes(SPCMode);
            // DataNibbles is widened to short and only its first byte is copied, which is the
            // original value on a little-endian host.
            byte[] byte10 = BitConverter.GetBytes((short)DataNibbles);
            // Convert.ToUInt16 and Convert.ToUInt32 return values already of that type unchanged;
            // GetBytes writes them in host byte order.
            byte[] byte11 = BitConverter.GetBytes(Convert.ToUInt16(TxID));
            byte[] byte12 = BitConverter.GetBytes(Convert.ToUInt32(ClockTickLength));
            byte[] byte13 = BitConverter.GetBytes(Convert.ToUInt16(ClockTickCount));
            byte[] byte14 = BitConverter.GetBytes(Convert.ToUInt16(SPCPulseWidth));

            Array.Copy(byte2, 0, bytes, 0, 1);
            Array.Copy(byte3, 0, bytes, 1, 1);
            Array.Copy(byte4, 0, bytes, 2, 1);
            Array.Copy(byte5, 0, bytes, 3, 1);
            Array.Copy(byte6, 0, bytes, 4, 1);
            Array.Copy(byte7, 0, bytes, 5, 1);
            Array.Copy(byte8, 0, bytes, 6, 1);
            Array.Copy(byte9, 0, bytes, 7, 1);
            // Offset 9 is never written and stays zero, because a new byte array starts
            // zero-filled.
            Array.Copy(byte10, 0, bytes, 8, 1);
            Array.Copy(byte11, 0, bytes, 10, 2);
            // Example: ClockTickLength 3000 is 0x00000BB8, so offsets 12-15 receive B8 0B 00 00 on
            // a little-endian host.
            Array.Copy(byte12, 0, bytes, 12, 4);
            Array.Copy(byte13, 0, bytes, 16, 2);
            Array.Copy(byte14, 0, bytes, 18, 2);

            return bytes;
        }

        public override string ToString()
        {
            // Invariant culture keeps the numbers in the summary formatted the same regardless of
            // the current culture.
            return string.Format(CultureInfo.InvariantCulture, 
                "{0}{1} Direction: {2}, Slow Message Format: {3}, Slow Message Enhanced Format: {4}, Pause Pulse: {5}, Idle Polarity High: {6}, CRC(CheckSum): {7}, Continuous Mode: {8}, SPC Mode: {9}, Data Nibbles: {10}, Tx ID: {11}, Clock Tick Length[ns]: {12},Clock Tick Count: {13}, SPC Pulse Width {14} ", 
                base.ToString(),
                Environment.NewLine,
                Direction,
                SlowMessage,
                SlowMessageEnh,
                PausePulse,
                IdlePolHigh,
                CRC,
                ContinuousMode, 
                SPCMode,
                DataNibbles,
                TxID,
                ClockTickLength,
                ClockTickCount,
                SPCPulseWidth);
        }
    }
}
