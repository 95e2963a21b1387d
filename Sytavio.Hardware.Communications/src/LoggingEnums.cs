namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Possible values for the file path
    /// </summary>
    public enum LoggingFilePath
    {
        /// <summary>
        /// "/mnt/ramdisk/"
        /// </summary>
        RAMDisk = (0x00000000),

        /// <summary>
        /// "/home/Download/Logging/"
        /// </summary>
        FlashDisk = (0x00000001),

        /// <summary>
        /// SD Card 
        /// </summary>
        InternalSDCard = (0x00000002),

        /// <summary>
        /// SDHC Card
        /// </summary>
        ExternalSDCard = (0x00000003),

        /// <summary>
        /// USB Flash Disk
        /// </summary>
        USBFlashDisk = (0x00000004)
    }

    /// <summary>
    /// Possible values for the logging behaviour
    /// </summary>
    public enum LoggingLoggingBehaviour
    {
        /// <summary>
        /// Only logging
        /// </summary>
        LoggingOnly = (0x00000000),

        /// <summary>
        /// Logging and stream
        /// </summary>
        LoggingAndStream = (0x00000001),
    }

    /// <summary>
    /// Possible values for the startup behaviour
    /// </summary>
    public enum LoggingStartupBehaviour
    {
        /// <summary>
        /// Manually start
        /// </summary>
        ManualStart = (0x00000000),

        /// <summary>
        /// Auto start
        /// </summary>
        AutoStart = (0x00000001),
    }

    /// <summary>
    /// Possible values for the file format
    /// </summary>
    public enum LoggingFileFormat
    {
        /// <summary>
        /// Measurement Framework
        /// </summary>
        mf4 = (0x00000000),
        /// <summary>
        /// CAN-Explorer
        /// </summary>
        asc = (0x00000001)
    }

    /// <summary>
    /// Logging States
    /// </summary>
    public enum LoggingStates
    {
        NotActive = 0,
        Active = 1,
        Unknown = 2
    }
}
