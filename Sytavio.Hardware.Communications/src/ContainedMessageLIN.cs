namespace Sytavio.Hardware.Communications
{
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// LIN message.
    /// </summary>
    public class ContainedMessageLIN : ContainedMessage
    {
        private byte[] data;

        /// <summary>
        /// Gets total length of this message in byte.
        /// </summary>
        public override ushort Length => System.Convert.ToUInt16(this.PayloadLength + 12 + (this.PayloadLength % 2));

        /// <summary>
        /// Gets or sets LIN identifier.
        /// </summary>
        public byte ID { get; set; }

        /// <summary>
        /// Gets or sets checksum.
        /// </summary>
        public LINChecksumType Checksum { get; set; }

        /// <summary>
        /// Gets or sets actual datafield length.
        /// </summary>
        public byte PayloadLength { get; set; }

        /// <summary>
        /// Gets or sets type of Timestamp.
        /// </summary>
        public byte TimestampType { get; set; }

        /// <summary>
        /// Gets or sets LIN datafield.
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
                pData = new byte[16];
            }
            else
            {
                pData = new byte[12];
            }

            pData[0] = (byte)(0x80 | this.ID | (System.Convert.ToByte(this.Checksum) << 6));
            pData[1] = (byte)(this.PayloadLength | (System.Convert.ToByte(this.TimestampType) << 4));
            System.Array.Clear(pData, 2, 6);

            if (System.Environment.Is64BitProcess)
            {
                System.Array.Copy(System.BitConverter.GetBytes(this.DataPtr.ToInt64()), 0, pData, 8, 8);
            }
            else
            {
                System.Array.Copy(System.BitConverter.GetBytes(this.DataPtr.ToInt32()), 0, pData, 8, 4);
            }

            return base.ToByteArray().Concat(pData).ToArray();
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} Length: {1} ID: {2} Checksum: {3} PayloadLength: {4}", base.ToString(), this.Length, this.ID, this.Checksum, this.PayloadLength);
        }
    }
}
