/*
 * Prints a unit's name, hardware type and revision, its FPGA and firmware versions, and the
 * versions that a firmware package holds for it.
 * Usage: DeviceInfo <address> <port> <package file>
 */
using System;
using System.IO;
using System.Linq;
using Sytavio.FlexConfig.FirmwareUpdate.Model;
using Sytavio.FlexConfig.FirmwareUpdate.Model.Converter;
using Sytavio.Hardware.Communications;

namespace DeviceInfo
{
    static class Program
    {
        static int Main(string[] args)
        {
            // Exit code 2 means wrong usage: not exactly three arguments, or a port that is not a
            // whole number from 0 to 65535 (for example "70000" fails the parse). Exit code 1
            // below means the device or the package could not be read.
            if (args.Length != 3 || !ushort.TryParse(args[1], out ushort port))
            {
                Console.WriteLine("Usage: DeviceInfo <address> <port> <package file>");
                return 2;
            }

            using (var com = new Communication(args[0], port))
            {
                // A null configuration means the connection failed, and LastResult gives the
                // reason.
                HardwareConfigInfo hwConfig = com.GetHwConfig();
                if (hwConfig == null)
                {
                    Console.WriteLine("Could not connect to the device: {0}", com.LastResult.ResultType);
                    return 1;
                }

                // The type and revision strings both come from the same hwConfig.Type value. They
                // are the keys that the package lookups below match against.
                string type = DeviceTypeConverter.ConvertToDeviceProperty(hwConfig.Type);
                string revision = DeviceRevisionConverter.ConvertToDeviceProperty(hwConfig.Type);
                Console.WriteLine("Name:      {0}", com.GetDeviceName());
                Console.WriteLine("Type:      {0} ({1})", type, hwConfig.Type);
                Console.WriteLine("Revision:  {0}", revision);

                // Only the fallback image's version is printed. Missing image information, or no
                // fallback image, prints "-".
                var fallbackFpga = com.GetFpgaImagesInfo()?.StoredImages.FirstOrDefault(image => image.FpgaImageCatgory == FpgaImageCatgory.FALLBACK);
                Console.WriteLine("FPGA:      {0}", fallbackFpga?.Version.ToString() ?? "-");
                Console.WriteLine("Firmware:  {0}", com.GetVersion());

                var package = new FirmwarePackage(File.OpenRead(args[2]));
                // A package whose UpdateInfo is null counts as unreadable.
                if (package.UpdateInfo == null)
                    return 1;

                Console.WriteLine("Package {0}:", package.UpdateInfo.Version);
                // Each lookup gives null when the package holds nothing for this type and
                // revision, and that prints as "-".
                Console.WriteLine("  FPGA:      {0}", package.FpgaUpdateVersion(type, revision)?.ToString() ?? "-");
                Console.WriteLine("  Firmware:  {0}", package.FirmwareUpdateVersion(type, revision)?.ToString() ?? "-");
                Console.WriteLine("  Preloader: {0}", package.PreloaderUpdateVersion(type, revision)?.ToString() ?? "-");
                Console.WriteLine("  External:  {0}", package.ExternalFirmwareUpdate(type, revision)?.Version ?? "-");
                package.Dispose();
            }

            return 0;
        }
    }
}
