/*
 * The SENT filter formats, with Fast = 0, unlike SENTFormatTypes, where Fast is 1.
 */
namespace Sytavio.Hardware.Communications
{
    public enum SENTFilterFormatTypes
    {
        Fast,

        Slow
    }
}
