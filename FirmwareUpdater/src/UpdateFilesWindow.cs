/*
 * Builds the rows of the available-updates table from a firmware package. The constructor reads
 * the package and passes it to FillTreeView, which walks every update and each device that update
 * supports, making one DeviceUpdateObject per pair. Each row gathers its version strings through
 * Update, which sorts update files by their command and joins repeated versions with AppendString.
 * The finished list is handed to the list view in a single call.
 */
using BrightIdeasSoftware;
using Sytavio.FlexConfig.FirmwareUpdate.Model;
using Sytavio.FlexConfig.FirmwareUpdate.Model.XmlModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FirmwareUpdater
{
    /// <summary>
    /// Dialog showing the updates available.
    /// </summary>
    public partial class UpdateFilesWindow : Form
    {
        #region Private Classes
        private class DeviceUpdateObject
        {
            /// <summary>
            /// An empty string marks a column that has no version yet, and AppendString replaces it
            /// rather than joining to it.
            /// </summary>
            private static readonly string NaValue = string.Empty;

            public DeviceUpdateObject (SupportedDevice device)
            {
                DeviceType = device.Type;
                DeviceRevision = device.Revision;
                FpgaVersion = NaValue;
                FirmwareVersion = NaValue;
                ExternalFirmwareVersion = NaValue;
                PreloaderVersion = NaValue;
            }

            /// <summary>
            /// The list view columns find these properties by name, so renaming one means changing
            /// that column's aspect name to match.
            /// </summary>
            public string DeviceType { get; }

            public string DeviceRevision { get; }

            public string FpgaVersion { get; private set; }
            public string FirmwareVersion { get; private set; }
            public string ExternalFirmwareVersion { get; private set; }
            public string PreloaderVersion { get; private set; }

            /// <summary>
            /// This only appends, so calling it twice with the same update lists each version
            /// twice.
            /// </summary>
            public void Update(Update update)
            {
                foreach (var externalUpdate in update.ExternalUpdates)
                {
                    ExternalFirmwareVersion = AppendString(ExternalFirmwareVersion, externalUpdate.Version, "; ");
                }

                foreach (var updateFile in update.UpdateFiles)
                {
                    // Commands are compared exactly and case-sensitively, and a file with any
                    // other command adds to no column.
                    if (updateFile.Command == "DownloadFpga")
                    {
                        FpgaVersion = AppendString(FpgaVersion, updateFile.Version, "; ");
                    }
                    else if (updateFile.Command == "DownloadFirmware")
                    {
                        FirmwareVersion = AppendString(FirmwareVersion, updateFile.Version, "; ");
                    }
                    else if (updateFile.Command == "DownloadPreloader")
                    {
                        PreloaderVersion = AppendString(PreloaderVersion, updateFile.Version, "; ");
                    }
                }
            }

            private static string AppendString(string value, string toAdd, string separator = null)
            {
                // A null or empty version leaves the value unchanged, so no stray separator is
                // added.
                if (string.IsNullOrEmpty(toAdd))
                {
                    return value;
                }

                // With the separator "; ", an empty value plus "1.2" gives "1.2", and then adding
                // "1.3" gives "1.2; 1.3".
                if (string.IsNullOrEmpty(value) || value.Equals(NaValue))
                {
                    value = toAdd;
                }
                else if (string.IsNullOrEmpty(separator))
                {
                    // When no separator is given, the versions are joined with nothing between
                    // them.
                    value += toAdd;
                }
                else
                {
                    value = value + separator + toAdd;
                }

                return value;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Initializes the dialog.
        /// </summary>
        public UpdateFilesWindow ()
        {
            InitializeComponent ();
            // The package is read only here, so the table shows later changes only if FillTreeView
            // is called again.
            FillTreeView(FwPackage.FirmwarePackage);
        }

        /// <summary>
        /// Method to display all available update files.
        /// </summary>
        public void FillTreeView(FirmwarePackage firmwarePackageReader)
        {
            var updates = new List<DeviceUpdateObject>();

            foreach (var update in firmwarePackageReader.UpdateInfo?.Updates ?? new List<Update>())
            {
                foreach (var supportedDevice in update.SupportedDevices)
                {
                    // A device supported by several updates gets one row per update rather than a
                    // single merged row.
                    var device = new DeviceUpdateObject(supportedDevice);
                    device.Update(update);

                    updates.Add(device);
                }
            }

            // This replaces every row the list held before.
            objectListView.SetObjects(updates);
        }

        #endregion
    }
}
