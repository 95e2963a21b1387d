/*
 * The two roles a SENT channel can take, transmitter (0) or receiver (1).
 */
namespace Sytavio.Hardware.Communications
{
    public enum SENTDirection
    {
        Transmitter,

        Receiver
    }
}
