/*
 * The two LIN checksum kinds, with default values Classic = 0 and Enhanced = 1.
 */
namespace Sytavio.Hardware.Communications
{
    public enum LINChecksumType
    {
        Classic,
        Enhanced
    }
}
