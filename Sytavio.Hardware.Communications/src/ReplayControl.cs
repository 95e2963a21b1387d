/*
 * Carries one replay command for a channel together with a pre-start wait value, and copies these
 * three fields unchanged into the native control record. All three start at 0.
 */
using System;
using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications
{
    public class ReplayControl
    {
        public ReplayControl()
        {
            ChannelID = 0;
            Command = 0;
            PreStartWaitRange = 0;
        }
        public byte ChannelID { get; set; }
        public byte Command { get; set; }
        public UInt16 PreStartWaitRange { get; set; }
        internal COM_ReplayControl ToComReplayControl()
        {
            var instance = new COM_ReplayControl()
            {
                ChannelID = ChannelID,
                Command = Command,
                PreStartWaitRange = PreStartWaitRange
            };
            return instance;
        }
    }
}
