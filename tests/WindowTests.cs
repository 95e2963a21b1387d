/*
 * Checks the window's startup, its layout, the dialogs of its first menu and FwPackage's static
 * version lookups against the embedded package. Dialogs are caught by registering a Gui.OnDialog
 * handler before the action that opens them. Rows flattens the list view of the available updates
 * dialog into strings. ClickMenu clicks an item of the first menu, and Descendants walks every
 * nested control.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Sytavio.FlexConfig.FirmwareUpdate.Model;
using Sytavio.Gui.Dialogs;
using Xunit;

namespace FirmwareUpdater.Tests
{
    public class WindowTests
    {
        private const string Title = "Firmware Updater 1.0.0.0 (FwPack 2026.12)";

        [Fact]
        public void StartsFromTheCommandLineWithAddressPortForceAndConsole()
        {
            Gui.UseUnit();
            Gui.Run(() =>
            {
                string text = null, address = null, port = null, console = null;
                bool addressEnabled = true, forced = false, consoleVisible = false;
                // The handler is registered before the entry point runs and reads the window
                // during that call. The asserts after the call then see the values it captured.
                Gui.OnDialog<FirmwareUpdaterWindow>(window =>
                {
                    Gui.WaitFor(() => Gui.Console(window).Contains("Connection established"));
                    text = window.Text;
                    address = Gui.Find<Control>(window, "tbrIPAddress").Text;
                    port = Gui.Find<Control>(window, "ntbPort").Text;
                    addressEnabled = Gui.Find<Control>(window, "tbrIPAddress").Enabled;
                    consoleVisible = Gui.Find<Control>(window, "consoleControl").Visible;
                    console = Gui.Console(window);
                    forced = (bool)typeof(FirmwareUpdaterWindow).GetField("forceUpdateMode", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
                });

                // The arguments are given in a mixed order and are still matched to their names.
                typeof(FwPackage).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-port", "1500", "-force", "-console", "-ip", "127.0.0.1" } });

                Assert.Equal(Title, text);
                Assert.Equal("127.0.0.1", address);
                Assert.Equal("1500", port);
                // An address given on the command line locks the address field.
                Assert.False(addressEnabled);
                Assert.True(forced);
                Assert.True(consoleVisible);
                Assert.StartsWith("Finished loading FW-Update.fwpack", console);
            });
        }

        [Fact]
        public void WithoutAnAddressTheTargetStaysEditableAndWithoutConsoleTheWindowIsShorter()
        {
            Gui.Run(() =>
            {
                // withConsole is never shown; it only supplies the height of a window that has a
                // console, for comparison.
                using (var withConsole = new FirmwareUpdaterWindow(null, 0, false, true))
                using (var window = new FirmwareUpdaterWindow(null, 0))
                {
                    window.Show();
                    Application.DoEvents();

                    Assert.Equal(Title, window.Text);
                    Assert.True(Gui.Find<Control>(window, "tbrIPAddress").Enabled);
                    Assert.True(Gui.Find<Control>(window, "ntbPort").Enabled);
                    Assert.True(Gui.Find<Control>(window, "buttonConnect").Enabled);
                    Assert.False(Gui.Find<Control>(window, "consoleControl").Visible);
                    // Without the console, the window is shorter by exactly the console's height.
                    Assert.Equal(withConsole.Height - Gui.Find<Control>(window, "consoleControl").Height, window.Height);
                    // Without an address there is no automatic connect attempt.
                    Assert.DoesNotContain("Connecting", Gui.Console(window));
                }
            });
        }

        [Fact]
        public void AvailableUpdatesListsEveryDeviceOfThePackage()
        {
            Gui.Run(() =>
            {
                using (var window = new FirmwareUpdaterWindow(null, 0))
                {
                    window.Show();
                    string[][] rows = null;
                    Gui.OnDialog<UpdateFilesWindow>(dialog => rows = Rows(dialog));

                    ClickMenu(window, "availableUpdatesToolStripMenuItem");

                    // Columns: type, revision, FPGA, firmware, external firmware, preloader.
                    Assert.Equal(new[]
                    {
                        new[] { "FL3X Device-L", "0A01-01", "2.4.0.0", "3.2.0.0", "", "" },
                        new[] { "FL3X Device-L", "0A02-01", "2.4.0.0", "3.2.0.0", "", "" },
                        new[] { "FL3X Device-S", "0A01-01", "1.6.0.0", "2.5.0.0", "", "1.2.0.0" },
                        new[] { "FL3X System-XS", "0A01-01", "5.1.0.0", "", "6.0.0.0", "" }
                    }, rows);
                }

                using (var dialog = new UpdateFilesWindow())
                {
                    dialog.FillTreeView(new FirmwarePackage(TestPackage.Build(TestPackage.ExternalUpdateWithoutVersion, new Dictionary<string, byte[]>())));
                    // An external update without a version leaves the external firmware column
                    // empty.
                    Assert.Equal(new[] { new[] { "FL3X System-XS", "0A01-01", "5.1.0.0", "", "", "" } }, Rows(dialog));

                    // Filling from an unreadable package clears the rows listed before.
                    dialog.FillTreeView(new FirmwarePackage(new MemoryStream(new byte[] { 1, 2, 3 })));
                    Assert.Empty(Rows(dialog));
                }
            });
        }

        [Fact]
        public void AboutShowsTheProgramsNameAndVersion()
        {
            Gui.Run(() =>
            {
                using (var window = new FirmwareUpdaterWindow(null, 0))
                {
                    window.Show();
                    string[] texts = null;
                    Gui.OnDialog<AboutBox>(box => texts = Descendants(box).Select(control => control.Text).ToArray());

                    ClickMenu(window, "aboutToolStripMenuItem");

                    Assert.Contains("Firmware Updater", texts);
                    Assert.Contains("Version 1.0.0.0", texts);
                }
            });
        }

        [Fact]
        public void FwPackagePrefersTheExternalFirmwareVersion()
        {
            Assert.Equal(new Version(6, 0, 0, 0), FwPackage.FirmwareUpdateVersion("FL3X System-XS", "0A01-01"));
            Assert.Equal(new Version(3, 2, 0, 0), FwPackage.FirmwareUpdateVersion("FL3X Device-L", "0A01-01"));
            Assert.Equal(new Version(2, 4, 0, 0), FwPackage.FpgaUpdateVersion("FL3X Device-L", "0A02-01"));
            Assert.Equal(new Version(1, 2, 0, 0), FwPackage.PreloaderUpdateVersion("FL3X Device-S", "0A01-01"));
            Assert.Null(FwPackage.PreloaderUpdateVersion("FL3X Device-L", "0A01-01"));
        }

        /// <summary>
        /// Each row is the texts of all subitems of one list item, in column order.
        /// </summary>
        private static string[][] Rows(Form dialog)
        {
            return Gui.Find<ObjectListView>(dialog, "objectListView").Items.Cast<ListViewItem>()
                .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text).ToArray()).ToArray();
        }

        /// <summary>
        /// Clicks an entry of the first top-level menu. Single throws if no entry, or more than
        /// one, has that name.
        /// </summary>
        private static void ClickMenu(Form window, string name)
        {
            var menu = (MenuStrip)Gui.Find<Control>(window, "menuStrip1");
            var help = (ToolStripMenuItem)menu.Items[0];
            help.DropDownItems.Cast<ToolStripItem>().Single(item => item.Name == name).PerformClick();
        }

        /// <summary>
        /// Yields controls depth first, each before its own children, so nested labels of a dialog
        /// are included.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (var grandChild in Descendants(child))
                    yield return grandChild;
            }
        }
    }
}
