/*
 * CAN channel settings encoded as a 5-byte payload: the baud rate as a 4-byte unsigned value in
 * host byte order, then one byte for LO.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Sytavio.Hardware.Communications
{
    public class ChannelConfigurationCAN : ChannelConfiguration
    {
        public CANBaudrate Baudrate { get; set; }
        public bool LO { get; set; }

        public override byte[] ToByteArray()
        {
            // Convert.ToUInt32 reads the enum's numeric value and throws OverflowException if that
            // value is negative.
            return BitConverter.GetBytes(Convert.ToUInt32(Baudrate)).Concat(BitConverter.GetBytes(LO)).ToArray();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}Baudrate: {2} LO: {3}", base.ToString(), Environment.NewLine, Baudrate, LO);
        }
    }
}
