namespace Sytavio.Hardware.Communications
{
    using System.Globalization;

    /// <summary>
    /// A class which provides information, about a bus termination channel.
    /// </summary>
    public class TermInfo
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="TermInfo" /> class.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="termination">The termination.</param>
        public TermInfo(byte channelId, ConfigState termination)
        {
            this.ChannelId = channelId;
            this.Termination = termination;
        }

        /// <summary>
        ///     Gets the channel identifier.
        /// </summary>
        /// <value>
        ///     The channel identifier.
        /// </value>
        public byte ChannelId { get; private set; }

        /// <summary>
        ///     Gets the termination.
        /// </summary>
        /// <value>
        ///     The termination.
        /// </value>
        public ConfigState Termination { get; private set; }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "ChannelId: {0} Termination: {1}", this.ChannelId, this.Termination.ToString("G"));
        }
    }
}
