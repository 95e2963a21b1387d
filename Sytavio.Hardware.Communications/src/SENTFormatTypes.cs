namespace Sytavio.Hardware.Communications
{
    public enum SENTFormatTypes
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,

        /// <summary>
        /// Fast Format 4 - 7 data nibbles with 5 - 16 tick nibbles.
        /// </summary>
        Fast = 1,

        /// <summary>
        /// Slow Format. Serial Message with 12 data nibbles and 4 bit ID.
        /// </summary>
        SlowShort,

        /// <summary>
        /// Slow Format. Serial Message with 12 data nibbles and 8 bit ID.
        /// </summary>
        SlowEnh12,

        /// <summary>
        /// Slow Format. Serial Message with 16 data nibbles and 8 bit ID.
        /// </summary>
        SlowEnh16
    }
}
