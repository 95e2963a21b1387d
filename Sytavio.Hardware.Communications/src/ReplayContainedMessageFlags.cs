namespace Sytavio.Hardware.Communications
{
    public enum ReplayContainedMessageFlags
    {
        /// <summary>
        /// No flags.
        /// </summary>
        NONE = 0x00,

        /// <summary>
        /// Last fragment of the ReplayMessage.
        /// </summary>
        LAST_FRAGMENT = 0x01,

        /// <summary>
        /// Extended stream header is appended to the header.
        /// see: ReplayExtendedStreamHeader
        /// </summary>
        EXTENDED_HEADER = 0x02,
    }
}
