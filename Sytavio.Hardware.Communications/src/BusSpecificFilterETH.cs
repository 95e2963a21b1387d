/*
 * Ethernet frame filter holding optional match criteria: each Flag property says whether its value
 * is used, and the values cover MAC addresses, VLAN, EtherType, IPv4 addresses and ports. IsEqual
 * compares two filters field by field, flags and values alike.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace Sytavio.Hardware.Communications
{
    public class BusSpecificFilterETH : IBusSpecificFilter
    {
        /// <summary>
        /// Non-null default addresses let IsEqual call Equals on the other filter's address
        /// properties. A filter whose address property was set to null would throw
        /// NullReferenceException when passed as the argument.
        /// </summary>
        public BusSpecificFilterETH()
        {
            DestinationMAC = PhysicalAddress.Parse("00-00-00-00-00-00");
            SourceMAC = PhysicalAddress.Parse("00-00-00-00-00-00");
            DestinationIPv4 = IPAddress.Parse("0.0.0.0");
            SourceIPv4 = IPAddress.Parse("0.0.0.0");
        }

        public bool FlagDestinationMAC { get; set; }
        public bool FlagSourceMAC { get; set; }
        public bool FlagVLAN { get; set; }
        public bool FlagEtherType { get; set; }
        public bool FlagDestinationIPv4 { get; set; }
        public bool FlagSourceIPv4 { get; set; }
        public bool FlagDestinationPort { get; set; }
        public bool FlagSourcePort { get; set; }
        public PhysicalAddress DestinationMAC { get; set; }
        public PhysicalAddress SourceMAC { get; set; }
        public short VLAN { get; set; }
        public short EtherType { get; set; }
        public IPAddress DestinationIPv4 { get; set; }
        public IPAddress SourceIPv4 { get; set; }
        public ushort DestinationPort { get; set; }
        public ushort SourcePort { get; set; }

        public bool IsEqual(IBusSpecificFilter other)
        {
            // Values are compared even when their flag is false, so two filters with the same
            // flags but different unused values are not equal. PhysicalAddress and IPAddress
            // Equals compare address bytes, not references.
            return other is BusSpecificFilterETH eth &&
                eth.FlagDestinationMAC == FlagDestinationMAC &&
                eth.FlagSourceMAC == FlagSourceMAC &&
                eth.FlagVLAN == FlagVLAN &&
                eth.FlagEtherType == FlagEtherType &&
                eth.FlagDestinationIPv4 == FlagDestinationIPv4 &&
                eth.FlagSourceIPv4 == FlagSourceIPv4 &&
                eth.FlagDestinationPort == FlagDestinationPort &&
                eth.FlagSourcePort == FlagSourcePort &&
                eth.DestinationMAC.Equals(DestinationMAC) &&
                eth.SourceMAC.Equals(SourceMAC) &&
                eth.VLAN == VLAN &&
                eth.EtherType == EtherType &&
                eth.DestinationIPv4.Equals(DestinationIPv4) &&
                eth.SourceIPv4.Equals(SourceIPv4) &&
                eth.DestinationPort == DestinationPort &&
                eth.SourcePort == SourcePort;
        }
    }
}
