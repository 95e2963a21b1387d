/*
 * Serializes each FlexRay filter as FID, then CycleOffset and CycleRepetition as single bytes,
 * then NF and one zero byte. ToString prints one text line per filter after the base text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sytavio.Hardware.Communications
{
    public class FilterConfigurationFlexRay : FilterConfiguration
    {
        public override byte[] ToByteArray()
        {
            IEnumerable<byte> byteList = new List<byte>();

            for (int i = 0; i < Count; i++)
            {
                var roFr = base.busSpecificFilters[i] as BusSpecificFilterFlexRay;
                // FID and NF go through BitConverter in host byte order, while the two cycle
                // values are written as raw single bytes. The trailing zero byte closes each
                // entry, and entries follow each other with no separator.
                byteList = byteList
                    .Concat(BitConverter.GetBytes(roFr.FID))
                    .Concat(new byte[] { roFr.CycleOffset })
                    .Concat(new byte[] { roFr.CycleRepetition })
                    .Concat(BitConverter.GetBytes(roFr.NF))
                    .Concat(new byte[1]);
            }

            return byteList.ToArray();
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder(base.ToString());
            for (int i = 0; i < Count; i++)
            {
                var roFr = base.busSpecificFilters[i] as BusSpecificFilterFlexRay;
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "[Filter {0}] FID: {1} CycleOffset: {2} CycleRepetition: {3} NF: {4}", 
                    i, roFr.FID, roFr.CycleOffset, roFr.CycleRepetition, roFr.NF));
            }

            return builder.ToString();
        }
    }
}
