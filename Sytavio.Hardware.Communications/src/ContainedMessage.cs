/*
 * Base for every bus message: it holds the bus type and channel and writes them, with the message
 * length, into a common header that subclasses put in front of their own fields. It also owns one
 * unmanaged buffer whose address subclasses embed, and the finalizer releases that buffer.
 */
namespace Sytavio.Hardware.Communications
{
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Base class for all contained messages.
    /// </summary>
    public abstract class ContainedMessage : IContainedMessage, IBusTypeChannelId
    {
        /// <inheritdoc/>
        public BusTypes BusType { get; set; }

        /// <inheritdoc/>
        public byte ChannelId { get; set; }

        /// <inheritdoc/>
        public virtual ushort Length { get; }

        /// <inheritdoc/>
        public virtual byte[] ToByteArray()
        {
            // On 64-bit processes four zero bytes follow, so the header is 8 bytes instead of 4;
            // e.g. bus type 1, channel 0 and length 22 give 01 00 16 00 00 00 00 00 on a
            // little-endian machine.
            if (System.Environment.Is64BitProcess)
            {
                return
                    new byte[]
                {
                    System.Convert.ToByte(this.BusType),
                    this.ChannelId
                }
                    .Concat(System.BitConverter.GetBytes(this.Length))
                    .Concat(System.BitConverter.GetBytes(0x00000000U))
                    .ToArray();
            }

            return
                new byte[]
            {
                System.Convert.ToByte(this.BusType),
                this.ChannelId
            }
                .Concat(System.BitConverter.GetBytes(this.Length))
                .ToArray();
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "BusType: {0} ChannelId: {1} ", this.BusType, this.ChannelId);
        }

        /// <summary>
        /// Gets or sets unmanaged memory address.
        /// </summary>
        protected System.IntPtr DataPtr { get; set; } = System.IntPtr.Zero;

        /// <summary>
        /// Destructor freeing unmanaged memory.
        /// </summary>
        ~ContainedMessage()
        {
            if (System.IntPtr.Zero != this.DataPtr)
            {
                // Any address that ToByteArray copied out stops being valid once this runs.
                Marshal.FreeHGlobal(this.DataPtr);
            }
        }
    }
}
