/*
 * LIN bit rates, each stored as its own bits-per-second value, so a cast yields the rate.
 */
namespace Sytavio.Hardware.Communications
{
    public enum LINBaudrate
    {
        Bit9600 = 9600,

        Bit19200 = 19200
    }
}
