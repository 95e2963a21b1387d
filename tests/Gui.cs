using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Sytavio.FlexConfig.FirmwareUpdate.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FirmwareUpdater.Tests
{
    /// <summary>
    /// Runs window tests on one long-lived UI thread, and writes unit files for the device
    /// stand-in.
    /// </summary>
    internal static class Gui
    {
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Gui()
        {
            var thread = new Thread(() =>
            {
                foreach (var action in Work.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        internal static void Run(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception exception)
                    {
                        error = exception;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }

            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Pumps the UI thread's messages until the condition holds.
        /// </summary>
        internal static void WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out waiting");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        internal static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        internal static string Console(Form window)
        {
            return Find<TextBox>(window, "textBoxConsole").Text;
        }

        /// <summary>
        /// Handles the next modal form of type T from within its own message loop, then closes it.
        /// </summary>
        internal static void OnDialog<T>(Action<T> inspect, Func<T, bool> which = null) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(which ?? (form => true));
                if (dialog == null)
                    return;
                timer.Stop();
                try
                {
                    inspect(dialog);
                }
                finally
                {
                    dialog.Close();
                    timer.Dispose();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Writes a unit file in a new folder and points the device stand-in at it.
        /// </summary>
        internal static string UseUnit(int hardwareType = 17, string fpga = "2.3.0.0", string firmware = "3.1.0.0", int applicationType = 0)
        {
            string folder = Path.Combine(Path.GetTempPath(), "unit-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "device.ini");
            File.WriteAllLines(file, new[]
            {
                "address = 127.0.0.1",
                "port = 1500",
                "name = Test Unit",
                "hardware_type = " + hardwareType,
                "serial = 4294967301",
                "firmware_version = " + firmware,
                "version_string = " + firmware + "-test",
                "fpga = 1 " + fpga,
                "application = " + applicationType + " " + firmware
            });
            Environment.SetEnvironmentVariable("SYTAVIO_DEVICE", file);
            return folder;
        }

        /// <summary>
        /// Runs the action with the package read from the stream in place of the embedded one.
        /// </summary>
        internal static void WithPackage(Stream package, Action action)
        {
            var field = typeof(FwPackage).GetField("<FirmwarePackage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Static);
            object embedded = field.GetValue(null);
            field.SetValue(null, new FirmwarePackage(package));
            try
            {
                action();
            }
            finally
            {
                field.SetValue(null, embedded);
            }
        }

        /// <summary>
        /// Points the device stand-in at the sample unit, stubs/SytavioCom/device.ini.
        /// </summary>
        internal static void UseSampleUnit()
        {
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..");
            Environment.SetEnvironmentVariable("SYTAVIO_DEVICE", Path.GetFullPath(Path.Combine(root, "stubs", "SytavioCom", "device.ini")));
        }
    }
}
