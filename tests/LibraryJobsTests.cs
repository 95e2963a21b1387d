using System;
using System.Linq;
using System.Net;
using Sytavio.Hardware.Communications;
using Sytavio.Hardware.Communications.Rbs;
using Xunit;

namespace FirmwareUpdater.Tests
{
    public class LibraryJobsTests
    {
        /// <summary>
        /// Gui.UseSampleUnit is called before the Communication is created, so the connection is
        /// only opened once the unit is set up.
        /// </summary>
        private static Communication Connect()
        {
            Gui.UseSampleUnit();
            return new Communication("127.0.0.1", 1500);
        }

        [Fact]
        public void SettingsAreReadBackAsTheyWereSet()
        {
            using (var com = Connect())
            {
                // Each setting is written, then read back with the matching Get call. The three
                // addresses are compared as strings so they are checked in one assertion.
                Assert.True(com.SetNicConfig(new NICConfig { IP = IPAddress.Parse("10.1.2.3"), Subnet = IPAddress.Parse("255.255.0.0"), Gateway = IPAddress.Parse("10.1.0.1") }));
                var nic = com.GetNicConfig();
                Assert.Equal(new[] { "10.1.2.3", "255.255.0.0", "10.1.0.1" }, new[] { nic.IP.ToString(), nic.Subnet.ToString(), nic.Gateway.ToString() });

                Assert.True(com.SetWifiConfig(new WifiConfig { Mode = 2, Ssid = "bench", AccessPointAddress = IPAddress.Parse("10.9.0.1"), Channel = 6 }));
                var wifi = com.GetWifiConfig();
                // The SSID comes back padded with NUL characters, so they are trimmed before
                // comparing with the written value.
                Assert.Equal("bench", wifi.Ssid.TrimEnd('\0'));
                Assert.Equal(IPAddress.Parse("10.9.0.1"), wifi.AccessPointAddress);
                Assert.Equal(6, wifi.Channel);
                // The Wi-Fi type is never set in this test; the sample unit reports ESP32 by
                // itself.
                Assert.Equal(WifiTypes.ESP32, com.GetWifiInformation().WifiType);

                var termination = new TerminationConfig();
                termination.AddTermInfo(new TermInfo(3, ConfigState.Enabled));
                // SetTerminationConfig returns the configuration the unit applied, so the
                // termination state of channel 3 is checked without a separate read.
                Assert.Equal(ConfigState.Enabled, com.SetTerminationConfig(termination).TermInfos.Single().Termination);
                Assert.Equal(3, com.GetTerminationConfig().TermInfos.Single().ChannelId);

                var wakeupSleep = new WakeupSleepConfig();
                wakeupSleep.AddWUPSleepInfo(new WUPSleepInfo(2, ConfigState.Enabled, ConfigState.Disabled, 1));
                com.SetWakeupSleepConfig(wakeupSleep);
                var info = com.GetWakeupSleepConfig().WUPSleepInfos.Single();
                // The values are boxed into object arrays, and xUnit compares boxed values with
                // Equals, so the byte casts are needed: an int 2 would not equal the byte 2 of
                // ChannelId.
                Assert.Equal(new object[] { (byte)2, ConfigState.Enabled, ConfigState.Disabled, (byte)1 }, new object[] { info.ChannelId, info.Sleep, info.Wakeup, info.SlotId });

                Assert.True(com.SetSwSleepConfig(true));
                Assert.Equal(ConfigState.Enabled, com.GetSwSleepConfig().SoftwareSleepInfo);

                Assert.True(com.SetRtcDateTime(new RtcDateTime(new DateTime(2026, 12, 18, 10, 30, 15))));
                // RtcDateTime is turned back into a DateTime with an explicit cast, and the round
                // trip keeps the seconds.
                Assert.Equal(new DateTime(2026, 12, 18, 10, 30, 15), (DateTime)com.GetRtcDateTime());

                // GetSetTransceiverState both writes and reads. The first call sets channel 4 to
                // Sleep, and the second passes only the channel and gets the current state back.
                com.GetSetTransceiverState(new TransceiverStateInfo(4, TransceiverState.Sleep, TransceiverSubState1.NoState_ReadOnly, 0));
                Assert.Equal(TransceiverState.Sleep, com.GetSetTransceiverState(new TransceiverStateInfo { Channel = 4 }).State);

                var application = new ActiveApplication { Count = 1 };
                // Applications is an array the constructor already allocates, and only its first
                // Count entries are meant. Count 1 sends just slot 0.
                application.Applications[0] = new Application { Type = 2, ApplicationSlot = 1 };
                Assert.True(com.SetActiveApplication(application));
                Assert.Equal(1, com.GetActiveApplication().Applications[0].ApplicationSlot);

                Assert.True(com.SetValue(0x1234, new byte[] { 9, 8, 7 }));
                var value = new byte[3];
                // GetValue fills the caller's buffer, sized to the three bytes written, and
                // returns true for the known key 0x1234.
                Assert.True(com.GetValue(0x1234, value));
                Assert.Equal(new byte[] { 9, 8, 7 }, value);
                // A key that was never set makes GetValue return false instead of throwing.
                Assert.False(com.GetValue(0x9999, value));

                byte slot = 0;
                com.SetSlotIndex(5);
                // GetSlotIndex reports through a ref argument; slot starts at 0, so the 5 can only
                // come from the unit.
                com.GetSlotIndex(ref slot);
                Assert.Equal(5, slot);

                // The lock state is read from GetConnectedHw after each of LockHardware and
                // UnLockHardware, both called with first argument 0.
                com.LockHardware(0, 10);
                Assert.True(com.GetConnectedHw().Locked);
                com.UnLockHardware(0);
                Assert.False(com.GetConnectedHw().Locked);
            }
        }

        [Fact]
        public void AnalyzerRequestsAreAcceptedAndCheckTheirArguments()
        {
            using (var com = Connect())
            {
                // The calls follow one capture session: configure, set up channel and filter,
                // start, send traffic, then stop the channel and the analyzer.
                Assert.True(com.AnalyzerConfig(new AnalyzerConfiguration { DataInterval = 10, TargetPort = 4000 }));
                // For a CAN channel the unit reports hardware timestamps through the out
                // parameter.
                Assert.True(com.AnalyzerConfigureChannel(new ChannelConfigurationCAN { ChannelId = 1, BusType = BusTypes.CAN, Baudrate = CANBaudrate.KBit500 }, out var timestampType));
                Assert.Equal(TimestampType.Hardware, timestampType);
                Assert.True(com.AnalyzerConfigureChannel(new ChannelConfigurationETH { ChannelId = 3, BusType = BusTypes.ETH }, out _));
                Assert.True(com.AnalyzerConfigureFilter(new FilterConfigurationCAN { ChannelId = 1, BusType = BusTypes.CAN }));
                Assert.True(com.AnalyzerResetAllFilters(BusTypes.CAN, 1));
                Assert.True(com.AnalyzerStart(4000));
                Assert.True(com.AnalyzerStartChannel(1, out var started));
                // The start time only has to fall within one minute either side of the current UTC
                // time, so a small clock difference between test and unit still passes.
                Assert.InRange(started, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
                Assert.True(com.AnalyzerSendMessage(new SendCANMessageConfiguration { ChannelId = 1, BusType = BusTypes.CAN, ID = 7, DLC = 1 }));
                var container = new Container();
                container.AddMessage(new ContainedMessageCAN { ID = 5, DLC = 0 });
                var uds = new ContainedMessageUDS { Data = new byte[] { 0x22, 0xF1 } };
                // Data is cleared after construction, so the container also carries a UDS message
                // with no payload, and the device still accepts it.
                uds.Data = null;
                container.AddMessage(uds);
                Assert.True(com.AnalyzerMessageContainerToDevice(container));
                Assert.True(com.AnalyzerReceiveMessages());
                var canFd = new SendCANFDMessageConfiguration { ChannelId = 1, BusType = BusTypes.CAN_FD, DLC = 15, Data = Enumerable.Range(0, 64).Select(i => (byte)i).ToArray() };
                // DLC 15 carries the full 64 bytes 0 to 63. ToByteArray puts an 8-byte header
                // before them, so skipping 8 bytes yields exactly Data.
                Assert.Equal(canFd.Data, canFd.ToByteArray().Skip(8));
                Assert.True(com.AnalyzerPersistenceControl(default(PersistenceCommand)));
                Assert.True(com.ConfigureLogging(new LoggingConfiguration { ChannelID = 1 }, "run", "logs"));
                Assert.True(com.ConfigureDiagnostic(new DiagnosticConfiguration { Channel = 1, ChannelType = BusTypes.CAN }));
                Assert.True(com.ConfigurePTPTimeSync(new PTPTimeSyncConfiguration { Channel = 1 }));
                Assert.True(com.AnalyzerStopChannel(1));
                Assert.True(com.AnalyzerStop());
                Assert.Equal(new Version(3, 1, 0, 12), com.AnalyzerVersion());

                // A null message or configuration argument makes each of these calls throw
                // ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => com.AnalyzerConfigureChannel(null, out _));
                Assert.Throws<ArgumentNullException>(() => com.AnalyzerConfigureFilter(null));
                Assert.Throws<ArgumentNullException>(() => com.AnalyzerSendMessage(null));
                Assert.Throws<ArgumentNullException>(() => com.AnalyzerMessageContainerToDevice(null));
            }

            using (var absent = new Communication("127.0.0.3", 1500))
            {
                Assert.Equal(ResultType.Timeout, absent.AnalyzerStart(4000).ResultType);
            }
        }

        [Fact]
        public void AStartedStreamGivesBackWhatWasSentOnItsBusAndChannel()
        {
            using (var com = Connect())
            {
                // Streams are started on three bus and channel pairs. Channel 4 gets none, so the
                // CAN message sent there must not show up anywhere.
                Assert.True(com.StreamStart(BusTypes.CAN, 1));
                Assert.True(com.StreamStart(BusTypes.FlexRay, 2));
                Assert.True(com.StreamStart(BusTypes.ETH, 3));
                // DLC is 2 with an 8-byte buffer, and only the first two received bytes are
                // compared.
                com.AnalyzerSendMessage(new SendCANMessageConfiguration { ChannelId = 1, BusType = BusTypes.CAN, ID = 0x123, DLC = 2, Ex = true, Data = new byte[] { 0xAB, 0xCD, 0, 0, 0, 0, 0, 0 } });
                com.AnalyzerSendMessage(new SendMessageConfiguration { ChannelId = 2, BusType = BusTypes.FlexRay });
                com.AnalyzerSendMessage(new SendMessageConfiguration { ChannelId = 3, BusType = BusTypes.ETH });
                com.AnalyzerSendMessage(new SendCANMessageConfiguration { ChannelId = 4, BusType = BusTypes.CAN, ID = 1 });

                // Single proves that exactly one packet arrived for each started stream, and the
                // packet type matches its bus.
                var can = Assert.IsType<CanStreamPacket>(com.StreamReceive(BusTypes.CAN, 1).Single());
                Assert.Equal(new object[] { 0x123u, (byte)2, true, (byte)1 }, new object[] { can.ID, can.DLC, can.ExtendedId, can.ChannelId });
                Assert.Equal(new byte[] { 0xAB, 0xCD }, can.Data.Take(2));
                Assert.IsType<FlexRayStreamPacket>(com.StreamReceive(BusTypes.FlexRay, 2).Single());
                Assert.Equal(BusTypes.ETH, com.StreamReceive(BusTypes.ETH, 3).Single().BusType);
                // A second receive on the same stream is empty, so StreamReceive hands out
                // buffered packets only once.
                Assert.Empty(com.StreamReceive(BusTypes.CAN, 1));
                Assert.Empty(com.StreamReceive(BusTypes.CAN, 4));

                // After StreamStop, a new message on the same bus and channel is no longer
                // collected.
                Assert.True(com.StreamStop(BusTypes.CAN, 1));
                com.AnalyzerSendMessage(new SendCANMessageConfiguration { ChannelId = 1, BusType = BusTypes.CAN, ID = 2 });
                Assert.Empty(com.StreamReceive(BusTypes.CAN, 1));
            }
        }

        [Fact]
        public void RbsServicesAndManipulationsKeepTheirStates()
        {
            using (var com = Connect())
            {
                // Starting the service reports it as ready, and stopping it reports it as stopped.
                var service = new RBSServiceControl { Channel = 1, ServiceID = 0x100, InstanceID = 2, MajorVersion = 1, MinorVersion = 3 };
                Assert.True(com.RBSServiceControl(service, true));
                Assert.True(com.RBSServiceState(service).IsReady);
                com.RBSServiceControl(service, false);
                Assert.True(com.RBSServiceState(service).IsStopped);
                // An empty state info still prints the subscribed group count as 0.
                Assert.Contains("Subscribed Event Group IDs (0): ", new RbsServiceStateInfo().ToString());
                // A channel with no service gives null instead of a state.
                Assert.Null(com.RBSServiceState(new RBSServiceControl { Channel = 9 }));

                // Two manipulations start together. Only the first sets a value, and the second
                // keeps its defaults.
                Assert.True(com.StartRbsManipulation(new[] { new Manipulation { ManipulationTarget = 0x42, ManipulationValue1 = -5 }, new Manipulation { ManipulationTarget = 0x43 } }, false));
                Assert.Equal(ManipulationState.Active, com.IsRbsManipulationActive());
                var active = com.GetRBSActiveManipulations();
                // ManipulationsInfo is a fixed array, so only the first Count entries are read.
                // The targets come back in the order they were started.
                Assert.Equal(new[] { 0x42u, 0x43u }, active.ManipulationsInfo.Take(active.Count).Select(m => m.ManipulationTarget));
                // The request's array is already allocated, and Count says how many of its entries
                // are valid.
                var request = new ManipulationStatusReq { Count = 2 };
                request.ManipulationInfo[0] = new ManipulationStatusReq.ManipulationStatusInfoReq { ManipulationTarget = 0x43, SequenceNumber = 2 };
                request.ManipulationInfo[1] = new ManipulationStatusReq.ManipulationStatusInfoReq { ManipulationTarget = 0x99, SequenceNumber = 1 };
                // Statuses come back in request order: 1 for the active target 0x43 and 2 for
                // 0x99, which was never started.
                Assert.Equal(new byte[] { 1, 2 }, com.GetRBSManipulationStatus(request).ManipulationStatus.Take(2).Select(s => s.Status));
                var processed = new ManipulationStatusRes { Count = 1 };
                processed.ManipulationStatus[0].Status = 3;
                // With Count 1, ToString ends with the status of entry 0, here 3.
                Assert.EndsWith("[Manipulation Status: 3]", processed.ToString());
                Assert.True(com.StopRbsManipulation());
                Assert.Equal(ManipulationState.Inactive, com.IsRbsManipulationActive());
                // Stopping clears the active list, so its Count drops to 0.
                Assert.Equal(0, com.GetRBSActiveManipulations().Count);
                // SaveRbsManipulation rejects a null argument.
                Assert.Throws<ArgumentNullException>(() => com.SaveRbsManipulation(null));

                // The 64-bit calls hand out ids, and a later add gets a larger id than an earlier
                // one.
                ulong first = com.AddRbsManipulation64(new Manipulation64()).Value;
                ulong second = com.AddRbsManipulation64(new Manipulation64 { ManipulationValue1 = -5 }).Value;
                Assert.True(second > first);
                // AddAndStartRbsManipulation64 adds and starts in one call and returns the started
                // ids. They are kept as a list for the later comparison with the active set.
                var started = com.AddAndStartRbsManipulation64(new[] { new Manipulation64() }, true).ToList();
                Assert.Equal(new[] { first }, com.StartRbsManipulation64(new[] { first }));

                // Stop returns only the ids it actually stopped. first was running and second was
                // only added, so the result is just first.
                Assert.Equal(new[] { first }, com.StopRbsManipulation64(new[] { first, second }));
                // Only the manipulation from AddAndStartRbsManipulation64 is still active.
                Assert.Equal(started, com.GetRBSActiveManipulations64());
                // Status lookups keep request order: the stopped first is NotActive, started[0] is
                // Active and the unknown id 999 is Invalid.
                var states = com.GetRBSManipulationStatus64(new[] { first, started[0], 999UL }).ManipulationStatusInfo.Select(s => s.Status).ToArray();
                Assert.Equal(new[] { ManipulationStatus.NotActive, ManipulationStatus.Active, ManipulationStatus.Invalid }, states);
                // Remove returns the ids it removed and drops the unknown 999.
                Assert.Equal(new[] { second }, com.RemoveRbsManipulation64(new[] { second, 999UL }));
                // A list of 1001 ids is rejected with ArgumentOutOfRangeException.
                Assert.Throws<ArgumentOutOfRangeException>(() => com.StopRbsManipulation64(new ulong[1001]));

                Assert.True(com.RBSEcuControl(BusTypes.CAN, 1, 2, true));
                Assert.True(com.RBSEcuFullControl(2, false));
                Assert.True(com.RBSEcuShutdown(2));
                Assert.True(com.ChangeSignal(1, 8, new byte[] { 1 }));
                Assert.True(com.ChangePDU(1, 1, new byte[] { 1 }));
                Assert.True(com.ChangeMsg(BusTypes.CAN, 1, 0x10, 0, new byte[] { 1 }));
                Assert.True(com.ChangeControl(1, 1, new byte[] { 1 }));
                Assert.Equal(new Version(3, 1, 0, 27), com.GetRBSVersion());

                // The sample unit reports five RBS channels: two CAN followed by three FlexRay.
                Assert.Equal(new[] { BusTypes.CAN, BusTypes.CAN, BusTypes.FlexRay, BusTypes.FlexRay, BusTypes.FlexRay }, com.GetRBSStatus().Channels.Select(c => c.ChannelType).ToArray());
                Assert.Equal(OffsetStates.NotUsed, com.GetRbsFrOffsetControlStates().Single(s => s.ChannelId == 5).OffsetState);
                var change = new RbsChannelAppTypeList();
                // Channel 9 is not one of the unit's channels, so the response lists only channel
                // 2.
                change.AddAppChange(2, (byte)AppType.Analyzer);
                change.AddAppChange(9, (byte)AppType.Analyzer);
                Assert.Equal(2, com.ChangeRBSApplicationType(change).RbsChannelAppTypes.Single().ChannelNr);
                // The change is requested as AppType.Analyzer but read back from the channel
                // configs as AppTypes.Analysing.
                Assert.Equal(AppTypes.Analysing, com.GetRbsChannesConfigs().ChannelInfos.Single(c => c.ChannelNr == 2).AppType);
            }
        }

        [Fact]
        public void LoggingStartsAndStops()
        {
            using (var com = Connect())
            {
                // Starting all logging makes GetLoggingActive report Active, and stopping all
                // returns it to NotActive.
                Assert.True(com.LoggingStartAll());
                Assert.Equal(LoggingStates.Active, com.GetLoggingActive());
                Assert.True(com.LoggingStopAll());
                Assert.Equal(LoggingStates.NotActive, com.GetLoggingActive());
            }
        }

        [Fact]
        public void ReplayStatisticsCountTheStreamsSent()
        {
            using (var com = Connect())
            {
                Assert.True(com.ReplayConfig(new ReplayConfiguration()));
                // Two streams go straight to channel 3, while the channel 4 stream is only added
                // to a container.
                Assert.True(com.ReplayControl(new ReplayControl { ChannelID = 3 }));
                com.ReplayStream(new ReplayStream { ChannelID = 3 });
                com.ReplayStream(new ReplayStream { ChannelID = 3 });
                com.ReplayStreamContainerAdd(new ReplayStream { ChannelID = 4 });
                // Before ReplayStreamContainerSend the contained stream is not counted, so channel
                // 4 has no statistics entry yet.
                Assert.False(Counts(com).ContainsKey(4));
                Assert.True(com.ReplayStreamContainerSend());

                var counts = Counts(com);
                // After sending, channel 3 counts its two direct streams and channel 4 counts the
                // one from the container.
                Assert.Equal(2u, counts[3]);
                Assert.Equal(1u, counts[4]);
            }
        }

        /// <summary>
        /// Maps each channel id to its good receive count, using only the first ChannelCount
        /// entries. A repeated channel id would make ToDictionary throw.
        /// </summary>
        private static System.Collections.Generic.Dictionary<byte, uint> Counts(Communication com)
        {
            var statistics = com.GetReplayStatistics();
            return statistics.ChannelStatistics.Take(statistics.ChannelCount).ToDictionary(s => s.ChannelID, s => s.GoodRxCount);
        }

        [Fact]
        public void CpuAndApplicationControlReachTheUnit()
        {
            using (var com = Connect())
            {
                // Each CPU and application control request returns a success result.
                Assert.True(com.CpuStop());
                Assert.True(com.CpuRun());
                Assert.True(com.CpuReset());
                Assert.True(com.AppStop());
                Assert.True(com.AppStart());
            }

            // Port 1501 gets no answer, so CpuReset ends with a Timeout result.
            using (var absent = new Communication("127.0.0.1", 1501))
            {
                Assert.Equal(ResultType.Timeout, absent.CpuReset().ResultType);
            }
        }

        [Fact]
        public void EnvironmentTestAndProductionMemory()
        {
            using (var com = Connect())
            {
                // ActivateTestcase 0b101 sets bits 0 and 2, so the first four status words read 1,
                // 0, 1, 0.
                Assert.True(com.SetEnvironmentTestConfig(new NativeDatatypes.COM_EnvTestConfigure { ActivateTestcase = 0b101 }));
                Assert.True(com.StartEnvironmentTest());
                com.GetEnvironmentTestStatus(out uint[] status);
                Assert.Equal(new uint[] { 1, 0, 1, 0 }, status.Take(4));
                // Stopping returns 19 results and resets every status word to 0.
                Assert.True(com.StopEnvironmentTest(out var results));
                Assert.Equal(19, results.Length);
                com.GetEnvironmentTestStatus(out status);
                Assert.All(status, s => Assert.Equal(0u, s));

                // The buffer holds the values 0 to 127, so a shifted or shortened read-back would
                // not match.
                var memory = new NativeDatatypes.COM_ProdTestMem { Index = 2, Buffer = Enumerable.Range(0, 128).Select(i => (byte)i).ToArray() };
                Assert.True(com.WriteProdTestMemory(memory));
                Assert.True(com.ReadProdTestMemory(out var read));
                Assert.Equal(2, read.Index);
                Assert.Equal(memory.Buffer, read.Buffer);
                Assert.True(com.GetEnvironmentTestNumberOfTestcases(out uint testcases));
                // The number of test cases the unit reports matches the library constant.
                Assert.Equal((uint)NativeDatatypes.NUMBER_OF_ENVTEST_TESTCASES, testcases);
            }
        }
    }
}
