namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Base of the timestamps of a channel.
    /// </summary>
    public enum TimestampBases
    {
        DEFAULT = 0,
        CHANNEL_TIME = 1,
        RTC_TIME = 2,
        BUS_TIME = 3
    }
}
