namespace Sytavio.Hardware.Communications
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    ///     A class which provides configurations for sending a CAN FD message.
    /// </summary>
    public class SendCANFDMessageConfiguration : SendMessageConfiguration
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SendCANFDMessageConfiguration" /> class.
        /// </summary>
        public SendCANFDMessageConfiguration()
        {
            Data = new byte[64];
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the extended arbitration Rate Switching should be used.
        /// </summary>
        /// <value>
        ///     true if extended arbitration Rate Switching should be used; otherwise, false.
        /// </value>
        public bool BRS { get; set; }

        /// <summary>
        ///     Gets or sets the length of the data field of a CAN FD message. (0-15)
        /// </summary>
        /// <value>
        ///     The length of the data field of the message. (0-15)
        /// </value>
        public byte DLC { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the message should have a extended (29-bit) ID.
        /// </summary>
        /// <value>
        ///     True if the message should have a extended (29-bit) ID; otherwise, false and the ID is 11-bit.
        /// </value>
        public bool Ex { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the CAN Settings should have FD-Protocol activated.
        /// </summary>
        /// <value>
        ///     true if FD-Protocol is enabled; otherwise, false.
        /// </value>
        public bool FD { get; set; }

        /// <summary>
        ///     Gets or sets the ID of the CAN FD message.
        /// </summary>
        /// <value>
        ///     The ID of the CAN FD message.
        /// </value>
        public uint ID { get; set; }

        /// <summary>
        /// Converts this instance to a byte array.
        /// </summary>
        /// <returns>
        /// A byte array from this instance.
        /// </returns>
        public override byte[] ToByteArray()
        {
            return new List<byte>()
                .Concat(BitConverter.GetBytes(ID))
                .Concat(BitConverter.GetBytes(DLC).Take(1))
                .Concat(BitConverter.GetBytes(Ex))
                .Concat(BitConverter.GetBytes(FD))
                .Concat(BitConverter.GetBytes(BRS))
                .Concat(Data.Take(DLC <= 8 ? DLC : new[] { 12, 16, 20, 24, 32, 48, 64 }[DLC - 9])).ToArray();
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var sb = new StringBuilder(base.ToString());
            sb.AppendLine(string.Format(
                CultureInfo.InvariantCulture,
                "[ID: {0} DLC: {1} Ex:{2} FD:{3} BRS: {4} Data: {5}",
                this.ID,
                this.DLC,
                this.Ex,
                this.FD,
                this.BRS,
                string.Join(" ", this.Data)));
            return sb.ToString();
        }
    }
}
