/*
 * Kinds of timestamp, with Error as 0 and thus the default value.
 */
namespace Sytavio.Hardware.Communications
{
    public enum TimestampType
    {
        Error = 0,
        Unknown = 1,
        Software = 2,
        Hardware = 3
    }
}
