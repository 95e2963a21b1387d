using System;
using System.IO;
using System.Linq;
using System.Net;
using Sytavio.Hardware.Communications;
using Xunit;

namespace FirmwareUpdater.Tests
{
    public class CommunicationTests
    {
        [Fact]
        public void ConnectsListsTheUnitAndCloses()
        {
            Gui.UseUnit();

            Assert.Equal(new Version(1, 0, 0, 0), Communication.DLLVersion);
            Assert.True(Communication.GetOnlineDevices("127.255.255.255", out var devices));
            Assert.Equal(new[] { IPAddress.Parse("127.0.0.1") }, devices.ToArray());

            var com = new Communication("127.0.0.1", 1500);
            Assert.True(com.IsValid);
            Assert.NotNull(com.GetVersion());
            com.Dispose();
            Assert.False(com.IsValid);
            Assert.Throws<InvalidOperationException>(() => com.GetVersion());
        }

        [Fact]
        public void ReadsTheUnitsIdentity()
        {
            Gui.UseUnit(hardwareType: 23, fpga: "1.5.0.0", firmware: "2.4.1.7");
            using (var com = new Communication("127.0.0.1", 1500))
            {
                Assert.Equal(new Version(2, 4, 1, 7), com.GetVersion());
                Assert.Equal("2.4.1.7-test", com.GetVersionString().TrimEnd('\0'));
                Assert.Equal("Test Unit", com.GetDeviceName());
                Assert.True(com.SetDeviceName("Renamed"));
                Assert.Equal("Renamed", com.GetDeviceName());

                var hwConfig = com.GetHwConfig();
                Assert.Equal(Types.FlexDevice_S_0A01_01, hwConfig.Type);
                Assert.Equal(4294967301UL, hwConfig.SerialNumber);

                var image = com.GetFpgaImagesInfo().StoredImages.Single();
                Assert.Equal(FpgaImageCatgory.FALLBACK, image.FpgaImageCatgory);
                Assert.Equal(new Version(1, 5, 0, 0), image.Version);

                var application = com.GetApplicationsVersion().ApplicationVersion[0];
                Assert.Equal(new[] { 2, 4, 1, 7 }, new int[] { application.Version0, application.Version1, application.Version2, application.Version3 });

                var connected = com.GetConnectedHw();
                Assert.Equal(Types.FlexDevice_S_0A01_01, connected.Type);
                Assert.False(connected.Locked);
            }

            Gui.UseSampleUnit();
            using (var com = new Communication("127.0.0.1", 1500))
            {
                Assert.InRange(com.GetTimeStamp(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
                Assert.Equal(4294967313UL, com.GetSwConfig().SoftwareId);
                Assert.Equal(2, com.GetLicenseConfig().NumberCAN);
                Assert.Equal(FpgaTypes.FlexDevice_L_0C01_3ERAY_2MCAN_TS, com.GetFPGAConfig().Single().Type);
                var status = com.Status();
                Assert.Equal(ApplicationState.Running, status.Application);
                Assert.Equal(5, status.Busses.Count(bus => bus == BusState.Active));
                Assert.Equal(2, com.GetSlotInfos().Count);
                Assert.Equal(new Version(2, 0, 4, 0), com.GetLoggingVersion());
                Assert.Equal("SD Card", com.GetFileSystemMountStates().Last().DisplayName);
            }
        }

        [Fact]
        public void DownloadsStoreEachFormUnderItsDestination()
        {
            string folder = Gui.UseUnit();
            string source = Path.Combine(folder, "source.img");
            File.WriteAllBytes(source, new byte[] { 5, 6 });
            using (var com = new Communication("127.0.0.1", 1500))
            {
                Assert.True(com.Download_FPGA("fpga/fallback", new byte[] { 1, 2, 3 }));
                Assert.True(com.Download("cpu/fallback", new MemoryStream(new byte[] { 4 })));
                Assert.True(com.Download("cpu/distribution", source));
                Assert.True(com.Download_FPGA(2, source));
                Assert.True(com.Download(3, new byte[] { 7 }));
            }

            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(folder, "fpga_fallback.bin")));
            Assert.Equal(new byte[] { 4 }, File.ReadAllBytes(Path.Combine(folder, "cpu_fallback.bin")));
            Assert.Equal(new byte[] { 5, 6 }, File.ReadAllBytes(Path.Combine(folder, "cpu_distribution.bin")));
            Assert.Equal(new byte[] { 5, 6 }, File.ReadAllBytes(Path.Combine(folder, "fpga_2.bin")));
            Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(Path.Combine(folder, "cpu_3.bin")));
        }

        [Fact]
        public void ARefusedDownloadCarriesTheDevicesMessage()
        {
            Gui.UseUnit();
            using (var com = new Communication("127.0.0.1", 1500))
            {
                Result result = com.Download_FPGA("fpga/fallback", new byte[0]);

                Assert.Equal(ResultType.Failed, result.ResultType);
                Assert.Equal("The image for fpga/fallback is empty", result.Message);
            }
        }

        [Fact]
        public void NoUnitAtTheAddressTimesOut()
        {
            Gui.UseUnit();
            using (var com = new Communication("127.0.0.2", 1500))
            {
                Assert.Null(com.GetVersion());
                Assert.Equal(ResultType.Timeout, com.LastResult.ResultType);
                Assert.Null(com.GetHwConfig());
            }
        }
    }
}
