/*
 * Loads an embedded update package once, when the class is first used, and reports which FPGA,
 * firmware and preloader versions it holds for a device type and revision. For firmware, the
 * version string of an external update is preferred over the package's own version.
 */
using System;

namespace FirmwareUpdater
{
    public static class FwPackage
    {
        static FwPackage()
        {
            FirmwarePackage = new
            (typeof(FwPackage).Assembly.GetManifestResourceStream("FirmwareUpdater.FW-Update.fwpack")!);
        }

        internal static Sytavio.FlexConfig.FirmwareUpdate.Model.FirmwarePackage FirmwarePackage
        {
            get;
        }

        public static Version? FpgaUpdateVersion(string deviceType, string deviceRevision) => FirmwarePackage.FpgaUpdateVersion(deviceType, deviceRevision);

        public static Version? FirmwareUpdateVersion(string deviceType, string deviceRevision)
        {
            Sytavio.FlexConfig.FirmwareUpdate.Model.XmlModel.ExternalUpdate? externalUpdate = FirmwarePackage.ExternalFirmwareUpdate(deviceType, deviceRevision);

            // The package's version is used only when there is no external entry or it has no
            // version string. A malformed string makes Version.Parse throw instead of falling
            // back.
            return (externalUpdate is not null && (externalUpdate.Version is not null)) ?
                Version.Parse(externalUpdate.Version) :
                FirmwarePackage.FirmwareUpdateVersion(deviceType, deviceRevision);
        }

        public static Version? PreloaderUpdateVersion(string deviceType, string deviceRevision) => FirmwarePackage.PreloaderUpdateVersion(deviceType, deviceRevision);
    }
}
