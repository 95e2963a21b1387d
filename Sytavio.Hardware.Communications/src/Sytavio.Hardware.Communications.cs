using System;
using System.Linq;

namespace Sytavio.Hardware.Communications
{
	using System.Runtime.InteropServices;

		/// <summary>
	/// Central Definition of Native Datatypes for internal interface to device
	/// </summary>
	public static class NativeDatatypes
	{
		internal const Int32 SIZE_OF_PAYLOAD = 260;
		const Int32 SIZE_OF_DATA = 254;
		public const Int32 ConfigurationPayloadSizeChannel = 1440;
		public const Int32 ConfigurationPayloadSizeMessage = 72;
		public const Int32 ConfigurationPayloadSizeFilter = 960;
		public const Int32 NUMBER_OF_ENVTEST_TESTCASES = 19;
		public const Int32 ManipulationRequest64UidsMaxCount = 1000;
        
        

		#region MESSAGES
		/// <summary>
		/// Definition of the Payload
		/// </summary>
		public struct Payload
		{
			/// <summary>
			/// Definition of Data container in the Paylaod
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = NativeDatatypes.SIZE_OF_PAYLOAD)]
			public Byte[] Data;
		}
		#region CAN - Messages

		#region CAN

		/// <summary>
		/// This structure is used os CAN Communication
		/// </summary>
		public struct COM_CanMessage
		{
			/// <summary>
			/// CAN - identifier
			/// </summary>
			public UInt32 ID;
			/// <summary>
			/// Selects the used CAN variate, 0 = Standard CAN(2.0A), 1 = Extended CAN (2.0B)
			/// </summary>
			public Byte ExtendedId;
			/// <summary>
			/// CAN - Data link length
			/// </summary>
			public Byte DLC;
            /// <summary>
            /// Flag 0 = no CAN error frame. 1 = CAN error frame.
            /// </summary>
            public byte ErrorFrame;
			/// <summary>
			/// CAN -Payload
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public Byte[] Data;
		}

		#endregion CAN

		#endregion CAN - Messages

		#region FlexRay - Messages

		/// <summary>
		/// This structure is used os Fr Communication
		/// </summary>
		public struct COM_FlexRayMessage
		{
			/// <summary>
			/// Frame Identifier (Slot identifier) Range 1 to 2047
			/// </summary>
			public UInt16 ID;
			/// <summary>
			/// Length of the payload in 16 bit Words. Value from 0 to 127.
			/// </summary>
			public Byte PayloadLength;
			/// <summary>
			/// Cycle counter, Value 0 to 63
			/// </summary>
			public Byte CycleCount;

			/// <summary>
			/// Status of the message. Invalid messages are received. Ignore the data content and discard the received
			/// messages.
			///  Bit 0 : Validity (static Segment!)
			///  Bit 1 : Validity (dynamic Segment!)
			///  Bit 2 : Sync Message
			///  Bit 3 : Startup Message
			///  Bit 4 : NULL Frame
			///  Bit 5 : PayloadPreamble
			///  Bit 6 : Coding Error
			///  Bit 7 : TSS Coding or Boundary Violation
			///  Bit 8 : Synchronisation Slot Header CRC Error
			///  Bit 9 : Data Transfer Timeout
			///  Bit 10 : Channel of Reception
			///  Bit 11 : LWU Error
			///  Bit 12 : FES Error
			///  Bit 13 : FrameCRCError
			///  Bit 14 : DTS
			///  Bit 15 : Tx Conflict Error
			/// </summary>
			public UInt16 Status;

			/// <summary>
			/// FlexRay - Payload Max. size 254 Byte(UInt16 Array of size 127)
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = NativeDatatypes.SIZE_OF_DATA / 2)]
			public UInt16[] Data;
		}

		#endregion FlexRay - Messages

		#endregion Messages
		#region Structures

		#region COMMON

		/// <summary>
		/// Version-structure
		/// </summary>
		public struct COM_Version
		{
			/// <summary>
			/// Major Information (DEVICE, OS, Driver, API  etc.)
			/// </summary>
			public Byte Major;

			/// <summary>
			/// Minor Information  (DEVICE, OS, Driver, API  etc.)
			/// </summary>
			public Byte Minor;

			/// <summary>
			/// Patch Information  (DEVICE, OS, Driver, API  etc.)
			/// </summary>
			public Byte Patch;

			/// <summary>
			/// Build Information  (DEVICE, OS, Driver, API  etc.)
			/// </summary>
			public Byte Build;
		}

		/// <summary>
		/// MostCpu version-structure
		/// </summary>
		public struct COM_ExtendedVersion
		{
			/// <summary>
			/// Major Information (DEVICE, OS, Driver, API  etc.)
			/// </summary>
			public UInt16 Major;

			/// <summary>
			/// Minor Information  (DEVICE, OS, Driver, API  etc.)
			/// </summary>
			public UInt16 Minor;

			/// <summary>
			/// Patch Information  (DEVICE, OS, Driver, API  etc.)
			/// </summary>
			public UInt16 Patch;

			/// <summary>
			/// Build Information  (DEVICE, OS, Driver, API  etc.)
			/// </summary>
			public UInt16 Build;
		}

		/// <summary>
		/// TimeStamp
		/// </summary>
		public struct COM_TimeStamp
		{
			/// <summary>
			/// TimeStamp low (Absolut or Timebased or Offset)
			/// </summary>
			public Int32 TimeStampLow;

			/// <summary>
			/// TimeStamp High (Absolut or Timebased or Offset)
			/// </summary>
			public Int32 TimeStampHigh;
		}

		/// <summary>
		/// This datatype represents a date and time structure as used by the hardware realtime clock.
		/// </summary>
		public struct COM_RtcDateTime
		{
			/// <summary>
			/// Year information.
			/// </summary>
			public UInt16 year;
			/// <summary>
			/// Month information.
			/// </summary>
			public Byte month;
			/// <summary>
			/// Day information.
			/// </summary>
			public Byte day;
			/// <summary>
			/// Hour information.
			/// </summary>
			public Byte hour;
			/// <summary>
			/// Minute information.
			/// </summary>
			public Byte minutes;
			/// <summary>
			/// Second information.
			/// </summary>
			public Byte seconds;
			/// <summary>
			/// unused
			/// </summary>
			public Byte reserved;
			/// <summary>
			/// unused
			/// </summary>
			public UInt16 reserved2;
		}

		/// <summary>
		/// Main Structure for TX and RX Messages for Microchip
		/// </summary>
		public struct COM_StreamPacket
		{
			/// <summary>
			/// Timestamp of the Message
			/// </summary>
			public UInt64 TimeStamp;

			/// <summary>
			/// Statistic or Bus Type
			/// Values: BUS_TYPE_RBS_*, BUS_TYPE_ANALYZER_*
			/// </summary>
			public BusTypes BusType;

			/// <summary>
			/// Identifier of the used Channel
			/// </summary>
			public Byte ChannelId;

			/// <summary>
			/// Normal, TX - Echo, Statistic or Error Message
			/// </summary>
			public Direction Direction;

			/// <summary>
			/// Message Structure of the messages
			/// </summary>
			public Payload Message;
		}

        /// <summary>
        /// Status of Application
        /// </summary>
        public struct COM_RBS_Status
        {
            /// <summary>
            /// definition of the application status states
            /// </summary>
            public ApplicationState State;

            /// <summary>
            /// Number of available channels
            /// </summary>
            public Byte NumberOfChannels;
            /// <summary>
            /// Channel Info
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public Channel[] Channels;

            /// <summary>
            /// Channel Information
            /// </summary>
            public struct Channel
            {
                /// <summary>
                ///Channel ID
                /// </summary>
                public Byte ChannelId;
                /// <summary>
                ///Channel Type
                /// </summary>
                public BusTypes ChannelType;
                /// <summary>
                ///Deadline Violelation Overflow
                /// </summary>
                [MarshalAs(UnmanagedType.I1)]
                public Boolean DeadLineViolationOverflow;
                /// <summary>
                ///Deadline violations
                /// </summary>
                public UInt16 DeadlineViolations;
                /// <summary>
                ///Skipped frames
                /// </summary>
                public UInt16 SkippedFrames;
            }
        }

		/// <summary>
		/// Structure for Retrieving the application status
		/// </summary>
		public struct COM_Status
		{
			/// <summary>
			/// definition of the application status states
			/// </summary>
			public Int32 Application;

			/// <summary>
			/// Number of available Busses
			/// </summary>
			public Byte NumberOfBus;

			/// <summary>
			/// Status of every Bus
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 255, ArraySubType = UnmanagedType.I4)]
			public Int32[] Bus;
		}
		#endregion COMMON

		#region Systems
		/// <summary>
		/// Hardware and Configuration Information
		/// </summary>
		public struct COM_HwConfig
		{
			/// <summary>
			/// Low value of the serial number
			/// </summary>
			public Int32 SerialNumberLow;

			/// <summary>
			/// High value of the serial number
			/// </summary>
			public Int32 SerialNumberHigh;

			/// <summary>
			/// Version of device firmware
			/// </summary>
			public COM_Version Version;

			/// <summary>
			/// Available FPGA on device
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.U1)]
			public FpgaTypes[] FPGA;
			/// <summary>
			/// Available Transceivers/Tiny on device
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.U1)]
			public BusTypes[] TINY;

			/// <summary>
			/// Hardwar typen of the device
			/// </summary>
			public Types Hw_Type;

			/// <summary>
			/// ENDLASS Edition
			/// </summary>
			public UInt32 BE;
		}

        /// <summary>
        /// Software configuration of the device
        /// </summary>
        public struct COM_SwConfig
        {
            /// <summary>
            /// Operating system
            /// </summary>
            public Byte OS;
            /// <summary>
            /// Rest bus simulation
            /// </summary>
            public Byte RBS;
            /// <summary>
            /// Gateway
            /// </summary>
            public Byte GW;
            /// <summary>
            /// Logging
            /// </summary>
            public Byte LOG;
            /// <summary>
            /// Analyzer
            /// </summary>
            public Byte ANA;
            /// <summary>
            /// Test
            /// </summary>
            public Byte TST;
            /// <summary>
            /// Stream
            /// </summary>
            public Byte STR;
            /// <summary>
            /// Low value of the software id
            /// </summary>
            public UInt32 SWID_LOW;
            /// <summary>
            /// High value of the software id
            /// </summary>
            public UInt32 SWID_HIGH;
        }

        /// <summary>
        /// Firmware Image Information
        /// </summary>
        public struct COM_FPGAImageInfo
        {
            /// <summary>
            /// Number of available FPGA-Images
            /// </summary>
            public Byte ImageCount; 

            /// <summary>
            /// Free space
            /// </summary>
            public Byte Empty1;

            /// <summary>
            /// FPGA Information
            /// </summary> 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public COM_StoredFpgaInfo[] FPGAInfo;

            /// <summary>
            /// Firmware Content of Devices
            /// </summary>
            public struct COM_StoredFpgaInfo
            {
                /// <summary>
                /// Image categorization
                /// </summary>
                public FpgaImageCatgory ImageCategory;

                /// <summary>
                /// Image page
                /// </summary>
                public Byte ImagePage;

                /// <summary>
                /// If image is active
                /// </summary>
                public Byte IsActive;

                /// <summary>
                /// FPGA ID
                /// </summary>
                public Byte FpgaId;

                /// <summary>
                /// FPGA type
                /// </summary>
                public FpgaTypes FpgaType;

                /// <summary>
                /// Firmware version
                /// </summary>
                public COM_Version Version;
            }
        }

        /// <summary>
        /// FPGA Configuration
        /// </summary>
        public struct COM_FPGAConfig
        {
            /// <summary>
            /// Number of FPGA-Modules which are needed by the application
            /// </summary>
            public UInt32 FPGACounter;

            /// <summary>
            /// FPGA Information
            /// </summary> 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public COM_FpgaInfo[] FPGAInfo;

            /// <summary>
            /// Firmware Info
            /// </summary>
            public struct COM_FpgaInfo
            {
                /// <summary>
                /// FPGA Type
                /// </summary>
                public FpgaTypes FPGAType;

                /// <summary>
                /// FPGA Module firmware version
                /// </summary>
                public COM_Version Version;

                /// <summary>
                /// needed FPGA type
                /// </summary>
                public FpgaTypes FPGAType_Needed;

                /// <summary>
                /// needed FPGA Module firmware version. Only valid if type is not NO_FPGA
                /// </summary>
                public COM_Version Version_Needed;
            }
        }

        /// <summary>
        /// Turnicates / Termination
        /// </summary>
        public struct COM_TerminationConfig
        {
            /// <summary>
            /// Number of Tinys... Links to individual channels
            /// </summary>
            public Byte InfoCount;

            /// <summary>
            /// Free Space
            /// </summary>
            public Byte Empty;

            /// <summary>
            /// Termination Information
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public COM_Term_Info[] Term_Info;

            /// <summary>
            /// Termination Information
            /// </summary>
            public struct COM_Term_Info
            {
                /// <summary>
                /// ID of the Channel
                /// </summary> 
                public Byte ChannelID;

                /// <summary>
                /// Termination state (Enabled/Disabled)
                /// </summary> 
                public Byte Termination;
            }
        }

        /// <summary>
        /// Sleep and Wakeup
        /// </summary>
        public struct COM_WakeupSleepConfig
        {
            /// <summary>
            /// Number of Channels
            /// </summary>
            public Byte InfoCount;

            /// <summary>
            /// Free Space
            /// </summary>
            public Byte Empty;

            /// <summary>
            /// Wakeup Information
            /// </summary> 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public COM_WUP_Sleep_Info[] WUP_Sleep_Info;

            /// <summary>
            /// Wakeup Information
            /// </summary>
            public struct COM_WUP_Sleep_Info
            {
                /// <summary>
                /// ID of the Channel
                /// </summary> 
                public Byte ChannelID;

                /// <summary>
                /// Sleep State (based on slot id) (Enabled/Disabled)
                /// </summary> 
                public Byte Sleep;

                /// <summary>
                /// Wakeup state (Enabled/Disabled)
                /// </summary> 
                public Byte Wakeup;
                /// <summary>
                /// Slot ID
                /// </summary> 
                public Byte SlotID;
            }
        }

        /// <summary>
        /// Status Struct for the Software Sleep
        /// </summary>
        public struct COM_SwSleepConfig
        {
            /// <summary>
            /// Wakeup ans Sleep
            /// 0x00 -> Always sleep; 0x01 -> Sleep if cable detected;
            /// 0x02 -> Sleep if no power detected; 0x03 -> Sleep if no power and cable;
            /// 0x04 -> Active all the time
            /// </summary>
            public Byte SwSleep_Info;

            /// <summary>
            /// Single Page
            /// </summary>
            public byte Empty;
        }

        /// <summary>
        /// Collection of the internal slot informations
        /// </summary>
        public struct COM_SlotsInfos
        {
            /// <summary>
            /// Number of slot informations
            /// </summary>
            public Byte Count;

            /// <summary>
            /// Free space
            /// </summary>
            public Byte Empty;

            /// <summary>
            /// Slot informations
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public COM_SlotInfo[] SlotInfo;

            /// <summary>
            /// Management structure for internal slot informations
            /// </summary>
            public struct COM_SlotInfo
            {
                /// <summary>
                ///  the number of the slot on the device.
                /// </summary>
                public byte SlotIndex;
                /// <summary>
                /// Information Type
                /// 
                /// 0x01 -> Main
                /// 
                /// 0x10 -> Application
                /// 
                /// 0x20 -> Extension
                /// </summary>
                public byte Reserved1;
                /// <summary>
                /// Device type as defined in family documentation.
                /// </summary>
                public System.Int16 DeviceType;
                /// <summary>
                /// Unsupported
                /// </summary>
                public byte Reserved2;
                /// <summary>
                /// This value shows, whether the module is compatible with the current project.
                ///  0 - module supports project
                ///  1 - module version lower than project requirement
                ///  2 - module version higher than project requirement
                /// </summary>
                public byte ProjectCompatibility;
                /// <summary>
                /// Empty
                /// </summary>
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
                public System.Int16[] Empty16;
            }
        }


		/// <summary>
		/// Communication channel configuration structure (including all available tiny devices)
		/// </summary>
		public struct COM_ChannelConfig
		{
			/// <summary>
			/// Number of available Devices
			/// </summary>
			public Byte InfoCount;

			/// <summary>
			/// Free space
			/// </summary>
			public Byte Empty;

			/// <summary>
			/// Communication channel informations.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
			public COM_Channel_Info[] Channel_Infos;

			/// <summary>
			/// Single channel configurations.
			/// </summary>
			public struct COM_Channel_Info
			{
				/// <summary>
				/// Channelnumber
				/// </summary>
				public Byte ChannelNr;
				/// <summary>
				/// Channel ID
				/// </summary>
				public Byte ChannelID;
				/// <summary>
				/// Bus Type
				/// </summary>
				public BusTypes BusType;
				/// <summary>
				/// Tiny/Transceiver Type
				/// </summary>
				public TinyTypes TinyType;
				/// <summary>
				/// Converter Type
				/// </summary>
				public CCType DeviceType;
				/// <summary>
				/// number of Devices
				/// </summary>
				public Byte DeviceCount;
				/// <summary>
				/// Channel number of Device
				/// </summary>
				public Byte DeviceChannel;
				/// <summary>
				/// Linnked CH Nr.
				/// </summary>
				public Byte LinkedChannelNr;
				/// <summary>
				/// Sleep functionality enable for a channel and Sleep for slot
				/// </summary> 
				public Byte Sleep;
				/// <summary>
				/// Wake Up functionality enable for a channel and Wake Up for slot
				/// </summary> 
				public Byte Wakeup;
				/// <summary>
				/// Termination enalble for a channel 
				/// </summary> 
				public Byte Termination;
				/// <summary>
				/// Channel Timestamp source
				/// </summary>  
				public Byte TimeStampSource;
				/// <summary>
				/// Application type - RBS, Analyzer,...
				/// </summary> 
				public Byte AppType;
				/// <summary>
				/// Analysing supported 
				/// </summary> 
				public Byte AnalysingSupport;
                /// <summary>
                /// Ethernet / TCP-IP Matching Slot-ID
                /// </summary> 
                public Byte SlotId;
				/// <summary>
				/// Free Space
				/// </summary> 
				public Byte Empty;
			}
		}

		/// <summary>
		/// Communication stream configuration structure
		/// </summary>
		public struct COM_ConfigureChannel
		{
			/// <summary>
			/// These bytes contain the channel identifier as given in
			/// <see cref="COM_ChannelConfig"/>
			/// </summary>
			public Byte ChannelId;

			/// <summary>
			/// These bytesc contain the channel bus type
			/// </summary>
			public BusTypes BusType;

			/// <summary>
			/// Timestamp for message
			/// </summary>
			public TimestampBases TimestampBase;

			/// <summary>
			/// payload
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ConfigurationPayloadSizeChannel)]
			public Byte[] ConfigurationPayload;
		}

		/// <summary>
		/// Communication stream configuration structure
		/// </summary>
		public struct COM_ConfigureFilter
		{
			/// <summary>
			/// These bytes contain the channel identifier as given in
			/// <see cref="COM_ChannelConfig"/>
			/// </summary>
			public Byte ChannelId;

			/// <summary>
			/// These bytesc contain the channel bus type
			/// </summary>
			public BusTypes BusType;

			/// <summary>
			/// Enable for Filter
			/// </summary>
			public byte SF;

			/// <summary>
			/// Accept/Deny Flag
			/// </summary>
			public byte AA;

			/// <summary>
			/// Number of messages
			/// </summary>
			public byte Count;

			/// <summary>
			/// unused
			/// </summary>
			public byte Padding1;

			/// <summary>
			/// payload
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = NativeDatatypes.ConfigurationPayloadSizeFilter)]
			public Byte[] ConfigurationPayload;
		}

		/// <summary>
		/// Communication sporadic message structure
		/// </summary>
		public struct COM_SendMessageSporadic
		{
			/// <summary>
			/// These bytes contain the channel identifier as given in
			/// <see cref="COM_ChannelConfig"/>
			/// </summary>
			public Byte ChannelId;

			/// <summary>
			/// These bytesc contain the channel bus type
			/// </summary>
			public BusTypes BusType;

			/// <summary>
			/// payload
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ConfigurationPayloadSizeMessage)]
			public Byte[] ConfigurationPayload;
		}

		#endregion Systems

		#region Updater Structures
		/// <summary>
		/// Definition of License Settings on Device
		/// </summary>
		public struct COM_LicenseConfig
		{

			/// <summary>
			/// Definition of License Configuration
			/// Allowed: 0; Blocked: 1
			/// </summary>
			public Byte FlexRay;

			public Byte CAN;

			public Byte OS;
			public Byte LOG;
			public Byte RBS;

			public Byte GW;

			public Byte ANA;

			public Byte CTRL;

			/// <summary>
			/// Filter allowed for normal Hardware (Filters on specific settings are all times allowed) 
			/// </summary>
			public Byte FLT;

			public Byte FWD;

			public Byte WD;

			public Byte XD;

			public Byte LD;

			public Byte MCPU;

			public Byte XCP;
			/// <summary>
			/// Ethernet allowed for normal Hardware
			/// </summary>
			public Byte ETHI;
			public Byte CFDI;
			public Byte FRI;
			public Byte FCSTD;
			public Byte FCEXT;
			public UInt16 FCSTDDATE;
			public UInt16 FCEXTDATE;
		}

		public struct COM_VersionString
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public Char[] VersionString;
		}

		#endregion Updater Structures

		#region Prod-Test Structures

		/// <summary>
		/// Production test memory.
		/// </summary>
		public struct COM_ProdTestMem
		{
			/// <summary>
			/// Buffer page
			/// </summary>
			public UInt16 Index;

			/// <summary>
			/// Empty Space
			/// </summary>
			public UInt16 Reserved;

			/// <summary>
			/// Information Blocks
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
			public Byte[] Buffer;
		}
		#endregion Prod-Test Structures

		#region ComStructures

		#region COM_NIC_Config
		/// <summary>
		/// Definition of given IP on the NIC of device
		/// </summary>
		public struct COM_NicConfig
		{
			public Byte IP0;

			public Byte IP1;

			public Byte IP2;

			public Byte IP3;

			public Byte Subnet0;

			public Byte Subnet1;

			public Byte Subnet2;

			public Byte Subnet3;

			public Byte GW0;

			public Byte GW1;

			public Byte GW2;

			public Byte GW3;
		}
		#endregion COM_NIC_Config


        /// <summary>
        /// Definition of WiFi info on device
        /// </summary>
        internal struct COM_WifiInfo
        {
            public byte Type;
            public byte Updatable;
            public byte Reserved;
            public byte Partition;
            public byte FirmwareVersionRelease;
            public byte FirmwareVersionUpdate;
            public byte FirmwareVersionMinor;
            public byte FirmwareVersionMajor;
        }

        /// <summary>
        /// Definition of WiFi configuration on device
        /// </summary>
        internal struct COM_WifiConfig
        {
            public byte Mode;
            public byte DhcpEnable;
            public UInt32 AccessPointAddr;
            public UInt32 NetmaskAddr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public Char[] Ssid;
            public byte BroadcastSsid;
            public byte Reserved1;
            public UInt32 DhcpStartAddr;
            public UInt32 DhcpEndAddr;
            public UInt32 DnsAddr;
            public UInt32 DefaultGwAddr;
            public byte EncryptionType;
            public byte EncryptionParameters;
            public UInt16 ChannelBandwidth;
            public byte ChannelAutoselect;
            public byte Channel;
            public UInt32 SignalPower;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public Char[] CountryCode;
            public byte PassphraseLength;
            public byte Reserved2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public Char[] Passphrase;
        }

        /// <summary>
        /// State of a transceiver channel
        /// </summary>
        internal struct COM_TransceiverState
        {
            public byte ChannelNumber;
            public byte state;
            public byte subState1;
            public byte subState2;
        }

		#region COM_FR_RAW_stream

		/// <summary>
		/// Replay channel statistics structure
		/// </summary>
		internal struct COM_ReplayChannelStatistics
		{
			/// <summary>
			/// Channel ID
			/// </summary>
			public Byte ChannelID;
			/// <summary>
			/// Replay status
			/// </summary>
			public Byte ReplayStatus;
			/// <summary>
			/// Number of good rx frames
			/// </summary>
			public UInt32 GoodRxCount;
			/// <summary>
			/// Number of bad rx frames
			/// </summary>
			public UInt32 BadRxCount;
			/// <summary>
			/// Buffer entries limit
			/// </summary>
			public UInt32 BufferEntriesLimit;
			/// <summary>
			/// Buffer size limit
			/// </summary>
			public UInt32 BufferSizeLimit;
			/// <summary>
			/// Buffer entries counter
			/// </summary>
			public UInt32 CurrentBufferEntriesCount;
			/// <summary>
			/// Current buffer size
			/// </summary>
			public UInt32 CurrentBufferSize;
			/// <summary>
			/// Maximum fill level entries
			/// </summary>
			public UInt32 MaxFillLevelEntries;
			/// <summary>
			/// Maximum FIll level bytes
			/// </summary>
			public UInt32 MaxFillLevelBytes;
			/// <summary>
			/// Minimum FIll level entries
			/// </summary>
			public UInt32 MinFillLevelEntries;
			/// <summary>
			/// Minimum FIll level bytes
			/// </summary>
			public UInt32 MinFillLevelBytes;
			/// <summary>
			/// Dropped frames counter
			/// </summary>
			public UInt16 DropCount;
			/// <summary>
			/// Buffer informations
			/// </summary>
			public Byte BufferInformation;
			/// <summary>
			/// Unused
			/// </summary>
			public Byte Reserved;
		}

		/// <summary>
		/// Replay statistics structure
		/// </summary>
		internal struct COM_ReplayStatistics
		{
			/// <summary>
			/// Count of channels
			/// </summary>
			public Byte ChannelCount;

			/// <summary>
			/// Unused
			/// </summary>
			public Byte Reserved;

			/// <summary>
			/// Channel statistics container
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
			public COM_ReplayChannelStatistics[] ChannelStatistics;
		}

		/// <summary>
		/// Replay control structure
		/// </summary>
		internal struct COM_ReplayControl
		{
			/// <summary>
			/// Channel ID
			/// </summary>
			public Byte ChannelID;
			/// <summary>
			/// Command
			/// </summary>
			public Byte Command;
			/// <summary>
			/// Pre start wait range in milliseconds
			/// </summary>
			public UInt16 PreStartWaitRange;
		}

		/// <summary>
		/// Replay control structure
		/// </summary>
		internal struct COM_ReplayConfigure
		{
			/// <summary>
			/// Buffer entries limit
			/// </summary>
			public UInt32 BufferEntriesLimit;
			/// <summary>
			/// Buffer size limit
			/// </summary>
			public UInt32 BufferSizeLimit;
			/// <summary>
			/// Target port number
			/// </summary>
			public UInt16 Port;
			/// <summary>
			/// Statistics interval
			/// </summary>
			public UInt16 StatisticsInterval;
			/// <summary>
			/// ChannelCount
			/// </summary>
			public Byte ChannelCount;
			/// <summary>
			/// Flags
			/// </summary>
			public Byte Flags;
			/// <summary>
			/// Channel IDs
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
			public Byte[] ChannelID;
		}

		/// <summary>
		/// Replay stream message fragment extended header
		/// </summary>
		internal struct COM_ReplayStreamExtendedHeader
		{
			/// <summary>
			/// Unused
			/// </summary>
			public UInt32 SequenceNumber;

			/// <summary>
			/// Unused
			/// </summary>
			public UInt16 Reserved;

			/// <summary>
			/// Set SetId for defining the length of focussed buffer element
			/// </summary>
			public UInt32 SetElementLengthID;

			/// <summary>
			/// New length of the new defined element
			/// </summary>
			public UInt32 NewElementLength;

			/// <summary>
			/// Pre element properties
			/// </summary>
			public UInt32 PreElementID;

			/// <summary>
			/// Post element properties
			/// </summary>
			public UInt32 PostElementID;

			/// <summary>
			/// Unused
			/// </summary>
			public UInt16 Reserved2;
			/// <summary>
			/// Unused
			/// </summary>
			public UInt16 Reserved3;
			/// <summary>
			/// Unused
			/// </summary>
			public UInt16 Reserved4;
			/// <summary>
			/// Unused
			/// </summary>
			public UInt16 Reserved5;
			/// <summary>
			/// Unused
			/// </summary>
			public UInt16 Reserved6;
			/// <summary>
			/// Unused
			/// </summary>
			public UInt16 Reserved7;
			/// <summary>
			/// Unused
			/// </summary>
			public UInt16 Reserved8;
			/// <summary>
			/// Unused
			/// </summary>
			public UInt16 Reserved9;
		}

		/// <summary>
		/// Replay stream first message fragment header extension
		/// </summary>
		internal struct COM_ReplayStreamFirstFragment
		{
			public UInt32 TotalFrameLength;
			public UInt32 SetElementID;
			public UInt32 TxEventID;
			public UInt64 TimeStamp;
		}

		/// <summary>
		/// Replay stream message structure
		/// </summary>
		internal struct COM_ReplayStream
		{
			/// <summary>
			/// Channel ID
			/// </summary>
			public Byte ChannelID;
			/// <summary>
			/// Flags - not actually used
			/// </summary>
			public Byte Flags;
			/// <summary>
			/// Counter = fragment counter
			/// </summary>
			public Byte Counter;
			/// <summary>
			/// Indicator = stream processor 
			/// </summary>
			public Byte Indicator;
			/// <summary>
			/// Length of the fragment
			/// </summary>
			public UInt16 FragmentLength;
			/// <summary>
			/// Information structure for extended header commands
			/// </summary>
			public COM_ReplayStreamExtendedHeader ExtendedHeader;
			/// <summary>
			/// Information structure for first fragment extensions
			/// </summary>
			public COM_ReplayStreamFirstFragment FirstFragment;
			/// <summary>
			/// Payload container
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
			public Byte[] Payload;
		}

		#endregion COM_FR_RAW_stream

		#region Analyzer

		/// <summary>
		/// Analyzer configuration structure definition
		/// </summary>
		internal struct COM_AnalyzerConfig
		{
			/// <summary>
			/// version of the analyzer api configuration structure
			/// </summary>
			public Byte AnalyzerConfigVersion;
			/// <summary>
			/// Time Source: PTP{=0},  BAP{=1}
			/// </summary>
			public Byte TimeSourceChannel;
			public UInt16 DataInterval;
			public UInt16 StatisticInterval;
			public UInt16 ThreasholdSize;
			/// <summary>
			/// TransportProtocol={0 UDP|1 TCP}
			/// </summary>
			public Byte TransportProtocol;
			/// <summary>
			/// ProtocolFormat = {0 Standard|1 Compact}
			/// </summary>
			public Byte ProtocolFormat;
			public UInt16 TargetPort;

			public UInt16 TargetType;

			public Byte IPv4_0;

			public Byte IPv4_1;

			public Byte IPv4_2;

			public Byte IPv4_3;
		}

		/// <summary>
		/// Analyzer logging configuration structure
		/// </summary>
		internal struct COM_AnalyzerLoggingConfig
		{
			/// <summary>
			/// Channel ID
			/// </summary>
			public Byte Channel;

			/// <summary>
			/// Reference bustype is used by COM_FileFormats_PCapng_SCT if Grouped is false
			/// </summary>
			public byte ReferenceTimeChannelSlotID;

			public Byte FileFormat;
			public Byte TimeOption;
			public Byte ReferenceTimeChannelID;
			public Byte FilePath;
			public Byte StartupBehaviour;
			public Byte LoggingBehaviour;
			public UInt16 MaxFileSize;
			public UInt32 PreLoggingRange;
			public UInt32 PostLoggingRange;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.U1)]
			public Byte[] ReservedArray;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
			public Char[] StringArray;
		}

		/// <summary>
		/// Analyzer EnvTest configuration structure
		/// </summary>
		public struct COM_EnvTestConfigure
		{
			/// <summary>
			/// Bitmask of testcases
			/// </summary>
			public UInt32 ActivateTestcase;
			/// <summary>
			/// Unused
			/// </summary>
			public UInt32 Parameters;
		}

		/// <summary>
		/// Analyzer ListTest results structure
		/// </summary>
		public struct COM_EnvTestResult
		{
			/// <summary>
			/// Count of TX-Messages
			/// </summary>
			public UInt64 NumberOfTxMessages;
			/// <summary>
			/// Count of RX-Messages
			/// </summary>
			public UInt64 NumberOfRxMessages;
			/// <summary>
			/// Count of false RX-Messages
			/// </summary>
			public UInt32 ErrorCount;
		}

		/// <summary>
		/// Analyzer diagnostic configuration structure
		/// </summary>
		internal struct COM_AnalyzerDiagnosticConfig
		{
			/// <summary>
			/// Corresponding TP Configuration Channel
			/// </summary>
			public Byte Channel;
			/// <summary>
			/// ChannelType/Bustype
			/// </summary>
			public BusTypes ChannelType;
			/// <summary>
			/// Corresponding TP Configuration Flags
			/// </summary>
			public Byte Flags;
			public Byte reserved;
			public UInt16 CycleTime;
			public UInt16 Timeout;
			public UInt16 SrcLogicalAddr;
			public UInt16 DestLogicalAddr;
			public Byte ServiceId;
			public Byte SubFuncByte;
			public Byte Parameter;
			public Byte reserved2;
		}

		/// <summary>
		/// Analyzer PTP configuration structure
		/// </summary>
		internal struct COM_AnalyzerPTPTimeSyncConfig
		{
			/// <summary>
			/// Associated Channel
			/// </summary>
			public Byte Channel;

			/// <summary>
			/// Flags and Layer for the PTP Configuration
			/// </summary>
			public Byte FlagsAndLayer;

			/// <summary>
			/// Master Backup counter and Domain
			/// </summary>
			public Byte BackupAndDomain;

			public Byte reserved1;

			public UInt16 VLAN;

			public Byte TransportSpecific;

			public Byte reserved2;

			public UInt16 SyncPeriodMs;

			public UInt16 FollowUpOffsetMs;

			public UInt16 PDelayMs;

			public UInt16 PDelayStaticNs;

			public UInt16 AnnounceIntervalMs;

			public Byte AnnounceTimeSource;

			public Byte AnnounceClockClass;

			public Byte AnnounceClockAccurracy;

			public Byte reserved3;

			public Int16 AnnounceClockVariance;

			public Int16 AnnounceUTCOffset;

			public Int16 AnnounceStepsRemoved;

			public Byte AnnouncePriority1;

			public Byte AnnouncePriority2;
		}

		/// <summary>
		/// Analyzer offset control state
		/// </summary>
		internal struct COM_OffsetControlStates
		{
			/// <summary>
			/// State count
			/// </summary>
			public Byte StateCount;

			/// <summary>
			/// Free space
			/// </summary>
			public Byte Empty;

			/// <summary>
			/// States
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
			public OffsetControlState[] OffsetControlStates;

			/// <summary>
			/// Structure to map the fiber offset status
			/// </summary>
			public struct OffsetControlState
			{
				/// <summary>
				/// Channel number
				/// </summary>
				public byte ChannelNr;
				/// <summary>
				/// Channel slot ID
				/// </summary>
				public byte ChannelID;
				/// <summary>
				/// Offset State
				/// </summary>
				public OffsetStates OffsetState;
				/// <summary>
				/// Free space
				/// </summary>
				public Byte Empty;
			}

		}

		/// <summary>
		/// Analyzer logging states
		/// </summary>
		internal struct COM_LoggingActive
		{
			/// <summary>
			/// Logging state
			/// </summary>
			public LoggingStates LoggingState;
		}
		#endregion Analyzer
        /// <summary>
        /// Definition of the available Applications
        /// </summary>
        internal struct COM_ActiveApplication
        {
            /// <summary>
            /// Number of available applications
            /// </summary>
            public Byte Count;
            /// <summary>
            /// Free space
            /// </summary>
            public Byte Reserved;

            /// <summary>
            /// Informations about the available applications
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public Application[] Applications;
        }

        /// <summary>
        /// Definition of the versions of the available Applications
        /// </summary>
        internal struct COM_ApplicationsVersion
        {
            /// <summary>
            /// Number of available applications
            /// </summary>
            public Byte Count;
            /// <summary>
            /// Free space
            /// </summary>
            public Byte Reserved;

            /// <summary>
            /// Versions of the available applications
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public ApplicationVersion[] ApplicationsVersion;
        }

        /// <summary>
        /// Stores information about the individual channel applications' status.
        /// </summary>
        internal struct COM_ChannelAppTypes
        {
            /// <summary>
            /// Defines applications status of single channel.
            /// </summary>
            public struct ChannelAppType
            {
                /// <summary>
                /// Number of channel
                /// </summary>
                public byte ChannelNr;
                /// <summary>
                /// Type of application
                /// </summary>
                public byte AppType;
                /// <summary>
                /// Free space
                /// </summary>
                public UInt16 Empty;
            }

            /// <summary>
            /// Number of entries in the array
            /// </summary>
            public Byte ChangeCount;
            /// <summary>
            /// Free space
            /// </summary>
            public Byte Empty;
            /// <summary>
            /// Informations about the applications on the channels
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public ChannelAppType[] ChannelAppTypes;
        }

		public struct COM_GetRbsManipulationStatusReq
		{
			public Byte Count;
			public Byte ReservedU08;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
			public COM_ManipulationStatusReq[] ManipulationInfo;

			public struct COM_ManipulationStatusReq
			{
				public UInt32 ManipulationTarget;
				public byte SequenceNumber;
				public byte EmptyU08;
				public UInt64 EmptyU64;
			}
		}

		public struct COM_GetRbsManipulationStatusRes
		{
			public Byte Count;
			public Byte ReservedU08;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
			public COM_RbsManipulationStatus[] ManipulationStatus;

			public struct COM_RbsManipulationStatus
			{
				public UInt32 ManipulationTarget;
				public byte SequenceNumber; //sequence number of a manipulation
				public byte Status;
				public UInt64 Empty;
			}
		}

		public struct COM_GetRbsActiveManipulations
		{
			public Byte Count;
			public Byte ReservedU08;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
			public COM_ActiveManipulationsInfo[] ManipulationInfo;

			public struct COM_ActiveManipulationsInfo
			{
				public UInt32 ManipulationTarget;
				public byte SequenceNumber;
				public byte EmptyU08;
				public UInt64 EmptyU64;
			}
		}

		public struct COM_AddRbsManipulation64Req
		{
			public UInt64 UID;
			public Byte TriggerType_1;
			public Byte TriggerMode_1;
			public UInt64 TriggerSource_1;
			public UInt64 TriggerValue_1;
			public UInt64 TriggerHysterese_1;
			public Byte TriggerType_2;
			public Byte TriggerMode_2;
			public UInt64 TriggerSource_2;
			public UInt64 TriggerValue_2;
			public UInt64 TriggerHysterese_2;
			public Byte TriggerType_3;
			public Byte TriggerMode_3;
			public UInt64 TriggerSource_3;
			public UInt64 TriggerValue_3;
			public UInt64 TriggerHysterese_3;
			public Byte TriggerType_4;
			public Byte TriggerMode_4;
			public UInt64 TriggerSource_4;
			public UInt64 TriggerValue_4;
			public UInt64 TriggerHysterese_4;
			public UInt16 DelayValue;
			public Byte DelayType;
			public Int16 Reserved16;
			public Byte ManipulationType;
			public UInt16 ManipulationDuration;
			public Byte ManipulationDurationType;
			public Byte ManipulationMode;
			public UInt64 ManipulationTarget;
			public UInt16 ManipulationTargetValue;
			public UInt64 ManipulationValue1;
			public UInt64 ManipulationValue2;
			public UInt64 ManipulationValue3;
			public UInt64 MinValue;
			public UInt64 MaxValue;
			public Byte MinMaxMode;
			public Byte BaseDataType;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.U1)]
			public Byte[] Reserved16Bytes;
		}

		public struct COM_AddRbsManipulation64Res
		{
			public UInt64 UID;
		}

		public struct COM_StartRbsManipulation64Req
		{
			public UInt16 Count;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ManipulationRequest64UidsMaxCount)]
			public UInt64[] UIDs;
		}

		public struct COM_StartRbsManipulation64Res
		{
			public UInt16 Count;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ManipulationRequest64UidsMaxCount)]
			public UInt64[] UIDs;
		}

		public struct COM_StartRbsManipulationCyclic64Req
		{
			public UInt16 Count;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ManipulationRequest64UidsMaxCount)]
			public UInt64[] UIDs;
		}

		public struct COM_StartRbsManipulationCyclic64Res
		{
			public UInt16 Count;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ManipulationRequest64UidsMaxCount)]
			public UInt64[] UIDs;
		}

		public struct COM_StopRbsManipulation64Req
		{
			public UInt16 Count;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ManipulationRequest64UidsMaxCount)]
			public UInt64[] UIDs;
		}

		public struct COM_StopRbsManipulation64Res
		{
			public UInt16 Count;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ManipulationRequest64UidsMaxCount)]
			public UInt64[] UIDs;
		}

		public struct COM_GetRbsManipulationStatus64Req
		{
			public UInt16 Count;
			public UInt16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ManipulationRequest64UidsMaxCount)]
			public UInt64[] UIDs;
		}

		public struct COM_GetRbsManipulationStatus64Res
		{
			public UInt16 Count;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ManipulationRequest64UidsMaxCount)]
			public COM_Manipulation_Status64[] ManipulationStatusInfo;

			public struct COM_Manipulation_Status64
			{
				public UInt64 UID;
				public Byte Reserved08;
				public Byte Status;
				public UInt64 Reserved64;
			}
		}

		public struct COM_GetRbsActiveManipulations64Res
		{
			public UInt16 Count;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ManipulationRequest64UidsMaxCount)]
			public UInt64[] UIDs;
		}

		public struct COM_RemoveRbsManipulation64Req
		{
			public UInt16 Count;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ManipulationRequest64UidsMaxCount)]
			public UInt64[] UIDs;
		}

		public struct COM_RemoveRbsManipulation64Res
		{
			public UInt16 Count;
			public Int16 ReservedU16;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = ManipulationRequest64UidsMaxCount)]
			public UInt64[] UIDs;
		}

		public struct COM_RbsManipulation
		{
			public       Byte TriggerType_1;
			public       Byte TriggerMode_1;
			public       UInt32 TriggerSource_1;
			public       UInt32 TriggerValue_1;
			public       UInt32 TriggerHysterese_1;
			public       Byte TriggerType_2;
			public       Byte TriggerMode_2;
			public       UInt32 TriggerSource_2;
			public       UInt32 TriggerValue_2;
			public       UInt32 TriggerHysterese_2;
			public       Byte TriggerType_3;
			public       Byte TriggerMode_3;
			public       UInt32 TriggerSource_3;
			public       UInt32 TriggerValue_3;
			public       UInt32 TriggerHysterese_3;
			public       Byte TriggerType_4;
			public       Byte TriggerMode_4;
			public       UInt32 TriggerSource_4;
			public       UInt32 TriggerValue_4;
			public       UInt32 TriggerHysterese_4;
			public       UInt16 DelayValue;
			public       Byte DelayType;
			public       Byte BusId;
			public       Byte SequenceNumber;
			public       Byte ManipulationType;
			public       UInt16 ManipulationDuration;
			public       Byte ManipulationDurationType;
			public       Byte ManipulationMode;
			public       UInt32 ManipulationTarget;
			public       UInt16 ManipulationTargetValue;
			public       UInt32 ManipulationValue1;
			public       UInt32 ManipulationValue2;
			public       UInt32 ManipulationValue3;
			public       UInt32 MinValue;
			public       UInt32 MaxValue;
			public Byte MinMaxMode;
			public Byte BaseDataType;
		}

		public struct COM_RbsServiceControl
		{
			public Byte Channel;
			public Byte Protocol;
			public UInt16 VLAN;
			public UInt16 ServiceID;
			public UInt16 InstanceID;
			public Byte MajorVersion;
			public UInt32 MinorVersion;
		}

		public struct COM_RbsServiceStateReq
		{
			public Byte Channel;
			public Byte Protocol;
			public UInt16 VLAN;
			public UInt16 ServiceID;
			public UInt16 InstanceID;
			public Byte MajorVersion;
			public Byte Empty;
			public UInt32 MinorVersion;
		}

		public struct COM_RbsServiceStateRes
		{
			public Byte Channel;
			public Byte Protocol;
			public UInt16 VLAN;
			public UInt16 ServiceID;
			public UInt16 InstanceID;
			public Byte MajorVersion;
			public Byte flags;
			public UInt32 MinorVersion;
			public Byte SubscribedEventGroupCount;
			public Byte NotSubscribedEventGroupCount;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 50 * 2)]
			public UInt16[] EventGroupIds;
		}

		public struct COM_ReceiveMessages
		{
			public UInt16 Count;
			public Byte OC;
			public Byte OB;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 7, ArraySubType = UnmanagedType.U1)]
			public Byte[] InfoPayload;
			public UInt64 TimeStamp;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 254, ArraySubType = UnmanagedType.U1)]
			public Byte[] Data;
		}

        /// <summary>Implements a message container structure for the SDK usage.</summary>
        public struct COM_MessageContainerSDK
        {
            /// <summary>	Number of contained messages. </summary>
            public UInt16 Count;

            /// <summary>	Number of used bytes of the container itself. </summary> 
            public UInt16 Length;

            /// <summary>
            /// 	Adress of the messages container. 
            /// </summary>
            public IntPtr ppContainedMessages;
        }

        #region MountPointsInfo
        internal struct COM_MountPointInfos
        {
            public UInt16 InfoCount; 
            
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            public MountPointInfo[] MountPointInfos;

            public struct MountPointInfo
            {
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
                public string Id;

                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
                public string DisplayName;

                public UInt64 Size;

                public UInt64 UsedSize;
            }

        }

        #endregion MountPointsInfo

        #endregion ComStructures
        #endregion Structures

        #region misc
        internal static T ConvertToMessage<T>(COM_StreamPacket packet)
        {
            var unmanagedPointer = Marshal.AllocHGlobal(Marshal.SizeOf(packet.Message));
            Marshal.StructureToPtr(packet.Message, unmanagedPointer, false);
            T message = (T)Marshal.PtrToStructure(unmanagedPointer, typeof(T));
            Marshal.FreeHGlobal(unmanagedPointer);
            return message;
        }

        #endregion
    }

}
