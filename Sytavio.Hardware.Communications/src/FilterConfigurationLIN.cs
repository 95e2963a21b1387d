/*
 * Encodes each LIN filter as two bytes, the frame ID followed by a flag byte, and prints one line
 * per filter after the base text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sytavio.Hardware.Communications
{
    public class FilterConfigurationLIN : FilterConfiguration
    {
        public override byte[] ToByteArray()
        {
            IEnumerable<byte> byteList = new List<byte>();

            for (int i = 0; i < Count; i++)
            {
                var roLin = base.busSpecificFilters[i] as BusSpecificFilterLIN;

                // Extended is bit 0, Checksum bit 1 and RX bit 2, bit 3 stays zero, and Length
                // starts at bit 4. Only bits below 8 survive the byte cast, so just the low four
                // bits of Length are kept. Example: Extended and RX set with a Length of 1 gives
                // 0x01 | 0x04 | 0x10 = 0x15.
                int flags = Convert.ToByte(roLin.Extended) |
                            Convert.ToByte(roLin.Checksum) << 1|
                            Convert.ToByte(roLin.RX) << 2 |
                            Convert.ToByte(roLin.Length) << 4;

                byteList = byteList
                    .Concat(new byte[] { roLin.FrameID })
                    .Concat(new byte[] { (byte)flags });
            }

            return byteList.ToArray();
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder(base.ToString());
            for (int i = 0; i < Count; i++)
            {
                var roLin = base.busSpecificFilters[i] as BusSpecificFilterLIN;
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "[Filter {0}] Frame ID: {1} Extended: {2} Checksum: {3} RX: {4} Length: {5}", 
                    i, roLin.FrameID, roLin.Extended, roLin.Checksum, roLin.RX, roLin.Length));
            }

            return builder.ToString();
        }
    }
}
