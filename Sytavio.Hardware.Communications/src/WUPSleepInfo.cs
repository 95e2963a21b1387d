namespace Sytavio.Hardware.Communications
{
    using System.Globalization;

    /// <summary>
    ///     A class which provides information, about a WUP sleep sequenz on a bus.
    /// </summary>
    public class WUPSleepInfo
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="WUPSleepInfo" /> class.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <param name="sleep">The sleep.</param>
        /// <param name="wakeup">The wake-up.</param>
        /// <param name="slotId">The slot id.</param>
        public WUPSleepInfo(byte channelId, ConfigState sleep, ConfigState wakeup, byte slotId)
        {
            this.ChannelId = channelId;
            this.Sleep = sleep;
            this.Wakeup = wakeup;
            this.SlotId = slotId;
        }

        /// <summary>
        ///     Gets the channel id.
        /// </summary>
        /// <value>
        ///     The channel id.
        /// </value>
        public byte ChannelId { get; private set; }

        /// <summary>
        ///     Gets the sleep.
        /// </summary>
        /// <value>
        ///     The sleep.
        /// </value>
        public ConfigState Sleep { get; private set; }

        /// <summary>
        ///     Gets the wake-up.
        /// </summary>
        /// <value>
        ///     The wake-up.
        /// </value>
        public ConfigState Wakeup { get; private set; }

        /// <summary>
        ///     Gets the slot id.
        /// </summary>
        /// <value>
        ///     The slot id.
        /// </value>
        public byte SlotId { get; private set; }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "ChannelId: {0} SlotId: {1} Sleep: {2} Wakeup: {3}", this.ChannelId, this.SlotId, this.Sleep.ToString("G"), this.Wakeup.ToString("G"));
        }
    }
}
