/*
 * Writes a password-protected zip into memory from name and content pairs and rewinds it for
 * reading. The second Build adds the UpdateInfo.xml entry to the given files and then calls the
 * first.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Sytavio.FlexConfig.FirmwareUpdate.Model;

namespace FirmwareUpdater.Tests
{
    /// <summary>
    /// Builds small packages encrypted with the password that FirmwarePackage opens them with.
    /// </summary>
    internal static class TestPackage
    {
        /// <summary>
        /// An FL3X System-XS 0A01-01 with an FPGA image and an external update that has no version.
        /// </summary>
        internal const string ExternalUpdateWithoutVersion = @"<UpdateInfo><Version>1</Version><Updates><Update>
<SupportedDevices><SupportedDevice><Type>FL3X System-XS</Type><Revision>0A01-01</Revision></SupportedDevice></SupportedDevices>
<UpdateFiles><UpdateFile Cmd=""DownloadFpga"" Version=""5.1.0.0"">fpga.bin</UpdateFile></UpdateFiles>
<ExternalUpdates><ExternalUpdate><Message>Use the installer</Message></ExternalUpdate></ExternalUpdates>
</Update></Updates></UpdateInfo>";

        /// <summary>
        /// Reflection reads the password from a private static field of FirmwarePackage, so test
        /// packages open with the same value as real ones.
        /// </summary>
        internal static string Password => (string)typeof(FirmwarePackage)
            .GetField("FwFilePassword", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        internal static MemoryStream Build(IDictionary<string, byte[]> entries)
        {
            var stream = new MemoryStream();
            // IsStreamOwner is false, so disposing the zip writer finishes the archive without
            // closing the MemoryStream.
            using (var zip = new ZipOutputStream(stream) { IsStreamOwner = false })
            {
                zip.Password = Password;
                foreach (var entry in entries)
                {
                    // AESKeySize 0 selects classic zip encryption with the password instead of
                    // AES.
                    zip.PutNextEntry(new ZipEntry(entry.Key) { AESKeySize = 0 });
                    zip.Write(entry.Value, 0, entry.Value.Length);
                    zip.CloseEntry();
                }
            }

            stream.Position = 0;
            return stream;
        }

        internal static MemoryStream Build(string updateInfoXml, IDictionary<string, byte[]> files)
        {
            // The files are copied first, so the caller's dictionary is left unchanged and any
            // UpdateInfo.xml among them is replaced by the given XML.
            var entries = new Dictionary<string, byte[]>(files) { ["UpdateInfo.xml"] = Encoding.UTF8.GetBytes(updateInfoXml) };
            return Build(entries);
        }
    }
}
