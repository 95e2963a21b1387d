namespace Sytavio.Hardware.Communications.Rbs
{
    using static Sytavio.Hardware.Communications.NativeDatatypes;

    /// <summary>
    /// Trace Status of Channel
    /// </summary>
    public class Channel
    {
        /// <summary>
        /// Channel id
        /// </summary>
        private readonly int channelId;

        /// <summary>
        /// Bus type of Channel
        /// </summary>
        private readonly BusTypes channelType;

        /// <summary>
        /// deadline violation overflow
        /// </summary>
        private readonly bool deadLineViolationOverflow;

        /// <summary>
        /// Deadline Violations
        /// </summary>
        private readonly ushort deadlineViolations;

        /// <summary>
        /// Skipped Frames
        /// </summary>
        private readonly ushort skippedFrames;

        internal Channel(COM_RBS_Status.Channel com_RbsStatus_Channel)
        {
            this.channelId = com_RbsStatus_Channel.ChannelId;
            this.channelType = com_RbsStatus_Channel.ChannelType;
            this.deadLineViolationOverflow = com_RbsStatus_Channel.DeadLineViolationOverflow;
            this.deadlineViolations = com_RbsStatus_Channel.DeadlineViolations;
            this.skippedFrames = com_RbsStatus_Channel.SkippedFrames;
        }

        /// <summary>
        /// Gets Bus id of Channel
        /// </summary>
        public int ChannelId
        {
            get { return this.channelId; }
        }

        /// <summary>
        /// Bus type of Channel
        /// </summary>
        public BusTypes ChannelType
        {
            get { return this.channelType; }
        }

        /// <summary>
        /// Gets deadline violation overflow
        /// </summary>
        public bool DeadLineViolationOverflow
        {
            get { return this.deadLineViolationOverflow; }
        }

        /// <summary>
        /// Gets Deadline Violations 
        /// </summary>
        public ushort DeadlineViolations
        {
            get { return this.deadlineViolations; }
        }

        /// <summary>
        /// Gets Skipped Frames
        /// </summary>
        public ushort SkippedFrames
        {
            get { return this.skippedFrames; }
        }

        public override string ToString()
        {
            return "Channel ID: " + this.channelId.ToString() + " Channel Type: " + this.channelType.ToString() + " Deadline Violation Overflow: " + this.deadLineViolationOverflow.ToString() + " Deadline Violations: " + this.deadlineViolations.ToString() + " Skipped Frames: " + this.skippedFrames.ToString();
        }
    }
}
