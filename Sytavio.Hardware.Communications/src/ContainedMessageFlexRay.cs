/*
 * Describes one FlexRay frame: its slot, cycle and channel fields are packed into a fixed native
 * record whose layout depends on pointer size. The payload words are copied into unmanaged memory,
 * and that memory's address ends the record. Setting Data replaces the buffer, and ToByteArray
 * writes whatever address is current, which is zero until Data has been assigned.
 */
namespace Sytavio.Hardware.Communications
{
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FlexRay message.
    /// </summary>
    public class ContainedMessageFlexRay : ContainedMessage
    {
        private short[] data;

        /// <summary>
        /// Gets total length of this message in byte.
        /// </summary>
        public override ushort Length => System.Convert.ToUInt16((this.PayloadLength * 2) + 20);

        /// <summary>
        /// Gets or sets slot id.
        /// </summary>
        public ushort ID { get; set; }

        /// <summary>
        /// Gets or sets payload length in WORD's.
        /// </summary>
        public byte PayloadLength { get; set; }

        /// <summary>
        /// Gets or sets bus channel.
        /// </summary>
        public byte FRChannel { get; set; }

        /// <summary>
        /// Gets or sets a internal counter.
        /// </summary>
        public ushort BufferNumber { get; set; }

        /// <summary>
        /// Gets or sets Cycle counter.
        /// </summary>
        public byte CycleCount { get; set; }

        /// <summary>
        /// Gets or sets type of Timestamp.
        /// </summary>
        public byte TimestampType { get; set; }

        /// <summary>
        /// Gets or sets FlexRay datafield.
        /// </summary>
        public short[] Data
        {
            get
            {
                return this.data;
            }

            set
            {
                this.data = value;
                if (System.IntPtr.Zero != this.DataPtr)
                {
                    Marshal.FreeHGlobal(this.DataPtr);
                }

                // The allocation is in bytes, two per 16-bit word, while Marshal.Copy counts
                // elements, so a 4-element array takes 8 bytes.
                this.DataPtr = Marshal.AllocHGlobal(value.Length * 2);
                Marshal.Copy(value, 0, this.DataPtr, value.Length);
            }
        }

        /// <inheritdoc/>
        public override byte[] ToByteArray()
        {
            byte[] pData;
            // The record is 24 bytes on 32-bit and 32 bytes on 64-bit, where four padding bytes
            // come before the 8-byte address at offset 24.
            if (System.Environment.Is64BitProcess)
            {
                pData = new byte[32];
            }
            else
            {
                pData = new byte[24];
            }

            // Payload length fills bits 0-6, cycle count starts at bit 7 and channel at bit 13,
            // and the result is cut to 16 bits; e.g. length 4, cycle 3 and channel 1 give 4 | 384
            // | 8192 = 0x2184.
            int flag = this.PayloadLength | (this.CycleCount << 7) | (this.FRChannel << 13);
            // Bit 8 is always set and the timestamp type starts at bit 9, so type 1 gives 0x300.
            int header = 0x100 | (this.TimestampType << 9);
            System.Array.Copy(System.BitConverter.GetBytes(this.ID), 0, pData, 0, 2);
            System.Array.Copy(System.BitConverter.GetBytes((ushort)flag), 0, pData, 2, 2);
            // Bytes 4-9 stay zero; byte 10 is overwritten by the header two lines below.
            System.Array.Clear(pData, 4, 7);
            System.Array.Copy(System.BitConverter.GetBytes((ushort)header), 0, pData, 10, 2);
            System.Array.Copy(System.BitConverter.GetBytes(this.BufferNumber), 0, pData, 12, 2);
            System.Array.Clear(pData, 14, 6);

            if (System.Environment.Is64BitProcess)
            {
                System.Array.Clear(pData, 20, 4);
                System.Array.Copy(System.BitConverter.GetBytes(this.DataPtr.ToInt64()), 0, pData, 24, 8);
            }
            else
            {
                System.Array.Copy(System.BitConverter.GetBytes(this.DataPtr.ToInt32()), 0, pData, 20, 4);
            }

            return base.ToByteArray().Concat(pData).ToArray();
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Channel values 1, 2 and 3 print as A, B and AB, and any other value prints Unknown.
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0} Length: {1} Slot ID: {2} Buffer Number: {3} Channel: {4} Cycle Count: {5} Payload Length: {6}",
                base.ToString(),
                this.Length,
                this.ID,
                this.BufferNumber,
                this.FRChannel == 1 ? "A" : this.FRChannel == 2 ? "B" : this.FRChannel == 3 ? "AB" : "Unknown",
                this.CycleCount,
                this.PayloadLength);
        }
    }
}
