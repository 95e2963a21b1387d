namespace Sytavio.Hardware.Communications
{
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// SENT message.
    /// </summary>
    public class ContainedMessageSENT : ContainedMessage
    {
        /// <inheritdoc/>
        public override ushort Length => System.Convert.ToUInt16(20);

        /// <summary>
        /// Gets or sets direction.
        /// </summary>
        public byte Direction { get; set; }

        /// <summary>
        /// Gets or sets format.
        /// </summary>
        public SENTFormatTypes Format { get; set; }

        /// <summary>
        /// Gets or sets nibble count.
        /// </summary>
        public byte NibbleCount { get; set; }

        /// <summary>
        /// Gets or sets timestamp type.
        /// </summary>
        public byte TimestampType { get; set; }

        /// <summary>
        /// Gets or sets status.
        /// </summary>
        public byte Status { get; set; }

        /// <summary>
        /// Gets or sets data nibble 0.
        /// </summary>
        public byte DataNibble0 { get; set; }

        /// <summary>
        /// Gets or sets data nibble 1.
        /// </summary>
        public byte DataNibble1 { get; set; }

        /// <summary>
        /// Gets or sets data nibble 2.
        /// </summary>
        public byte DataNibble2 { get; set; }

        /// <summary>
        /// Gets or sets data nibble 3.
        /// </summary>
        public byte DataNibble3 { get; set; }

        /// <summary>
        /// Gets or sets data nibble 4.
        /// </summary>
        public byte DataNibble4 { get; set; }

        /// <summary>
        /// Gets or sets data nibble 5.
        /// </summary>
        public byte DataNibble5 { get; set; }

        /// <summary>
        /// Gets or sets fast CRC.
        /// </summary>
        public byte FastCRC { get; set; }

        /// <summary>
        /// Gets or sets message id.
        /// </summary>
        public byte MessageID { get; set; }

        /// <summary>
        /// Gets or sets slow CRC.
        /// </summary>
        public byte SlowCRC { get; set; }

        /// <summary>
        /// Gets or sets slow datafield.
        /// </summary>
        public short SlowDataNibble { get; set; }

        /// <inheritdoc/>
        public override byte[] ToByteArray()
        {
            var pData = new byte[16];
            pData[0] = (byte)((this.Direction) | (System.Convert.ToByte(this.Format) << 1) | (this.NibbleCount << 4));
            pData[1] = this.TimestampType;
            System.Array.Clear(pData, 2, 7);
            pData[8] = (byte)(this.Status | (this.DataNibble0 << 4));
            pData[9] = (byte)(this.DataNibble1 | (this.DataNibble2 << 4));
            pData[10] = (byte)(this.DataNibble3 | (this.DataNibble4 << 4));
            pData[11] = (byte)(this.DataNibble5 | (this.FastCRC << 4));
            pData[12] = this.MessageID;
            pData[13] = this.SlowCRC;
            System.Array.Copy(System.BitConverter.GetBytes(this.SlowDataNibble), 0, pData, 14, 2);

            return base.ToByteArray().Concat(pData).ToArray();
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0} Length: {1} Direction: {2} Format: {3} Nibble Count: {4} Status: {5} Data Nibble 0: {6} Data Nibble 1: {7} Data Nibble 2: {8} Data Nibble 3: {9} Data Nibble 4: {10} Data Nibble 5: {11} Fast CRC: {12} Message ID: {13} Slow CRC: {14} Slow Data Nibble: {15}",
                base.ToString(),
                this.Length,
                this.Direction,
                this.Format,
                this.NibbleCount,
                this.Status,
                this.DataNibble0,
                this.DataNibble1,
                this.DataNibble2,
                this.DataNibble3,
                this.DataNibble4,
                this.DataNibble5,
                this.FastCRC,
                this.MessageID,
                this.SlowCRC,
                this.SlowDataNibble);
        }
    }
}
