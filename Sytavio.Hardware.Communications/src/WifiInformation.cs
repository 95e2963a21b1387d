using System;

namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Provides access to information regarding the current wifi modul of a device.
    /// </summary>
    public class WifiInformation
    {
        internal WifiInformation(NativeDatatypes.COM_WifiInfo native)
        {
            this.WifiType = (WifiTypes)native.Type;
            this.UpdateAble = native.Updatable == 1;
            this.Partition = native.Partition;
            this.FirmwareVersion = new Version(native.FirmwareVersionMajor, native.FirmwareVersionMinor, native.FirmwareVersionUpdate, native.FirmwareVersionRelease);
        }

        /// <summary>
        /// Gets the wifi type of the current module.
        /// </summary>
        public WifiTypes WifiType { get; }

        /// <summary>
        /// Gets a value indicating whether the wifi module is updateable.
        /// </summary>
        public bool UpdateAble { get; }

        /// <summary>
        /// Gets the current partition of the wifi module.
        /// </summary>
        public int Partition { get; }

        /// <summary>
        /// Gets the firmware version of the wifi module.
        /// </summary>
        public Version FirmwareVersion { get; }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("{0}: {1}, {2}: {3}, {4}: {5}, {6}: {7}", "WifiType", this.WifiType, "UpdateAble", this.UpdateAble, "Partition", this.Partition, "FirmwareVersion", this.FirmwareVersion);
        }
    }
}
