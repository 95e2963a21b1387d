namespace Sytavio.Hardware.Communications
{
    public enum Direction
    {
        /// <summary>
        /// Receive Direction (to the PC)
        /// </summary>
        COM_DirectionReceive,

        /// <summary>
        /// Transmit Direction (to the card)
        /// </summary>
        COM_DirectionTransmit
    }
}
