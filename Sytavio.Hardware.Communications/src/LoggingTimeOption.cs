namespace Sytavio.Hardware.Communications
{
    public enum LoggingTimeOption
    {
        /// <summary>
        /// Timestamps will be based on start of logging.
        /// </summary>
        DeviceTime = 1,
        /// <summary>
        /// Timestamps will be based in RTC time. RTC Date will be used as start date for logging.
        /// </summary>
        RTCTime = 2,
        /// <summary>
        /// Timestamps depends on the time of the first received message.
        /// </summary>
        BusTime = 3,
        /// <summary>
        /// Timestamps depends on the first found reference bus time.
        /// </summary>
        ReferenceBusTime = 4
    }
}
