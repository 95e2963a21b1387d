/*
 * Persistence commands, with 0x00 standing for an unknown command.
 */
namespace Sytavio.Hardware.Communications
{
    public enum PersistenceCommand
    {
        UnknownCommand = 0x00,
        Save = 0x01,
        SaveStart = 0x02,
        Delete = 0x03
    }
}
