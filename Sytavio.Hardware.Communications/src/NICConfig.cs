/*
 * Holds a network interface's address, subnet mask and gateway as IPAddress values and prints them
 * as one line of text.
 */
using System.Globalization;
using System.Net;

namespace Sytavio.Hardware.Communications
{
    public class NICConfig
    {
        public IPAddress Gateway { get; set; }
        public IPAddress IP { get; set; }
        public IPAddress Subnet { get; set; }

        /// <summary>
        /// Each unset address prints as "not set", so a fresh instance gives "IP: not set Subnet:
        /// not set Gateway: not set".
        /// </summary>
        public override string ToString()
        {
            var ip = IP == null ? "not set" : IP.ToString();
            var subnet = Subnet == null ? "not set" : Subnet.ToString();
            var gateway = Gateway == null ? "not set" : Gateway.ToString();
            return string.Format(CultureInfo.InvariantCulture, "IP: {0} Subnet: {1} Gateway: {2}", ip, subnet, gateway);
        }
    }
}
