/*
 * Declares the enumerations and two small byte-field structs shared by the communications types:
 * application kinds and states, bus states and bus kinds, CAN and CAN FD bit rates, and the CAN FD
 * protocol variant. Code elsewhere casts raw numeric fields to these enums, as State does with
 * ApplicationState. Each member's number is therefore the value that appears in those fields, and
 * renumbering a member changes what a received or sent number means.
 */
using System;

namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Backed by byte, so a value can be cast directly to or from a single-byte field; its numbers
    /// 1 and 2 line up numerically with RBS and Analysing in AppTypes.
    /// </summary>
    public enum AppType : byte
    {
        Unknown_Readonly = 0,
        RBS = 1,
        Analyzer = 2,
        Extern = 3
    }
    public enum AppTypes
    {
        Unknown = 0,
        RBS = 1,
        Analysing = 2
    }
    public enum ApplicationState
    {
        NotSpecified = 0,
        Reset = 1,
        Initializing = 2,
        Ready = 3,
        Running = 4,
        Stopped = 5,
        Error = 6,
        Waiting = 7
    }

    public enum ApplicationType
    {
        Application = 0x00,
        FPGA1 = 0x01,
        FPGA2 = 0x02
    }

    public enum ApplicationVersionType
    {
        Fallback = 0x00,
        Distribution = 0x01,
        Embedded = 0x02
    }

    public enum BusState
    {
        NotSpecified = 0x00,
        None = 0x01,
        Active = 0x02,
        Deactive = 0x03,
        Disabled = 0x04,
        Synchron = 0x05,
        Asynchron = 0x06,
        Startup = 0x07,
        Halt = 0x08,
        FiFoError = 0x09
    }
    /// <summary>
    /// Values run without gaps from 0x00 to 0x16, so any number in that range casts to a named
    /// member; a higher number still casts but prints as a bare number.
    /// </summary>
    public enum BusTypes
    {
        Unknown = 0x00,
        FlexRay = 0x01,
        CAN = 0x02,
        ETH = 0x03,
        RS232 = 0x04,
        CAN_LS = 0x05,
        CAN_HS = 0x06,
        LIN = 0x07,
        K_LINE = 0x08,
        FLEXRAY_ISO = 0x09,
        CAN_HS_ISO = 0x0A,
        CAN_LS_ISO = 0x0B,
        LIN_ISO = 0x0C,
        RS232_ISO = 0x0D,
        CAN_FD = 0x0E,
        CAN_FD_ISO = 0x0F,
        USB = 0x10,
        BROADR_REACH = 0x11,
        BROADR_REACH_SWITCHED = 0x12,
        ETH_SWITCHED = 0x13,
        SENT = 0x14,
        /* other protocols */
        SPI = 0x15,
        UART = 0x16

    }
    /// <summary>
    /// Each value is the rate in bits per second, for example KBit500 = 500000; CANFDBaudrate adds
    /// KBit2000, while CANFDArbitrationBaudrate stops at KBit1000 like this list.
    /// </summary>
    public enum CANBaudrate : int
    {
        KBit10 = 10000,
        KBit20 = 20000,
        KBit33 = 33000,
        KBit50 = 50000,
        KBit62 = 62000,
        KBit83 = 83000,
        KBit100 = 100000,
        KBit125 = 125000,
        KBit250 = 250000,
        KBit500 = 500000,
        KBit666 = 666000,
        KBit800 = 800000,
        KBit1000 = 1000000
    }
    public enum CANFDBaudrate : int
    {
        KBit10 = 10000,
        KBit20 = 20000,
        KBit33 = 33000,
        KBit50 = 50000,
        KBit62 = 62000,
        KBit83 = 83000,
        KBit100 = 100000,
        KBit125 = 125000,
        KBit250 = 250000,
        KBit500 = 500000,
        KBit666 = 666000,
        KBit800 = 800000,
        KBit1000 = 1000000,
        KBit2000 = 2000000
    }

    public enum CANFDArbitrationBaudrate : int
    {
        KBit10 = 10000,
        KBit20 = 20000,
        KBit33 = 33000,
        KBit50 = 50000,
        KBit62 = 62000,
        KBit83 = 83000,
        KBit100 = 100000,
        KBit125 = 125000,
        KBit250 = 250000,
        KBit500 = 500000,
        KBit666 = 666000,
        KBit800 = 800000,
        KBit1000 = 1000000
    }
    public enum CANFDProtocolType : int
    {
        Iso = 0x00,
        NonIso = 0x01
    }

    /// <summary>
    /// Six consecutive byte fields: a type code, a byte named reserved, then four version bytes.
    /// </summary>
    public struct ApplicationVersion
    {
        public byte Type;
        public byte reserved;
        public byte Version0;
        public byte Version1;
        public byte Version2;
        public byte Version3;
    }

    public struct Application
    {
        public byte Type;
        public byte ApplicationSlot;
    }
}
