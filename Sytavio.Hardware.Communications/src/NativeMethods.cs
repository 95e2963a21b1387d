/*
 * Declares the entry points of the native SytavioCom library that the rest of the assembly calls
 * to reach a device, each returning an int status code. COM_TcpOpen is the only function here that
 * produces a connection handle. All but three of the other functions take that handle as their
 * first argument, and COM_Close takes it to end the connection, so the usual order is open, then
 * work, then close. Data goes in through by-value structs, ANSI strings and arrays, and comes back
 * through ref and out parameters and caller-allocated buffers. Two constants give buffer limits
 * for the error-message and device-discovery calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// P/Invoke declarations of the native communication library; every function returns a
    /// <see cref="ResultType"/> value.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The name has no extension. While probing, the runtime adds the platform's usual library
        /// prefix and suffix. It loads the library on the first call to any function here and
        /// throws DllNotFoundException if it cannot find it.
        /// </summary>
        private const string LibraryName = "SytavioCom";

        /// <summary>
        /// A StringBuilder marshalled to native code gets a buffer sized by its capacity. A builder
        /// passed with this limit as maxLength therefore needs at least this capacity for the limit
        /// to describe the real buffer.
        /// </summary>
        internal const uint MaxDownloadErrorMessageLength = 1024;

        /// <summary>
        /// An ips array sized by this constant holds 255 uint entries, which is 255 × 4 = 1020
        /// bytes.
        /// </summary>
        internal const uint MaxNumberOfOnlineDevices = 255;

        /// <summary>
        /// Cdecl has the caller clear the arguments from the stack. CharSet.Ansi sends
        /// destinationIP as a null-terminated single-byte string in the system code page. The
        /// handle is written through out, so any earlier value of the variable is discarded.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_TcpOpen(out IntPtr comHandle, string destinationIP, ushort port);

        /// <summary>
        /// The handle goes by value, so the caller's variable still holds the old pointer
        /// afterwards, and clearing it is up to the caller.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_Close(IntPtr comHandle);

        /// <summary>
        /// This call takes no handle, so it can be made before any connection exists. With ref, the
        /// native side gets a pointer to the caller's struct and fills it in place.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetDllVersion(ref NativeDatatypes.COM_Version version);

        /// <summary>
        /// This call needs no handle either. nrOfDevices travels by reference, so the native side
        /// can both read the value the caller sets and overwrite it. [In, Out] copies the ips
        /// elements back after the call, and because only a pointer crosses, the array length
        /// itself never reaches native code.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetOnlineDevices(string broadcastAddress, ref uint nrOfDevices, [In, Out] uint[] ips);

        /// <summary>
        /// The channel configuration goes by value, as a copy the native side cannot change for the
        /// caller. The timestamp type comes back through out as the enum's underlying integer.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerConfigureChannelReq(IntPtr comHandle, NativeDatatypes.COM_ConfigureChannel configureChannel, out TimestampType timestampType);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerConfigureFilterReq(IntPtr comHandle, NativeDatatypes.COM_ConfigureFilter configureFilter);

        /// <summary>
        /// Enum arguments such as BusTypes cross as their underlying integer type, so the managed
        /// enum values have to match the native numbering.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerResetAllFiltersReq(IntPtr comHandle, BusTypes busType, byte channelId);

        /// <summary>
        /// The sporadic message struct is copied into the call, so later changes to the caller's
        /// variable have no effect on what was passed.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerSendMessageReq(IntPtr comHandle, NativeDatatypes.COM_SendMessageSporadic sendMessageSporadic);

        /// <summary>
        /// This struct goes by ref, unlike the send call above, so whatever the native side writes
        /// into it is visible to the caller once the call returns.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerReceiveMessagesReq(IntPtr comHandle, ref NativeDatatypes.COM_ReceiveMessages receiveMessages);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerMessageContainerToDevice(IntPtr comHandle, ref NativeDatatypes.COM_MessageContainerSDK container);

        /// <summary>
        /// port is a ushort, which limits it to 0 to 65535.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerStartReq(IntPtr comHandle, ushort port);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerStopReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerVersionReq(IntPtr comHandle, ref NativeDatatypes.COM_Version version);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerConfigureReq(IntPtr comHandle, ref NativeDatatypes.COM_AnalyzerConfig analyzerConfig);

        /// <summary>
        /// The timestamp struct is passed by reference, so the native side can read it and also
        /// update it.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerStartChannelReq(IntPtr comHandle, byte channelId, ref NativeDatatypes.COM_TimeStamp timestamp);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerStopChannelReq(IntPtr comHandle, byte channelId);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerPersistenceControlReq(IntPtr comHandle, PersistenceCommand persistenceCommand);

        /// <summary>
        /// The struct goes by value, while prefix and subfolder are marshalled as separate ANSI
        /// strings. A null string arrives as a null pointer.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AnalyzerConfigureLoggingReq(IntPtr comHandle, NativeDatatypes.COM_AnalyzerLoggingConfig request, string prefix, string subfolder);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ConfigureDiagnosticReq(IntPtr comHandle, NativeDatatypes.COM_AnalyzerDiagnosticConfig request);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ConfigurePtpTimeSync(IntPtr comHandle, NativeDatatypes.COM_AnalyzerPTPTimeSyncConfig request);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AppStartReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AppStopReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_CpuResetReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_CpuRunReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_CpuStopReq(IntPtr comHandle);

        /// <summary>
        /// Only a pointer to the first byte of controlValue crosses. controlLengthByte is the only
        /// size the native side sees, so it should not exceed controlValue.Length.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ChangeControlReq(IntPtr comHandle, ulong controlId, ushort controlLengthByte, byte[] controlValue);

        /// <summary>
        /// This uses the same pointer-plus-length pattern. length is a ushort, so one call
        /// describes at most 65535 bytes, and offset is a byte, so it ranges from 0 to 255.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ChangeMsgReq(IntPtr comHandle, BusTypes bus, byte channelId, uint frameId, byte offset, ushort length, byte[] payloadData);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ChangePDUReq(IntPtr comHandle, ulong pduId, ushort pduLengthByte, byte[] pduValue);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ChangeSignalReq(IntPtr comHandle, ulong signalId, ushort signalLengthBits, byte[] payload);

        /// <summary>
        /// Both structs go by reference, so the native side receives pointers and writes its answer
        /// into response in place.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ChangeRBSApplicationTypeReq(IntPtr comHandle, ref NativeDatatypes.COM_ChannelAppTypes request, ref NativeDatatypes.COM_ChannelAppTypes response);

        /// <summary>
        /// length is passed separately from the array and is the only size the native side
        /// receives. An image of n bytes is passed as data together with length n.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_Download(IntPtr comHandle, byte destination, byte[] data, int length);

        /// <summary>
        /// This matches COM_Download except that the destination is marshalled as an ANSI string
        /// rather than a byte.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_Download_Dest(IntPtr comHandle, string destination, byte[] data, int length);

        /// <summary>
        /// This mirrors COM_Download, with the same byte-destination and data-plus-length layout.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_Download_FPGA(IntPtr comHandle, byte destination, byte[] data, int length);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_Download_FPGA_Dest(IntPtr comHandle, string destination, byte[] data, int length);

        /// <summary>
        /// The marshaller allocates a native buffer of the builder's capacity and lets the native
        /// side write into it. It then copies the text up to the first null back into the builder.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetDownloadErrorMessage(IntPtr comHandle, StringBuilder message, uint maxLength);

        /// <summary>
        /// hwLocked has no MarshalAs, so it is read as a 4-byte Win32 BOOL in which any nonzero
        /// value means true. hardwareType and hwId come back through out, and version is filled in
        /// place.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetConnectedHwReq(IntPtr comHandle, out Types hardwareType, out byte hwId, ref NativeDatatypes.COM_Version version, out bool hwLocked);

        /// <summary>
        /// hwId and timeout are single bytes, so each is limited to 0 to 255.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_LockHwReq(IntPtr comHandle, byte hwId, byte timeout);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_UnlockHwReq(IntPtr comHandle, byte hwId);

        /// <summary>
        /// No length travels with deviceName. The capacity the caller gives the builder before the
        /// call is therefore the whole size of the buffer the native side writes into.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetDeviceNameReq(IntPtr comHandle, StringBuilder deviceName);

        /// <summary>
        /// The new name is converted to the system ANSI code page, and characters that code page
        /// cannot represent are replaced during conversion.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_SetDeviceNameReq(IntPtr comHandle, string newDeviceName);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetVersionReq(IntPtr comHandle, ref NativeDatatypes.COM_Version version);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_VersionStringReq(IntPtr comHandle, ref NativeDatatypes.COM_VersionString versionString);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetHwConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_HwConfig hardwareConfig);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetSwConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_SwConfig softwareConfig);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetFPGAConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_FPGAConfig fpgaConfig);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetFPGAImagesReq(IntPtr comHandle, ref NativeDatatypes.COM_FPGAImageInfo fpgaImages);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetLicenseConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_LicenseConfig licenseConfig);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetApplicationsVersionReq(IntPtr comHandle, ref NativeDatatypes.COM_ApplicationsVersion response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_TimeStampReq(IntPtr comHandle, ref NativeDatatypes.COM_TimeStamp timeStamp);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_StatusReq(IntPtr comHandle, ref NativeDatatypes.COM_Status status);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetSlotInfosReq(IntPtr comHandle, ref NativeDatatypes.COM_SlotsInfos response);

        /// <summary>
        /// The byte is passed by reference: the native side receives its address, and the caller
        /// reads the updated value after the call.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetSlotIndexReq(IntPtr comHandle, ref byte slotIndex);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_SetSlotIndexReq(IntPtr comHandle, byte slotIndex);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetLoggingVersionReq(IntPtr comHandle, ref NativeDatatypes.COM_Version version);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetFileSystemMountStatesReq(IntPtr comHandle, ref NativeDatatypes.COM_MountPointInfos mountStates);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetNicConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_NicConfig nicConfig);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_SetNicConfigReq(IntPtr comHandle, NativeDatatypes.COM_NicConfig nicConfig);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetWifiConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_WifiConfig response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_SetWifiConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_WifiConfig request);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetWifiInfoReq(IntPtr comHandle, ref NativeDatatypes.COM_WifiInfo response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetTerminationConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_TerminationConfig terminationConfig);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_SetTerminationConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_TerminationConfig terminationConfig);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetWakeupSleepConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_WakeupSleepConfig wakeupSleepConfig);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_SetWakeupSleepConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_WakeupSleepConfig wakeupSleepConfig);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetSwSleepConfigReq(IntPtr comHandle, ref NativeDatatypes.COM_SwSleepConfig sleepConfig);

        /// <summary>
        /// Flags here are plain bytes rather than bool, so no BOOL conversion takes place and the
        /// native side gets exactly the value passed.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_SetSwSleepConfigReq(IntPtr comHandle, byte enableSwSleep);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetRtcDateTimeReq(IntPtr comHandle, ref NativeDatatypes.COM_RtcDateTime response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_SetRtcDateTimeReq(IntPtr comHandle, NativeDatatypes.COM_RtcDateTime request);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetSetTransceiverStateReq(IntPtr comHandle, ref NativeDatatypes.COM_TransceiverState state);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetActiveApplication(IntPtr comHandle, ref NativeDatatypes.COM_ActiveApplication response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_SetActiveApplication(IntPtr comHandle, NativeDatatypes.COM_ActiveApplication request);

        /// <summary>
        /// [In, Out] makes the copy-back of value explicit. length, at most 65535, is the only size
        /// the native side sees, so value needs at least length elements for the written bytes to
        /// land inside the array.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetValueReq(IntPtr comHandle, ulong destination, ushort length, [In, Out] byte[] value);

        /// <summary>
        /// Without [In, Out], only the direction into native code is guaranteed for the array.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_SetValueReq(IntPtr comHandle, ulong destination, ushort length, byte[] value);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_StreamStartReq(IntPtr comHandle, BusTypes bus, byte channelId);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_StreamStopReq(IntPtr comHandle, BusTypes bus, byte channelId);

        /// <summary>
        /// This is an array of structs rather than bytes, and [In, Out] copies each element back
        /// after the call. Passing nrOfPackets by reference lets the native side read a count from
        /// the caller and report a different one back.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_StreamReceive(IntPtr comHandle, BusTypes bus, byte channelId, [In, Out] NativeDatatypes.COM_StreamPacket[] packets, ref uint nrOfPackets);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetRBSVersionReq(IntPtr comHandle, ref NativeDatatypes.COM_ExtendedVersion version);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetRBSStatusReq(IntPtr comHandle, ref NativeDatatypes.COM_RBS_Status rbsStatus);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetRBSChannelsInfoReq(IntPtr comHandle, ref NativeDatatypes.COM_ChannelConfig channelConfig);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetRBSFROffsetControlStatesReq(IntPtr comHandle, ref NativeDatatypes.COM_OffsetControlStates offsetControlStates);

        /// <summary>
        /// The struct and the byte flag both go by value, so the native side can change neither for
        /// the caller.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_RBSServiceControlReq(IntPtr comHandle, NativeDatatypes.COM_RbsServiceControl service, byte serviceOn);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_RBSServiceStateReq(IntPtr comHandle, ref NativeDatatypes.COM_RbsServiceStateReq request, ref NativeDatatypes.COM_RbsServiceStateRes response);

        /// <summary>
        /// busType is a plain int here rather than BusTypes, so a caller holding a BusTypes value
        /// casts it explicitly.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_RBSEcuControlReq(IntPtr comHandle, int busType, byte channelId, byte ecuNumber, byte ecuOn);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_RBSEcuFullControlReq(IntPtr comHandle, byte ecuNumber, byte ecuOn);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_RBSEcuShutdownReq(IntPtr comHandle, byte ecuNumber);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_RbsManipulationReq(IntPtr comHandle, NativeDatatypes.COM_RbsManipulation manipulation);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_SaveRbsManipulationReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_StartRbsManipulationReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_StartRbsManipulationCyclicReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_StopRbsManipulationReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_DeleteRbsManipulationReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetRbsManipulationActiveReq(IntPtr comHandle, ref byte isActive);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetRBSManipulationStatusReq(IntPtr comHandle, ref NativeDatatypes.COM_GetRbsManipulationStatusReq request, ref NativeDatatypes.COM_GetRbsManipulationStatusRes response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetRBSActiveManipulationsReq(IntPtr comHandle, ref NativeDatatypes.COM_GetRbsActiveManipulations response);

        /// <summary>
        /// This and the other 64-suffixed calls take request and response structs by reference. The
        /// unsuffixed start, stop and delete calls above take only the handle.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_AddRbsManipulation64Req(IntPtr comHandle, ref NativeDatatypes.COM_AddRbsManipulation64Req request, ref NativeDatatypes.COM_AddRbsManipulation64Res response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_StartRbsManipulation64Req(IntPtr comHandle, ref NativeDatatypes.COM_StartRbsManipulation64Req request, ref NativeDatatypes.COM_StartRbsManipulation64Res response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_StartRbsManipulationCyclic64Req(IntPtr comHandle, ref NativeDatatypes.COM_StartRbsManipulationCyclic64Req request, ref NativeDatatypes.COM_StartRbsManipulationCyclic64Res response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_StopRbsManipulation64Req(IntPtr comHandle, ref NativeDatatypes.COM_StopRbsManipulation64Req request, ref NativeDatatypes.COM_StopRbsManipulation64Res response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_RemoveRbsManipulation64Req(IntPtr comHandle, ref NativeDatatypes.COM_RemoveRbsManipulation64Req request, ref NativeDatatypes.COM_RemoveRbsManipulation64Res response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetRbsManipulationStatus64Req(IntPtr comHandle, ref NativeDatatypes.COM_GetRbsManipulationStatus64Req request, ref NativeDatatypes.COM_GetRbsManipulationStatus64Res response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetRbsActiveManipulations64Req(IntPtr comHandle, ref NativeDatatypes.COM_GetRbsActiveManipulations64Res response);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_LoggingStartAllReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_LoggingStopAllReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_GetLoggingActiveReq(IntPtr comHandle, ref NativeDatatypes.COM_LoggingActive loggingActive);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ReplayConfigureReq(IntPtr comHandle, NativeDatatypes.COM_ReplayConfigure request);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ReplayControlReq(IntPtr comHandle, NativeDatatypes.COM_ReplayControl request);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ReplayStreamReq(IntPtr comHandle, NativeDatatypes.COM_ReplayStream request);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ReplayStreamContainerAddReq(IntPtr comHandle, NativeDatatypes.COM_ReplayStream request);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ReplayStreamContainerSendReq(IntPtr comHandle);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ReplayStatisticsReq(IntPtr comHandle, ref NativeDatatypes.COM_ReplayStatistics statistics);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_EnvTestStartReq(IntPtr comHandle);

        /// <summary>
        /// The results array crosses as a pointer with no count, so its length is set only by what
        /// the caller allocates. [In, Out] copies the entries back.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_EnvTestStopReq(IntPtr comHandle, [In, Out] NativeDatatypes.COM_EnvTestResult[] results);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_EnvTestSetConfigReq(IntPtr comHandle, NativeDatatypes.COM_EnvTestConfigure configuration);

        /// <summary>
        /// status is a uint array copied back after the call, and as with the results array above,
        /// no element count crosses.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_EnvTestGetStatusReq(IntPtr comHandle, [In, Out] uint[] status);

        /// <summary>
        /// This is one of the three functions here with no handle, so the value can be read without
        /// an open connection.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_EnvTestGetNumberOfTestcases(ref uint value);

        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ProdTestWriteMemReq(IntPtr comHandle, NativeDatatypes.COM_ProdTestMem prodTestMem);

        /// <summary>
        /// Read and write use the same struct type. The write takes it by value, and the read takes
        /// it by reference so the native side fills it in place.
        /// </summary>
        [DllImport(LibraryName, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        internal static extern int COM_ProdTestReadMemReq(IntPtr comHandle, ref NativeDatatypes.COM_ProdTestMem prodTestMem);
    }
}
