/*
 * Opens a password-protected zip package from a stream the caller supplies, deserializes its
 * UpdateInfo.xml manifest once in the constructor, and answers per-device queries from that
 * manifest. Each query finds the first Update that lists the exact type and revision, then picks
 * an UpdateFile by its Cmd value, or the first external notice. Image bytes are read by reopening
 * the same stream as an archive on every call, so the stream stays open until Dispose closes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Sytavio.FlexConfig.FirmwareUpdate.Model.XmlModel;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace Sytavio.FlexConfig.FirmwareUpdate.Model
{
    public class FirmwarePackage
    {
        private const string FwFilePassword = "<firmware-package-password>";
        public readonly UpdateInfo UpdateInfo;

        /// <summary>
        /// Owned from construction on: GetUpdateBytes reads it again, and only Dispose(true) closes
        /// it.
        /// </summary>
        private readonly Stream resourceStream;
        private bool disposed;

        public FirmwarePackage(Stream resourceStream)
        {
            try
            {
                if (resourceStream == null)
                {
                    throw new ArgumentNullException(nameof(resourceStream));
                }

                this.resourceStream = resourceStream;

                // The true argument leaves resourceStream open when this ZipFile is disposed, and
                // GetUpdateBytes relies on that to reopen it.
                using (var zipFile = new ZipFile(resourceStream, true))
                {
                    zipFile.Password = FwFilePassword;

                    // retrieve the update info entry
                    var entry = zipFile.GetEntry("UpdateInfo.xml");
                    if (entry == null)
                    {
                        throw new ArgumentException("UpdateInfo.xml not found in the firmware package");
                    }

                    using (var stream = zipFile.GetInputStream(entry))
                    {
                        var updateInfoSerializer = new XmlSerializer(typeof(UpdateInfo));
                        UpdateInfo = (UpdateInfo)updateInfoSerializer.Deserialize(stream);
                    }
                }
            }
            catch (Exception)
            {
                // Every exception above ends here, including the two thrown on purpose, so
                // construction still completes and UpdateInfo stays null for the lookup methods.
                Console.WriteLine("Could not load firmware package");
            }
        }
        
        public ExternalUpdate ExternalFirmwareUpdate(string deviceType, string deviceRevision)
        {
            return GetExternalUpdate(deviceType, deviceRevision);
        }

        /// <summary>
        /// Each command string must equal the Cmd attribute of an UpdateFile in the manifest; a
        /// device or command that is not listed gives null.
        /// </summary>
        public Version FpgaUpdateVersion(string deviceType, string deviceRevision)
        {
            return GetUpdateVersion(deviceType, deviceRevision, "DownloadFpga");
        }

        public Version FirmwareUpdateVersion(string deviceType, string deviceRevision)
        {
            return GetUpdateVersion(deviceType, deviceRevision, "DownloadFirmware");
        }

        public Version PreloaderUpdateVersion(string deviceType, string deviceRevision)
        {
            return GetUpdateVersion(deviceType, deviceRevision, "DownloadPreloader");
        }

        public byte[] GetFpgaUpdateBytes(string deviceType, string deviceRevision)
        {
            return GetUpdateBytes(deviceType, deviceRevision, "DownloadFpga");
        }

        public byte[] GetFirmwareUpdateBytes(string deviceType, string deviceRevision)
        {
            return GetUpdateBytes(deviceType, deviceRevision, "DownloadFirmware");
        }

        public byte[] GetPreloaderUpdateBytes(string deviceType, string deviceRevision)
        {
            return GetUpdateBytes(deviceType, deviceRevision, "DownloadPreloader");
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeat calls do nothing; only the disposing path closes the
        /// stream, so a call with false just marks the object disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    resourceStream?.Dispose();
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Type and Revision must both match by exact, case-sensitive equality; the first matching
        /// Update wins even if a later one lists the device too, and null means no Update lists it or
        /// the package did not load.
        /// </summary>
        private List<UpdateFile> GetUpdateFiles(string deviceType, string deviceRevision)
        {
            if (UpdateInfo == null)
                return null;
            foreach (var update in UpdateInfo.Updates)
                foreach (var device in update.SupportedDevices)
                    if (device.Type == deviceType && device.Revision == deviceRevision)
                        return update.UpdateFiles;
            return null;
        }
        
        private List<ExternalUpdate> GetExternalUpdates(string deviceType, string deviceRevision)
        {
            if (UpdateInfo == null)
                return null;
            foreach (var update in UpdateInfo.Updates)
                foreach (var device in update.SupportedDevices)
                    if (device.Type == deviceType && device.Revision == deviceRevision)
                        return update.ExternalUpdates;
            return null;
        }
        
        /// <summary>
        /// Parses the Version attribute of the first file with a matching command, so "2.1.3"
        /// becomes Version 2.1.3; Version.Parse throws on text it cannot read.
        /// </summary>
        private Version GetUpdateVersion(string deviceType, string deviceRevision, string command)
        {
            var updateFiles = GetUpdateFiles(deviceType, deviceRevision);
            if (updateFiles != null)
            {
                foreach (var updateFile in updateFiles)
                    if (updateFile.Command == command)
                        return Version.Parse(updateFile.Version);
            }
            return null;
        }
        
        /// <summary>
        /// Returns only the first notice of the matched Update; an empty list or an unknown device
        /// gives null.
        /// </summary>
        private ExternalUpdate GetExternalUpdate(string deviceType, string deviceRevision)
        {
            var externalUpdates = GetExternalUpdates(deviceType, deviceRevision);
            if (externalUpdates != null)
            {
                foreach (var externalUpdate in externalUpdates)
                    return externalUpdate;
            }
           
            return null;
        }

        private byte[] GetUpdateBytes(string deviceType, string deviceRevision, string updateCommand)
        {
            var updateFiles = GetUpdateFiles(deviceType, deviceRevision);
            if (updateFiles == null)
            {
                return null;
            }

            string filePath = null;
            foreach (var updateFile in updateFiles)
                if (updateFile.Command == updateCommand && filePath == null)
                    filePath = updateFile.FilePath;
            if (filePath == null)
            {
                return null;
            }

            // A new ZipFile is opened on each call with the same password and leave-open flag, so
            // the stream stays usable afterwards.
            using (var zipFile = new ZipFile(resourceStream, true))
            {
                zipFile.Password = FwFilePassword;

                var entry = zipFile.GetEntry(filePath);
                // A manifest path that is missing from the archive throws, whereas an unknown
                // device or command returns null.
                if (entry == null)
                {
                    throw new ArgumentException("Could not load the update file");
                }

                using (var stream = zipFile.GetInputStream(entry))
                {
                    // The buffer is sized from the uncompressed Size that the archive records for
                    // the entry.
                    var bytes = new byte[entry.Size];
                    StreamUtils.ReadFully(stream, bytes);
                    return bytes;
                }
            }
        }
    }
}
