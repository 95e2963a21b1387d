/*
 * Drives the updater window against a local unit and checks what it shows and what it writes. Open
 * shows a window with the console on and waits until a status message or a connection error
 * appears. Flash clicks the update button and waits until the console has reported two reconnects
 * and connecting is enabled again. Tests set up the unit through Gui, and for some a replacement
 * package, before opening a window. The update tests then compare the image files in the folder
 * returned by Gui.UseUnit.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace FirmwareUpdater.Tests
{
    public class UpdaterTests
    {
        /// <summary>
        /// The last constructor argument turns on the console that several tests read. Waiting on
        /// either label means no assertion runs before the connect attempt has finished.
        /// </summary>
        private static FirmwareUpdaterWindow Open(string address, bool force = false)
        {
            var window = new FirmwareUpdaterWindow(address, 1500, force, true);
            window.Show();
            Gui.WaitFor(() => Message(window) != "" || Text(window, "labelConnectionError") != "");
            return window;
        }

        private static string Text(Form window, string name) => Gui.Find<Control>(window, name).Text;

        private static string Message(Form window) => Text(window, "labelMessage");

        /// <summary>
        /// Two reconnect messages mean both images were written, each followed by a reconnect. The
        /// 30-second limit covers the whole update.
        /// </summary>
        private static void Flash(FirmwareUpdaterWindow window)
        {
            Gui.Find<Button>(window, "buttonUpdateFirmware").PerformClick();
            Gui.WaitFor(() => Regex.Matches(Gui.Console(window), "Reconnected to the device").Count == 2 && Gui.Find<Control>(window, "buttonConnect").Enabled, 30000);
        }

        [Fact]
        public void ConnectReadsTheUnitAndOffersTheNewerImages()
        {
            Gui.UseUnit();
            Gui.Run(() =>
            {
                using (var window = Open("127.0.0.1"))
                {
                    // A default unit is older than the package, so the FPGA version shows in
                    // orange next to its newer counterpart and the update button is enabled.
                    Assert.Equal("update available", Message(window));
                    Assert.Equal("Test Unit", Text(window, "labelDeviceName"));
                    Assert.Equal("FL3X Device-L\n0A01-01", Text(window, "labelDeviceType"));
                    Assert.Equal("2.3.0.0", Text(window, "labelFpgaVersion"));
                    Assert.Equal("2.4.0.0", Text(window, "labelNewFpgaVersion"));
                    Assert.Equal(Color.Orange, Gui.Find<Control>(window, "labelFpgaVersion").ForeColor);
                    Assert.Equal("3.1.0.0", Text(window, "labelFirmwareVersion"));
                    Assert.Equal("3.2.0.0", Text(window, "labelNewFirmwareVersion"));
                    Assert.True(Gui.Find<Control>(window, "buttonUpdateFirmware").Enabled);
                }
            });
        }

        [Fact]
        public void ConnectTellsACurrentUnitAndAnUnlistedOne()
        {
            Gui.Run(() =>
            {
                Gui.UseUnit(fpga: "2.4.0.0", firmware: "3.2.0.0");
                using (var window = Open("127.0.0.1"))
                {
                    // When both versions match the package, the firmware version is green and the
                    // update button stays disabled.
                    Assert.Equal("connected device is up to date", Message(window));
                    Assert.Equal(Color.Green, Gui.Find<Control>(window, "labelFirmwareVersion").ForeColor);
                    Assert.False(Gui.Find<Control>(window, "buttonUpdateFirmware").Enabled);
                }

                // Hardware type 16 is not listed in the package, so the version table is hidden.
                Gui.UseUnit(hardwareType: 16);
                using (var window = Open("127.0.0.1"))
                {
                    Assert.Equal("no update available for the connected device", Message(window));
                    Assert.False(Gui.Find<Control>(window, "tableLayoutVersions").Visible);
                }

                Gui.UseUnit();
                // Three bytes are not a readable package: loading fails with a console message, no
                // update is offered, and connecting stays possible.
                Gui.WithPackage(new MemoryStream(new byte[] { 1, 2, 3 }), () =>
                {
                    using (var window = Open("127.0.0.1"))
                    {
                        Assert.StartsWith("Could not load the firmware package", Gui.Console(window));
                        Assert.Equal("no update available for the connected device", Message(window));
                        Assert.True(Gui.Find<Control>(window, "buttonConnect").Enabled);
                    }
                });
            });
        }

        [Fact]
        public void ConnectRejectsABadAddressABadPortAndAMissingUnit()
        {
            Gui.UseUnit();
            Gui.Run(() =>
            {
                using (var window = new FirmwareUpdaterWindow(null, 0, false, true))
                {
                    window.Show();
                    var connect = Gui.Find<Button>(window, "buttonConnect");

                    // Only a literal IP address is accepted, so a host name fails before any
                    // connect attempt.
                    Gui.Find<Control>(window, "tbrIPAddress").Text = "unit.local";
                    connect.PerformClick();
                    Assert.Equal("Could not read ip address", Text(window, "labelConnectionError"));

                    Gui.Find<Control>(window, "tbrIPAddress").Text = "127.0.0.9";
                    // 70000 is above the largest port number, 65535, so it is rejected.
                    Gui.Find<Control>(window, "ntbPort").Text = "70000";
                    connect.PerformClick();
                    Assert.Equal("Could not read the port", Text(window, "labelConnectionError"));

                    Gui.Find<Control>(window, "ntbPort").Text = "1500";
                    connect.PerformClick();
                    // With a valid address and port but no unit, the attempt times out, the error
                    // is shown and the connect button is enabled again.
                    Gui.WaitFor(() => Text(window, "labelConnectionError") == "Could not connect to the device");
                    Assert.Contains("Connection error: Timeout", Gui.Console(window));
                    Assert.True(connect.Enabled);
                }
            });
        }

        [Fact]
        public void UpdateWritesBothImagesAndReconnectsAfterEach()
        {
            string folder = Gui.UseUnit();
            Gui.Run(() =>
            {
                using (var window = Open("127.0.0.1"))
                {
                    string refusal = null;
                    Gui.Find<Button>(window, "buttonUpdateFirmware").PerformClick();
                    // Waits up to 5 seconds for the private isFlashing field to be set, so the
                    // close request below arrives during flashing.
                    Assert.True(SpinWait.SpinUntil(() => (bool)typeof(FirmwareUpdaterWindow).GetField("isFlashing", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window), 5000));
                    // Captures the title of any other form that opens. Closing during flashing
                    // must bring up an Error box and leave the window undisposed.
                    Gui.OnDialog<Form>(box => refusal = box.Text, form => form != window);
                    window.Close();
                    Assert.Equal("Error", refusal);
                    Assert.False(window.IsDisposed);

                    Gui.WaitFor(() => Regex.Matches(Gui.Console(window), "Reconnected to the device").Count == 2 && Gui.Find<Control>(window, "buttonConnect").Enabled, 30000);
                    string console = Gui.Console(window);
                    // The FPGA image finishes before the fallback application. Afterwards no
                    // warning is shown and the update button is disabled, because the unit is now
                    // current.
                    Assert.True(console.IndexOf("Finished Flashing the FPGA image") < console.IndexOf("Finished Flashing the fallback application"));
                    Assert.Equal("", Text(window, "labelUpdateWarning"));
                    Assert.False(Gui.Find<Control>(window, "buttonUpdateFirmware").Enabled);
                }
            });

            // The files written to the unit's folder must equal the bytes the embedded package
            // holds for this device type and revision.
            var package = new Sytavio.FlexConfig.FirmwareUpdate.Model.FirmwarePackage(typeof(FwPackage).Assembly.GetManifestResourceStream("FirmwareUpdater.FW-Update.fwpack"));
            Assert.Equal(package.GetFpgaUpdateBytes("FL3X Device-L", "0A01-01"), File.ReadAllBytes(Path.Combine(folder, "fpga_fallback.bin")));
            Assert.Equal(package.GetFirmwareUpdateBytes("FL3X Device-L", "0A01-01"), File.ReadAllBytes(Path.Combine(folder, "cpu_fallback.bin")));
        }

        [Fact]
        public void ARefusedImageIsReportedAndTheNextOneStillWritten()
        {
            string folder = Gui.UseUnit();
            // A directory at the FPGA image's path makes storing that image fail. Only one
            // reconnect follows, and the CPU image is still written.
            Directory.CreateDirectory(Path.Combine(folder, "fpga_fallback.bin"));
            Gui.Run(() =>
            {
                using (var window = Open("127.0.0.1"))
                {
                    Gui.Find<Button>(window, "buttonUpdateFirmware").PerformClick();
                    Gui.WaitFor(() => Regex.Matches(Gui.Console(window), "Reconnected to the device").Count == 1 && Gui.Find<Control>(window, "buttonConnect").Enabled, 30000);

                    Assert.Contains("Could not store the image for fpga/fallback", Gui.Console(window));
                    Assert.Equal("fpga flashing failed", Text(window, "labelUpdateWarning"));
                }
            });

            Assert.True(File.Exists(Path.Combine(folder, "cpu_fallback.bin")));
        }

        [Fact]
        public void ForceWritesEveryImageOfACurrentUnit()
        {
            string folder = Gui.UseUnit(fpga: "2.4.0.0", firmware: "3.2.0.0");
            Gui.Run(() =>
            {
                // Force mode flashes both images even though the window reports the unit as up to
                // date.
                using (var window = Open("127.0.0.1", force: true))
                {
                    Assert.Equal("connected device is up to date", Message(window));
                    Flash(window);
                }
            });

            Assert.True(File.Exists(Path.Combine(folder, "fpga_fallback.bin")));
            Assert.True(File.Exists(Path.Combine(folder, "cpu_fallback.bin")));
        }

        [Fact]
        public void AnExternalUpdateIsShownWhenAnUpdateIsAvailable()
        {
            // Hardware type 28 is older than the package's external firmware version. The dialog
            // handler is registered before opening so it can capture the message, link and
            // version.
            Gui.UseUnit(hardwareType: 28, fpga: "5.0.0.0", firmware: "5.0.0.0", applicationType: 2);
            Gui.Run(() =>
            {
                string[] notice = null;
                Gui.OnDialog<ExternalUpdateDialog>(dialog => notice = new[] { Text(dialog, "labelMessage"), Text(dialog, "linkLabelUrl"), Text(dialog, "labelVersion") });
                using (var window = Open("127.0.0.1"))
                {
                    Gui.WaitFor(() => notice != null);

                    Assert.Equal("update available", Message(window));
                    Assert.Equal("6.0.0.0", Text(window, "labelNewFirmwareVersion"));
                    Assert.Equal(new[] { "The system firmware of this unit is updated with the system installer.", "https://example.com/downloads/system-xs", "Version: 6.0.0.0" }, notice);
                }

                Gui.UseUnit(hardwareType: 28, fpga: "5.1.0.0", firmware: "5.0.0.0", applicationType: 2);
                Gui.WithPackage(TestPackage.Build(TestPackage.ExternalUpdateWithoutVersion, new Dictionary<string, byte[]>()), () =>
                {
                    using (var window = Open("127.0.0.1"))
                    {
                        Assert.Equal("connected device is up to date", Message(window));
                    }
                });
            });
        }
    }
}
