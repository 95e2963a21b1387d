namespace Sytavio.Hardware.Communications.Rbs
{
    using System.Collections.Generic;
    using static Sytavio.Hardware.Communications.NativeDatatypes;

    /// <summary>
    /// State of RBS
    /// </summary>
    public class State
    {
        /// <summary>
        /// RBS application state
        /// </summary>
        private readonly ApplicationState state;

        /// <summary>
        /// channels being traced
        /// </summary>
        private readonly List<Channel> channels;

        internal State(COM_RBS_Status com_RbsStatus)
        {
            this.state = (ApplicationState)com_RbsStatus.State;
            this.channels = new List<Channel>((int)com_RbsStatus.NumberOfChannels);
            for (int i = 0; i < com_RbsStatus.NumberOfChannels; i++)
            {
                this.channels.Add(new Channel(com_RbsStatus.Channels[i]));
            }
        }

        /// <summary>
        /// Gets RBS Application State
        /// </summary>
        public ApplicationState ApplicationState
        {
            get { return this.state; }
        }

        /// <summary>
        /// Gets list of channels being traced
        /// </summary>
        public IList<Channel> Channels
        {
            get { return this.channels; }
        }

        /// <summary>
        /// Get string representation of object
        /// </summary>
        /// <returns>String representation of object</returns>
        public override string ToString()
        {
            int channelsCount = 0;
            if (this.channels != null)
            {
                channelsCount = this.channels.Count;
            }

            return $"State: {this.state} Channels: {channelsCount}";
        }
    }
}
