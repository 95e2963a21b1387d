namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Controller type 
    /// </summary>
    public enum CCType
    {
        /// <summary>
        /// Unknown Controller
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// FlexRay controller
        /// </summary>
        FlexRay = 1,

        /// <summary>
        /// CAN controller
        /// </summary>
        Can = 2,

        /// <summary>
        /// CAN FD controller
        /// </summary>
        CanFd = 3,

        /// <summary>
        /// Ethernet controller
        /// </summary>
        Ethernet = 4,

        /// <summary>
        /// CAN Controller using external frame times
        /// </summary>
        CanTs = 5,

        /// <summary>
        /// FlexRay controller using external frame times
        /// </summary>
        FlexRayTS = 6,

        /// <summary>
        /// Hs-Bridge controller
        /// </summary>
        HsBridge = 7,

        /// <summary>
        /// Hs-Bridge control
        /// </summary>
        HsBridgeControl = 8,

        /// <summary>
        /// AES CMAC encryption
        /// </summary>
        AesCmacEncryption = 9,

        /// <summary>
        /// LIN Universal Interface
        /// </summary>
        Lin = 10,

        /// <summary>
        /// SENT Universal Interface
        /// </summary>
        Sent = 11,
    }
}
