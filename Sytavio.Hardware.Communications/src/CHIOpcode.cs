/*
 * Lists the CHI operation codes, numbered consecutively from None = 0x00 up to WaitTillCleared =
 * 0x06.
 */
namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// CHI opcode.
    /// </summary>
    public enum CHIOpcode  
    {
        None = 0x00,
        SetConfigmode = 0x01,
        ConfigComplete = 0x02,
        ConfigCompleteAsync = 0x03,
        CheckCtrlType = 0x04,
        Write32 = 0x05,
        WaitTillCleared = 0x06
    }
}
