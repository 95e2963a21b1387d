/*
 * Carries analyzer settings and packs them into a fixed 18-byte buffer for the device, with a
 * readable dump for logging. ToByteArray is the only encoder. Each field lands at a fixed offset:
 * byte fields take one byte, and ushort fields take two in host byte order.
 */
using System;
using System.Globalization;
using System.Text;

namespace Sytavio.Hardware.Communications
{
    public class AnalyzerConfiguration : IAnalyzerConfiguration
    {
        public byte AnalyzerConfigVersion { get; set; }
        public byte TimeSourceChannel { get; set; }
        public ushort DataInterval { get; set; }
        public ushort StatisticInterval { get; set; }
        public ushort ThreasholdSize { get; set; }
        public byte TransportProtocol { get; set; }
        public byte ProtocolFormat { get; set; }
        public ushort TargetPort { get; set; }
        public ushort TargetType { get; set; }
        public byte IPv4_0 { get; set; }
        public byte IPv4_1 { get; set; }
        public byte IPv4_2 { get; set; }
        public byte IPv4_3 { get; set; }

        public virtual byte[] ToByteArray()
        {
            // Layout by offset: 0 version, 1 time source channel, 2-3 data interval, 4-5 statistic
            // interval, 6-7 threshold size, 8 transport protocol, 9 protocol format, 10-11 target
            // port, 12-13 target type, and 14-17 the four IPv4 octets in property order.
            var bytes = new byte[18];

            // Byte fields are widened to short, and only the first of the two bytes is copied
            // below; on a little-endian host that is the low byte, which equals the original byte.
            byte[] byte2 = BitConverter.GetBytes((short)AnalyzerConfigVersion);
            byte[] byte3 = BitConverter.GetBytes((short)TimeSourceChannel);
            byte[] byte4 = BitConverter.GetBytes(Convert.ToUInt16(DataInterval));
            byte[] byte5 = BitConverter.GetBytes(Convert.ToUInt16(StatisticInterval));
            byte[] byte6 = BitConverter.GetBytes(Convert.ToUInt16(ThreasholdSize));
            byte[] byte7 = BitConverter.GetBytes((short)TransportProtocol);
            byte[] byte8 = BitConverter.GetBytes((short)ProtocolFormat);
            byte[] byte9 = BitConverter.GetBytes(Convert.ToUInt16(TargetPort));
            byte[] byte10 = BitConverter.GetBytes(Convert.ToUInt16(TargetType));
            byte[] byte11 = BitConverter.GetBytes((short)IPv4_0);
            byte[] byte12 = BitConverter.GetBytes((short)IPv4_1);
            byte[] byte13 = BitConverter.GetBytes((short)IPv4_2);
            byte[] byte14 = BitConverter.GetBytes((short)IPv4_3);

            Array.Copy(byte2, 0, bytes, 0, 1);
            Array.Copy(byte3, 0, bytes, 1, 1);
            Array.Copy(byte4, 0, bytes, 2, 2);
            Array.Copy(byte5, 0, bytes, 4, 2);
            Array.Copy(byte6, 0, bytes, 6, 2);
            Array.Copy(byte7, 0, bytes, 8, 1);
            Array.Copy(byte8, 0, bytes, 9, 1);
            // Example: TargetPort 502 is 0x01F6, so on a little-endian host offsets 10 and 11
            // receive 0xF6 then 0x01.
            Array.Copy(byte9, 0, bytes, 10, 2);
            Array.Copy(byte10, 0, bytes, 12, 2);
            Array.Copy(byte11, 0, bytes, 14, 1);
            Array.Copy(byte12, 0, bytes, 15, 1);
            Array.Copy(byte13, 0, bytes, 16, 1);
            Array.Copy(byte14, 0, bytes, 17, 1);

            return bytes;
        }

        public override string ToString()
        {
            // Invariant culture keeps the number formatting of this log line independent of the
            // current thread culture.
            return string.Format(CultureInfo.InvariantCulture, 
                "AnalyzerConfigVersion: {0} TimeSourceChannel: {1} DataInterval: {2} StatisticInterval: {3} ThreasholdSize: {4} TransportProtocol: {5} ProtocolFormat: {6} Target Port: {7} TargetType: {8} IPv4_0: {9} IPv4_1: {10} IPv4_2 {11} IPv4_3 {12}", 
                AnalyzerConfigVersion,
                TimeSourceChannel,
                DataInterval,
                StatisticInterval,
                ThreasholdSize,
                TransportProtocol,
                ProtocolFormat,
                TargetPort,
                TargetType,
                IPv4_0, IPv4_1, IPv4_2, IPv4_3);
        }
    }
}
