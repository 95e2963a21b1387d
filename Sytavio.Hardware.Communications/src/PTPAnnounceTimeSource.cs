/*
 * Time source codes for PTP announce messages, naming where the announcing clock takes its time.
 */
namespace Sytavio.Hardware.Communications
{
    public enum PTPAnnounceTimeSource
    {
        Atomic = 0x10,
        GPS = 0x20,
        TerrestrialRadio = 0x22,
        PTP = 0x40,
        NTP = 0x50,
        Handset = 0x60,
        Other = 0x90,
        InternalOscillator = 0xA0
    }
}
