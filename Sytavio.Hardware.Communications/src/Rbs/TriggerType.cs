namespace Sytavio.Hardware.Communications.Rbs
{
    /// <summary>
    /// Manipulation trigger type for the manipulation sequence.
    /// </summary>
    public enum TriggerType : byte
    {
        NotActive = 0x00,
        Value = 0x01,
        Address = 0x02,
        ValueCyclic = 0x03,
        AddressCyclic = 0x04
    };
}
