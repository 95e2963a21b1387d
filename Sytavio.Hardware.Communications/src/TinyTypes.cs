/*
 * Gives codes for cards with fixed bus modules, grouped into blocks by bus family: FlexRay from
 * 0x0b, CAN from 0x15, LIN from 0x1f, serial and SPI from 0x29, K-Line from 0x33, Ethernet from
 * 0x3d, USB at 0x47 and BroadR-Reach from 0x51.
 */
namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Types of existing communicationcards with fix bus midules.
    /// </summary>
    public enum TinyTypes
    {
        Unknown = 0,
        FlexRay = 0x0b,
        FlexRayStar = 0x0c,
        FlexRayBusguardian = 0x0d,
        FlexRay_ISO = 0x0e,
        CAN_HS = 0x15,
        CAN_LS = 0x16,
        CAN_SW = 0x17,
        CAN_HS_ISO = 0x18,
        CAN_LS_ISO = 0x19,
        CAN_FD = 0x1a,
        CAN_FD_ISO = 0x1b,
        CAN_FD_4x = 0x1c,
        LIN = 0x1f,
        LIN_ISO = 0x20,
        LIN_SENT = 0x21,
        CAN_FD_LIN_SENT = 0x22,
        RS232 = 0x29,
        RS232_ISO = 0x2a,
        SPI = 0x2b,
        K_Line = 0x33,
        K_Line_Uart_Spi = 0x34,
        Ethernet_10MBit = 0x3d,
        Ethernet_1GBit = 0x3e,
        /// <summary>
        /// Values within the Ethernet block do not follow link speed, since 100MBit (0x3f) comes
        /// after 1GBit (0x3e).
        /// </summary>
        Ethernet_100MBit = 0x3f,
        USB = 0x47,
        BroadR_Reach = 0x51,
        BroadR_Reach_Switch = 0x52,
        BroadR_Reach_Switch_Triple = 0x53,
        BroadR_Reach_LIN = 0x54,
        BroadR_Reach_1GB = 0x55,
        MacSec_1GB = 0x56,
        BroadR_Reach_10BASE_T1S = 0x57,
        Multi_Transceiver = 0x63,
        PL_Adapter = 0xf1
    };
}
