/*
 * Wi-Fi hardware kinds, with None = 0x0 as the default.
 */
namespace Sytavio.Hardware.Communications
{
    public enum WifiTypes
    {
        None = 0x0,
        ConnectCard = 0x1,
        ESP32 = 0x2,
        USB_M2 = 0x3,
        CM4 = 0x4
    };
}
