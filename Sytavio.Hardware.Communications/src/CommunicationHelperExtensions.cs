namespace Sytavio.Hardware.Communications
{
    using Native = NativeDatatypes;

    /// <summary>
    /// Wrapper extensions to convert between COM and .NET types.
    /// </summary>
    public static class CommunicationHelperExtensions
    {
        /// <summary>
        /// Converts <see cref="Native.COM_Version"/> to <see cref="System.Version"/>.
        /// </summary>
        /// <param name="v">version to be converted</param>
        /// <returns><see cref="System.Version"/></returns>
        public static System.Version ToVersion(this Native.COM_Version v)
        {
            return new System.Version((int)v.Major, (int)v.Minor, (int)v.Patch, (int)v.Build);
        }

        /// <summary>
        /// Converts <see cref="Native.COM_ExtendedVersion"/> to <see cref="System.Version"/>.
        /// </summary>
        /// <param name="v">version to be converted</param>
        /// <returns><see cref="System.Version"/></returns>
        public static System.Version ToVersion(this Native.COM_ExtendedVersion v)
        {
            return new System.Version((int)v.Major, (int)v.Minor, (int)v.Patch, (int)v.Build);
        }
    }
}
