/*
 * Collects messages for the native side: each added message is serialized and copied into its own
 * unmanaged block. PPMessages exposes an array of those block addresses, and the finalizer frees
 * both the blocks and the address array.
 */
namespace Sytavio.Hardware.Communications
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Contains contained messages.
    /// </summary>
    public class Container : IContainer
    {
        private readonly List<System.IntPtr> containedMessages = new List<System.IntPtr>();

        /// <inheritdoc/>
        public ushort Count => (ushort)this.containedMessages.Count;

        /// <inheritdoc/>
        public ushort Length { get; private set; }

        /// <summary>
        /// Gets unmanaged memory for containedMessages.
        /// </summary>
        public System.IntPtr PPMessages
        {
            // Each read frees the array from the previous read and builds a fresh one of Count
            // pointers, so an address obtained earlier must not be used after this is read again.
            get
            {
                if (System.IntPtr.Zero != this.ppMessages)
                {
                    Marshal.FreeHGlobal(this.ppMessages);
                }

                this.ppMessages = Marshal.AllocHGlobal(this.containedMessages.Count * System.IntPtr.Size);
                Marshal.Copy(this.containedMessages.ToArray(), 0, this.ppMessages, this.containedMessages.Count);
                return this.ppMessages;
            }
        }

        /// <summary>
        /// Gets or sets unmanaged memory for single messages.
        /// </summary>
        private System.IntPtr ppMessages { get; set; } = System.IntPtr.Zero;

        /// <inheritdoc/>
        public void AddMessage(IContainedMessage containedMessage)
        {
            var data = containedMessage.ToByteArray();
            // The block is sized to the serialized bytes, which include the header written by the
            // base class.
            var memAdr = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, memAdr, data.Length);
            this.containedMessages.Add(memAdr);
            // Length adds up each message's own Length, e.g. two CAN messages with DLC 8 add 22
            // each for 44; the ushort sum wraps above 65535.
            this.Length += containedMessage.Length;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return "Noch Nicht Umgesetzt";
        }

        /// <summary>
        /// Destructor freeing unmanaged memory.
        /// </summary>
        ~Container()
        {
            foreach (var v in this.containedMessages)
            {
                Marshal.FreeHGlobal(v);
            }

            if (System.IntPtr.Zero != this.ppMessages)
            {
                Marshal.FreeHGlobal(this.ppMessages);
            }
        }
    }
}
