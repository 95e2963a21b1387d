using System;

namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Hardware config info.
    /// </summary>
    public class HardwareConfigInfo
    {
        readonly Version version;
        readonly Boolean useBigEndian;
        readonly Types hwType;
        readonly UInt64 serialNumber;
        readonly FpgaTypes[] fpga;
        readonly BusTypes[] tiny;
        
        #region Construktor & Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareConfigInfo"/> class.
        /// </summary>
        /// <param name="com_hwConfig">Com_hw config.</param>
        internal HardwareConfigInfo(NativeDatatypes.COM_HwConfig com_hwConfig)
        {
            version = CommunicationHelperExtensions.ToVersion(com_hwConfig.Version);
            useBigEndian = com_hwConfig.BE != 0;
            hwType = com_hwConfig.Hw_Type;
            serialNumber = (UInt64)(((UInt64)com_hwConfig.SerialNumberHigh << 32) & 0xFFFFFFFF00000000) | (UInt64)((UInt32)com_hwConfig.SerialNumberLow & 0xFFFFFFFF);

            fpga = com_hwConfig.FPGA;
            tiny = com_hwConfig.TINY;
        }
        #endregion Construktor & Destructor

        #region Properties
        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public Version Version
        {
            get
            {
                return version;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the communication channel uses big endian format or not.
        /// </summary>
        public Boolean BigEndian
        {
            get
            {
                return useBigEndian;
            }
        }

        /// <summary>
        /// Gets the Hardware type.
        /// </summary>
        public Types Type
        {
            get
            {
                return hwType;
            }
        }

        /// <summary>
        /// Gets the serial number which is unique for ech device.
        /// </summary>
        public UInt64 SerialNumber
        {
            get
            {
                return serialNumber;
            }
        }

        /// <summary>
        /// Gets the fpga configuration.
        /// </summary>
        public FpgaTypes[] FPGA
        {
            get
            {
                return fpga;
            }
        }

        /// <summary>
        /// Gets the tiny configuration.
        /// </summary>
        public BusTypes[] Tiny
        {
            get
            {
                return tiny;
            }
        }

        #endregion Properties

        #region Public Methods
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current 
        /// <see cref="HardwareConfigInfo"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current 
        /// <see cref="HardwareConfigInfo"/>.</returns>
        public override string ToString()
        {
            return string.Format("Type: {0} Version: {1} Serial: {2} ", Type, Version, SerialNumber) + string.Format("BigEndian: {0}", BigEndian);
        }
        #endregion Public Methods
    }
}
