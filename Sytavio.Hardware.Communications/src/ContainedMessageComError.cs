namespace Sytavio.Hardware.Communications
{
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Communication error.
    /// </summary>
    public class ContainedMessageComError : ContainedMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContainedMessageComError"/> class.
        /// </summary>
        public ContainedMessageComError()
        {
            this.SpecialEntrySubType = 0;
            this.BusType = 0;
            this.ChannelID = 0;
            this.BusState = 0;
            this.ComErrorType = 0;
            this.TimeStampType = 0;
            this.Timestamp = 0;
        }

        /// <summary>
        /// Gets total length of this message in byte.
        /// </summary>
        public override ushort Length
        {
            get
            {
                if (this.TimeStampType == 0)
                {
                    return System.Convert.ToUInt16(16);
                }

                return System.Convert.ToUInt16(20);
            }
        }

        /// <summary>
        /// Gets or sets sub type of entry.
        /// </summary>
        public ushort SpecialEntrySubType { get; set; }

        /// <summary>
        /// Gets or sets bus type.
        /// </summary>
        public byte BusType { get; set; }

        /// <summary>
        /// Gets or sets channel id.
        /// </summary>
        public byte ChannelID { get; set; }

        /// <summary>
        /// Gets or sets bus state.
        /// </summary>
        public byte BusState { get; set; }

        /// <summary>
        /// Gets or sets type of error.
        /// </summary>
        public byte ComErrorType { get; set; }

        /// <summary>
        /// Gets or sets type of timestamp.
        /// </summary>
        public byte TimeStampType { get; set; }

        /// <summary>
        /// Gets or sets reserved.
        /// </summary>
        public byte Reserved { get; set; }

        /// <summary>
        /// Gets or sets timestamp.
        /// </summary>
        public ulong Timestamp { get; set; }

        /// <inheritdoc/>
        public override byte[] ToByteArray()
        {
            var pData = (this.TimeStampType == 0) ? new byte[12] : new byte[16];
            System.Array.Copy(System.BitConverter.GetBytes(this.SpecialEntrySubType), 0, pData, 0, 2);
            System.Array.Copy(System.BitConverter.GetBytes((short)this.BusType), 0, pData, 2, 1);
            System.Array.Copy(System.BitConverter.GetBytes((short)this.ChannelID), 0, pData, 3, 1);
            System.Array.Copy(System.BitConverter.GetBytes((short)this.BusState), 0, pData, 4, 1);
            System.Array.Copy(System.BitConverter.GetBytes((short)this.ComErrorType), 0, pData, 5, 1);
            System.Array.Copy(System.BitConverter.GetBytes((short)this.TimeStampType), 0, pData, 6, 1);
            System.Array.Copy(System.BitConverter.GetBytes((short)this.Reserved), 0, pData, 7, 1);

            if (this.TimeStampType == 0)
            {
                System.Array.Copy(System.BitConverter.GetBytes((uint)this.Timestamp), 0, pData, 8, 4);
            }
            else
            {
                System.Array.Copy(System.BitConverter.GetBytes(this.Timestamp), 0, pData, 8, 8);
            }

            return base.ToByteArray().Concat(pData).ToArray();
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0} SpecialEntrySubType: {1} Bus Type: {2} Channel ID: {3} Bus State: {4} Type of Error: {5} Type of Timestamp: {6} Timestampe: {7}",
                base.ToString(),
                this.SpecialEntrySubType,
                this.BusType,
                this.ChannelID,
                this.BusState,
                this.ComErrorType,
                this.TimeStampType,
                this.Timestamp);
        }
    }
}
