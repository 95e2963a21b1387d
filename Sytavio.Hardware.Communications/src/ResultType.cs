namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// State of a function call from the interface to the communication DLL.
    /// </summary>
    public enum ResultType
    {
        Ok = 0,

        Failed = 1,

        InvalidHandle = 2,

        InvalidParameter = 3,

        NullPointer = 4,

        Timeout = 5,

        NotSupported = 6,

        AlreadyRunning = 7,

        Locked = 8
    }
}
