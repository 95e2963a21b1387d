namespace Sytavio.Hardware.Communications
{
    using System.Globalization;

    /// <summary>
    /// Defines a transceivers state.
    /// </summary>
    public class TransceiverStateInfo
    {
        public TransceiverStateInfo()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransceiverStateInfo" /> class.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="state">The state.</param>
        /// <param name="subState1">The sub state1.</param>
        /// <param name="subState2">The sub state2.</param>
        public TransceiverStateInfo(byte channel, TransceiverState state, TransceiverSubState1 subState1, TransceiverSubState2 subState2)
        {
            this.Channel = channel;
            this.State = state;
            this.SubState1 = subState1;
            this.SubState2 = subState2;
        }

        /// <summary>
        ///     Gets or sets the channel.
        /// </summary>
        /// <value>
        ///     The channel.
        /// </value>
        public byte Channel { get; set; }

        /// <summary>
        ///     Gets or sets the state.
        /// </summary>
        /// <value>
        ///     The state.
        /// </value>
        public TransceiverState State { get; set; }

        /// <summary>
        ///     Gets or sets the sub state1.
        /// </summary>
        /// <value>
        ///     The sub state1.
        /// </value>
        public TransceiverSubState1 SubState1 { get; set; }

        /// <summary>
        ///     Gets or sets the sub state2.
        /// </summary>
        /// <value>
        ///     The sub state2.
        /// </value>
        public TransceiverSubState2 SubState2 { get; set; }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentUICulture, "\tChannel:\t\t{0}\n\tState:\t\t{1}\n\tSubState1:\t{2}\n\tSubState2:\t{3}", this.Channel, this.State.ToString(), this.SubState1.ToString(), this.SubState2.ToString());
        }
    }
}
