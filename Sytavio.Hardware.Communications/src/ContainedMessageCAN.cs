namespace Sytavio.Hardware.Communications
{
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// CAN message.
    /// </summary>
    public class ContainedMessageCAN : ContainedMessage
    {
        private byte[] data;

        /// <summary>
        /// Gets total length of this message in byte.
        /// </summary>
        public override ushort Length => System.Convert.ToUInt16(this.DLC + 14 + (this.DLC % 2));

        /// <summary>
        /// Gets or sets CAN identifier.
        /// </summary>
        public uint ID { get; set; }

        /// <summary>
        /// Gets or sets data length code.
        /// </summary>
        public byte DLC { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether extended or standard identifier is sent.
        /// </summary>
        public bool Ex { get; set; }

        /// <summary>
        /// Gets or sets type of Timestamp.
        /// </summary>
        public byte TimestampType { get; set; }

        /// <summary>
        /// Gets or sets can datafield.
        /// </summary>
        public byte[] Data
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

                this.DataPtr = Marshal.AllocHGlobal(value.Length);
                Marshal.Copy(value, 0, this.DataPtr, value.Length);
            }
        }

        /// <inheritdoc/>
        public override byte[] ToByteArray()
        {
            byte[] pData;
            if (System.Environment.Is64BitProcess)
            {
                pData = new byte[24];
            }
            else
            {
                pData = new byte[16];
            }

            int ident = (int)this.ID | (System.Convert.ToByte(this.Ex) << 29) | (System.Convert.ToByte(this.TimestampType) << 30);
            int header = 0x1000 | (this.DLC << 8);
            System.Array.Copy(System.BitConverter.GetBytes((uint)ident), 0, pData, 0, 4);
            System.Array.Clear(pData, 4, 4);
            System.Array.Copy(System.BitConverter.GetBytes(header), 0, pData, 8, 4);

            if (System.Environment.Is64BitProcess)
            {
                System.Array.Clear(pData, 12, 4);
                System.Array.Copy(System.BitConverter.GetBytes(this.DataPtr.ToInt64()), 0, pData, 16, 8);
            }
            else
            {
                System.Array.Copy(System.BitConverter.GetBytes(this.DataPtr.ToInt32()), 0, pData, 12, 4);
            }

            return base.ToByteArray().Concat(pData).ToArray();
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} Length: {1} ID: {2} Ex: {3} DLC: {4}", base.ToString(), this.Length, this.ID, this.Ex, this.DLC);
        }
    }
}
