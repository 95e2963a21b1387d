namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// State of a offstet control face of one or more FlexRay channels.
    /// </summary>
    public enum OffsetStates
    {
        /// <summary>
        /// This communication card does not have the capability for offset control.
        /// </summary>
        NotAvailable = 0,

        /// <summary>
        /// Offset control is not used
        /// </summary>
        NotUsed = 1,

        OutOfRange = 2,

        InRange = 3
    }
}
