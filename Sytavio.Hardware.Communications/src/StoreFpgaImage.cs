namespace Sytavio.Hardware.Communications
{
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    ///     A class which provides information about the FPGA Image which should be stored.
    /// </summary>
    public class StoreFpgaImage
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="StoreFpgaImage" /> class.
        /// </summary>
        /// <param name="fpgaImageCatgory">
        ///     The FPGA image catgory.
        /// </param>
        /// <param name="imagePage">
        ///     The image page.
        /// </param>
        /// <param name="isActive">
        ///     The is active.
        /// </param>
        /// <param name="fpgaId">
        ///     The FPGA id.
        /// </param>
        /// <param name="fpgaTypes">
        ///     The FPGA types.
        /// </param>
        /// <param name="version">
        ///     The version.
        /// </param>
        public StoreFpgaImage(
            FpgaImageCatgory fpgaImageCatgory,
            byte imagePage,
            byte isActive,
            byte fpgaId,
            FpgaTypes fpgaTypes,
            Version version)
        {
            this.FpgaImageCatgory = fpgaImageCatgory;
            this.ImagePage = imagePage;
            this.IsActive = isActive;
            this.FpgaId = fpgaId;
            this.FpgaTypes = fpgaTypes;
            this.Version = version;
        }

        /// <summary>
        ///     Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        ///     A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendFormat(CultureInfo.InvariantCulture, "FPGA Image category: \t{0}{1}", this.FpgaImageCatgory.ToString("G"), Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Image Page: \t{0}{1}", this.ImagePage, Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "Is Active: \t\t{0}{1}", this.IsActive, Environment.NewLine);
            sb.AppendFormat(CultureInfo.InvariantCulture, "FPGA ID: \t{0}{1}", this.FpgaId, Environment.NewLine);
            if ((short)this.FpgaTypes < 3)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "FPGA Type: \t{0:G}{1}", this.FpgaTypes, Environment.NewLine);
            }
            else
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "FPGA Type: \t0x{0:X4}{1}", (short)this.FpgaTypes, Environment.NewLine);
            }

            sb.AppendFormat(CultureInfo.InvariantCulture, "Version: \t\t{0}{1}", this.Version, Environment.NewLine);

            return sb.ToString();
        }

        /// <summary>
        ///     Gets the FPGA image catgory.
        /// </summary>
        /// <value>
        ///     The FPGA image catgory.
        /// </value>
        public FpgaImageCatgory FpgaImageCatgory { get; private set; }

        /// <summary>
        ///     Gets the FPGA types.
        /// </summary>
        /// <value>
        ///     The FPGA types.
        /// </value>
        public FpgaTypes FpgaTypes { get; private set; }

        /// <summary>
        ///     Gets the image page.
        /// </summary>
        /// <value>
        ///     The image page.
        /// </value>
        public byte ImagePage { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        ///     <c>1</c> if the FPGA image is active; otherwise, <c>0</c>.
        /// </value>
        public byte IsActive { get; private set; }

        /// <summary>
        ///     Gets the fpga id.
        /// </summary>
        /// <value>
        ///     The fpga id.
        /// </value>
        public byte FpgaId { get; private set; }

        /// <summary>
        ///     Gets the version of the FPGA image.
        /// </summary>
        /// <value>
        ///     The version of the FPGA image.
        /// </value>
        public Version Version { get; private set; }
    }
}
