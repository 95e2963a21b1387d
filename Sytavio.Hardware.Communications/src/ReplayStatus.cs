namespace Sytavio.Hardware.Communications
{
    public enum ReplayStatus
    {
        /// <summary>
        /// Replay is inactive.
        /// </summary>
        Inactive = 0x00,

        /// <summary>
        /// Replay is active.
        /// </summary>
        Active = 0x01,
    }
}
