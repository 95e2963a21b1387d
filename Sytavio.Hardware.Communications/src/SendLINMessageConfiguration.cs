namespace Sytavio.Hardware.Communications
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    ///     A class which provides configurations for sending a LIN message.
    /// </summary>
    public class SendLINMessageConfiguration : SendMessageConfiguration
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SendLINMessageConfiguration" /> class.
        /// </summary>
        public SendLINMessageConfiguration()
        {
            Data = new byte[8];
        }

        /// <summary>
        ///     Gets or sets the checksum.
        /// </summary>
        /// <value>
        ///     The checksum.
        /// </value>
        public LINChecksumType Checksum { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [synchronize].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [synchronize]; otherwise, <c>false</c>.
        /// </value>
        public bool Sync { get; set; }

        /// <summary>
        ///     Gets or sets the length.
        /// </summary>
        /// <value>
        ///     The length of the data.
        /// </value>
        public byte Length { get; set; }

        /// <summary>
        ///     Gets or sets the frame identifier.
        /// </summary>
        /// <value>
        ///     The frame identifier.
        /// </value>
        public byte FrameID { get; set; }

        /// <summary>
        /// Converts this instance to a byte array.
        /// </summary>
        /// <returns>
        /// A byte array from this instance.
        /// </returns>
        public override byte[] ToByteArray()
        {
            var settingsbytes = new List<byte>();
            var byte3 = Convert.ToByte(this.Checksum) | Convert.ToByte(this.Sync) << 1 | Convert.ToByte(this.Length) << 4;

            return new List<byte>()
                .Concat(settingsbytes)
                .Concat(BitConverter.GetBytes(this.FrameID).Take(1))
                .Concat(BitConverter.GetBytes(byte3).Take(1)
                                    .Concat(this.Data.Take(this.Length)))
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
            sb.AppendLine(string.Format(
                    CultureInfo.InvariantCulture,
                    "[Frame ID: {0} Length: {1} Checksum:{2} Sync:{3} Data: {4}",
                    this.FrameID, this.Length, this.Checksum, this.Sync, string.Join(" ", this.Data)));
            return sb.ToString();
        }
    }
}
