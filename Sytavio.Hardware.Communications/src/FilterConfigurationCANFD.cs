/*
 * Follows the CAN filter pattern with a third value per entry. Each of the first Count filters
 * contributes ID, Ex and FD in BitConverter's host byte order, followed by two zero bytes.
 * ToString prints one line per filter with those three values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sytavio.Hardware.Communications
{
    public class FilterConfigurationCANFD : FilterConfiguration
    {
        public override byte[] ToByteArray()
        {
            IEnumerable<byte> byteList = new List<byte>();

            for (int i = 0; i < Count; i++)
            {
                var roCanFD = base.busSpecificFilters[i] as BusSpecificFilterCANFD;
                // Concat is lazy and the chain is walked once by ToArray, so entries come out in
                // index order with no separator between them.
                byteList = byteList
                    .Concat(BitConverter.GetBytes(roCanFD.ID))
                    .Concat(BitConverter.GetBytes(roCanFD.Ex))
                    .Concat(BitConverter.GetBytes(roCanFD.FD))
                    .Concat(new byte[2]); /* Reserved */
            }

            return byteList.ToArray();
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder(base.ToString());
            for (int i = 0; i < Count; i++)
            {
                var roCanFD = base.busSpecificFilters[i] as BusSpecificFilterCANFD;
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "[Filter {0}] ID: {1} Ex: {2}  FD: {3}", i, roCanFD.ID, roCanFD.Ex, roCanFD.FD));
            }

            return builder.ToString();
        }
    }
}
