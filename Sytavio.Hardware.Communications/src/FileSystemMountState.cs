/*
 * Turns the native mount-point record into read-only managed objects, one per reported mount
 * point, each carrying an id, a display name and the total and used size in bytes.
 */
namespace Sytavio.Hardware.Communications
{
    using System.Collections.Generic;
    using System.Globalization;
    using Native = NativeDatatypes;

    /// <summary>
    /// Mount State of media.
    /// </summary>
    public class FileSystemMountState
    {
        internal FileSystemMountState(Native.COM_MountPointInfos.MountPointInfo mountPointInfo)
        {
            this.Id = mountPointInfo.Id;
            this.DisplayName = mountPointInfo.DisplayName;
            this.Size = mountPointInfo.Size;
            this.UsedSize = mountPointInfo.UsedSize;
        }

        /// <summary>
        /// Gets id.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets display name.
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Gets size in byte.
        /// </summary>
        public ulong Size { get; private set; }

        /// <summary>
        /// Gets used size in byte.
        /// </summary>
        public ulong UsedSize { get; private set; }

        /// <summary>
        /// The result is lazy: entries are read from the native record only while it is enumerated,
        /// for indexes 0 to InfoCount - 1, and a count of zero yields nothing.
        /// </summary>
        internal static IEnumerable<FileSystemMountState> Generate(Native.COM_MountPointInfos comMountPointInfos)
        {
            for (int i = 0; i < comMountPointInfos.InfoCount; i++)
            {
                yield return new FileSystemMountState(comMountPointInfos.MountPointInfos[i]);
            }
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Uses the current UI culture, unlike the invariant formatting of the message classes.
            return string.Format(CultureInfo.CurrentUICulture, "ID: {0}; Display Name: {1}; Size: {2} Byte; Used Size {3} Byte", this.Id, this.DisplayName, this.Size, this.UsedSize);
        }
    }
}
