namespace Sytavio.Hardware.Communications.Rbs
{
    /// <summary>
    /// Describes type of delay used in manipulation for the virtal ecus.
    /// </summary>
    public enum DelayType : byte
    {
        EventsFromStart = 0x00,
        CyclesFromStart = 0x01,
        MilliSecondsFromStart = 0x02,
        EventsFromLastManipulation = 0x03,
        CyclesFromLastManipulation = 0x04,
        MilliSecondsFromLastManipulation = 0x05
    };
}
