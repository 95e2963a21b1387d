namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// ETH Modes
    /// </summary>
    public enum ETHModes
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// BASE_100_T1_MASTER
        /// </summary>
        BASE_100_T1_MASTER = 1,

        /// <summary>
        /// BASE_100_T1_SLAVE
        /// </summary>
        BASE_100_T1_SLAVE = 2,

        /// <summary>
        /// BASE_1000_T1_MASTER
        /// </summary>
        BASE_1000_T1_MASTER = 3,

        /// <summary>
        /// BASE_1000_T1_SLAVE
        /// </summary>
        BASE_1000_T1_SLAVE = 4,

        /// <summary>
        /// AUTO
        /// </summary>
        AUTO = 5,

        /// <summary>
        /// 1000_Tx Fixed
        /// </summary>
        BASE_1000_TX_FIXED = 6,

        /// <summary>
        /// 100_Tx Fixed
        /// </summary>
        BASE_100_TX_FIXED = 7,

        /// <summary>
        /// 10_Tx Fixed
        /// </summary>
        BASE_10_TX_FIXED = 8
    };
}
