namespace Sytavio.Hardware.Communications.Rbs
{
    /// <summary>
    /// Manipulation trigger mode for the manipulation sequence.
    /// </summary>
    public enum TriggerMode : byte
    {
        Equal = 0x01,
        Unequal = 0x02,
        Greater = 0x03,
        Less = 0x04,
        LessOrEqual = 0x05,
        GreaterOrEqual = 0x06,
        Edge = 0x07
    };
}
