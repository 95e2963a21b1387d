/*
 * Ethernet channel settings encoded as a 10-byte header followed by two bytes per VLAN ID, with a
 * readable summary for logging.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Sytavio.Hardware.Communications
{
    public class ChannelConfigurationETH: ChannelConfiguration
    {
        #region Properties
        public ETHModes Mode { get; set; }
        public bool PM { get; set; }
        public byte MAC_Address_01 { get; set; }
        public byte MAC_Address_02 { get; set; }
        public byte MAC_Address_03 { get; set; }
        public byte MAC_Address_04 { get; set; }
        public byte MAC_Address_05 { get; set; }
        public byte MAC_Address_06 { get; set; }
        public byte VLAN_Count { get; set; }
        /// <summary>
        /// Starts as an empty array so that ToByteArray and string.Join work when no VLANs are set.
        /// VLAN_Count is kept separately and is not derived from this array's length.
        /// </summary>
        public ushort[] VLANs { get; set; } = new ushort[0];
        #endregion

        #region public
        public override byte[] ToByteArray()
        {
            IEnumerable<byte> bytes = new List<byte>();
            // Header: mode and PM each take the first byte of their encoding, which is the low
            // byte on a little-endian host. Then come the six MAC bytes in property order,
            // VLAN_Count and a zero padding byte.
            bytes = bytes
                .Concat(BitConverter.GetBytes((int)Mode)
                .Take(1))
                .Concat(BitConverter.GetBytes(PM).Take(1))
                .Concat(new byte[] { 
                MAC_Address_01, 
                MAC_Address_02, 
                MAC_Address_03, 
                MAC_Address_04, 
                MAC_Address_05, 
                MAC_Address_06,
                VLAN_Count,
                0});

            // Example: two VLANs give 10 + 2 × 2 = 14 bytes; each ushort is written in host byte
            // order.
            foreach (var vlan in VLANs)
            {
                bytes = bytes.Concat(BitConverter.GetBytes(vlan));
            }
            return bytes.ToArray();
        }

        public override string ToString()
        {
            // The MAC is printed from MAC_Address_06 down to MAC_Address_01, the reverse of the
            // order ToByteArray writes.
            return string.Format(CultureInfo.InvariantCulture, 
                "{0}{1}Ethernet Mode: {2}, Promiscuous Mode: {3}, MAC Address: {4}-{5}-{6}-{7}-{8}-{9}, VLAN Count: {10}, VLANs: {11} ", 
                base.ToString(), 
                Environment.NewLine, 
                Mode, 
                PM, 
                MAC_Address_06, 
                MAC_Address_05, 
                MAC_Address_04,
                MAC_Address_03,
                MAC_Address_02,
                MAC_Address_01, 
                VLAN_Count, 
                string.Join(", ", VLANs));
        }
        #endregion
    }
}
