namespace Sytavio.Hardware.Communications
{
    public enum ReplayCommand
    {
        /// <summary>
        /// Start Replay
        /// </summary>
        Start = 0x01,

        /// <summary>
        /// Stop Replay
        /// </summary>
        Stop = 0x02,

        /// <summary>
        /// Reset Buffer Counter, shall be called directly before the first ReplayStreamSync,
        /// shall be called to ensure that a replay can start without any errors.
        /// Any messages which are located in the buffer will be lost.
        /// </summary>
        Reset = 0x03,
    }
}
