namespace Sytavio.Hardware.Communications
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    ///     A class which provides configurations for sending a CAN message.
    /// </summary>
    public class SendCANMessageConfiguration : SendMessageConfiguration
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SendCANMessageConfiguration" /> class.
        /// </summary>
        public SendCANMessageConfiguration()
        {
            Data = new byte[8];
        }

        /// <summary>
        ///     Gets or sets the length of the data field of a CAN message. (0-8)
        /// </summary>
        /// <value>
        ///     The length of the data field of the message. (0-8)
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
        ///     Gets or sets the ID of the CAN message.
        /// </summary>
        /// <value>
        ///     The ID of the CAN message.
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
                .Concat(BitConverter.GetBytes(this.ID))
                .Concat(BitConverter.GetBytes(this.DLC).Take(1))
                .Concat(
                    BitConverter.GetBytes(this.Ex)
                                .Concat(this.Data.Take(this.DLC)))
                .ToArray();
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
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "[ID: {0} DLC: {1} Ex:{2} Data: {3}", this.ID, this.DLC, this.Ex, string.Join(" ", this.Data)));
            return sb.ToString();
        }
    }
}
