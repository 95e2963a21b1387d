/*
 * Byte-sized kinds of manipulation, numbered 0x01 to 0x0c. No member has the value 0, so
 * default(ManipulationType) matches none of them.
 */
namespace Sytavio.Hardware.Communications.Rbs
{
    public enum ManipulationType : byte
    {
        Failure = 0x01,
        Offset = 0x02,
        FixValue = 0x03,
        Factor = 0x04,
        Drift = 0x05,
        Ramp = 0x06,
        Disabled = 0x07,
        Freeze = 0x08,
        RampHoldeFinalValue = 0x09,
        DriftHoldeFinalValue = 0x0a,
        FactorLinear = 0x0b,
        OffnetNegativ = 0x0c
    };
}
