namespace Sytavio.Hardware.Communications
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Net;

    /// <summary>
    ///     Configuration of WIFI for the device.
    /// </summary>
    public class WifiConfig
    {
        private string ssid;

        private string countryCode;

        private string passphrase;

        /// <summary>
        ///     Initializes a new instance of the <see cref="WifiConfig" /> class.
        /// </summary>
        public WifiConfig()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WifiConfig" /> class.
        /// </summary>
        /// <param name="comWifiConfig">The COM wifi config.</param>
        internal WifiConfig(NativeDatatypes.COM_WifiConfig comWifiConfig)
        {
            this.Mode = comWifiConfig.Mode;
            this.DhcpEnable = comWifiConfig.DhcpEnable != 0;
            this.AccessPointAddress = new IPAddress(comWifiConfig.AccessPointAddr);
            this.AccessPointNetmask = new IPAddress(comWifiConfig.NetmaskAddr);
            this.Ssid = new string(comWifiConfig.Ssid.TakeWhile(c => c != 0).ToArray());
            this.BroadcastSsid = comWifiConfig.BroadcastSsid != 0;
            this.Reserved1 = comWifiConfig.Reserved1;
            this.DhcpStartAddress = new IPAddress(comWifiConfig.DhcpStartAddr);
            this.DhcpEndAddress = new IPAddress(comWifiConfig.DhcpEndAddr);
            this.DnsAddress = new IPAddress(comWifiConfig.DnsAddr);
            this.DefaultGw = new IPAddress(comWifiConfig.DefaultGwAddr);
            this.EncryptionType = comWifiConfig.EncryptionType;
            this.EncryptionParameters = comWifiConfig.EncryptionParameters;
            this.ChannelBandwidth = comWifiConfig.ChannelBandwidth;
            this.ChannelAutoselect = comWifiConfig.ChannelAutoselect != 0;
            this.Channel = comWifiConfig.Channel;
            this.SignalPower = comWifiConfig.SignalPower;
            this.CountryCode = new string(comWifiConfig.CountryCode.TakeWhile(c => c != 0).ToArray());
            this.PassphraseLength = comWifiConfig.PassphraseLength;
            this.Reserved2 = comWifiConfig.Reserved2;
        }

        /// <summary>
        ///     Gets or sets the mode.
        /// </summary>
        /// <value>
        ///     The mode.
        /// </value>
        public byte Mode { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [DHCP enable].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [DHCP enable]; otherwise, <c>false</c>.
        /// </value>
        public bool DhcpEnable { get; set; }

        /// <summary>
        ///     Gets or sets the access point address.
        /// </summary>
        /// <value>
        ///     The access point address.
        /// </value>
        public IPAddress AccessPointAddress { get; set; }

        /// <summary>
        ///     Gets or sets the access point netmask.
        /// </summary>
        /// <value>
        ///     The access point netmask.
        /// </value>
        public IPAddress AccessPointNetmask { get; set; }

        /// <summary>
        ///     Gets or sets the SSID.
        /// </summary>
        /// <value>
        ///     The SSID, at most 32 characters.
        /// </value>
        public string Ssid
        {
            get
            {
                return this.ssid;
            }

            set
            {
                if (value != null)
                {
                    this.ssid = value.Length > 32 ? value.Substring(0, 32) : value;
                    return;
                }

                this.ssid = null;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [broadcast SSID].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [broadcast SSID]; otherwise, <c>false</c>.
        /// </value>
        public bool BroadcastSsid { get; set; }

        /// <summary>
        ///     Gets or sets the reserved1.
        /// </summary>
        /// <value>
        ///     The reserved1.
        /// </value>
        public byte Reserved1 { get; set; }

        /// <summary>
        ///     Gets or sets the DHCP start address.
        /// </summary>
        /// <value>
        ///     The DHCP start address.
        /// </value>
        public IPAddress DhcpStartAddress { get; set; }

        /// <summary>
        ///     Gets or sets the DHCP end address.
        /// </summary>
        /// <value>
        ///     The DHCP end address.
        /// </value>
        public IPAddress DhcpEndAddress { get; set; }

        /// <summary>
        ///     Gets or sets the DNS address.
        /// </summary>
        /// <value>
        ///     The DNS address.
        /// </value>
        public IPAddress DnsAddress { get; set; }

        /// <summary>
        ///     Gets or sets the default gw.
        /// </summary>
        /// <value>
        ///     The default gw.
        /// </value>
        public IPAddress DefaultGw { get; set; }

        /// <summary>
        ///     Gets or sets the type of the encryption.
        /// </summary>
        /// <value>
        ///     The type of the encryption.
        /// </value>
        public byte EncryptionType { get; set; }

        /// <summary>
        ///     Gets or sets the encryption parameters.
        /// </summary>
        /// <value>
        ///     The encryption parameters.
        /// </value>
        public byte EncryptionParameters { get; set; }

        /// <summary>
        ///     Gets or sets the width of the channel.
        /// </summary>
        /// <value>
        ///     The width of the channel.
        /// </value>
        public ushort ChannelBandwidth { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [channel autoselect].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [channel autoselect]; otherwise, <c>false</c>.
        /// </value>
        public bool ChannelAutoselect { get; set; }

        /// <summary>
        ///     Gets or sets the channel.
        /// </summary>
        /// <value>
        ///     The channel.
        /// </value>
        public byte Channel { get; set; }

        /// <summary>
        ///     Gets or sets the signal power.
        /// </summary>
        /// <value>
        ///     The signal power.
        /// </value>
        public uint SignalPower { get; set; }

        /// <summary>
        ///     Gets or sets the country code.
        /// </summary>
        /// <value>
        ///     The country code, at most 2 characters.
        /// </value>
        public string CountryCode
        {
            get
            {
                return this.countryCode;
            }

            set
            {
                if (value != null)
                {
                    this.countryCode = value.Length > 2 ? value.Substring(0, 2) : value;
                    return;
                }

                this.countryCode = null;
            }
        }

        /// <summary>
        ///     Gets or sets the length of the passphrase.
        /// </summary>
        /// <value>
        ///     The length of the passphrase.
        /// </value>
        public byte PassphraseLength { get; internal set; }

        /// <summary>
        ///     Gets or sets the reserved2.
        /// </summary>
        /// <value>
        ///     The reserved2.
        /// </value>
        public byte Reserved2 { get; set; }

        /// <summary>
        ///     Gets or sets the passphrase.
        /// </summary>
        /// <value>
        ///     The passphrase, at most 63 characters.
        /// </value>
        public string Passphrase
        {
            get
            {
                return this.passphrase;
            }

            set
            {
                if (value != null)
                {
                    this.passphrase = value.Length > 63 ? value.Substring(0, 63) : value;
                    this.PassphraseLength = (byte)this.passphrase.Length;
                    return;
                }

                this.passphrase = null;
                this.PassphraseLength = 0;
            }
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "Mode: {0}; DhcpEnable: {1}; AccessPointAddress: {2}; AccessPointNetmask: {3}; Ssid: {4}; BroadcastSsid: {5}; DhcpStartAddress: {6}; DhcpEndAddress: {7}; DnsAddress: {8} DefaultGw: {9} EncryptionType: {10}; EncryptionParameters: {11}; ChannelBandwidth: {12}; ChannelAutoselect {13}; Channel: {14}; SignalPower {15}; CountryCode {16}; PassphraseLength {17}",
                this.Mode,
                this.DhcpEnable,
                this.AccessPointAddress,
                this.AccessPointNetmask,
                this.Ssid,
                this.BroadcastSsid,
                this.DhcpStartAddress,
                this.DhcpEndAddress,
                this.DnsAddress,
                this.DefaultGw,
                this.EncryptionType,
                this.EncryptionParameters,
                this.ChannelBandwidth,
                this.ChannelAutoselect,
                this.Channel,
                this.SignalPower,
                this.CountryCode,
                this.PassphraseLength);
        }

        /// <summary>
        /// Converts to COM_ wifi configuration.
        /// </summary>
        /// <returns></returns>
        internal NativeDatatypes.COM_WifiConfig ToComWifiConfig()
        {
            NativeDatatypes.COM_WifiConfig wifiConfig = default(NativeDatatypes.COM_WifiConfig);
            var ssid = this.Ssid ?? string.Empty;
            ssid = ssid.Length > 32 ? ssid.Substring(0, 32) : ssid.PadRight(32, '\0');

            var countryCode = this.CountryCode ?? string.Empty;
            countryCode = countryCode.Length > 2 ? countryCode.Substring(0, 2) : countryCode.PadRight(2, '\0');

            var passphrase = this.Passphrase ?? string.Empty;
            passphrase = passphrase.Length > 63 ? passphrase.Substring(0, 63) : passphrase.PadRight(63, '\0');
            passphrase += '\0';

            byte pwLength = 0;
            if (this.Passphrase != null)
            {
                pwLength = this.Passphrase.Length > 63 ? (byte)63 : (byte)this.Passphrase.Length;
            }

            wifiConfig.Mode = this.Mode;
            wifiConfig.DhcpEnable = (byte)(this.DhcpEnable ? 1 : 0);
            wifiConfig.AccessPointAddr = this.AccessPointAddress == null ? (uint)0 : BitConverter.ToUInt32(this.AccessPointAddress.GetAddressBytes(), 0);
            wifiConfig.NetmaskAddr = this.AccessPointNetmask == null ? (uint)0 : BitConverter.ToUInt32(this.AccessPointNetmask.GetAddressBytes(), 0);
            wifiConfig.Ssid = ssid.ToCharArray();
            wifiConfig.BroadcastSsid = (byte)(this.BroadcastSsid ? 1 : 0);
            wifiConfig.Reserved1 = this.Reserved1;
            wifiConfig.DhcpStartAddr = this.DhcpStartAddress == null ? (uint)0 : BitConverter.ToUInt32(this.DhcpStartAddress.GetAddressBytes(), 0);
            wifiConfig.DhcpEndAddr = this.DhcpEndAddress == null ? (uint)0 : BitConverter.ToUInt32(this.DhcpEndAddress.GetAddressBytes(), 0);
            wifiConfig.DnsAddr = this.DnsAddress == null ? (uint)0 : BitConverter.ToUInt32(this.DnsAddress.GetAddressBytes(), 0);
            wifiConfig.DefaultGwAddr = this.DefaultGw == null ? (uint)0 : BitConverter.ToUInt32(this.DefaultGw.GetAddressBytes(), 0);
            wifiConfig.EncryptionType = this.EncryptionType;
            wifiConfig.EncryptionParameters = this.EncryptionParameters;
            wifiConfig.ChannelBandwidth = this.ChannelBandwidth;
            wifiConfig.ChannelAutoselect = (byte)(this.ChannelAutoselect ? 1 : 0);
            wifiConfig.Channel = this.Channel;
            wifiConfig.SignalPower = this.SignalPower;
            wifiConfig.CountryCode = countryCode.ToCharArray();
            wifiConfig.PassphraseLength = pwLength;
            wifiConfig.Reserved2 = this.Reserved2;
            wifiConfig.Passphrase = passphrase.ToCharArray();
            return wifiConfig;
        }
    }
}
