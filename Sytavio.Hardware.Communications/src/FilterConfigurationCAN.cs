/*
 * Serializes CAN filters into one flat byte block and renders them as text. For each of the first
 * Count entries, ToByteArray appends ID and Ex as BitConverter writes them (host byte order), then
 * three zero bytes, with no header or count prefix. ToString adds one line per filter after the
 * base text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sytavio.Hardware.Communications
{
    public class FilterConfigurationCAN : FilterConfiguration
    {
        public override byte[] ToByteArray()
        {
            IEnumerable<byte> byteList = new List<byte>();

            for (int i = 0; i < Count; i++)
            {
                // An entry that is not a BusSpecificFilterCAN becomes null here, and the next
                // member access throws NullReferenceException.
                var roCan = base.busSpecificFilters[i] as BusSpecificFilterCAN;
                byteList = byteList
                    .Concat(BitConverter.GetBytes(roCan.ID))
                    .Concat(BitConverter.GetBytes(roCan.Ex))
                    .Concat(new byte[3]);
            }

            return byteList.ToArray();
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder(base.ToString());
            for (int i = 0; i < Count; i++)
            {
                var roCan = base.busSpecificFilters[i] as BusSpecificFilterCAN;
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "[Filter {0}] ID: {1} Ex: {2}", i, roCan.ID, roCan.Ex));
            }

            return builder.ToString();
        }
    }
}
