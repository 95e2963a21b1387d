using System;
using System.Collections.Generic;
using System.IO;
using Sytavio.FlexConfig.FirmwareUpdate.Model;
using Sytavio.FlexConfig.FirmwareUpdate.Model.Converter;
using Sytavio.Hardware.Communications;
using Xunit;

namespace FirmwareUpdater.Tests
{
    public class FirmwarePackageTests
    {
        private const string Manifest = @"<?xml version=""1.0"" encoding=""utf-8""?>
<UpdateInfo>
  <Version>7.1</Version>
  <Updates>
    <Update>
      <SupportedDevices>
        <SupportedDevice><Type>FL3X Device-L</Type><Revision>0A01-01</Revision></SupportedDevice>
      </SupportedDevices>
      <UpdateFiles>
        <UpdateFile Cmd=""DownloadFpga"" Version=""2.1.3"">fpga.bin</UpdateFile>
        <UpdateFile Cmd=""DownloadFirmware"" Version=""3.0.0.4"">app.bin</UpdateFile>
        <UpdateFile Cmd=""DownloadPreloader"" Version=""1.5"">missing.bin</UpdateFile>
      </UpdateFiles>
      <ExternalUpdates>
        <ExternalUpdate Version=""4.0""><Message>Use the installer</Message><Url>http://localhost/fw</Url></ExternalUpdate>
      </ExternalUpdates>
    </Update>
  </Updates>
</UpdateInfo>";

        private static FirmwarePackage Open()
        {
            return new FirmwarePackage(TestPackage.Build(Manifest, new Dictionary<string, byte[]>
            {
                ["fpga.bin"] = new byte[] { 1, 2, 3 },
                ["app.bin"] = new byte[] { 9, 8, 7, 6 }
            }));
        }

        [Fact]
        public void ReadsVersionsImagesAndExternalUpdateOfAListedDevice()
        {
            var package = Open();

            Assert.Equal("7.1", package.UpdateInfo.Version);
            Assert.Equal(new Version(2, 1, 3), package.FpgaUpdateVersion("FL3X Device-L", "0A01-01"));
            Assert.Equal(new Version(3, 0, 0, 4), package.FirmwareUpdateVersion("FL3X Device-L", "0A01-01"));
            Assert.Equal(new Version(1, 5), package.PreloaderUpdateVersion("FL3X Device-L", "0A01-01"));
            Assert.Equal(new byte[] { 1, 2, 3 }, package.GetFpgaUpdateBytes("FL3X Device-L", "0A01-01"));
            Assert.Equal(new byte[] { 9, 8, 7, 6 }, package.GetFirmwareUpdateBytes("FL3X Device-L", "0A01-01"));
            var external = package.ExternalFirmwareUpdate("FL3X Device-L", "0A01-01");
            Assert.Equal("Use the installer", external.Message);
            Assert.Equal("http://localhost/fw", external.Url);
            Assert.Equal("4.0", external.Version);
        }

        [Fact]
        public void AnUnknownDeviceOrRevisionGivesNull()
        {
            var package = Open();

            Assert.Null(package.FpgaUpdateVersion("FL3X Device-L", "0A02-01"));
            Assert.Null(package.FirmwareUpdateVersion("FL3X Device-S", "0A01-01"));
            Assert.Null(package.GetFpgaUpdateBytes("FL3X Device-S", "0A01-01"));
            Assert.Null(package.ExternalFirmwareUpdate("FL3X Device-S", "0A01-01"));
        }

        [Fact]
        public void AFileMissingFromTheArchiveThrows()
        {
            Assert.Throws<ArgumentException>(() => Open().GetPreloaderUpdateBytes("FL3X Device-L", "0A01-01"));
        }

        [Fact]
        public void APackageWithoutManifestOrABrokenStreamLeavesUpdateInfoNull()
        {
            var output = new StringWriter();
            var previous = Console.Out;
            Console.SetOut(output);
            try
            {
                var withoutManifest = new FirmwarePackage(TestPackage.Build(new Dictionary<string, byte[]> { ["fpga.bin"] = new byte[] { 1 } }));
                var broken = new FirmwarePackage(new MemoryStream(new byte[] { 1, 2, 3 }));

                Assert.Null(withoutManifest.UpdateInfo);
                Assert.Null(broken.UpdateInfo);
            }
            finally
            {
                Console.SetOut(previous);
            }

            Assert.Contains("Could not load firmware package", output.ToString());
        }

        [Theory]
        [InlineData(Types.FlexDevice_L_0A01_01, "FL3X Device-L", "0A01-01")]
        [InlineData(Types.FlexDevice_L_0A03_01, "FL3X Device-L", "0A03-01")]
        [InlineData(Types.FlexDevice_L_2SOC_HDSUB_AS_0S02_01, "FL3X Device-L²", "0S02-01")]
        [InlineData(Types.FlexSystem_XS_Cubed_0D01_01, "FL3X System-XS³", "0D01-01")]
        [InlineData(Types.FlexCard_USB, "FlexCard USB", "FlexCard_USB")]
        [InlineData(Types.PCIeNGP, "PCIeNGP", "PCIeNGP")]
        [InlineData(Types.NotSpecified, "Unknown", "Unknown")]
        [InlineData((Types)999, "Unknown", "Unknown")]
        public void ConvertersNameTypeAndRevision(Types type, string name, string revision)
        {
            Assert.Equal(name, DeviceTypeConverter.ConvertToDeviceProperty(type));
            Assert.Equal(revision, DeviceRevisionConverter.ConvertToDeviceProperty(type));
        }
    }
}
