/*
 * Byte-sized manipulation modes, numbered from Frame = 0x01 to Ecu = 0x05, with no zero member.
 */
namespace Sytavio.Hardware.Communications.Rbs
{
    public enum ManipulationMode : byte
    {
        Frame = 0x01,
        PDU = 0x02,
        SignalGroup = 0x03,
        Signal = 0x04,
        Ecu = 0x05
    };
}
