/*
 * Clock class values for PTP announce messages, in which 0xFF marks a slave-only clock and 0xF8 is
 * the default.
 */
namespace Sytavio.Hardware.Communications
{
    public enum PTPAnnounceClockClass
    {
        LockedPrimaryRefClock = 0x06,
        PRCUnlocked = 0x07,
        LockedToAppSpecTimeScale = 0x0D,
        UnlockedFromAppSpecTime = 0x0E,
        PRCUnlockedOutOfSpec = 0x34,
        AppSpecUnlockedOutofSpec = 0x3A,
        Default = 0xF8,
        SlaveOnlyClock = 0xFF
    }
}
