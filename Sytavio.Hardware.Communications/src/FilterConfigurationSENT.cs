/*
 * Encodes each SENT filter as two bytes, the message ID then a flag byte, and prints one line per
 * filter after the base text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sytavio.Hardware.Communications
{
    public class FilterConfigurationSENT : FilterConfiguration
    {
        public FilterConfigurationSENT() : base() { }

        public override byte[] ToByteArray()
        {
            IEnumerable<byte> byteList = new List<byte>();

            for (int i = 0; i < Count; i++)
            {
                var roSent = base.busSpecificFilters[i] as BusSpecificFilterSENT;

                // Format fills bit 0 and IgnoreMessageID is shifted to bit 1. With both converting
                // to 1 the flag byte is 0x03, and the upper six bits stay zero as long as each
                // value converts to 0 or 1.
                int flags = Convert.ToByte(roSent.Format) |
                            Convert.ToByte(roSent.IgnoreMessageID) << 1;

                byteList = byteList
                    .Concat(new byte[] { roSent.MessageID })
                    .Concat(new byte[] { (byte)flags });
            }

            return byteList.ToArray();
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder(base.ToString());
            for (int i = 0; i < Count; i++)
            {
                var roSent = base.busSpecificFilters[i] as BusSpecificFilterSENT;
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "[Filter {0}] Message ID: {1} Format: {2} Ignore Message ID: {3}", 
                    i, roSent.MessageID, roSent.Format, roSent.IgnoreMessageID));
            }

            return builder.ToString();
        }
    }
}
