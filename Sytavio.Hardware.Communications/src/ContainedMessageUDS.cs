namespace Sytavio.Hardware.Communications
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// UDS message.
    /// </summary>
    public class ContainedMessageUDS : ContainedMessage
    {
        private byte[] data;

        /// <summary>
        /// Gets total length of this message in byte.
        /// </summary>
        public override ushort Length => Convert.ToUInt16((this.PayloadLength + 16) + (this.PayloadLength % 2));

        /// <summary>
        /// Gets or sets sub type of entry.
        /// </summary>
        public ushort SpecialEntrySubType { get; set; }

        /// <summary>
        /// Gets or sets diagnostic direction.
        /// </summary>
        public byte Dir { get; set; }

        /// <summary>
        /// Gets or sets Transportprotocol type
        /// 0: Send singledata.
        /// 1: Used to send larger chunks of data via TP. According to ISO 15765.
        /// </summary>
        public byte TpType { get; set; }

        /// <summary>
        /// Gets or sets return value from TP: 0 = no error 1 = error.
        /// </summary>
        public byte TpReturn { get; set; }

        /// <summary>
        /// Gets or sets 11Bit CAN ID, of the UDS message. (0xROUT).
        /// </summary>
        public ushort MessageIdentifier { get; set; }

        /// <summary>
        /// Gets actual length of string in byte.
        /// </summary>
        public ushort PayloadLength
        {
            get
            {
                if (this.Data == null)
                {
                    return 0;
                }
                else
                {
                    return (ushort)this.Data.Length;
                }
            }
        }

        public ushort LogSrcAddr { get; set; }

        public ushort LogDestAddr { get; set; }

        /// <summary>
        /// Gets or sets UDS datafield.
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

                if (value == null)
                {
                    this.DataPtr = System.IntPtr.Zero;
                    return;
                }

                this.DataPtr = Marshal.AllocHGlobal(value.Length);
                Marshal.Copy(value, 0, this.DataPtr, value.Length);
            }
        }

        /// <inheritdoc/>
        public override byte[] ToByteArray()
        {
            var flags = (int)(this.Dir | Convert.ToByte(this.TpType << 1));

            byte[] pData;
            if (System.Environment.Is64BitProcess)
            {
                pData = new byte[20];
            }
            else
            {
                pData = new byte[16];
            }

            System.Array.Copy(BitConverter.GetBytes(this.SpecialEntrySubType), 0, pData, 0, 2);
            System.Array.Copy(BitConverter.GetBytes(flags), 0, pData, 2, 1);
            System.Array.Copy(BitConverter.GetBytes((short)this.TpReturn), 0, pData, 3, 1);
            System.Array.Copy(BitConverter.GetBytes(this.MessageIdentifier), 0, pData, 4, 2);
            System.Array.Copy(BitConverter.GetBytes(this.PayloadLength), 0, pData, 6, 2);
            System.Array.Copy(BitConverter.GetBytes(this.LogSrcAddr), 0, pData, 8, 2);
            System.Array.Copy(BitConverter.GetBytes(this.LogDestAddr), 0, pData, 10, 2);

            if (System.Environment.Is64BitProcess)
            {
                System.Array.Copy(BitConverter.GetBytes(this.DataPtr.ToInt64()), 0, pData, 12, 8);
            }
            else
            {
                System.Array.Copy(BitConverter.GetBytes(this.DataPtr.ToInt32()), 0, pData, 12, 4);
            }

            return base.ToByteArray().Concat(pData).ToArray();
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0} SpecialEntrySubType: {1} Dir: {2} Used TP: {3} TP Return: {4} UDS Message identifier {5} PayloadLength: {6} LogicalSrcAddr: {7} LogicalDestAddr: {8}",
                base.ToString(),
                this.SpecialEntrySubType,
                this.Dir,
                this.TpType,
                this.TpReturn,
                this.MessageIdentifier,
                this.PayloadLength,
                this.LogSrcAddr,
                this.LogDestAddr);
        }
    }
}
