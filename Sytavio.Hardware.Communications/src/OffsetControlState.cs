/*
 * Wraps the per-channel entries of a native offset-control report as read-only objects. Generate
 * walks the native record and builds one instance per reported state, copying the channel ID,
 * channel number and offset state into each.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using static Sytavio.Hardware.Communications.NativeDatatypes;

namespace Sytavio.Hardware.Communications
{
    public class OffsetControlState
    {
        /// <summary>
        /// This is a lazy iterator, so entries are read only as the caller enumerates them. It
        /// reads exactly StateCount entries, and a count of 0 yields an empty sequence.
        /// </summary>
        internal static IEnumerable<OffsetControlState> Generate(COM_OffsetControlStates comOffsetCtrlStates)
        {
            for (int i = 0; i < comOffsetCtrlStates.StateCount; i++)
            {
                yield return new OffsetControlState(comOffsetCtrlStates.OffsetControlStates[i]);
            }
        }

        internal OffsetControlState(COM_OffsetControlStates.OffsetControlState offsetControllState)
        {
            ChannelId = offsetControllState.ChannelID;
            ChannelNr = offsetControllState.ChannelNr;
            OffsetState = offsetControllState.OffsetState;
        }

        public int ChannelId { get; private set; }
        public int ChannelNr { get; private set; }
        public OffsetStates OffsetState { get; private set; }

        public override String ToString()
        {
            return String.Format(CultureInfo.CurrentUICulture,
                "Channel: ID {0} / No: {1}; Offset State: {2}", ChannelId, ChannelNr, OffsetState);
        }
    }
}
