/*
 * CAN FD channel settings packed into a fixed 12-byte payload for the device, with a readable
 * summary for logging.
 */
using System;
using System.Globalization;
using System.Text;

namespace Sytavio.Hardware.Communications
{
    public class ChannelConfigurationCANFD: ChannelConfiguration
    {
        public CANFDArbitrationBaudrate ArbitrationBaudrate { get; set; }
        public bool BRS { get; set; }
        public CANFDBaudrate DataBaudrate { get; set; }
        public bool FD { get; set; }
        public bool LO { get; set; }
        public CANFDProtocolType Protocol { get; set; }

        public override byte[] ToByteArray()
        {
            // Layout: 0-3 arbitration baud rate, 4-7 data baud rate, 8 LO, 9 FD, 10 BRS, 11
            // protocol. This byte order differs from the property order, so new fields must follow
            // these offsets, not the declarations.
            var bytes = new byte[12];
            byte[] byte2 = BitConverter.GetBytes(Convert.ToUInt32(ArbitrationBaudrate));
            byte[] byte3 = BitConverter.GetBytes(Convert.ToUInt32(DataBaudrate));
            byte[] byte4 = BitConverter.GetBytes((int) Protocol);
            byte[] byte5 = BitConverter.GetBytes(FD);
            byte[] byte6 = BitConverter.GetBytes(BRS);
            byte[] byte7 = BitConverter.GetBytes(LO);

            Array.Copy(byte2, 0, bytes, 0, 4);
            Array.Copy(byte3, 0, bytes, 4, 4);
            Array.Copy(byte7, 0, bytes, 8, 1);
            Array.Copy(byte5, 0, bytes, 9, 1);
            Array.Copy(byte6, 0, bytes, 10, 1);
            // Only the first byte of the 4-byte protocol value is copied. On a little-endian host
            // that is its low byte, so protocol values above 255 lose their upper bits.
            Array.Copy(byte4, 0, bytes, 11, 1);

            return bytes;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,
                "{0}{1}Arbitration Baudrate: {2}, Data Baudrate: {3}, Protocol: {4}, FD Operation mode: {5}, Bitrate switching: {6},  Listen only mode: {7} ", 
                base.ToString(), 
                Environment.NewLine,
                ArbitrationBaudrate,
                DataBaudrate,
                Protocol,
                FD,
                BRS,
                LO);
        }
    }
}
