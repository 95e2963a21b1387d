namespace Sytavio.Hardware.Communications
{
    /// <summary>
    /// Configuration state
    /// </summary>
    public enum ConfigState
    {
        /// <summary>
        /// Configuration is disabled
        /// </summary>
        Disabled,

        /// <summary>
        /// Conifguration is enabled
        /// </summary>
        Enabled,

        /// <summary>
        /// Conifguration is not supported
        /// </summary>
        NotSupported,

        /// <summary>
        /// Conifguration failed
        /// </summary>
        Failed
    }
}
