/*
 * Holds the actual and the required FPGA type and version of one device. The values are filled
 * either from a native record or through the setters, and ToString formats both pairs as one text
 * line.
 */
using System;
using System.Globalization;

namespace Sytavio.Hardware.Communications
{
    public class FpgaInfo
    {
        #region Members
        private Version version;
        private Version version_Needed;
        private FpgaTypes type;
        private FpgaTypes type_Needed;
        #endregion Members

        #region Construktors
        /// <summary>
        /// Leaves both versions null and both types at the enum's default until the setters are
        /// used.
        /// </summary>
        public FpgaInfo()
        { }
        #endregion Construktors

        #region Constructors

        internal FpgaInfo(NativeDatatypes.COM_FPGAConfig.COM_FpgaInfo com_FPGAInfo)
        {
            type = com_FPGAInfo.FPGAType;
            type_Needed = com_FPGAInfo.FPGAType_Needed;

            version = CommunicationHelperExtensions.ToVersion(com_FPGAInfo.Version);
            version_Needed = CommunicationHelperExtensions.ToVersion(com_FPGAInfo.Version_Needed);
        }
        #endregion Constructors

        #region Public Methods

        public override string ToString()
        {
            // Values below 3 as a short, including negative ones, are printed with the enum's
            // name. All other values are printed as 0x plus four hex digits, so a type of 5 reads
            // 0x0005.
            string name  = (short)type < 0x03 ? type.ToString("G"): string.Format("0x{0:X4}", (short)type);
            string needed_name  = (short)type_Needed < 0x03 ? type_Needed.ToString("G") : string.Format("0x{0:X4}", (short)type_Needed);
            return string.Format(CultureInfo.InvariantCulture, "Type: {0} Version: {1} Needed Type: {2} Needed Version: {3}", name, version, needed_name,version_Needed);
        }
        #endregion Public Methods

        #region Properties

        public FpgaTypes Type { get { return type; } set { type = value; } }

        public Version Version { get { return version; } set { version = value; } }

        public Version Version_Needed { get { return version_Needed; } set { version_Needed = value; } }

        public FpgaTypes Type_Needed { get { return type_Needed; } set { type_Needed = value; } }
        #endregion Properties
    }
}
