namespace Sytavio.Hardware.Communications.Rbs
{
    /// <summary>
    /// Describes type of duration used in manipulation for the virtal ecus.
    /// </summary>
    public enum DurationType : byte
    {
        Events = 0x00,
        Cycles = 0x01,
        Milliseconds = 0x02
    };
}
