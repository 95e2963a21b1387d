/*
 * Holds one channel's configuration as set in the constructor and exposes it through read-only
 * properties. ToString turns the values into a multi-line, tab-separated report. Private helpers
 * in the report map the stored codes to text, and any code they do not recognise is shown as
 * "Invalid Value: " followed by its number. The timestamp source is stored as a raw byte. The
 * TimeStampSource property and the report each read that byte in their own way.
 */
using System;
using System.Globalization;
using System.Text;

namespace Sytavio.Hardware.Communications
{
    public class ChannelInfo
    {
        /// <summary>
        /// Each argument is stored unchanged, with no range checks. An out-of-range enum value is
        /// kept as it is and only shows up later as "Invalid Value" in ToString.
        /// </summary>
        public ChannelInfo(byte channelNr, byte channelId, BusTypes busType, TinyTypes tinyType, CCType cCType, byte deviceCount, byte deviceChannel, byte linkedChannelNr, ConfigState sleep, ConfigState wakeup, ConfigState termination, byte timeStampSource, AppTypes appType, bool analysingSupported, byte slotId)
        {
            this.channelNr = channelNr;
            this.channelId = channelId;
            this.busType = busType;
            this.tinyType = tinyType;
            ccType = cCType;
            this.deviceCount = deviceCount;
            this.deviceChannel = deviceChannel;
            this.linkedChannelNr = linkedChannelNr;
            this.sleep = sleep;
            this.wakeup = wakeup;
            this.termination = termination;
            this.timeStampSource = timeStampSource;
            this.appType = appType;
            this.analysingSupported = analysingSupported;
            this.slotId = slotId;
        }

        #region Fields

        /// <summary>
        /// Every field is readonly, so an instance cannot change once it is built.
        /// </summary>
        private readonly byte channelNr;
        private readonly byte channelId;
        private readonly BusTypes busType;
        private readonly TinyTypes tinyType;
        private readonly CCType ccType;
        private readonly byte deviceCount;
        private readonly byte deviceChannel;
        private readonly byte linkedChannelNr;
        private readonly ConfigState sleep;
        private readonly ConfigState wakeup;
        private readonly ConfigState termination;
        /// <summary>
        /// This is the raw byte as given. GetTimestamSourceInfo reads 0 as none, 1 as software and
        /// 2 as hardware.
        /// </summary>
        private readonly byte timeStampSource;
        private readonly AppTypes appType;
        private readonly bool analysingSupported;
        private readonly byte slotId;

        #endregion

        #region Properties

        public byte ChannelNr { get { return channelNr; } }

        public byte ChannelId { get { return channelId; } }

        public BusTypes BusType { get { return busType; } }

        public TinyTypes TinyType { get { return tinyType; } }

        public CCType CcType { get { return ccType; } }

        public byte DeviceCount { get { return deviceCount; } }

        public byte DeviceChannel { get { return deviceChannel; } }

        public byte LinkedChannelNr { get { return linkedChannelNr; } }

        public ConfigState Sleep { get { return sleep; } }

        public ConfigState Wakeup { get { return wakeup; } }

        public ConfigState Termination { get { return termination; } }

        /// <summary>
        /// The property adds one to the raw byte before the cast. For example, raw 0 becomes
        /// TimestampType value 1 and raw 2 becomes value 3.
        /// </summary>
        public TimestampType TimeStampSource { get { return (TimestampType)(timeStampSource + 1); } }

        public AppTypes AppType { get { return appType; } }

        public bool AnalysingSupported { get { return analysingSupported; } }

        public byte SlotId { get { return slotId; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Each value gets its own line in the form "Label:\tvalue", and Environment.NewLine also
        /// follows the last line. The invariant culture keeps number formatting the same on every
        /// locale.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "Channel Nr:\t{0}{1}", ChannelNr, Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Channel ID:\t{0}{1}", ChannelId, Environment.NewLine);
            // The "G" format prints the name of the enum member, or the plain number when no
            // member has that value.
            sb.AppendFormat(CultureInfo.InvariantCulture, "Bus Type:\t{0}{1}", BusType.ToString("G"), Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Tiny Type:\t{0}{1}", TinyType.ToString("G"), Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Communication controller:\t{0}{1}", GetCCType(), Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Device Count:\t{0}{1}", DeviceCount, Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Device Channel:\t{0}{1}", DeviceChannel, Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Linked Channel Nr:\t{0}{1}", LinkedChannelNr, Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Sleep:\t{0}{1}", GetReadableInfo(Sleep), Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Wakeup:\t{0}{1}", GetReadableInfo(Wakeup), Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Termination:\t{0}{1}", GetReadableInfo(Termination), Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "TimeStamp Source:\t{0}{1}", GetTimestamSourceInfo(), Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Application Type:\t{0}{1}", GetAppTypeInfo(), Environment.NewLine);
            // The flag is printed as 1 or 0 rather than True or False.
            sb.AppendFormat(CultureInfo.InvariantCulture, "Analysing Support:\t{0}{1}", analysingSupported ? 1 : 0, Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Slot ID:\t{0}{1}", SlotId, Environment.NewLine);
            return sb.ToString();
        }

        /// <summary>
        /// Only four states have a label. Any other value leaves the switch and is reported with
        /// its number, so a state cast from 7 prints "Invalid Value: 7".
        /// </summary>
        private static string GetReadableInfo(ConfigState infoValue)
        {
            switch (infoValue)
            {
                case ConfigState.Disabled:
                    return "Deaktiviert";
                case ConfigState.Enabled:
                    return "Aktiviert";
                case ConfigState.NotSupported:
                    return "Not supported";
                case ConfigState.Failed:
                    return "Failed";
            }
            return "Invalid Value: " + (int)infoValue;
        }

        /// <summary>
        /// This reads the raw byte, not the shifted TimeStampSource property. So raw 1 prints
        /// "Software" even though the property returns (TimestampType)2.
        /// </summary>
        private string GetTimestamSourceInfo()
        {
            if (timeStampSource == 0x00)
            {
                return "Non-Existing";
            }
            else if (timeStampSource == 0x01)
            {
                return "Software";
            }
            else if (timeStampSource == 0x02)
            {
                return "Hardware";
            }
            return "Invalid Value: " + timeStampSource;
        }

        /// <summary>
        /// AppTypes.Unknown is shown as "Non-Existing". Values outside the three handled members
        /// fall through to the numeric "Invalid Value" text.
        /// </summary>
        private string GetAppTypeInfo()
        {
            switch (AppType)
            {
                case AppTypes.Unknown:
                    return "Non-Existing";
                case AppTypes.RBS:
                    return "RBS";
                case AppTypes.Analysing:
                    return "Analysing";
            }
            return "Invalid Value: " + (int)AppType;
        }

        /// <summary>
        /// Uses the same "G" formatting as the bus and tiny types, so an unnamed value prints as
        /// its number.
        /// </summary>
        private string GetCCType()
        {
            return CcType.ToString("G");
        }
        #endregion Methods
    }
}
