/*
 * Codes for the clock accuracy field of PTP announce messages, running from 0x20 for 25 ns up to
 * 0x31 for worse than 10 s, with 0xfe meaning unknown. A higher code means a coarser clock.
 */
namespace Sytavio.Hardware.Communications
{
    public enum PTPAnnounceAccurracy
    {
        Accurracy25ns = 0x20,
        Accurracy100ns = 0x21,
        Accurracy250ns = 0x22,
        Accurracy1us = 0x23,
        Accurracy2_5us = 0x24,
        Accurracy10us = 0x25,
        Accurracy25us = 0x26,
        Accurracy100us = 0x27,
        Accurracy250us = 0x28,
        Accurracy1ms = 0x29,
        Accurracy2_5ms = 0x2a,
        Accurracy10ms = 0x2b,
        Accurracy25ms = 0x2c,
        Accurracy100ms = 0x2d,
        Accurracy250ms = 0x2e,
        Accurracy1s = 0x2f,
        Accurracy10s = 0x30,
        AccurracyGreater10s = 0x31,
        AccurracyUnknown = 0xfe
    }
}
