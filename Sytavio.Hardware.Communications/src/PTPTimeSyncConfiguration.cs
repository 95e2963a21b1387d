/*
 * Collects the settings for PTP time synchronisation on one analyzer channel, with defaults set in
 * the constructor, and packs them into the native configuration record. Most numeric and announce
 * fields map one to one, and the three announce enums are narrowed to bytes. The six boolean
 * switches and the domain number are packed into two bit-field bytes. Callers set the properties
 * and then call ToComPTPTimeSyncConfig, which reads the current values each time it runs.
 */
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications
{
    public class PTPTimeSyncConfiguration
    {
        /// <summary>
        /// The defaults describe a non-master clock that uses bus time, IPv4 transport and the
        /// realtime-clock backup. It syncs every 1000 ms and announces every 1000 ms from the
        /// internal oscillator. VLAN is left at 0.
        /// </summary>
        public PTPTimeSyncConfiguration()
        {
            Channel = 0;
            IsMaster = false;
            GlobalMasterFlag = false;
            IsBusTimeSource = true;
            UseIPv4 = true;
            UseRealtimeClockBackup = true;
            DomainId = 0;
            TransportSpecific = 1;
            SyncPeriodMs = 1000;
            FollowUpOffsetMs = 10;
            PDelayMs = 500;
            PDelayStaticNs = 0;
            AnnounceIntervalMs = 1000;
            AnnounceTimeSource = PTPAnnounceTimeSource.InternalOscillator;
            AnnounceClockClass = PTPAnnounceClockClass.Default;
            AnnounceClockAccurracy = PTPAnnounceAccurracy.AccurracyUnknown;
            AnnounceClockVariance = 0;
            AnnounceUTCOffset = 1;
            AnnounceStepsRemoved = 0;
            AnnouncePriority1 = 100;
            AnnouncePriority2 = 100;
        }

        public byte Channel { get; set; }
        public bool IsMaster { get; set; }
        public bool GlobalMasterFlag { get; set; }
        public bool IsBusTimeSource { get; set; }
        public bool UseIPv4 { get; set; }
        public bool UseRealtimeClockBackup { get; set; }
        public byte DomainId { get; set; }
        public ushort VLAN { get; set; }
        public byte TransportSpecific { get; set; }

        public ushort SyncPeriodMs { get; set; }
        public ushort FollowUpOffsetMs { get; set; }
        public ushort PDelayMs { get; set; }
        public ushort PDelayStaticNs { get; set; }

        public ushort AnnounceIntervalMs { get; set; }
        public PTPAnnounceTimeSource AnnounceTimeSource { get; set; }
        public PTPAnnounceClockClass AnnounceClockClass { get; set; }
        public PTPAnnounceAccurracy AnnounceClockAccurracy { get; set; }
        public short AnnounceClockVariance { get; set; }
        public short AnnounceUTCOffset { get; set; }
        public short AnnounceStepsRemoved { get; set; }
        public byte AnnouncePriority1 { get; set; }
        public byte AnnouncePriority2 { get; set; }

        /// <summary>
        /// The reserved bytes are zeroed explicitly. Both bit-field bytes are reset to 0 before any
        /// OR-ing, so only the switches that are true end up set.
        /// </summary>
        internal COM_AnalyzerPTPTimeSyncConfig ToComPTPTimeSyncConfig()
        {
            var nativeConfiguration = new COM_AnalyzerPTPTimeSyncConfig();
            nativeConfiguration.Channel = Channel;
            nativeConfiguration.VLAN = VLAN;
            nativeConfiguration.TransportSpecific = TransportSpecific;
            nativeConfiguration.SyncPeriodMs = SyncPeriodMs;
            nativeConfiguration.FollowUpOffsetMs = FollowUpOffsetMs;
            nativeConfiguration.PDelayMs = PDelayMs;
            nativeConfiguration.PDelayStaticNs = PDelayStaticNs;

            nativeConfiguration.AnnounceIntervalMs = AnnounceIntervalMs;
            nativeConfiguration.AnnounceTimeSource = (byte)AnnounceTimeSource;
            nativeConfiguration.AnnounceClockClass = (byte)AnnounceClockClass;
            nativeConfiguration.AnnounceClockAccurracy = (byte)AnnounceClockAccurracy;
            nativeConfiguration.AnnounceClockVariance = AnnounceClockVariance;
            nativeConfiguration.AnnounceUTCOffset = AnnounceUTCOffset;
            nativeConfiguration.AnnounceStepsRemoved = AnnounceStepsRemoved;
            nativeConfiguration.AnnouncePriority1 = AnnouncePriority1;
            nativeConfiguration.AnnouncePriority2 = AnnouncePriority2;

            // Reserved fields
            nativeConfiguration.reserved1 = 0;
            nativeConfiguration.reserved2 = 0;
            nativeConfiguration.reserved3 = 0;

            // Encode the flags
            nativeConfiguration.FlagsAndLayer = 0;
            // The bit values are IsMaster 1, GlobalMasterFlag 2, IsBusTimeSource 4 and UseIPv4 16,
            // and the value 8 is never set here. With the constructor defaults the byte is 4 | 16
            // = 20.
            if (IsMaster)
                nativeConfiguration.FlagsAndLayer |= 1;
            if (GlobalMasterFlag)
                nativeConfiguration.FlagsAndLayer |= 2;
            if (IsBusTimeSource)
                nativeConfiguration.FlagsAndLayer |= 4;
            if (UseIPv4)
                nativeConfiguration.FlagsAndLayer |= 16;

            // Encode Backup and Domain
            nativeConfiguration.BackupAndDomain = 0;
            // Bit 0 holds the backup switch and DomainId fills the upper four bits. For example,
            // DomainId 3 with the backup on gives 0x31 = 49. The byte cast drops higher bits, so
            // DomainId 20 (320 after the shift) ends up as 64, which reads back as domain 4.
            if (UseRealtimeClockBackup)
                nativeConfiguration.BackupAndDomain |= 1;
            nativeConfiguration.BackupAndDomain |= (byte)(DomainId << 4);

            return nativeConfiguration;
        }
    }
}
