/*
 * Packs Ethernet filters into one fixed-size record each, keeping only as many as fit the native
 * filter payload, and lists them as text. ToByteArray first caps the count using a fixed per-entry
 * size. For each kept filter it writes a flag byte, a zero byte, two MAC addresses, VLAN,
 * EtherType, two IPv4 addresses and two ports. ToString walks every filter up to Count and prints
 * only the values whose flag is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sytavio.Hardware.Communications
{
    public class FilterConfigurationETH : FilterConfiguration
    {
        public override byte[] ToByteArray()
        {
            int filterCount = Count;
            // This size is used only to compute the cap, while the bytes appended below come from
            // the field types. It must stay equal to the real length of one entry, or the cap no
            // longer matches the bytes produced.
            int itemSize = 30; // Calculate total size of single item
            int configSizeByte = filterCount * itemSize; // Calculate total size of all filters

            if (configSizeByte > NativeDatatypes.ConfigurationPayloadSizeFilter) // Check if total filter size fits to available buffer size 
            {
                // Integer division drops any partial entry, so a limit of 100 bytes would keep 3
                // filters (90 bytes) and leave the rest out of the output.
                filterCount = NativeDatatypes.ConfigurationPayloadSizeFilter / itemSize; // Limit items in list
            }
            IEnumerable<byte> byteList = new List<byte>();
            for (int i = 0; i < filterCount; i++)
            {
                var filter = base.busSpecificFilters[i] as BusSpecificFilterETH;

                // Each Boolean becomes 0 or 1 and takes its own bit, from DstMAC in bit 0 up to
                // SrcPort in bit 7. For example, DstMAC plus DstPort gives 0x01 | 0x40 = 0x41.
                int flags = Convert.ToByte(filter.FlagDestinationMAC) |
                            Convert.ToByte(filter.FlagSourceMAC) << 1 |
                            Convert.ToByte(filter.FlagVLAN) << 2 |
                            Convert.ToByte(filter.FlagEtherType) << 3 |
                            Convert.ToByte(filter.FlagDestinationIPv4) << 4 |
                            Convert.ToByte(filter.FlagSourceIPv4) << 5 |
                            Convert.ToByte(filter.FlagDestinationPort) << 6 |
                            Convert.ToByte(filter.FlagSourcePort) << 7;
                int reserved = 0;

                // The order of these Concat calls is the byte layout of one entry. Address fields
                // come as GetAddressBytes returns them, while BitConverter writes the numeric
                // fields in host byte order.
                byteList = byteList
                    .Concat(new byte[] { (byte)flags })
                    .Concat(new byte[] { (byte)reserved })
                    .Concat(filter.DestinationMAC.GetAddressBytes())
                    .Concat(filter.SourceMAC.GetAddressBytes())
                    .Concat(BitConverter.GetBytes(filter.VLAN))
                    .Concat(BitConverter.GetBytes(filter.EtherType))
                    .Concat(filter.DestinationIPv4.GetAddressBytes())
                    .Concat(filter.SourceIPv4.GetAddressBytes())
                    .Concat(BitConverter.GetBytes(filter.DestinationPort))
                    .Concat(BitConverter.GetBytes(filter.SourcePort));

            }
            return byteList.ToArray();
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder(base.ToString());
            // This loop covers all Count filters, so entries dropped by the cap in ToByteArray
            // still appear in the text.
            for (int i = 0; i < Count; i++)
            {
                var roEth = base.busSpecificFilters[i] as BusSpecificFilterETH;
                builder.AppendLine(string.Format(CultureInfo.InvariantCulture,
                    "[Filter {0}] FlagDstMAC: {1} FlagSrcMAC: {2} FlagVLAN: {3} FlagEtherType: {4} FlagDstIP: {5} FlagSrcIP: {6} FlagDstPort: {7} FlagSrcPort: {8}",
                    i, roEth.FlagDestinationMAC, roEth.FlagSourceMAC, roEth.FlagVLAN, roEth.FlagEtherType, roEth.FlagDestinationIPv4, roEth.FlagSourceIPv4, roEth.FlagDestinationPort, roEth.FlagSourcePort));

                if(roEth.FlagDestinationMAC) { builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "DstMAC: {0}", roEth.DestinationMAC.ToString())); }
                if(roEth.FlagSourceMAC) { builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "SrcMAC: {0}", roEth.SourceMAC.ToString())); }
                if(roEth.FlagVLAN) { builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "VLAN-ID: {0}", roEth.VLAN)); }
                if(roEth.FlagEtherType) { builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "EtherType: {0:x4}", roEth.EtherType)); }
                if(roEth.FlagDestinationIPv4) { builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "DstIPv4: {0}", roEth.DestinationIPv4.ToString())); }
                if(roEth.FlagSourceIPv4) { builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "SrcIPv4: {0}", roEth.SourceIPv4.ToString())); }
                if(roEth.FlagDestinationPort) { builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "DstPort: {0}", roEth.DestinationPort)); }
                if(roEth.FlagSourcePort) { builder.AppendLine(string.Format(CultureInfo.InvariantCulture, "SrcPort: {0}", roEth.SourcePort)); }
            }
            return builder.ToString();
        }
    }
}
