namespace Sytavio.Hardware.Communications
{
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Ethernet message.
    /// </summary>
    public class ContainedMessageETH : ContainedMessage
    {
        private byte[] data;

        /// <summary>
        /// Gets total length of this message in byte.
        /// </summary>
        public override ushort Length
        {
            get
            {
                if (this.FragmentCounter == 0)
                {
                    return System.Convert.ToUInt16(this.PayloadLength + 12 + (this.PayloadLength % 2));
                }
                else
                {
                    return System.Convert.ToUInt16(this.PayloadLength + 6 + (this.PayloadLength % 2));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether last fragment.
        /// </summary>
        public bool LastFragment { get; set; }

        /// <summary>
        /// Gets or sets fragment counter.
        /// </summary>
        public byte FragmentCounter { get; set; }

        /// <summary>
        /// Gets or sets indicator.
        /// </summary>
        public byte Indicator { get; set; }

        /// <summary>
        /// Gets or sets payload length in byte.
        /// </summary>
        public ushort PayloadLength { get; set; }

        /// <summary>
        /// Gets or sets timestamp type.
        /// If = 0 use absolute time
        /// If = 1 use relative time.
        /// </summary>
        public byte TimestampType { get; set; }

        /// <summary>
        /// Gets or sets datafield.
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

            pData[0] = (byte)(this.FragmentCounter << 1 | System.Convert.ToByte(this.LastFragment) | (System.Convert.ToByte(this.TimestampType) << 5));
            pData[1] = this.Indicator;
            System.Array.Clear(pData, 2, 6);
            System.Array.Copy(System.BitConverter.GetBytes((ushort)((this.PayloadLength << 1) | 1)), 0, pData, 8, 2);
            System.Array.Clear(pData, 10, 2);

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
            return string.Format(CultureInfo.InvariantCulture, "{0} Length: {1} PayloadLength: {2}", base.ToString(), this.Length, this.PayloadLength);
        }
    }
}
