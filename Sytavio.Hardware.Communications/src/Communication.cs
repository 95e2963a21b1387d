/*
 * Wraps a native device-communication library in a managed object that holds one session handle.
 * The constructor opens a TCP session, and Dispose closes it. Almost every instance request runs
 * the same steps: check the handle, turn managed arguments into native structs, call the native
 * function, cast its integer return to ResultType and store it in LastResult. Query methods then
 * turn the native structs into managed objects, or return null, an empty sequence, an Unknown
 * state or DateTime.MinValue when the call fails, so LastResult is where callers find the cause.
 * Some operations chain several native calls on the same handle in a fixed order, such as
 * manipulation sequences and downloads that fetch error text. The static members need no open
 * session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Sytavio.Hardware.Communications.Rbs;

namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// An instance is usable from construction until Dispose. After Dispose the handle is zero, so
    /// every method that starts with checkConnection throws InvalidOperationException instead of
    /// reaching the native library.
    /// </summary>
    public class Communication : IDisposable, ICommunication
    {
        /// <summary>
        /// Built once in the constructor and called at the start of the instance requests that use
        /// the handle. It turns a zero handle into an InvalidOperationException before any native
        /// call is made.
        /// </summary>
        private readonly Action checkConnection;
        /// <summary>
        /// Filled by COM_TcpOpen through an out parameter, passed as the first argument of every
        /// session request and reset to IntPtr.Zero by Dispose(true). Zero is the only value
        /// IsValid treats as invalid.
        /// </summary>
        private IntPtr comHandle;
        /// <summary>
        /// Set by Dispose(bool) so that the close step runs at most once; any later Dispose call
        /// returns at once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Opens the session to destinationIP and port. If the open result converts to false the
        /// constructor throws, so no instance exists for a failed open. On success LastResult holds
        /// the open result until the first request replaces it.
        /// </summary>
        public Communication(string destinationIP, ushort port)
        {
            // The native functions return plain integers; casting to ResultType lets Result and
            // the error message show the named code.
            var result = (ResultType)NativeMethods.COM_TcpOpen(out this.comHandle, destinationIP, port);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                // The message carries the ResultType value, so a failed open can be told apart
                // from the thrown exception alone.
                throw new InvalidOperationException("COM_TcpOpen returned with error " + result);
            }

            // The lambda captures this and reads comHandle each time it runs, so a handle cleared
            // later by Dispose is seen by every later call.
            this.checkConnection = () => {
                if (!this.IsValid)
                {
                    throw new InvalidOperationException("COM handle is invalid.");
                }
            };
        }

        /// <summary>
        /// Needs no session and leaves LastResult untouched, unlike the instance method
        /// GetDLLVersion, which stores its result. Returns null when the native call fails.
        /// </summary>
        public static Version DLLVersion
        {
            get
            {
                var version = new NativeDatatypes.COM_Version();
                var result = (ResultType)NativeMethods.COM_GetDllVersion(ref version);

                // This comparison goes through Result's own operators; a false outcome is treated
                // as a failed version query.
                if (new Result(result) == false)
                {
                    return null;
                }

                return version.ToVersion();
            }
        }

        /// <summary>
        /// This only compares the stored pointer with zero. It reports whether the handle is still
        /// held, not whether the device still answers.
        /// </summary>
        public bool IsValid => this.comHandle != IntPtr.Zero;

        /// <summary>
        /// Overwritten by nearly every request, including ones that return objects. When a query
        /// returns null, an empty string or an Unknown state, this is where the native code
        /// explaining why can be found.
        /// </summary>
        public Result LastResult { get; private set; }

        /// <summary>
        /// Static, so it can be called before any Communication exists. The array capacity goes in
        /// through nrOfDevices, and the native side writes back how many entries it filled.
        /// </summary>
        public static Result GetOnlineDevices(string broadcastAddress, out IEnumerable<IPAddress> onlineDevices)
        {
            // Starts as the array capacity so the native call knows how many addresses it may
            // write; on return it holds the count found.
            var nrOfDevices = NativeMethods.MaxNumberOfOnlineDevices;
            var ips = new uint[NativeMethods.MaxNumberOfOnlineDevices];

            var result = (ResultType)NativeMethods.COM_GetOnlineDevices(broadcastAddress, ref nrOfDevices, ips);
            var communicationResult = new Result(result);
            // Take clips the result to the reported count, and stops at the array end if the count
            // were larger. The Select is lazy, so the IPAddress objects are built only when the
            // caller enumerates. onlineDevices is assigned even when the call fails, so callers
            // must check the returned Result first.
            onlineDevices = ips.Take((int)nrOfDevices).Select(d => new IPAddress(d));
            return communicationResult;
        }

        /// <summary>
        /// Serializes the channel configuration into a fixed-size payload and sends it together
        /// with bus type, channel and timestamp base. The device reports the timestamp type it will
        /// use through the out parameter.
        /// </summary>
        public Result AnalyzerConfigureChannel(IChannelConfiguration channelConfiguration, out TimestampType timestampType)
        {
            this.checkConnection();
            if (channelConfiguration == null)
            {
                throw new ArgumentNullException("channelConfiguration");
            }

            // The buffer length is fixed by ConfigurationPayloadSizeChannel. CopyTo at offset 0
            // leaves the tail zero-filled when ToByteArray returns fewer bytes, and throws
            // ArgumentException when it returns more than the buffer holds.
            var bytesToCopy = new byte[NativeDatatypes.ConfigurationPayloadSizeChannel];
            channelConfiguration.ToByteArray().CopyTo(bytesToCopy, 0);
            var configureChannel = new NativeDatatypes.COM_ConfigureChannel
            {
                BusType = channelConfiguration.BusType,
                ChannelId = channelConfiguration.ChannelId,
                TimestampBase = channelConfiguration.TimestampBase,
                ConfigurationPayload = bytesToCopy
            };

            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerConfigureChannelReq(this.comHandle, configureChannel, out timestampType));
            return this.LastResult;
        }

        /// <summary>
        /// Same serialization pattern as the channel request, but with the filter payload size. The
        /// boolean SF and AA flags are sent as bytes.
        /// </summary>
        public Result AnalyzerConfigureFilter(IFilterConfiguration filterConfiguration)
        {
            this.checkConnection();
            if (filterConfiguration == null)
            {
                throw new ArgumentNullException("filterConfiguration");
            }

            var bytesToCopy = new byte[NativeDatatypes.ConfigurationPayloadSizeFilter];
            // The same rule applies here: a shorter filter payload is zero-padded, and a longer
            // one makes CopyTo throw before anything is sent.
            filterConfiguration.ToByteArray().CopyTo(bytesToCopy, 0);
            var configureFilter = new NativeDatatypes.COM_ConfigureFilter
            {
                BusType = filterConfiguration.BusType,
                ChannelId = filterConfiguration.ChannelId,
                Count = filterConfiguration.Count,
                ConfigurationPayload = bytesToCopy,
                SF = Convert.ToByte(filterConfiguration.SF),
                AA = Convert.ToByte(filterConfiguration.AA)
            };

            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerConfigureFilterReq(this.comHandle, configureFilter));
            return this.LastResult;
        }

        /// <summary>
        /// Clears every filter of one bus type and channel in a single request, with no per-filter
        /// arguments.
        /// </summary>
        public Result AnalyzerResetAllFilters(BusTypes busType, byte channelId)
        {
            this.checkConnection();
            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerResetAllFiltersReq(this.comHandle, busType, channelId));
            return this.LastResult;
        }

        /// <summary>
        /// Only the Result is returned; the caller gets no data from this method beyond the status
        /// of the request.
        /// </summary>
        public Result AnalyzerReceiveMessages()
        {
            this.checkConnection();
            var receiveMessages = new NativeDatatypes.COM_ReceiveMessages();
            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerReceiveMessagesReq(this.comHandle, ref receiveMessages));
            return this.LastResult;
        }

        /// <summary>
        /// Builds a one-shot (sporadic) send request with the message payload padded to
        /// ConfigurationPayloadSizeMessage. It follows the same copy rules as the channel and
        /// filter requests.
        /// </summary>
        public Result AnalyzerSendMessage(ISendMessageConfiguration sendMessageConfiguration)
        {
            this.checkConnection();
            if (sendMessageConfiguration == null)
            {
                throw new ArgumentNullException("sendMessageConfiguration");
            }

            // As above, ToByteArray output longer than ConfigurationPayloadSizeMessage makes
            // CopyTo throw, and shorter output is zero-padded.
            var bytesToCopy = new byte[NativeDatatypes.ConfigurationPayloadSizeMessage];
            sendMessageConfiguration.ToByteArray().CopyTo(bytesToCopy, 0);
            var sendMessageSporadic = new NativeDatatypes.COM_SendMessageSporadic
            {
                BusType = sendMessageConfiguration.BusType,
                ChannelId = sendMessageConfiguration.ChannelId,
                ConfigurationPayload = bytesToCopy
            };
            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerSendMessageReq(this.comHandle, sendMessageSporadic));
            return this.LastResult;
        }

        /// <summary>
        /// Passes the container's Count, Length and PPMessages through unchanged; this method
        /// copies no message bytes itself.
        /// </summary>
        public Result AnalyzerMessageContainerToDevice(IContainer container)
        {
            this.checkConnection();
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            var ssmSdk = new NativeDatatypes.COM_MessageContainerSDK
            {
                Count = container.Count,
                Length = container.Length,
                ppContainedMessages = container.PPMessages
            };
            // ssmSdk is a local copy passed by reference, so anything the native call writes into
            // it is not carried back into the container object.
            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerMessageContainerToDevice(this.comHandle, ref ssmSdk));
            return this.LastResult;
        }

        /// <summary>
        /// The port is passed straight to the native start request.
        /// </summary>
        public Result AnalyzerStart(ushort port)
        {
            this.checkConnection();
            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerStartReq(this.comHandle, port));
            return this.LastResult;
        }

        public Result AnalyzerStop()
        {
            this.checkConnection();
            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerStopReq(this.comHandle));
            return this.LastResult;
        }

        /// <summary>
        /// Returns null on failure, and LastResult then holds the native code.
        /// </summary>
        public Version AnalyzerVersion()
        {
            this.checkConnection();
            var version = new NativeDatatypes.COM_Version();
            var result = (ResultType)NativeMethods.COM_AnalyzerVersionReq(this.comHandle, ref version);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return version.ToVersion();
        }

        /// <summary>
        /// Copies every analyzer setting one-to-one into the native struct, with the target IPv4
        /// address given as four separate byte fields. The struct is passed by reference to the
        /// configure request.
        /// </summary>
        public Result AnalyzerConfig(IAnalyzerConfiguration analyzerConfiguration)
        {
            this.checkConnection();
            var comAnalyzerConfig = new NativeDatatypes.COM_AnalyzerConfig
            {
                AnalyzerConfigVersion = analyzerConfiguration.AnalyzerConfigVersion,
                TimeSourceChannel = analyzerConfiguration.TimeSourceChannel,
                DataInterval = analyzerConfiguration.DataInterval,
                StatisticInterval = analyzerConfiguration.StatisticInterval,
                ProtocolFormat = analyzerConfiguration.ProtocolFormat,
                TransportProtocol = analyzerConfiguration.TransportProtocol,
                TargetPort = analyzerConfiguration.TargetPort,
                TargetType = analyzerConfiguration.TargetType,
                ThreasholdSize = analyzerConfiguration.ThreasholdSize,
                IPv4_0 = analyzerConfiguration.IPv4_0,
                IPv4_1 = analyzerConfiguration.IPv4_1,
                IPv4_2 = analyzerConfiguration.IPv4_2,
                IPv4_3 = analyzerConfiguration.IPv4_3,
            };
            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerConfigureReq(this.comHandle, ref comAnalyzerConfig));

            return this.LastResult;
        }

        /// <summary>
        /// Starts one channel and returns, through dateTime, the timestamp the device reports for
        /// the start.
        /// </summary>
        public Result AnalyzerStartChannel(byte channelId, out DateTime dateTime)
        {
            this.checkConnection();
            var timestamp = new NativeDatatypes.COM_TimeStamp();
            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerStartChannelReq(this.comHandle, channelId, ref timestamp));
            if (this.LastResult == ResultType.Ok)
            {
                // TimeStampHigh supplies bits 32 to 59 and TimeStampLow bits 0 to 31; the masks
                // drop the top four bits of the high word and any sign bits of the low word. For
                // example, high 2 and low 10 give 8589934592 plus 10, which is 8589934602 ticks,
                // about 859 seconds after 1 January year 1.
                var timestampAsLong = ((long)timestamp.TimeStampHigh << 32 & 0x0FFFFFFF00000000L)
                                      | (timestamp.TimeStampLow & 0x00000000FFFFFFFF);
                // The DateTime(long) constructor reads the value as 100-nanosecond ticks. The
                // largest possible value, 0x0FFFFFFFFFFFFFFF, is below DateTime.MaxValue.Ticks, so
                // this constructor cannot throw for any device value.
                dateTime = new DateTime(timestampAsLong);
            }
            else
            {
                // MinValue marks a failed start, since an out parameter must be assigned on every
                // path.
                dateTime = DateTime.MinValue;
            }

            return this.LastResult;
        }

        public Result AnalyzerStopChannel(byte channelId)
        {
            this.checkConnection();
            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerStopChannelReq(this.comHandle, channelId));
            return this.LastResult;
        }

        public Result AnalyzerPersistenceControl(PersistenceCommand persistenceCommand)
        {
            this.checkConnection();
            this.LastResult = new Result((ResultType)NativeMethods.COM_AnalyzerPersistenceControlReq(this.comHandle, persistenceCommand));
            return this.LastResult;
        }

        public Result AppStart()
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_AppStartReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        public Result AppStop()
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_AppStopReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// 65535 is the largest value a ushort can hold. The length sent to the device is the
        /// caller's controlLengthByte, not a value taken from controlValue, so keeping the two
        /// consistent is the caller's job.
        /// </summary>
        public Result ChangeControl(ulong controlId, ushort controlLengthByte, byte[] controlValue)
        {
            this.checkConnection();
            if (controlValue.Length > 65535)
            {
                throw new ArgumentException("controlValue exceeds limit", "controlValue");
            }

            var result = (ResultType)NativeMethods.COM_ChangeControlReq(this.comHandle, controlId, controlLengthByte, controlValue);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Overwrites payload bytes of one frame, starting at offset. Unlike ChangeControl and
        /// ChangePDU, the length sent is taken from the array itself.
        /// </summary>
        public Result ChangeMsg(BusTypes bus, byte channelId, uint frameId, byte offset, byte[] payloadData)
        {
            this.checkConnection();
            if (payloadData.Length > 65535)
            {
                throw new ArgumentException("payloadData exceeds limit", "payloadData");
            }

            // The limit check above keeps this cast exact. Without it, an array of 65536 bytes
            // would be sent with a length of 0.
            var result = (ResultType)NativeMethods.COM_ChangeMsgReq(this.comHandle, bus, channelId, frameId, offset, (ushort)payloadData.Length, payloadData);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Follows the same rules as ChangeControl: the array length is capped at 65535, and
        /// pduLengthByte is sent as given.
        /// </summary>
        public Result ChangePDU(ulong pduId, ushort pduLengthByte, byte[] pduValue)
        {
            this.checkConnection();
            if (pduValue.Length > 65535)
            {
                throw new ArgumentException("pduValue exceeds limit", "pduValue");
            }

            var result = (ResultType)NativeMethods.COM_ChangePDUReq(this.comHandle, pduId, pduLengthByte, pduValue);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// The bound here is on bits, not bytes, because the signal length argument counts bits.
        /// </summary>
        public Result ChangeSignal(ulong signalId, ushort signalLengthBits, byte[] payload)
        {
            this.checkConnection();
            // payload.Length times 8 must fit in 65535. An array of 8191 bytes (65528 bits)
            // passes, and one of 8192 bytes (65536 bits) throws.
            if (payload.Length * 8 > 65535)
            {
                throw new ArgumentException("payload exceeds limit", "payload");
            }

            var result = (ResultType)NativeMethods.COM_ChangeSignalReq(this.comHandle, signalId, signalLengthBits, payload);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// This request and the run and stop requests below it take nothing but the handle, and
        /// report only the native result.
        /// </summary>
        public Result CpuReset()
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_CpuResetReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        public Result CpuRun()
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_CpuRunReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        public Result CpuStop()
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_CpuStopReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Takes only the handle. It removes manipulation data on the device with no arguments to
        /// choose which.
        /// </summary>
        public Result DeleteRbsManipulation()
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_DeleteRbsManipulationReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Standard dispose pattern: the managed path closes the handle, and SuppressFinalize stops
        /// any finalizer from running afterwards.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reads the whole stream into memory, then hands the bytes to the byte[] overload.
        /// </summary>
        public Result Download(byte destination, Stream stream)
        {
            // The buffer is sized from stream.Length, so the stream must support Length. Reading
            // starts at the current Position, so a stream not positioned at 0 yields fewer than
            // Length bytes, and that is reported as a failure below.
            var bytes = new byte[stream.Length];
            // A single Read call is made. Any short read counts as failure, even one that a
            // further Read could have completed.
            if (stream.Read(bytes, 0, bytes.Length) != stream.Length)
            {
                // This result goes back to the caller without being stored in LastResult, and no
                // connection check has happened yet at this point.
                return new Result(ResultType.InvalidParameter, "Failed reading all bytes from stream!");
            }

            return this.Download(destination, bytes);
        }

        /// <summary>
        /// Sends the data to a destination given as a byte number. On failure it tries to attach a
        /// readable error text to the result.
        /// </summary>
        public Result Download(byte destination, byte[] data)
        {
            this.checkConnection();
            // The full array is sent, with its int length passed alongside.
            var result = (ResultType)NativeMethods.COM_Download(this.comHandle, destination, data, data.Length);
            if (result == ResultType.Ok)
            {
                this.LastResult = new Result(result);
                return this.LastResult;
            }

            // Sized to the most text the native call may write, so the buffer is not overrun.
            var downloadErrorMessage = new StringBuilder((int)NativeMethods.MaxDownloadErrorMessageLength);
            // A second native call on the same handle, asking for text about the download failure
            // just reported.
            var resultSpecificErrorMessage = (ResultType)NativeMethods.COM_GetDownloadErrorMessage(this.comHandle, downloadErrorMessage, NativeMethods.MaxDownloadErrorMessageLength);
            if (resultSpecificErrorMessage == ResultType.Ok)
            {
                // LastResult keeps the download's own failure code; the text is added as its
                // message.
                this.LastResult = new Result(result, downloadErrorMessage.ToString());
            }
            else
            {
                // When fetching the text also fails, that second result goes into the message, and
                // the primary code is still the download's.
                var resultSpecificError = new Result(resultSpecificErrorMessage);
                this.LastResult = new Result(result, string.Format(CultureInfo.InvariantCulture, "Failed to get detailed message: {0}", resultSpecificError));
            }

            return this.LastResult;
        }

        /// <summary>
        /// The FileStream is opened read-only and closed by using whether the download returns or
        /// throws. A missing file makes FileStream throw before any connection check.
        /// </summary>
        public Result Download(byte destination, string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return this.Download(destination, stream);
            }
        }

        /// <summary>
        /// Same read-all step as the byte-destination overload; only the type of the destination
        /// argument differs.
        /// </summary>
        public Result Download(string destination, Stream stream)
        {
            var bytes = new byte[stream.Length];
            if (stream.Read(bytes, 0, bytes.Length) != stream.Length)
            {
                return new Result(ResultType.InvalidParameter, "Failed reading all bytes from stream!");
            }

            return this.Download(destination, bytes);
        }

        /// <summary>
        /// Identical to the byte-destination version except that it calls COM_Download_Dest with a
        /// string destination, and it fetches error text the same way.
        /// </summary>
        public Result Download(string destination, byte[] data)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_Download_Dest(this.comHandle, destination, data, data.Length);
            if (result == ResultType.Ok)
            {
                this.LastResult = new Result(result);
                return this.LastResult;
            }

            var downloadErrorMessage = new StringBuilder((int)NativeMethods.MaxDownloadErrorMessageLength);
            var resultSpecificErrorMessage = (ResultType)NativeMethods.COM_GetDownloadErrorMessage(this.comHandle, downloadErrorMessage, NativeMethods.MaxDownloadErrorMessageLength);
            if (resultSpecificErrorMessage == ResultType.Ok)
            {
                this.LastResult = new Result(result, downloadErrorMessage.ToString());
            }
            else
            {
                var resultSpecificError = new Result(resultSpecificErrorMessage);
                this.LastResult = new Result(result, string.Format(CultureInfo.InvariantCulture, "Failed to get detailed message: {0}", resultSpecificError));
            }

            return this.LastResult;
        }

        /// <summary>
        /// File wrapper for the string-destination download, with the same open and close behaviour
        /// as the byte version.
        /// </summary>
        public Result Download(string destination, string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return this.Download(destination, stream);
            }
        }

        /// <summary>
        /// FPGA downloads follow the same stream, array and file layering as Download. They call
        /// separate native entry points, but the error text still comes from
        /// COM_GetDownloadErrorMessage.
        /// </summary>
        public Result Download_FPGA(byte destination, Stream stream)
        {
            var bytes = new byte[stream.Length];
            if (stream.Read(bytes, 0, bytes.Length) != stream.Length)
            {
                return new Result(ResultType.InvalidParameter, "Failed reading all bytes from stream!");
            }

            return this.Download_FPGA(destination, bytes);
        }

        /// <summary>
        /// On failure it attaches text or a fallback message in the same way as the byte[]
        /// Download.
        /// </summary>
        public Result Download_FPGA(byte destination, byte[] data)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_Download_FPGA(this.comHandle, destination, data, data.Length);
            if (result == ResultType.Ok)
            {
                this.LastResult = new Result(result);
                return this.LastResult;
            }

            var downloadErrorMessage = new StringBuilder((int)NativeMethods.MaxDownloadErrorMessageLength);
            var resultSpecificErrorMessage = (ResultType)NativeMethods.COM_GetDownloadErrorMessage(this.comHandle, downloadErrorMessage, NativeMethods.MaxDownloadErrorMessageLength);
            if (resultSpecificErrorMessage == ResultType.Ok)
            {
                this.LastResult = new Result(result, downloadErrorMessage.ToString());
            }
            else
            {
                var resultSpecificError = new Result(resultSpecificErrorMessage);
                this.LastResult = new Result(result, string.Format(CultureInfo.InvariantCulture, "Failed to get detailed message: {0}", resultSpecificError));
            }

            return this.LastResult;
        }

        /// <summary>
        /// Opens the file read-only and delegates to the stream overload, which reads it in a
        /// single Read call.
        /// </summary>
        public Result Download_FPGA(byte destination, string fileName)
        {
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return this.Download_FPGA(destination, fileStream);
            }
        }

        /// <summary>
        /// Reads the stream completely and passes the bytes to the string-destination FPGA
        /// download.
        /// </summary>
        public Result Download_FPGA(string destination, Stream stream)
        {
            var bytes = new byte[stream.Length];
            if (stream.Read(bytes, 0, bytes.Length) != stream.Length)
            {
                return new Result(ResultType.InvalidParameter, "Failed reading all bytes from stream!");
            }

            return this.Download_FPGA(destination, bytes);
        }

        /// <summary>
        /// Uses COM_Download_FPGA_Dest for destinations given as strings. The failure handling
        /// matches the other download overloads.
        /// </summary>
        public Result Download_FPGA(string destination, byte[] data)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_Download_FPGA_Dest(this.comHandle, destination, data, data.Length);
            if (result == ResultType.Ok)
            {
                this.LastResult = new Result(result);
                return this.LastResult;
            }

            var downloadErrorMessage = new StringBuilder((int)NativeMethods.MaxDownloadErrorMessageLength);
            var resultSpecificErrorMessage = (ResultType)NativeMethods.COM_GetDownloadErrorMessage(this.comHandle, downloadErrorMessage, NativeMethods.MaxDownloadErrorMessageLength);
            if (resultSpecificErrorMessage == ResultType.Ok)
            {
                this.LastResult = new Result(result, downloadErrorMessage.ToString());
            }
            else
            {
                var resultSpecificError = new Result(resultSpecificErrorMessage);
                this.LastResult = new Result(result, string.Format(CultureInfo.InvariantCulture, "Failed to get detailed message: {0}", resultSpecificError));
            }

            return this.LastResult;
        }

        /// <summary>
        /// File wrapper for the string-destination FPGA download.
        /// </summary>
        public Result Download_FPGA(string destination, string fileName)
        {
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return this.Download_FPGA(destination, fileStream);
            }
        }

        /// <summary>
        /// A single native call fills four outputs: hardware type, id, version and lock state. They
        /// are combined into one object only when the call succeeds.
        /// </summary>
        public HardwareCommunicationInfo GetConnectedHw()
        {
            this.checkConnection();
            var version = new NativeDatatypes.COM_Version();
            Types hardwareType;
            byte hwId;
            bool hwLocked;
            var result = (ResultType)NativeMethods.COM_GetConnectedHwReq(
                                              this.comHandle,
                                              out hardwareType,
                                              out hwId,
                                              ref version,
                                              out hwLocked);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                // null means the call failed, and LastResult holds the reason.
                return null;
            }

            return new HardwareCommunicationInfo(hardwareType, version.ToVersion(), hwId, hwLocked);
        }

        /// <summary>
        /// Unlike the other instance requests, this one skips checkConnection and needs no handle,
        /// so it still works after Dispose. It differs from the static DLLVersion only in storing
        /// LastResult.
        /// </summary>
        public Version GetDLLVersion()
        {
            var version = new NativeDatatypes.COM_Version();
            var result = (ResultType)NativeMethods.COM_GetDllVersion(ref version);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return version.ToVersion();
        }

        /// <summary>
        /// The buffer of 32 characters matches SetDeviceName's limit of 31 characters plus a
        /// terminator. A failure returns an empty string, not null.
        /// </summary>
        public string GetDeviceName()
        {
            this.checkConnection();
            var deviceName = new StringBuilder(32);
            var result = (ResultType)NativeMethods.COM_GetDeviceNameReq(this.comHandle, deviceName);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return string.Empty;
            }

            return deviceName.ToString();
        }

        /// <summary>
        /// Returns null on failure; otherwise FpgaConfig.Generate turns the native struct into the
        /// list.
        /// </summary>
        public List<FpgaInfo> GetFPGAConfig()
        {
            this.checkConnection();
            var fpgaConfig = new NativeDatatypes.COM_FPGAConfig();
            var result = (ResultType)NativeMethods.COM_GetFPGAConfigReq(this.comHandle, ref fpgaConfig);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return FpgaConfig.Generate(fpgaConfig);
        }

        /// <summary>
        /// Builds one StoreFpgaImage for each image the device reports, adding each to a new
        /// FpgaImageInfo.
        /// </summary>
        public FpgaImageInfo GetFpgaImagesInfo()
        {
            this.checkConnection();
            var fpgaImages = new NativeDatatypes.COM_FPGAImageInfo();
            var result = (ResultType)NativeMethods.COM_GetFPGAImagesReq(this.comHandle, ref fpgaImages);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            var fpgaImageInfo = new FpgaImageInfo();
            // Only the first ImageCount entries of FPGAInfo are read. A count of 0 gives an empty
            // FpgaImageInfo rather than null, so null means only that the call failed.
            for (var i = 0; i < fpgaImages.ImageCount; i++)
            {
                var fpgaInfo = fpgaImages.FPGAInfo[i];
                // The four version fields of the native entry become a System.Version, in major,
                // minor, patch, build order.
                var storeFpgaImage = new StoreFpgaImage(fpgaInfo.ImageCategory, fpgaInfo.ImagePage, fpgaInfo.IsActive, fpgaInfo.FpgaId, fpgaInfo.FpgaType, new Version(fpgaInfo.Version.Major, fpgaInfo.Version.Minor, fpgaInfo.Version.Patch, fpgaInfo.Version.Build));
                fpgaImageInfo.AddStoreFpgaInfo(storeFpgaImage);
            }

            return fpgaImageInfo;
        }

        /// <summary>
        /// Returns null on failure; otherwise the native struct is handed whole to the
        /// HardwareConfigInfo constructor.
        /// </summary>
        public HardwareConfigInfo GetHwConfig()
        {
            this.checkConnection();
            var hardwareConfig = new NativeDatatypes.COM_HwConfig();
            var result = (ResultType)NativeMethods.COM_GetHwConfigReq(this.comHandle, ref hardwareConfig);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return new HardwareConfigInfo(hardwareConfig);
        }

        /// <summary>
        /// Returns null on failure; otherwise the native struct is handed whole to the
        /// LicenseConfig constructor.
        /// </summary>
        public LicenseConfig GetLicenseConfig()
        {
            this.checkConnection();
            var licenseConfig = new NativeDatatypes.COM_LicenseConfig();
            var result = (ResultType)NativeMethods.COM_GetLicenseConfigReq(this.comHandle, ref licenseConfig);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return new LicenseConfig(licenseConfig);
        }

        /// <summary>
        /// Reads the address, subnet and gateway of the network interface, each stored natively as
        /// four separate bytes.
        /// </summary>
        public NICConfig GetNicConfig()
        {
            this.checkConnection();
            var nicConfig = new NativeDatatypes.COM_NicConfig();
            var result = (ResultType)NativeMethods.COM_GetNicConfigReq(this.comHandle, ref nicConfig);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            // The byte numbered 3 is the first octet. For example, IP3 192, IP2 168, IP1 0 and IP0
            // 10 give 192.168.0.10. SetNicConfig uses the reverse mapping, so a value read here
            // and written back keeps its order.
            var ip = new IPAddress(new byte[] { nicConfig.IP3, nicConfig.IP2, nicConfig.IP1, nicConfig.IP0 });
            var subnet = new IPAddress(new byte[] { nicConfig.Subnet3, nicConfig.Subnet2, nicConfig.Subnet1, nicConfig.Subnet0 });
            var gateway = new IPAddress(new byte[] { nicConfig.GW3, nicConfig.GW2, nicConfig.GW1, nicConfig.GW0 });

            return new NICConfig{ IP = ip, Subnet = subnet, Gateway = gateway};
        }

        /// <summary>
        /// Converts each native channel entry into a ChannelInfo and collects them in a
        /// RbsChannelConfig.
        /// </summary>
        public RbsChannelConfig GetRbsChannesConfigs()
        {
            this.checkConnection();
            var channelConfig = new NativeDatatypes.COM_ChannelConfig();
            var result = (ResultType)NativeMethods.COM_GetRBSChannelsInfoReq(this.comHandle, ref channelConfig);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            var chanCfg = new RbsChannelConfig();
            // Only the first InfoCount entries of Channel_Infos hold data; a count of 0 returns an
            // empty configuration.
            for (var channel = 0; channel < channelConfig.InfoCount; channel++)
            {
                var channInfo = channelConfig.Channel_Infos[channel];
                // Sleep, Wakeup and Termination arrive as raw values and are cast to ConfigState,
                // AppType is cast to AppTypes, and any AnalysingSupport above 0 counts as true.
                var channelInfo = new ChannelInfo(
                    channInfo.ChannelNr,
                    channInfo.ChannelID, 
                    channInfo.BusType, 
                    channInfo.TinyType,
                    channInfo.DeviceType,
                    channInfo.DeviceCount,
                    channInfo.DeviceChannel,
                    channInfo.LinkedChannelNr,
                    (ConfigState)channInfo.Sleep, 
                    (ConfigState)channInfo.Wakeup, 
                    (ConfigState)channInfo.Termination, 
                    channInfo.TimeStampSource, 
                    (AppTypes)channInfo.AppType, 
                    channInfo.AnalysingSupport > 0, 
                    channInfo.SlotId);
                chanCfg.AddChannelInfo(channelInfo);
            }

            return chanCfg;
        }

        /// <summary>
        /// The fully qualified Rbs.State is the type built here from the native status.
        /// </summary>
        public Rbs.State GetRBSStatus()
        {
            this.checkConnection();
            var rbsStatus = new NativeDatatypes.COM_RBS_Status();
            var result = (ResultType)NativeMethods.COM_GetRBSStatusReq(this.comHandle, ref rbsStatus);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return new Rbs.State(rbsStatus);
        }

        /// <summary>
        /// Returns null on failure; otherwise the native struct is handed to SoftwareConfig.
        /// </summary>
        public SoftwareConfig GetSwConfig()
        {
            this.checkConnection();
            var softwareConfig = new NativeDatatypes.COM_SwConfig();
            var result = (ResultType)NativeMethods.COM_GetSwConfigReq(this.comHandle, ref softwareConfig);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return new SoftwareConfig(softwareConfig);
        }

        /// <summary>
        /// The single raw SwSleep_Info value is cast to ConfigState; the call returns null on
        /// failure.
        /// </summary>
        public SoftwareSleepConfig GetSwSleepConfig()
        {
            this.checkConnection();
            var sleepConfig = new NativeDatatypes.COM_SwSleepConfig();
            var result = (ResultType)NativeMethods.COM_GetSwSleepConfigReq(this.comHandle, ref sleepConfig);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return new SoftwareSleepConfig((ConfigState)sleepConfig.SwSleep_Info);
        }

        /// <summary>
        /// Returns a TerminationConfig with one TermInfo for each of the first InfoCount native
        /// entries, or null on failure.
        /// </summary>
        public TerminationConfig GetTerminationConfig()
        {
            this.checkConnection();
            var terminationConfig = new NativeDatatypes.COM_TerminationConfig();
            var result = (ResultType)NativeMethods.COM_GetTerminationConfigReq(this.comHandle, ref terminationConfig);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            var termConf = new TerminationConfig();
            for (var channel = 0; channel < terminationConfig.InfoCount; channel++)
            {
                var termInfo = terminationConfig.Term_Info[channel];
                // The raw termination value is cast to ConfigState, the same conversion
                // SetTerminationConfig reverses with Convert.ToByte.
                var channelTermInfo = new TermInfo(termInfo.ChannelID, (ConfigState)termInfo.Termination);
                termConf.AddTermInfo(channelTermInfo);
            }

            return termConf;
        }

        /// <summary>
        /// Reads the device clock and builds a DateTime the same way AnalyzerStartChannel does.
        /// DateTime.MinValue marks a failure.
        /// </summary>
        public DateTime GetTimeStamp()
        {
            this.checkConnection();
            var timeStamp = new NativeDatatypes.COM_TimeStamp();
            var result = (ResultType)NativeMethods.COM_TimeStampReq(this.comHandle, ref timeStamp);
            this.LastResult = new Result(result);
            if (result != ResultType.Ok)
            {
                return DateTime.MinValue;
            }

            // Bits 32 to 59 come from TimeStampHigh and bits 0 to 31 from TimeStampLow. For
            // example, high 1 and low 0 give 4294967296 ticks, about 429.5 seconds after 1 January
            // year 1.
            var timestampAsLong = ((long)timeStamp.TimeStampHigh << 32 & 0x0FFFFFFF00000000L)
                                 | (timeStamp.TimeStampLow & 0x00000000FFFFFFFF);

            return new DateTime(timestampAsLong);
        }

        /// <summary>
        /// The buffer length must fit in a ushort, and the cast below relies on that check.
        /// </summary>
        public Result GetValue(ulong destination, byte[] valueToGet)
        {
            this.checkConnection();
            if (valueToGet.Length > 65535)
            {
                throw new ArgumentException("Value to be get exceeds limit", "valueToGet");
            }

            // The length sent is the array's own length, so the caller sizes the request through
            // the buffer it passes.
            var result = (ResultType)NativeMethods.COM_GetValueReq(this.comHandle, destination, (ushort)valueToGet.Length, valueToGet);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Returns null on failure. The native version struct converts itself with ToVersion.
        /// </summary>
        public Version GetVersion()
        {
            this.checkConnection();

            var version = new NativeDatatypes.COM_Version();
            var result = (ResultType)NativeMethods.COM_GetVersionReq(this.comHandle, ref version);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return version.ToVersion();
        }

        /// <summary>
        /// Uses the extended version struct instead of COM_Version, but turns it into a
        /// System.Version the same way.
        /// </summary>
        public Version GetRBSVersion()
        {
            this.checkConnection();

            var version = new NativeDatatypes.COM_ExtendedVersion();
            var result = (ResultType)NativeMethods.COM_GetRBSVersionReq(this.comHandle, ref version);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return version.ToVersion();
        }

        /// <summary>
        /// Returns an empty string on failure. On success every char of the native VersionString
        /// array becomes part of the returned string.
        /// </summary>
        public string GetVersionString()
        {
            this.checkConnection();
            var versionString = new NativeDatatypes.COM_VersionString();
            var result = (ResultType)NativeMethods.COM_VersionStringReq(this.comHandle, ref versionString);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return string.Empty;
            }

            return new string(versionString.VersionString);
        }

        /// <summary>
        /// Builds a WUPSleepInfo for each of the first InfoCount native entries, casting the sleep
        /// and wakeup bytes to ConfigState.
        /// </summary>
        public WakeupSleepConfig GetWakeupSleepConfig()
        {
            this.checkConnection();
            var wakeupSleepConfig = new NativeDatatypes.COM_WakeupSleepConfig();
            var result = (ResultType)NativeMethods.COM_GetWakeupSleepConfigReq(this.comHandle, ref wakeupSleepConfig);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            var sleepWakeupConfig = new WakeupSleepConfig();
            for (var i = 0; i < wakeupSleepConfig.InfoCount; i++)
            {
                var wupSleepInfo = wakeupSleepConfig.WUP_Sleep_Info[i];
                sleepWakeupConfig.AddWUPSleepInfo(
                                                  new WUPSleepInfo(
                                                                   wupSleepInfo.ChannelID,
                                                                   (ConfigState)wupSleepInfo.Sleep,
                                                                   (ConfigState)wupSleepInfo.Wakeup,
                                                                   wupSleepInfo.SlotID));
            }

            return sleepWakeupConfig;
        }

        /// <summary>
        /// Maps the byte reported by the device onto three states. 0 becomes Inactive and 1 becomes
        /// Active, while any other value, or a failed call, becomes Unknown.
        /// </summary>
        public Rbs.ManipulationState IsRbsManipulationActive()
        {
            this.checkConnection();
            byte isActive = 0;
            var result =
                (ResultType)NativeMethods.COM_GetRbsManipulationActiveReq(
                                                                               this.comHandle,
                                                                               ref isActive);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return Rbs.ManipulationState.Unknown;
            }

            switch (isActive)
            {
                case 0:
                    return Rbs.ManipulationState.Inactive;
                case 1:
                    return Rbs.ManipulationState.Active;
                default:
                    return Rbs.ManipulationState.Unknown;
            }
        }

        /// <summary>
        /// Sends the hardware id and a one-byte timeout, unchanged, to the native lock request.
        /// </summary>
        public Result LockHardware(byte hwId, byte timeout)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_LockHwReq(this.comHandle, hwId, timeout);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// busType goes through Convert.ToInt32, because this native call takes an int bus argument
        /// rather than BusTypes, and ecuOn is sent as 1 or 0.
        /// </summary>
        public Result RBSEcuControl(BusTypes busType, byte channelId, byte ecuNumber, bool ecuOn)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_RBSEcuControlReq(
                                                                          this.comHandle,
                                                                          Convert.ToInt32(busType),
                                                                          channelId,
                                                                          ecuNumber,
                                                                          Convert.ToByte(ecuOn));
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Same ECU switch as RBSEcuControl, but without a bus or channel, so only the ECU number
        /// selects the target.
        /// </summary>
        public Result RBSEcuFullControl(byte ecuNumber, bool ecuOn)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_RBSEcuFullControlReq(this.comHandle, ecuNumber, Convert.ToByte(ecuOn));
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Sends only the ECU number to the native shutdown request.
        /// </summary>
        public Result RBSEcuShutdown(byte ecuNumber)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_RBSEcuShutdownReq(this.comHandle, ecuNumber);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// RBSServiceControl converts itself to the native struct, and serviceOn is sent as 1 or 0.
        /// </summary>
        public Result RBSServiceControl(RBSServiceControl control, bool serviceOn)
        {
            this.checkConnection();
            var comRbsService = control.ToComRbsServiceControl();
            var result = (ResultType)NativeMethods.COM_RBSServiceControlReq(this.comHandle, comRbsService, Convert.ToByte(serviceOn));
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// The request and response structs are both passed by reference. The response is wrapped
        /// in RbsServiceStateInfo only when the result is Ok.
        /// </summary>
        public RbsServiceStateInfo RBSServiceState(RBSServiceControl selectedService)
        {
            this.checkConnection();
            var comRbsServiceStateRequest = selectedService.ToComRbsServiceStateReq();
            var stateResult = new NativeDatatypes.COM_RbsServiceStateRes();
            var result = (ResultType)NativeMethods.COM_RBSServiceStateReq(this.comHandle, ref comRbsServiceStateRequest, ref stateResult);
            this.LastResult = new Result(result);
            if (result != ResultType.Ok)
            {
                return null;
            }

            var response = new RbsServiceStateInfo(stateResult);
            return response;
        }

        /// <summary>
        /// Returns null unless the result is Ok; otherwise ActiveManipulationsInfos is built from
        /// the native struct.
        /// </summary>
        public Rbs.ActiveManipulationsInfos GetRBSActiveManipulations()
        {
            this.checkConnection();
            var comActiveManipulations = new NativeDatatypes.COM_GetRbsActiveManipulations();
            var result = (ResultType)NativeMethods.COM_GetRBSActiveManipulationsReq(this.comHandle, ref comActiveManipulations);
            this.LastResult = new Result(result);
            if (result != ResultType.Ok)
            {
                return null;
            }

            var activeManipulations = new Rbs.ActiveManipulationsInfos(comActiveManipulations);
            return activeManipulations;
        }

        /// <summary>
        /// Lists the 64-bit UIDs of the manipulations the device reports as active.
        /// </summary>
        public IEnumerable<ulong> GetRBSActiveManipulations64()
        {
            this.checkConnection();
            var comActiveManipulations = new NativeDatatypes.COM_GetRbsActiveManipulations64Res();
            var result = (ResultType)NativeMethods.COM_GetRbsActiveManipulations64Req(this.comHandle, ref comActiveManipulations);
            this.LastResult = new Result(result);
            if (result != ResultType.Ok)
            {
                return null;
            }

            // Take(Count) is lazy and reads the UIDs array of the returned struct copy, so only
            // the first Count entries are produced when enumerated.
            return comActiveManipulations.UIDs.Take(comActiveManipulations.Count);
        }

        /// <summary>
        /// The request converts itself to the native struct. The response is wrapped only on an Ok
        /// result, otherwise the method returns null.
        /// </summary>
        public Rbs.ManipulationStatusRes GetRBSManipulationStatus(Rbs.ManipulationStatusReq manipulationStatusReq)
        {
            this.checkConnection();
            var comStatusRequest = manipulationStatusReq.ToComGetRbsManipulationStatusReq();
            var statusResult = new NativeDatatypes.COM_GetRbsManipulationStatusRes();
            var result = (ResultType)NativeMethods.COM_GetRBSManipulationStatusReq(this.comHandle, ref comStatusRequest, ref statusResult);
            this.LastResult = new Result(result);
            if (result != ResultType.Ok)
            {
                return null;
            }

            var response = new Rbs.ManipulationStatusRes(statusResult);
            return response;
        }

        /// <summary>
        /// Queries the status of up to ManipulationRequest64UidsMaxCount UIDs in one request.
        /// </summary>
        public Rbs.ManipulationStatus64 GetRBSManipulationStatus64(IEnumerable<ulong> manipulationIds)
        {
            this.checkConnection();

            // Materialises the sequence once, so the count check and the copy see the same items
            // even if the source is lazy.
            var manipulationIdsInArray = manipulationIds.ToArray();
            // The count is checked before any native struct is built. Too many UIDs throw at once,
            // and the request is never sent.
            if (manipulationIdsInArray.Length > NativeDatatypes.ManipulationRequest64UidsMaxCount)
            {
                throw new ArgumentOutOfRangeException(string.Format("{0} UIDs are used, but only {1} are supported in one request.", manipulationIdsInArray.Length, NativeDatatypes.ManipulationRequest64UidsMaxCount));
            }

            // The native struct always carries an array of the maximum size. Unused slots stay 0,
            // and Count tells the device how many entries are valid.
            var comStatusRequest = new NativeDatatypes.COM_GetRbsManipulationStatus64Req
            {
                Count = Convert.ToUInt16(manipulationIdsInArray.Length),
                UIDs = new ulong[NativeDatatypes.ManipulationRequest64UidsMaxCount]
            };
            Array.Copy(manipulationIdsInArray, 0, comStatusRequest.UIDs, 0, manipulationIdsInArray.Length);            

            var statusResult = new NativeDatatypes.COM_GetRbsManipulationStatus64Res();

            var result = (ResultType)NativeMethods.COM_GetRbsManipulationStatus64Req(this.comHandle, ref comStatusRequest, ref statusResult);
            this.LastResult = new Result(result);
            if (result != ResultType.Ok)
            {
                return null;
            }

            var response = new Rbs.ManipulationStatus64(statusResult);
            return response;
        }

        /// <summary>
        /// Uses the same UID request layout as the status query. It returns the UIDs the device
        /// reports back, which may be fewer than were sent.
        /// </summary>
        public IEnumerable<ulong> RemoveRbsManipulation64(IEnumerable<ulong> manipulationIds)
        {
            this.checkConnection();

            var manipulationIdsInArray = manipulationIds.ToArray();
            if (manipulationIdsInArray.Length > NativeDatatypes.ManipulationRequest64UidsMaxCount)
            {
                throw new ArgumentOutOfRangeException(string.Format("{0} UIDs are used, but only {1} are supported in one request.", manipulationIdsInArray.Length, NativeDatatypes.ManipulationRequest64UidsMaxCount));
            }

            var comRemoveRequest = new NativeDatatypes.COM_RemoveRbsManipulation64Req
            {
                Count = Convert.ToUInt16(manipulationIdsInArray.Length),
                UIDs = new ulong[NativeDatatypes.ManipulationRequest64UidsMaxCount]
            };
            Array.Copy(manipulationIdsInArray, 0, comRemoveRequest.UIDs, 0, manipulationIdsInArray.Length);

            var comResult = new NativeDatatypes.COM_RemoveRbsManipulation64Res();

            var result = (ResultType)NativeMethods.COM_RemoveRbsManipulation64Req(this.comHandle, ref comRemoveRequest, ref comResult);
            this.LastResult = new Result(result);
            if (result != ResultType.Ok)
            {
                return null;
            }

            // The response's own Count decides how many UIDs are returned, independent of how many
            // were requested.
            return comResult.UIDs.Take(comResult.Count);
        }

        /// <summary>
        /// Mirrors RemoveRbsManipulation64 with the native stop call: same size limit, same
        /// fixed-size UID array, and the device-reported UIDs returned.
        /// </summary>
        public IEnumerable<ulong> StopRbsManipulation64(IEnumerable<ulong> manipulationIds)
        {
            this.checkConnection();

            var manipulationIdsInArray = manipulationIds.ToArray();
            if (manipulationIdsInArray.Length > NativeDatatypes.ManipulationRequest64UidsMaxCount)
            {
                throw new ArgumentOutOfRangeException(string.Format("{0} UIDs are used, but only {1} are supported in one request.", manipulationIdsInArray.Length, NativeDatatypes.ManipulationRequest64UidsMaxCount));
            }

            var comStopRequest = new NativeDatatypes.COM_StopRbsManipulation64Req
            {
                Count = Convert.ToUInt16(manipulationIdsInArray.Length),
                UIDs = new ulong[NativeDatatypes.ManipulationRequest64UidsMaxCount]
            };
            Array.Copy(manipulationIdsInArray, 0, comStopRequest.UIDs, 0, manipulationIdsInArray.Length);

            var comResult = new NativeDatatypes.COM_StopRbsManipulation64Res();

            var result = (ResultType)NativeMethods.COM_StopRbsManipulation64Req(this.comHandle, ref comStopRequest, ref comResult);
            this.LastResult = new Result(result);
            if (result != ResultType.Ok)
            {
                return null;
            }

            return comResult.UIDs.Take(comResult.Count);
        }

        /// <summary>
        /// Replaces the device's manipulation set and saves it. It runs in this order: stop the
        /// running manipulation, send each entry, then save.
        /// </summary>
        public Result SaveRbsManipulation(IEnumerable<Rbs.Manipulation> manipulationSequence)
        {
            this.checkConnection();
            if (manipulationSequence == null)
            {
                throw new ArgumentNullException("manipulationSequence");
            }
            // The sequence is reshaped before any native call, so an exception thrown here leaves
            // the device untouched.
            manipulationSequence = Rbs.ManipulationHelper.FormSequence(manipulationSequence);

            // Stops the running manipulation before new entries are sent; if stopping fails,
            // nothing is sent or saved.
            var result = (ResultType)NativeMethods.COM_StopRbsManipulationReq(this.comHandle);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return this.LastResult;
            }

            // LastResult is updated after every entry, and the first failure ends the method.
            // Entries already sent are not withdrawn here, and the save step is skipped.
            foreach (var manipulation in manipulationSequence)
            {
                var manipulationToSend = manipulation.GetComRbsManipulation();
                result = (ResultType)NativeMethods.COM_RbsManipulationReq(this.comHandle, manipulationToSend);
                this.LastResult = new Result(result);
                if (!this.LastResult)
                {
                    return this.LastResult;
                }
            }

            // Saving happens only after every entry has been accepted.
            result = (ResultType)NativeMethods.COM_SaveRbsManipulationReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Saves whatever manipulation data the device holds, without sending any first.
        /// </summary>
        public Result SaveRbsManipulation()
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_SaveRbsManipulationReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        public Result SetDeviceName(string newDeviceName)
        {
            this.checkConnection();
            // 31 characters plus a terminator fill the 32-character buffer that GetDeviceName
            // reads with.
            if (newDeviceName.Length > 31)
            {
                throw new ArgumentException("The device name is limited to 31 signs + null termination.", "newDeviceName");
            }

            var result = (ResultType)NativeMethods.COM_SetDeviceNameReq(this.comHandle, newDeviceName);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Writes the address, subnet and gateway back using the byte order GetNicConfig reads
        /// with.
        /// </summary>
        public Result SetNicConfig(NICConfig nicConfig)
        {
            this.checkConnection();
            var comNicConfig = new NativeDatatypes.COM_NicConfig();
            var ipAddressBytes = nicConfig.IP.GetAddressBytes();
            comNicConfig.IP0 = ipAddressBytes[3];
            comNicConfig.IP1 = ipAddressBytes[2];
            comNicConfig.IP2 = ipAddressBytes[1];
            comNicConfig.IP3 = ipAddressBytes[0];

            var subnetBytes = nicConfig.Subnet.GetAddressBytes();
            comNicConfig.Subnet0 = subnetBytes[3];
            comNicConfig.Subnet1 = subnetBytes[2];
            comNicConfig.Subnet2 = subnetBytes[1];
            comNicConfig.Subnet3 = subnetBytes[0];

            var gatewayBytes = nicConfig.Gateway.GetAddressBytes();
            comNicConfig.GW0 = gatewayBytes[3];
            comNicConfig.GW1 = gatewayBytes[2];
            comNicConfig.GW2 = gatewayBytes[1];
            comNicConfig.GW3 = gatewayBytes[0];

            var result = (ResultType)NativeMethods.COM_SetNicConfigReq(this.comHandle, comNicConfig);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// The flag is sent as 1 or 0.
        /// </summary>
        public Result SetSwSleepConfig(bool enableSwSleep)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_SetSwSleepConfigReq(this.comHandle, Convert.ToByte(enableSwSleep));
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Sends the termination settings, then builds the returned configuration from the struct
        /// after the call, not from the caller's input.
        /// </summary>
        public TerminationConfig SetTerminationConfig(TerminationConfig terminationConfig)
        {
            this.checkConnection();

            var termInfos = terminationConfig.TermInfos.ToList();
            // Convert.ToByte throws OverflowException for more than 255 entries, which keeps the
            // count within the 255-slot Term_Info array.
            var requestConfig = new NativeDatatypes.COM_TerminationConfig {
                                                                              InfoCount = Convert.ToByte(termInfos.Count),
                                                                              Term_Info = new NativeDatatypes.COM_TerminationConfig.COM_Term_Info[255]
                                                                          };
            for (var i = 0; i < termInfos.Count; i++)
            {
                requestConfig.Term_Info[i].ChannelID = termInfos[i].ChannelId;
                // Converting ConfigState back to a byte reverses the cast used when the
                // configuration is read.
                requestConfig.Term_Info[i].Termination = Convert.ToByte(termInfos[i].Termination);
            }

            // Passed by reference, so the values read afterwards are the ones the native call
            // leaves in the struct.
            var result = (ResultType)NativeMethods.COM_SetTerminationConfigReq(this.comHandle, ref requestConfig);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            var newConfig = new TerminationConfig();
            var comTermInfos = requestConfig.Term_Info;
            // Only the first InfoCount entries are turned back into TermInfo objects, using the
            // count as it stands after the call.
            foreach (var info in comTermInfos.Take(requestConfig.InfoCount))
            {
                newConfig.AddTermInfo(new TermInfo(info.ChannelID, (ConfigState)info.Termination));
            }

            return newConfig;
        }

        /// <summary>
        /// A null value is allowed and is sent as length 0 with no data. Oversized values throw
        /// InvalidOperationException, not the ArgumentException used by GetValue.
        /// </summary>
        public Result SetValue(ulong destination, byte[] valueToSet)
        {
            this.checkConnection();
            if (valueToSet != null && valueToSet.Length > 65535)
            {
                throw new InvalidOperationException("Value to be set exceeds limit");
            }

            ResultType result;
            if (valueToSet == null)
            {
                result = (ResultType)NativeMethods.COM_SetValueReq(this.comHandle, destination, 0, null);
            }
            else
            {
                // The check above keeps this ushort cast exact.
                result = (ResultType)NativeMethods.COM_SetValueReq(this.comHandle, destination, (ushort)valueToSet.Length, valueToSet);
            }

            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Works like SetTerminationConfig: the entries are packed into a 255-slot array, sent by
        /// reference, and the result is built from the struct after the call.
        /// </summary>
        public WakeupSleepConfig SetWakeupSleepConfig(WakeupSleepConfig wakeupSleepConfig)
        {
            this.checkConnection();

            var wupSleepInfos = wakeupSleepConfig.WUPSleepInfos.ToList();
            var comWakeupSleepConfig = new NativeDatatypes.COM_WakeupSleepConfig {
                                                                                      InfoCount = Convert.ToByte(wupSleepInfos.Count),
                                                                                      WUP_Sleep_Info =
                                                                                          new NativeDatatypes.COM_WakeupSleepConfig.
                                                                                          COM_WUP_Sleep_Info[255]
                                                                                  };

            for (var i = 0; i < wupSleepInfos.Count; i++)
            {
                comWakeupSleepConfig.WUP_Sleep_Info[i].ChannelID = wupSleepInfos[i].ChannelId;
                comWakeupSleepConfig.WUP_Sleep_Info[i].Sleep = Convert.ToByte(wupSleepInfos[i].Sleep);
                comWakeupSleepConfig.WUP_Sleep_Info[i].Wakeup = Convert.ToByte(wupSleepInfos[i].Wakeup);
                comWakeupSleepConfig.WUP_Sleep_Info[i].SlotID = wupSleepInfos[i].SlotId;
            }

            var result = (ResultType)NativeMethods.COM_SetWakeupSleepConfigReq(this.comHandle, ref comWakeupSleepConfig);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            var newConfig = new WakeupSleepConfig();
            var comWupSleepInfos = comWakeupSleepConfig.WUP_Sleep_Info;
            // Reads back only InfoCount entries, with the sleep and wakeup bytes cast to
            // ConfigState again.
            foreach (var info in comWupSleepInfos.Take(comWakeupSleepConfig.InfoCount))
            {
                newConfig.AddWUPSleepInfo(new WUPSleepInfo(
                                                           info.ChannelID,
                                                           (ConfigState)info.Sleep,
                                                           (ConfigState)info.Wakeup,
                                                           info.SlotID));
            }

            return newConfig;
        }

        /// <summary>
        /// Sends a manipulation sequence and starts it, either once or cyclically. The steps match
        /// SaveRbsManipulation up to the final call.
        /// </summary>
        public Result StartRbsManipulation(IEnumerable<Rbs.Manipulation> manipulationSequence, bool cyclic)
        {
            this.checkConnection();
            if (manipulationSequence == null)
            {
                throw new ArgumentNullException("manipulationSequence");
            }
            manipulationSequence = Rbs.ManipulationHelper.FormSequence(manipulationSequence);

            var result = (ResultType)NativeMethods.COM_StopRbsManipulationReq(this.comHandle);
            // Unlike SaveRbsManipulation, LastResult is written here only on failure or after the
            // final start. While the entries are being sent it still holds the value from before
            // this call.
            if (result != ResultType.Ok)
            {
                this.LastResult = new Result(result);
                return this.LastResult;
            }

            // The first rejected entry ends the method, and entries already sent stay on the
            // device.
            foreach (var manipulation in manipulationSequence)
            {
                var manipulationToSend = manipulation.GetComRbsManipulation();
                result = (ResultType)NativeMethods.COM_RbsManipulationReq(this.comHandle, manipulationToSend);
                if (result != ResultType.Ok)
                {
                    this.LastResult = new Result(result);
                    return this.LastResult;
                }
            }

            // cyclic chooses between the two native start requests. Both are made only after all
            // entries were accepted.
            result = cyclic ? (ResultType)NativeMethods.COM_StartRbsManipulationCyclicReq(this.comHandle) : (ResultType)NativeMethods.COM_StartRbsManipulationReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Adds each manipulation on its own, collects the UIDs the device assigns, then starts
        /// them all in one request.
        /// </summary>
        public IEnumerable<ulong> AddAndStartRbsManipulation64(
            IEnumerable<Rbs.Manipulation64> manipulations,
            bool cyclic)
        {
            this.checkConnection();
            if (manipulations == null)
            {
                throw new ArgumentNullException("manipulations");
            }

            var uids = new List<ulong>();
            foreach (var manipulation in manipulations)
            {
                // Each add stores its own LastResult, which is what the check below reads.
                var result = this.AddRbsManipulation64(manipulation);
                if (this.LastResult != ResultType.Ok)
                {
                    // The first failed add returns null. Manipulations added before it are neither
                    // removed nor started here.
                    return null;
                }

                // AddRbsManipulation64 returns null only on a failed result, so every UID that
                // reaches this point has a value.
                if (result.HasValue)
                {
                    uids.Add(result.Value);
                }
            }

            // StartRbsManipulation64 throws ArgumentOutOfRangeException if more UIDs were
            // collected than one request can carry, after all of them have already been added.
            return this.StartRbsManipulation64(uids, cyclic);
        }

        /// <summary>
        /// Returns the device-assigned UID, or null on failure with the cause in LastResult.
        /// </summary>
        public ulong? AddRbsManipulation64(Rbs.Manipulation64 manipulation)
        {
            this.checkConnection();

            if (manipulation == null)
            {
                throw new ArgumentNullException("manipulation");
            }

            var manipulationToSend = manipulation.GetComRbsManipulation64();
            var comResult = new NativeDatatypes.COM_AddRbsManipulation64Res();
            var result = (ResultType)NativeMethods.COM_AddRbsManipulation64Req(this.comHandle, ref manipulationToSend, ref comResult);
            this.LastResult = new Result(result);
            if (result != ResultType.Ok)
            {
                return null;
            }

            return comResult.UID;
        }

        /// <summary>
        /// Both branches fill a fixed-size UID array in the same way and differ only in the request
        /// and response struct types and the native call.
        /// </summary>
        public IEnumerable<ulong> StartRbsManipulation64(IEnumerable<ulong> manipulationIds, bool cyclic = false)
        {
            this.checkConnection();
            var manipulationIdsInArray = manipulationIds.ToArray();
            if (manipulationIdsInArray.Length > NativeDatatypes.ManipulationRequest64UidsMaxCount)
            {
                throw new ArgumentOutOfRangeException(string.Format("{0} UIDs are used, but only {1} are supported in one request.", manipulationIdsInArray.Length, NativeDatatypes.ManipulationRequest64UidsMaxCount));
            }

            ResultType result;
            List<ulong> uids;
            if (cyclic)
            {
                var comStartCyclicRequest = new NativeDatatypes.COM_StartRbsManipulationCyclic64Req
                {
                    Count = Convert.ToUInt16(manipulationIdsInArray.Length),
                    UIDs = new ulong[NativeDatatypes.ManipulationRequest64UidsMaxCount]
                };
                Array.Copy(manipulationIdsInArray, 0, comStartCyclicRequest.UIDs, 0, manipulationIdsInArray.Length);
                var comStartCyclicResponse = new NativeDatatypes.COM_StartRbsManipulationCyclic64Res();
                result = (ResultType)NativeMethods.COM_StartRbsManipulationCyclic64Req(this.comHandle, ref comStartCyclicRequest, ref comStartCyclicResponse);
                // The UID list is built before the result is checked, but it is thrown away when
                // the result is not Ok.
                uids = comStartCyclicResponse.UIDs.Take(comStartCyclicResponse.Count).ToList();
            }
            else
            {
                var comStartRequest = new NativeDatatypes.COM_StartRbsManipulation64Req
                {
                    Count = Convert.ToUInt16(manipulationIdsInArray.Length),
                    UIDs = new ulong[NativeDatatypes.ManipulationRequest64UidsMaxCount]
                };
                Array.Copy(manipulationIdsInArray, 0, comStartRequest.UIDs, 0, manipulationIdsInArray.Length);
                var comStartResponse = new NativeDatatypes.COM_StartRbsManipulation64Res();
                result = (ResultType)NativeMethods.COM_StartRbsManipulation64Req(this.comHandle, ref comStartRequest, ref comStartResponse);
                uids = comStartResponse.UIDs.Take(comStartResponse.Count).ToList();
            }

            this.LastResult = new Result(result);
            if (result != ResultType.Ok)
            {
                return null;
            }

            return uids;
        }

        /// <summary>
        /// The Bus array is preallocated with 255 entries before the call, so the native struct has
        /// room to fill.
        /// </summary>
        public State Status()
        {
            this.checkConnection();
            var status = new NativeDatatypes.COM_Status { Bus = new int[255] };
            var result = (ResultType)NativeMethods.COM_StatusReq(this.comHandle, ref status);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return new State(status);
        }

        /// <summary>
        /// Stops the running manipulation without a sequence, the same native call the sequence
        /// methods make first.
        /// </summary>
        public Result StopRbsManipulation()
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_StopRbsManipulationReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Collects up to 4096 stream packets for one bus and channel in a single call and wraps
        /// each in a bus-specific packet type.
        /// </summary>
        public IList<StreamPacket> StreamReceive(BusTypes bus, byte channelId)
        {
            this.checkConnection();
            const uint NumberOfPackets = 4096;
            // Creates 4096 default-initialised packet structs for the native call to fill.
            var packets = Enumerable.Repeat(default(NativeDatatypes.COM_StreamPacket), (int)NumberOfPackets).ToArray();
            // Goes in as the capacity and comes back as the number of packets actually written.
            var nrOfPackets = NumberOfPackets;

            var result = (ResultType)NativeMethods.COM_StreamReceive(this.comHandle, bus, channelId, packets, ref nrOfPackets);
            this.LastResult = new Result(result);

            if (!this.LastResult)
            {
                return null;
            }

            var streamPacketsList = new List<StreamPacket>((int)nrOfPackets);
            for (var i = 0; i < nrOfPackets; ++i)
            {
                var p = packets[i];
                StreamPacket aSinglePacket;
                // Only FlexRay and CAN get specialised packet classes. Every other bus type,
                // including unknown values, is wrapped in the base StreamPacket.
                switch (p.BusType)
                {
                    case BusTypes.Unknown:
                        aSinglePacket = new StreamPacket(p);
                        break;
                    case BusTypes.FlexRay:
                        aSinglePacket = new FlexRayStreamPacket(p);
                        break;
                    case BusTypes.CAN:
                        aSinglePacket = new CanStreamPacket(p);
                        break;
                    case BusTypes.ETH:
                        aSinglePacket = new StreamPacket(p);
                        break;
                    case BusTypes.RS232:
                        aSinglePacket = new StreamPacket(p);
                        break;
                    default:
                        aSinglePacket = new StreamPacket(p);
                        break;
                }

                streamPacketsList.Add(aSinglePacket);                
            }

            return streamPacketsList;
        }

        /// <summary>
        /// Starts streaming on one bus and channel, the data that StreamReceive later collects.
        /// </summary>
        public Result StreamStart(BusTypes bus, byte channelId)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_StreamStartReq(this.comHandle, bus, channelId);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Stops streaming for the given bus and channel.
        /// </summary>
        public Result StreamStop(BusTypes bus, byte channelId)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_StreamStopReq(this.comHandle, bus, channelId);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Releases a lock set by LockHardware for the given hardware id.
        /// </summary>
        public Result UnLockHardware(byte hwId)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_UnlockHwReq(this.comHandle, hwId);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Starts logging on the device with no per-channel arguments.
        /// </summary>
        public Result LoggingStartAll()
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_LoggingStartAllReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Stops logging on the device with no per-channel arguments.
        /// </summary>
        public Result LoggingStopAll()
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_LoggingStopAllReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Returns LoggingStates.Unknown on failure; otherwise the state comes straight from the
        /// native struct.
        /// </summary>
        public LoggingStates GetLoggingActive()
        {
            this.checkConnection();
            var loggingActive = new NativeDatatypes.COM_LoggingActive();
            var result = (ResultType)NativeMethods.COM_GetLoggingActiveReq(this.comHandle, ref loggingActive);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return LoggingStates.Unknown;
            }

            return loggingActive.LoggingState;
        }

        /// <summary>
        /// Returns null on failure, as the other version queries do.
        /// </summary>
        public Version GetLoggingVersion()
        {
            this.checkConnection();
            var version = new NativeDatatypes.COM_Version();
            var result = (ResultType)NativeMethods.COM_GetLoggingVersionReq(this.comHandle, ref version);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return version.ToVersion();
        }

        /// <summary>
        /// Returns an empty sequence on failure, not null, so callers can tell a failure from an
        /// empty device answer only through LastResult.
        /// </summary>
        public IEnumerable<OffsetControlState> GetRbsFrOffsetControlStates()
        {
            this.checkConnection();
            var offsetControlStates = new NativeDatatypes.COM_OffsetControlStates();
            var result = (ResultType)NativeMethods.COM_GetRBSFROffsetControlStatesReq(this.comHandle, ref offsetControlStates);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return Enumerable.Empty<OffsetControlState>();
            }

            return OffsetControlState.Generate(offsetControlStates);
        }

        /// <summary>
        /// The request and response are separate structs. The response is wrapped only when the
        /// call succeeds.
        /// </summary>
        public RbsChannelAppTypeList ChangeRBSApplicationType(RbsChannelAppTypeList changeAppList)
        {
            this.checkConnection();
            var response = new NativeDatatypes.COM_ChannelAppTypes();
            var request = changeAppList.ToComChannelAppTypes();
            var result = (ResultType)NativeMethods.COM_ChangeRBSApplicationTypeReq(this.comHandle, ref request, ref response);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return new RbsChannelAppTypeList(response);
        }

        /// <summary>
        /// Like the offset control states, failure gives an empty sequence and the native code in
        /// LastResult.
        /// </summary>
        public IEnumerable<FileSystemMountState> GetFileSystemMountStates()
        {
            this.checkConnection();
            var mountStates = new NativeDatatypes.COM_MountPointInfos();
            var result = (ResultType)NativeMethods.COM_GetFileSystemMountStatesReq(this.comHandle, ref mountStates);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return Enumerable.Empty<FileSystemMountState>();
            }

            return FileSystemMountState.Generate(mountStates);
        }

        /// <summary>
        /// One struct carries the request in and the device's answer out. The returned object is
        /// built from that struct even when the call fails, so callers must check LastResult before
        /// trusting it.
        /// </summary>
        public TransceiverStateInfo GetSetTransceiverState(TransceiverStateInfo transceiverState)
        {
            this.checkConnection();
            var response = new NativeDatatypes.COM_TransceiverState();
            response.ChannelNumber = transceiverState.Channel;
            response.state = (byte)transceiverState.State;
            response.subState1 = (byte)transceiverState.SubState1;
            response.subState2 = (byte)transceiverState.SubState2;

            var result = (ResultType)NativeMethods.COM_GetSetTransceiverStateReq(this.comHandle, ref response);
            this.LastResult = new Result(result);
            return new TransceiverStateInfo {
                                                Channel = response.ChannelNumber, 
                                                State = (TransceiverState)response.state,
                                                SubState1 = (TransceiverSubState1)response.subState1,
                                                SubState2 = (TransceiverSubState2)response.subState2
            };
        }

        /// <summary>
        /// RtcDateTime converts itself into the native date-time struct before the request.
        /// </summary>
        public Result SetRtcDateTime(RtcDateTime rtcDateTime)
        {
            this.checkConnection();
            var request = rtcDateTime.ToComRbsDateTime();
            var result = (ResultType)NativeMethods.COM_SetRtcDateTimeReq(this.comHandle, request);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Returns null on failure; otherwise the native struct is wrapped in RtcDateTime.
        /// </summary>
        public RtcDateTime GetRtcDateTime()
        {
            this.checkConnection();
            var response = new NativeDatatypes.COM_RtcDateTime();
            var result = (ResultType)NativeMethods.COM_GetRtcDateTimeReq(this.comHandle, ref response);
            this.LastResult = new Result(result);
            if (this.LastResult)
            {
                return new RtcDateTime(response);
            }

            return null;
        }

        /// <summary>
        /// The application converts itself to the native request struct.
        /// </summary>
        public Result SetActiveApplication(ActiveApplication application)
        {
            this.checkConnection();
            var request = application.ToComSetActiveApplication();
            var result = (ResultType)NativeMethods.COM_SetActiveApplication(this.comHandle, request);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Returns null on failure, otherwise the native struct wrapped in ActiveApplication.
        /// </summary>
        public ActiveApplication GetActiveApplication()
        {
            this.checkConnection();
            var response = new NativeDatatypes.COM_ActiveApplication();
            var result = (ResultType)NativeMethods.COM_GetActiveApplication(this.comHandle, ref response);
            this.LastResult = new Result(result);
            if (this.LastResult)
            {
                return new ActiveApplication(response);
            }

            return null;
        }

        /// <summary>
        /// Returns null on failure, otherwise the native struct wrapped in ApplicationsVersion.
        /// </summary>
        public ApplicationsVersion GetApplicationsVersion()
        {
            this.checkConnection();
            var response = new NativeDatatypes.COM_ApplicationsVersion();
            var result = (ResultType)NativeMethods.COM_GetApplicationsVersionReq(this.comHandle, ref response);
            this.LastResult = new Result(result);
            if (this.LastResult)
            {
                return new ApplicationsVersion(response);
            }

            return null;
        }

        /// <summary>
        /// Returns null on failure, otherwise the native struct wrapped in SlotInfos.
        /// </summary>
        public SlotInfos GetSlotInfos()
        {
            this.checkConnection();
            var response = new NativeDatatypes.COM_SlotsInfos();
            var result = (ResultType)NativeMethods.COM_GetSlotInfosReq(this.comHandle, ref response);
            this.LastResult = new Result(result);
            if (this.LastResult)
            {
                return new SlotInfos(response);
            }

            return null;
        }

        /// <summary>
        /// slotIndex is passed by reference to the native call, so the caller's variable holds
        /// whatever the call leaves there.
        /// </summary>
        public Result GetSlotIndex(ref byte slotIndex)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_GetSlotIndexReq(this.comHandle, ref slotIndex);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Sends the new slot index unchanged.
        /// </summary>
        public Result SetSlotIndex(byte slotIndex)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_SetSlotIndexReq(this.comHandle, slotIndex);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Returns null on failure, otherwise the native struct wrapped in WifiConfig.
        /// </summary>
        public WifiConfig GetWifiConfig()
        {
            this.checkConnection();
            var response = new NativeDatatypes.COM_WifiConfig();
            var result = (ResultType)NativeMethods.COM_GetWifiConfigReq(this.comHandle, ref response);
            this.LastResult = new Result(result);
            if (this.LastResult)
            {
                return new WifiConfig(response);
            }

            return null;
        }

        /// <summary>
        /// The configuration converts itself to a native struct, which is passed by reference.
        /// </summary>
        public Result SetWifiConfig(WifiConfig config)
        {
            this.checkConnection();
            var request = config.ToComWifiConfig();
            var result = (ResultType)NativeMethods.COM_SetWifiConfigReq(this.comHandle, ref request);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Returns null on failure, otherwise the native struct wrapped in WifiInformation.
        /// </summary>
        public WifiInformation GetWifiInformation()
        {
            this.checkConnection();
            var response = new NativeDatatypes.COM_WifiInfo();
            var result = (ResultType)NativeMethods.COM_GetWifiInfoReq(this.comHandle, ref response);
            this.LastResult = new Result(result);
            if (this.LastResult)
            {
                return new WifiInformation(response);
            }

            return null;
        }

        /// <summary>
        /// Converts the PTP settings to the native struct and sends them.
        /// </summary>
        public Result ConfigurePTPTimeSync(PTPTimeSyncConfiguration config)
        {
            this.checkConnection();
            var request = config.ToComPTPTimeSyncConfig();
            var result = (ResultType)NativeMethods.COM_ConfigurePtpTimeSync(this.comHandle, request);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Converts the diagnostic settings to the native struct and sends them.
        /// </summary>
        public Result ConfigureDiagnostic(DiagnosticConfiguration config)
        {
            this.checkConnection();
            var request = config.ToComDiagnosticConfig();
            var result = (ResultType)NativeMethods.COM_ConfigureDiagnosticReq(this.comHandle, request);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// The file prefix and subfolder are passed as strings next to the converted logging
        /// configuration.
        /// </summary>
        public Result ConfigureLogging(LoggingConfiguration config, string prefix, string subfolder)
        {
            this.checkConnection();
            var request = config.ToComLoggingConfig();
            var result = (ResultType)NativeMethods.COM_AnalyzerConfigureLoggingReq(this.comHandle, request, prefix, subfolder);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Converts the replay settings to the native struct and sends them.
        /// </summary>
        public Result ReplayConfig(ReplayConfiguration replayConfig)
        {
            this.checkConnection();
            var request = replayConfig.ToComReplayConfig();
            var result = (ResultType)NativeMethods.COM_ReplayConfigureReq(this.comHandle, request);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Converts the control command to the native struct and sends it.
        /// </summary>
        public Result ReplayControl(ReplayControl replayControl)
        {
            this.checkConnection();
            var request = replayControl.ToComReplayControl();
            var result = (ResultType)NativeMethods.COM_ReplayControlReq(this.comHandle, request);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Returns null on failure, otherwise the native struct wrapped in ReplayStatistics.
        /// </summary>
        public ReplayStatistics GetReplayStatistics()
        {
            this.checkConnection();
            var response = new NativeDatatypes.COM_ReplayStatistics();
            var result = (ResultType)NativeMethods.COM_ReplayStatisticsReq(this.comHandle, ref response);
            this.LastResult = new Result(result);
            if (!this.LastResult)
            {
                return null;
            }

            return new ReplayStatistics(response);
        }

        /// <summary>
        /// Converts the stream with ToComReplayStream and sends it in one request.
        /// </summary>
        public Result ReplayStream(ReplayStream replayStream)
        {
            this.checkConnection();
            var request = replayStream.ToComReplayStream();
            var result = (ResultType)NativeMethods.COM_ReplayStreamReq(this.comHandle, request);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Uses the same conversion as ReplayStream but a different native call.
        /// </summary>
        public Result ReplayStreamContainerAdd(ReplayStream replayStream)
        {
            this.checkConnection();
            var request = replayStream.ToComReplayStream();
            var result = (ResultType)NativeMethods.COM_ReplayStreamContainerAddReq(this.comHandle, request);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Takes only the handle and sends no stream data of its own.
        /// </summary>
        public Result ReplayStreamContainerSend()
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_ReplayStreamContainerSendReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Closes the native handle only on the managed path. With disposing false it just marks
        /// the object as disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // Clearing the handle after closing makes IsValid false, so every later request is
            // stopped by checkConnection.
            if (disposing && this.comHandle != IntPtr.Zero)
            {
                NativeMethods.COM_Close(this.comHandle);
                this.comHandle = IntPtr.Zero;
            }

            this.disposed = true;
        }

        /// <summary>
        /// Starts the environment test procedure on the device.
        /// </summary>
        public Result StartEnvironmentTest()
        {
            // Takes only the handle and reports just the native result.
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_EnvTestStartReq(this.comHandle);
            this.LastResult = new Result(result);
            return this.LastResult;
        }
        
        /// <summary>
        /// The results array is sized to NUMBER_OF_ENVTEST_TESTCASES before the call, so the native
        /// stop request has one slot for each test case.
        /// </summary>
        public Result StopEnvironmentTest(out NativeDatatypes.COM_EnvTestResult[] results)
        {
            results = new NativeDatatypes.COM_EnvTestResult[NativeDatatypes.NUMBER_OF_ENVTEST_TESTCASES];
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_EnvTestStopReq(this.comHandle, results);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// The native configuration struct comes straight from the caller with no conversion.
        /// </summary>
        public Result SetEnvironmentTestConfig(NativeDatatypes.COM_EnvTestConfigure configuration)
        {
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_EnvTestSetConfigReq(this.comHandle, configuration);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// The status array is sized to NUMBER_OF_ENVTEST_TESTCASES, so there is one status value
        /// per test case.
        /// </summary>
        public Result GetEnvironmentTestStatus(out uint[] status)
        {
            status = new uint[NativeDatatypes.NUMBER_OF_ENVTEST_TESTCASES];
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_EnvTestGetStatusReq(this.comHandle, status);
            this.LastResult = new Result(result);
            return this.LastResult;
        }
        
        /// <summary>
        /// Get the number of testcases supported by this target
        /// </summary>
        /// <param name="value">Number of testcases</param>
        public Result GetEnvironmentTestNumberOfTestcases(out uint value)
        {
            // value is assigned first so that the out parameter is set before checkConnection or
            // the native call can fail.
            value = 0;
            this.checkConnection();
            // This native call takes no handle, yet the method still requires an open session
            // through checkConnection.
            var result = (ResultType) NativeMethods.COM_EnvTestGetNumberOfTestcases(ref value);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Writes the production test memory of the device.
        /// </summary>
        /// <param name="prodTestMem">Production test memory to write.</param>
        /// <returns>Result of the writing.</returns>
        public Result WriteProdTestMemory(NativeDatatypes.COM_ProdTestMem prodTestMem)
        {
            // The native struct is sent exactly as supplied by the caller.
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_ProdTestWriteMemReq(this.comHandle, prodTestMem);
            this.LastResult = new Result(result);
            return this.LastResult;
        }

        /// <summary>
        /// Reads the production test memory of the device.
        /// </summary>
        /// <param name="prodTestMem">Result of the reading.</param>
        /// <returns>Result of the reading.</returns>
        public Result ReadProdTestMemory(out NativeDatatypes.COM_ProdTestMem prodTestMem)
        {
            // Starts from a default struct that the native call fills through the reference.
            prodTestMem = new NativeDatatypes.COM_ProdTestMem();
            this.checkConnection();
            var result = (ResultType)NativeMethods.COM_ProdTestReadMemReq(this.comHandle, ref prodTestMem);
            this.LastResult = new Result(result);
            return this.LastResult;
        }
    }
}
